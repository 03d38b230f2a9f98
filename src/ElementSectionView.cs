/*
 * Base element for section views that keeps the layer collection and map control given by the
 * caller, alongside a sorted list of features keyed by integer. The two constructors differ only
 * in whether a layer collection is stored.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;
using System.Collections;
using System.Windows.Forms;
using IXVOTEC.OIMS.MetadataLib;
using ESRI.MapObjects2;
using IXVOTEC.OIMS.Data;
using System.Data.SqlClient;



namespace IXVOTEC.OIMS.Drawing
{
    public class ElementSectionView : IXVOTEC.OIMS.Base.ElementView,IElementSectionView
    {
        //剖面视图对应的图层
        protected SortedList<string, MapLayer> m_LayerCol;
        //剖面视图对应的地图控件
        protected AxMap m_Map;
        //剖面视图对应的MO要素集合
        protected SortedList<int, object> m_CutViewMoFeatures = new SortedList<int, object>(0);

        public ElementSectionView(string strElementID, EnumOIMSElementType ElementType, IViewBase pViewBase, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool isCreateNew)
        : base(strElementID, ElementType, pViewBase, isCreateNew)
        {
            // Both fields hold references to the caller's objects, so later changes to that
            // collection or map are seen here.
            m_LayerCol = LayerCol;
            m_Map = pMap;
        }

        //剖面视图对应的MO要素集合
        public SortedList<int, object> SectionViewMoFeatures
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        //剖面视图对应的图层
        public SortedList<string, MapLayer> SectionViewLayer
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Leaves m_LayerCol null, so an element built this way has no layer collection.
        /// </summary>
        public ElementSectionView(string strElementID, EnumOIMSElementType ElementType, IViewBase pViewBase, ref AxMap pMap, bool isCreateNew)
            : base(strElementID, ElementType, pViewBase,isCreateNew)
        {
            m_Map = pMap;
        }

        //复制剖面视图对应的图层
        public void CopyElementSectionViewLayers(SortedList<string, MapLayer> Layers)
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
