/*
 * Builds a tunnel element for the current drawing view and forwards the tool's actions to it.
 * UseTool reads the map's layers into a list keyed by name and creates a cross-section element or
 * a plan-view element over them, depending on the view type. Only the plan-view element is also
 * set as EleVieProp. ControlDraw, selection, clearing and disposal all act on that single element,
 * so UseTool must run before them. Save only does anything in the plan view, where it writes
 * through the parameter control.
 */
using System.Collections.Generic;
using ESRI.MapObjects2.Core;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 新建巷道工具
    /// </summary>
    public class DrawingToolConstractTunnl: DrawingBaseTool
    {
        /// <summary>
        /// Layers of the map keyed by layer name. UseTool rebuilds this list each time it runs and
        /// hands it to whichever element constructor it calls.
        /// </summary>
        private SortedList<string, MapLayer> m_CurrLyrCol = new SortedList<string, MapLayer>();

        //正在编辑的巷道对象
        private IXVOTEC.OIMS.Base.IElementView m_CurrentTunnlElementView = null;

        //是否为新建巷道
        private bool m_IsCreateNew = true;
        
        
        /// <summary>
        /// Registers the tool with the base as the construct-tunnel tool type. No element exists
        /// until UseTool runs.
        /// </summary>
        public DrawingToolConstractTunnl(string strElementID,
            ref AxMap pMap, IXVOTEC.OIMS.Base.IOIMSDrawing pDrawing, IXVOTEC.OIMS.Base.IViewBase pView, bool IsCreateNew)
            : base(strElementID,ref pMap, pDrawing, pView, EnumOIMSDrawingToolType.enumConstuctTunlTool)
        {
            // Forwarded unchanged as the last argument of both element constructors in UseTool.
            this.m_IsCreateNew = IsCreateNew;
        }

        /// <summary>
        /// 获取地图包含的所有图层信息
        /// </summary>
        /// <param name="pMap">地图对象</param>
        /// <returns>地图包含的所有图层信息集合</returns>
        private SortedList<string, MapLayer> GetMapLayers(ref AxMap pMap)
        {
            // SortedList.Add throws ArgumentException on a duplicate key, so two layers with the
            // same name make this method throw. The list is also ordered by layer name, not by the
            // map's layer order.
            SortedList<string, MapLayer> mapLyrCol = new SortedList<string, MapLayer>();
            for (int i = 0; i < pMap.Layers.Count; i++)
            {
                MapLayer pMapLayer = (MapLayer)pMap.Layers.Item(i);
                mapLyrCol.Add(pMapLayer.Name, pMapLayer);
            }
            return mapLyrCol;
        }

        /// <summary>
        /// 得到当地巷道要素的ID
        /// </summary>
        /// <returns></returns>
        private int FunGetNewConstTunnEleID()
        {
            return 0;
        }
        
        /// <summary>
        /// 绘制巷道
        /// </summary>
        public override void ControlDraw()
        {
            // Only the plan-view element created by UseTool has a centre line; in the cross-section
            // view the element is a different type and there is no line to finish.
            ConstractTunnelPlanformElement planElement = m_CurrentTunnlElementView as ConstractTunnelPlanformElement;
            // Also null when UseTool has not run yet.
            if (planElement == null)
                return;
            // The plan element's centre line is passed, together with this tool's map, to the
            // shared TunLinePlanformViewElement instance.
            Line newLine = planElement.CenterTunnLineProp;
            //线状视图工作
            TunLinePlanformViewElement.Instance.FunToFinishMLine(newLine, this.m_Map);
        }

        /// <summary>
        /// 实现选择某个巷道工具功能
        /// </summary>
        public override void UseTool()
        {
            //得到当前地图包含的所有图层集合信息
            m_CurrLyrCol = GetMapLayers(ref m_Map);

            //创建编辑巷道信息
            if(m_View.DrawingViewType == EnumDrawingViewType.enuCutTunlView)
            {
                //横切面视图工具
                m_CurrentTunnlElementView = new ConstractTunnelCutViewElement(m_strElementID, m_View, m_CurrLyrCol, ref m_Map, m_IsCreateNew);
            }
            else if(m_View.DrawingViewType == EnumDrawingViewType.enuTunlPlanView)
            {
                //巷道平面图工具
                m_CurrentTunnlElementView = new ConstractTunnelPlanformElement(m_strElementID, m_View, m_CurrLyrCol, ref m_Map, m_IsCreateNew);

                // Only the plan-view element is exposed through EleVieProp; the cross-section
                // element is not.
                EleVieProp = m_CurrentTunnlElementView as ConstractTunnelPlanformElement;
            }
        }

        /// <summary>
        /// 当参数界面绘制使用完后，由子类Dispose掉
        /// </summary>
        /// <returns></returns>
        protected override Control GetParameterControl()
        {
            // This tool builds no parameter panel of its own.
            return null;
        }

        /// <summary>
        /// 完成绘制并 选择绘制要素
        /// </summary>
        public override void SetDrawingSelected()
        {
            // Like ClearSelected, this returns silently when UseTool has not created an element.
            if (m_CurrentTunnlElementView != null)
                m_CurrentTunnlElementView.SelectThis();

        }

        /// <summary>
        /// 清空当前选择的元素
        /// </summary>
        public override void ClearSelected()
        {
            if (m_CurrentTunnlElementView != null)
                m_CurrentTunnlElementView.ClearSelect();
        }

        /// <summary>
        /// 释放该工具
        /// </summary>
        public override void DisposeTool()
        {
            // There is no null check here, so UseTool must have run. The tool's IsRemainSele is
            // copied onto the element first, so the value is in place when DisposeObj runs.
            m_CurrentTunnlElementView.IsRemainSele = this.IsRemainSele;
            m_CurrentTunnlElementView.DisposeObj();
        }

        /// <summary>
        ///  保存绘制的模型 
        /// </summary>
        public override void Save()
        {
            // Only the plan view saves. The parameter control is cast to CtlVerticModify, its
            // SaveInfo runs first, and then its ProEditFea is saved.
            if (m_View.DrawingViewType == EnumDrawingViewType.enuTunlPlanView)
            {
                ((CtlVerticModify)this.ParameterControl).SaveInfo();
                ((CtlVerticModify)this.ParameterControl).ProEditFea.Save();
            }
        }
    }
}
