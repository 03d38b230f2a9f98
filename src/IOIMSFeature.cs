/*
 * Defines a map feature that can be selected, cleared and drawn. It carries symbol indexes for
 * normal and selected display, a shape object, a copy of that shape, a rough distance from a
 * point, and a test of shape equality. The two delegates hand a selected feature, or a clicked
 * item's key and object, to handlers.
 */
using IXVOTEC.OIMS.MetadataLib;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    public delegate void EVENT_FeatureSelected(IOIMSFeature pFeature);

    public delegate void EVENT_ItemBtnDown(string strItemKey, object Item);

    public interface IOIMSFeature : IOIMSShape
    {
        int ProSelectSymbolIndex
        {
            get;
            set;
        }

        int ProSymbolIndex
        {
            get;
            set;
        }

       /// <summary>
       /// 要素的空间信息属性
       /// </summary>
        object Shape
        {
            get;
            set;
        }

        void SelectFeature();

        void FunClearSelect();

        void DrawToMap();

        /// <summary>
        /// 得到要素的拷贝
        /// </summary>
        object FunGetCopyShape();

        /// <summary>
        /// 得到当前坐标点距离要素的大致距离
        /// </summary>
        double FunIsPntNearShape(double X, double Y);

        /// <summary>
        /// 判断两个要素的空间信息是否一致
        /// </summary>
        bool FunIsShapeEqule(object ParainputShape);
    }
   
}
