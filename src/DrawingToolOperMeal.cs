/*
 * Keeps a map control, a work face and an operation log ID for drawing a shift plot, and
 * dispatches drawing by view type. Only the plan-section view type leads to a drawing call.
 */
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 绘制套（班）图
    /// </summary>
    public class DrawingToolOperMeal
    {
        AxMap m_Map;
        IWorkFace m_WorkFace;
        /// <summary>
        /// Stays -1 until the constructor stores the caller's log ID.
        /// </summary>
        int m_OperLogID = -1;

        bool m_IsDrawYuCeKong = false;//是否绘制预测控情况，默认为false

        public DrawingToolOperMeal(ref AxMap pMap, IWorkFace pWorkFace, int OperLogID)
        {
            m_Map = pMap;

            if (pWorkFace.WorkFaceType == EnumWorkFaceType.掘进工作面)
            {
                m_WorkFace = new OIMSDugFaceInfo(pWorkFace.WorkFaceCode);
            }
            else
            {
                m_WorkFace = new OIMSCoalBaseInfo(pWorkFace.WorkFaceCode);
            }
            m_WorkFace = pWorkFace;
            // The caller's log ID is stored as given, with no range check.
            m_OperLogID = OperLogID;
        }

        /// <summary>
        /// 绘制操作图
        /// </summary>
        /// <param name="ViewType">视图类型</param>
        public void UseTool(EnumDrawingViewType ViewType)
        {
            // Any exception raised while drawing is caught and discarded, so callers get no
            // failure signal.
            try
            {
                // Any other view type returns without drawing anything.
                if (ViewType == EnumDrawingViewType.平剖面视图)
                {
                    DrawPlateFormView();
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// 绘制平剖面视图
        /// </summary>
        void DrawPlateFormView()
        {
            
        }
    }
}
