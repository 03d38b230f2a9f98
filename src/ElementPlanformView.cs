/*
 * Holds what a map element needs to be drawn in a MapObjects plan view: the map control, a layer
 * list, lists of features and recordsets, and a shared list of geo events. The constructors differ
 * only in whether a layer list is passed in and whether the caller supplies the element ID. The
 * copy and update methods have empty bodies here, so any real work comes from overrides.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.UtilityLib;

namespace IXVOTEC.OIMS.Drawing {
    public class ElementPlanformView : ElementView, IElementPlanformView {
        protected SortedList<string, MapLayer> m_LayerCol;
        /// <summary>
        /// Starts empty with capacity 0 and can be swapped wholesale through
        /// PlanformViewMoFeatures.
        /// </summary>
        protected SortedList<int, object> m_MoFeatures = new SortedList<int, object>(0);
        protected SortedList<string, Recordset> m_MoFeaRecord = new SortedList<string, Recordset>(0);
        protected AxMap m_Map;
        /// <summary>
        /// Field initializers run before the base constructor, so the singleton is asked for this
        /// list on every construction, and each instance keeps the reference it returns.
        /// </summary>
        protected SortedList<string, GeoEvent> m_GeoTunLineCol = TunLinePlanformViewElement.Instance.FunReturnGeoTunLine();

        /// <summary>
        /// 平面视图元素初始化
        /// </summary>
        /// <param name="strElementID">元素ID</param>
        /// <param name="EleType">元素类型</param>
        /// <param name="pView">视图窗口</param>
        /// <param name="LayerCol">图层集合</param>
        /// <param name="pMap">MapObjects的Map组件</param>
        /// <param name="isCreateNew">是否创建元素</param>
        public ElementPlanformView(string strElementID, EnumOIMSElementType EleType, IViewBase pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool isCreateNew)
            : base(strElementID, EleType, pView, isCreateNew) {
            // Stores the caller's list itself, so later changes the caller makes to it show up
            // here too.
            m_LayerCol = LayerCol;
            m_Map = pMap;
        }

        /// <summary>
        /// 平面视图元素初始化
        /// </summary>
        /// <param name="strElementID">元素ID</param>
        /// <param name="EleType">元素类型</param>
        /// <param name="pView">视图窗口</param>
        /// <param name="pMap">MapObjects的Map组件</param>
        /// <param name="isCreateNew">是否创建元素</param>
        public ElementPlanformView(string strElementID, EnumOIMSElementType EleType, IViewBase pView, ref AxMap pMap, bool isCreateNew)
            : base(strElementID, EleType, pView, isCreateNew) {
            // With this constructor m_LayerCol stays null until PlanformViewLayer is set.
            m_Map = pMap;
        }

        /// <summary>
        /// 只用于用户自定义对象初始化
        /// </summary>
        /// <param name="EleType">元素类型</param>
        /// <param name="pMap">MapObjects的Map组件</param>
        public ElementPlanformView(EnumOIMSElementType EleType, IViewBase pView, ref AxMap pMap)
            : base("", EleType, pView, true) {
            // The base receives an empty ID and isCreateNew true, so the element is always created
            // new.
            m_Map = pMap;
        }

        #region 属性
        /// <summary>
        /// 本平面试图的MapObjects要素
        /// </summary>
        public SortedList<int, object> PlanformViewMoFeatures {
            get {
                return m_MoFeatures;
            }
            set {
                m_MoFeatures = value;
            }
        }

        /// <summary>
        /// 本平面视图的图层
        /// </summary>
        public SortedList<string, MapLayer> PlanformViewLayer {
            get {
                return m_LayerCol;
            }
            set {
                m_LayerCol = value;
            }
        }

        /// <summary>
        /// 本平面试图的Recordset
        /// </summary>
        public SortedList<string, Recordset> ViewMoRecordset {
            // There is no setter, so this list object stays fixed for the instance, though its
            // entries can change.
            get {
                return m_MoFeaRecord;
            }
        }
        #endregion

        #region 函数

        /// <summary>
        /// 拷贝元素图形到图层集
        /// </summary>
        /// <param name="Layers">图层集</param>
        public virtual void CopyElementCutViewToLayers(SortedList<string, MapLayer> Layers) {
            try {
            } catch (Exception e) {
                // Adds a message prefix and keeps the original exception as the inner exception.
                throw new Exception("拷贝元素图形出错:" + e.Message, e);
            }
        }

        /// <summary>
        /// 更新元素图形
        /// </summary>
        public virtual void Update() { }
        #endregion
    }
}
