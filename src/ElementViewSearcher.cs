/*
 * Lets the user pick a drawn feature by clicking the map. The constructor hooks the map's
 * mouse-down event, but clicks are ignored while IsStopSearch is true, which it is at the start.
 * Each accepted click clears the previous pick and finds the feature nearest the click across
 * every shape class of the drawing. It then either marks that feature selected with a hollow
 * symbol or, when the static intersect flag is on, passes the tunnel center line shapes on for
 * joint processing. Finally it raises ON_FeatureSelected. DisposeThis removes the handler and
 * turns the static flag off.
 */
using System.Collections.Generic;
using ESRI.MapObjects2.Core;

using IXVOTEC.OIMS.Base;
using System.Windows.Forms;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class ElementViewSearcher
    {
        #region Varible

        public event EVENT_FeatureSelected ON_FeatureSelected;

        protected IMessageChannel m_MessageChannel;

        protected SortedList<string, MapLayer> m_LayerCol;
        protected IOIMSDrawing m_Drawing;
        protected IViewBase m_View;
        protected AxMap m_Map;
        protected MapLayer m_CurrentSearchLayer;

        protected DrawingBaseTool m_DrawingTool;
        protected Control m_ParaContener;
        
        protected bool m_IsEleSelected = false;

        SortedList<string, DrawingBaseTool> m_CurrSeleToolCol = new SortedList<string, DrawingBaseTool>(0);
        /// <summary>
        /// Current pick, keyed by object id. It is cleared before each click adds one, so it holds
        /// at most one feature.
        /// </summary>
        private SortedList<int, IOIMSFeature> m_SelecFeaCol = new SortedList<int,IOIMSFeature>(0);

        protected bool m_SetRemainSele = false;	// 是否设置选中物体继续保持选中状态。
        /// <summary>
        /// Starts true, so no click is handled until a caller sets IsStopSearch to false.
        /// </summary>
        protected bool m_IsStopSelect = true;	// 是否暂停选择，表示该地图操作工具已经失效。

        #endregion

        #region 多态：判断当前选中物体是否能联合处理实现

        // 判断Intersect是否能“看”到Ａ＋Ｂ集合；Old:IntersectProc
        public static bool m_IsIntsectProc = false;		//只能对巷道中线进行联合处理

        #endregion

        #region Constructor

        public ElementViewSearcher
            (
                ref AxMap pMap, 
                SortedList<string, MapLayer> LayerCol, 
                IOIMSDrawing pDrawing, 
                IViewBase pView
            )
        {
            m_Map = pMap;

            m_Drawing = pDrawing;
            m_View = pView;
            
            m_LayerCol = LayerCol;

            // The handler stays attached until DisposeThis removes it.
            pMap.MouseDownEvent += new ESRI.MapObjects2.Core.MouseDownEventHandler(pMap_MouseDownEvent);
        }

        #endregion

        #region 地图点选处理

        private void pMap_MouseDownEvent(object sender, ESRI.MapObjects2.Core.MouseDownEventArgs e)
        {
            // Any failure in this handler is swallowed, and ON_FeatureSelected is then not raised
            // for that click.
            try
            {
                if (m_IsStopSelect)
                {
                    return;
                }

                Point ship = m_Map.ToMapPoint(e.x, e.y);
                Rectangle ContainsRect = m_Map.TrackRectangle();

                // 去除选择集
                FunClearSelect(ref m_SelecFeaCol);

                #region 点选工具 & 联合处理工具

                IOIMSFeature pSelectFea = null;
                pSelectFea = GetSelectFea(m_Drawing, ship);

                if (pSelectFea == null)
                {
                }
                else if (!m_IsIntsectProc)
                {
                    // false -> 表示不能合并
                    pSelectFea.ProSelectSymbolIndex = (int)SymbPrepertyTen.Hollow;
                    pSelectFea.SelectFeature();

                    m_SelecFeaCol.Add(pSelectFea.ObjID, pSelectFea);
                }
                else
                {
                    // 巷道中线继续进行联合处理

                    // 1、把当前 && 已经选中的要素放入选择集公共目录待用
                    SortedList<int, IOIMSShape> shpCol =
                    m_Drawing.ProShapeClass[EnumOIMSElementType.TunLinePlanformTunnel];

                    // This path leaves the found feature unselected and out of m_SelecFeaCol,
                    // though the event below still passes it on. If the drawing has no tunnel
                    // center line class, the indexer above throws and the catch ends the click
                    // without raising the event.
                    TunLinePlanformViewElement.Instance.FunAddTunIntsectProc(ref shpCol, ref m_Map);
                }

                #endregion

                // 通知当前选中的要素，未选中时为null。
                if (ON_FeatureSelected != null)
                    ON_FeatureSelected(pSelectFea);
            }
            catch
            { }
        }

        #endregion

        #region 点选工具（没有使用地图上选择要素的工具） & 联合处理工具

        private IOIMSFeature GetSelectFea(IOIMSDrawing pDrawing, Point pPnt)
        {
            try
            {
                // 25 is both the search limit and the running best distance. A feature is taken
                // only if it is strictly nearer than every earlier one, so on a tie the first one
                // found, in the sorted order of the shape classes, is kept.
                double dis = 25;
                IOIMSFeature pSelectFea = null;

                for (int i = 0; i < pDrawing.ProShapeClass.Keys.Count; i++)
                {
                    SortedList<int, IOIMSShape> shpCol = pDrawing.ProShapeClass[pDrawing.ProShapeClass.Keys[i]];

                    for (int j = 0; j < shpCol.Count; j++)
                    {
                        IOIMSFeature pFea = (IOIMSFeature)shpCol.Values[j];

                        // The value is used as the distance from the click's map coordinates to
                        // the shape.
                        double tmpDis = pFea.FunIsPntNearShape(pPnt.X, pPnt.Y);

                        if (tmpDis < dis)
                        {
                            dis = tmpDis;
                            pSelectFea = pFea;
                        }
                    }
                }

                return pSelectFea;
            }
            catch
            {
                // Any failure drops the best feature found so far and reports no feature.
                return null;
            }
        }
        #endregion

        #region Common Function

        #region 清除选择集
        
        /// <summary>
        /// 清除选择集
        /// </summary>
        /// <param name="ParaSelectFeaCol">选择集</param>
        private void FunClearSelect(ref SortedList<int, IOIMSFeature> ParaSelectFeaCol)
        {
            try
            {
                // If clearing one feature throws, the remaining features are not cleared and the
                // list keeps its entries, because the catch skips the Clear.
                for (int i = 0; i < ParaSelectFeaCol.Count; i++)
                {
                    IOIMSFeature pFea = ParaSelectFeaCol.Values[i];
                    pFea.FunClearSelect();
                }

                ParaSelectFeaCol.Clear();
            }
            catch
            { }
        }
        #endregion

        #endregion

        #region Private Function
        #region ElementViewSearcher

        protected IElementView ON_ElementGetting(string strWKFaceID, string strDrawingID, string strElementID, EnumDrawingType DrawingType, EnumDrawingViewType ViewType)
        {
            return null;
        }
        #endregion
        #endregion

        #region Public Functions

        #region ElementViewFactory

        public void SetMessageChannel(IMessageChannel pMessageChannel)
        {
             m_MessageChannel = pMessageChannel;
        }

        public void Save()
        {
            if (m_DrawingTool != null)
            {
               // Nothing happens when no drawing tool is set.
               m_DrawingTool.Save();
            }
        }

        #endregion
        #region Other
        public void DisposeThis()
        {
            if (m_DrawingTool != null)
            {
                // 是否需要保持地图上选中状态
                if (m_SetRemainSele)
                    m_DrawingTool.IsRemainSele = true;

                // The remain-selected flag is passed to the tool before DisposeTool, and only when
                // SetRemainSeleProp is true; a false value leaves the tool's own flag as it is.
                m_DrawingTool.DisposeTool();
            }

            // A new delegate for the same instance method removes the one added in the
            // constructor, since delegates compare by target and method.
            m_Map.MouseDownEvent -= new ESRI.MapObjects2.Core.MouseDownEventHandler(pMap_MouseDownEvent);
            // The flag is static, so this turns intersect mode off for every instance.
            m_IsIntsectProc = false;
        }
        #endregion
        #endregion

        // 是否设置选中物体继续保持选中状态
        public bool SetRemainSeleProp
        {
            get { return m_SetRemainSele; }
            set { m_SetRemainSele = value;}
        }

        public bool IsStopSearch
        {
            get { return m_IsStopSelect; }
            set { m_IsStopSelect = value;}
        }

    }
}
