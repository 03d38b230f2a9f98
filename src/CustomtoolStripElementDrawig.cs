/*
 *防突决策管理系统
 *它负责矿图的Command,包括工具条命令如：添加元素
 */
using System;
using System.Collections;
using ESRI.MapObjects2.Core;
using System.Collections.Generic;
using System.Windows.Forms;


using IXVOTEC.OIMS;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Drawing;

namespace IXVOTEC.OIMS.Drawing
{
    #region ----工具条各功能处理类
    /// <summary>
    /// 工具条中各种功能的处理类
    /// </summary>
    public class CustomtoolStripElementDrawig
    {
        #region ----fields
        /// <summary>
        /// The map control shared by all tools. Its MouseDownEvent carries at most one of the
        /// navigation handlers below at a time, because every tool switch calls DisposeMapEvent
        /// first.
        /// </summary>
        protected AxMap m_Map;
        protected IViewBase m_View;

        protected IOIMSDrawing m_Drawing;
        protected IMessageChannel m_MessageChannel;
        /// <summary>
        /// The active drawing tool. Each switching method calls DisposeTool on it before replacing
        /// it or setting it to null, so no two drawing tools listen to the map together.
        /// </summary>
        protected DrawingBaseTool m_CurrentTool;
        protected IWorkFace m_WorkFace;

        /// <summary>
        /// Drawing methods set IsStopSearch to true so map clicks go to the drawing tool.
        /// SelectElement sets it back to false so clicks pick features and raise
        /// ON_FeatureSelected.
        /// </summary>
        protected ElementViewSearcher m_EleViewSearcher;//创建属性查询类查询矿图中新创建的元素

        //图元参数窗体
        private Control m_ParaLoader;
        private IElementView m_EleView;
        /// <summary>
        /// ON_FeatureSelected and SaveDrawing cast this control to CtlVerticModify, so it must be
        /// that type; any other non-null control makes those casts throw.
        /// </summary>
        public Control ProDrawingLoader
        {
            get { return m_ParaLoader; }
            set { m_ParaLoader = value; }
        }

        #endregion
        #region ----FunOnFeatuSelected
        /// <summary>
        /// Called when the searcher reports a picked feature. Before the panel switches to the new
        /// feature, any pending change to the one being edited is offered for saving. The casts
        /// assume the parameter control is a CtlVerticModify. A failed save is reported and the
        /// panel keeps the edited feature; any other exception is swallowed.
        /// </summary>
        private void ON_FeatureSelected(IOIMSFeature pFeature)
        {
            try
            {
                if (((CtlVerticModify)m_ParaLoader).ProEditFea != null)
                {   
                    string strEditName=((CtlVerticModify)m_ParaLoader).ProEditName;
                    string sgeo = ((CtlVerticModify)m_ParaLoader).ProEditFea.GeoName;
                    IOIMSFeature featrue = ((CtlVerticModify)m_ParaLoader).ProEditFea;
                    object geomet = ((CtlVerticModify)m_ParaLoader).ProEditShape;
                    if (geomet != null)
                    {
                        // Saving is offered when the edited shape differs from the stored one or
                        // the edited name differs from GeoName. If the edited shape is null,
                        // neither is checked and the panel only resets.
                        if ((!featrue.FunIsShapeEqule(geomet)) || (strEditName != sgeo))
                        {
                            if (MessageBox.Show("图形已经更,改是否保存?", "防突管理系统", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                featrue.Shape = geomet;
                                featrue.GeoName = strEditName;
                                try
                                {
                                    featrue.Save();
                                }
                                catch (Exception err)
                                {
                                    MessageBox.Show(err.Message, "防突管理系统", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // Returning here skips both FunReSet and the hand-over below,
                                    // so the picked feature is not loaded while the failed edit is
                                    // still pending.
                                    return;
                                }
                            }
                        }
                    }
                    ((CtlVerticModify)m_ParaLoader).FunReSet();
                }
                if ((m_ParaLoader != null) && (pFeature != null))
                {
                    ((CtlVerticModify)m_ParaLoader).ProEditFea = pFeature;
                }
            }
            catch
            {
            }
        }
        #endregion
        /// <summary>
        /// Layers keyed by layer name, in sorted key order. The constructor replaces this list with
        /// the result of GetMapLayers.
        /// </summary>
        protected SortedList<string,MapLayer> m_LayerCol=new SortedList<string,MapLayer>(0);
        /// <summary>
        /// 在工具之间切换时是否记忆当前工具
        /// </summary>
        private bool m_IsRemenberTool = false;
        /// <summary>
        /// This holds "ConstTool" or "DesignTool". A navigation method writes it together with
        /// m_IsRemenberTool, and the next tunnel-drawing call reads it.
        /// </summary>
        private string m_strCurrTool = "";
        /// <summary>
        /// The layer list is built before the searcher is created because the searcher receives it.
        /// Subscribing ON_FeatureSelected is what lets picks on the map reach the parameter panel.
        /// </summary>
        public CustomtoolStripElementDrawig(ref AxMap pMap, IViewBase pView, IOIMSDrawing pDrawing, IWorkFace pWorkFace, IMessageChannel pMessageChannel)
        {
            m_Map = pMap;
            m_View = pView;
            m_Drawing = pDrawing;
            m_WorkFace = pWorkFace;
            m_MessageChannel = pMessageChannel;
            //GetMapLayers

            m_LayerCol = GetMapLayers(ref m_Map);
            m_EleViewSearcher = new ElementViewSearcher(ref m_Map, m_LayerCol, m_Drawing,m_View);
            m_EleViewSearcher.ON_FeatureSelected += new EVENT_FeatureSelected(ON_FeatureSelected);
        }
        /// <summary>
        /// This constructor does the same work as the one above but leaves m_MessageChannel null.
        /// </summary>
        public CustomtoolStripElementDrawig(ref AxMap pMap, IViewBase pView, IOIMSDrawing pDrawing, IWorkFace pWorkFace)
        {
            m_Map = pMap;
            m_View = pView;
            m_Drawing = pDrawing;
            m_WorkFace = pWorkFace;
            //GetMapLayers
            m_LayerCol = GetMapLayers(ref m_Map);
            m_EleViewSearcher = new ElementViewSearcher(ref m_Map, m_LayerCol, m_Drawing, m_View);
            m_EleViewSearcher.ON_FeatureSelected += new EVENT_FeatureSelected(ON_FeatureSelected);
        }

        #region ----FunSelectElement
        /// <summary>
        /// 使用Select工具进行矿图元素的选择
        /// </summary>
        public void SelectElement()
        {
            try
            {
                // SelectElement removes any navigation handler and the drawing tool before it
                // re-enables searching, so a click on the map only selects.
                m_Map.MousePointer = MousePointerConstants.moIdentify;
                DisposeMapEvent();
                if (m_CurrentTool != null)
                {
                    m_CurrentTool.DisposeTool();
                    m_CurrentTool = null;
                }
                m_EleViewSearcher.IsStopSearch = false;
            }
            catch { }
        }
        #endregion
        #region ----FunDrawDesignTunnl
        /// <summary>
        /// 添加设计巷道剖面
        /// </summary>
        public void DrawDesignTunnl()
        {
            try
            {
                if (m_EleViewSearcher != null)
                {
                    m_EleViewSearcher.IsStopSearch = true;
                }
                // The remembered-tool flag is used up here. For example, drawing constact tunnels
                // and then calling Pan stores "ConstTool". A following DrawDesignTunnl clears the
                // flag and returns, leaving the searcher stopped and no tool active.
                if (m_IsRemenberTool)
                {
                    m_IsRemenberTool = false;
                    if (m_strCurrTool == "ConstTool")
                        return;
                }

                m_Map.MousePointer = MousePointerConstants.moPencil;
                DisposeMapEvent();
                if (m_CurrentTool != null)
                {
                    m_CurrentTool.DisposeTool();
                    m_CurrentTool = null;
                }
                m_CurrentTool = new DrawingToolDesignTunnl("", ref m_Map, m_Drawing, m_View, true);
                m_CurrentTool.UseTool();
                AddParaControlToUI(ref m_CurrentTool);

            }
            catch
            {
                m_CurrentTool = null;
            }
        }

        #endregion
        #region ----FunDrawConstactTunnl
        /// <summary>
        /// 添加订货的施工巷道平面和掘进巷道平面
        /// </summary>
        public void DrawConstactTunnl()
        {
            try
            {
                // This mirrors DrawDesignTunnl, but returns on a remembered "DesignTool".
                if (m_IsRemenberTool)
                {
                    m_IsRemenberTool = false;
                    if (m_strCurrTool == "DesignTool")
                        return;
                }

                m_Map.MousePointer = MousePointerConstants.moPencil;
                DisposeMapEvent();
                if (m_CurrentTool != null)
                {
                    m_CurrentTool.DisposeTool();
                    m_CurrentTool = null;
                }
                // Here the searcher is stopped only after the remembered-tool check. An early
                // return therefore leaves the searcher's state unchanged, unlike in
                // DrawDesignTunnl.
                if (m_EleViewSearcher != null)
                {
                    m_EleViewSearcher.IsStopSearch = true;
                }
                m_CurrentTool = new DrawingToolConstractTunnl("-1", ref m_Map, m_Drawing, m_View, true);
                m_CurrentTool.UseTool();
            }
            catch { }
        }
        #endregion
        #region ----FunDrawGouZao(构造图符)
        /// <summary>
        /// 添加构造图符
        /// </summary>
        public void DrawGouZao()
        {
            try
            {
                // DrawGouZao neither reads nor clears m_IsRemenberTool. A flag left set by
                // navigation still applies to the next tunnel-drawing call.
                DisposeMapEvent();
                if (m_CurrentTool != null)
                {
                    m_CurrentTool.DisposeTool();
                    m_CurrentTool = null;
                }
                if (m_EleViewSearcher != null)
                {
                    m_EleViewSearcher.IsStopSearch = true;
                }
                m_CurrentTool = new DrawingToolGouZhao(ref m_Map, m_View);
                m_CurrentTool.UseTool();
            }
            catch { }
        }
        #endregion
        #region ----FunDrawCutLine
        public void DrawCutLine()
        {
        }
        #endregion
        #region ----FunSaveDrawing
        /// <summary>
        /// 保存图纸
        /// </summary>
        public void SaveDrawing()
        {
            // SaveDrawing has no try block, so an exception from Save reaches the caller.
            m_Map.MousePointer = MousePointerConstants.moDefault;
            if (m_ParaLoader != null)
            {
                if (((CtlVerticModify)m_ParaLoader).ProEditFea != null)
                {
                    ((CtlVerticModify)m_ParaLoader).ProEditFea.Save();
                }
            }
            // Assigning the current extent back to the map makes it redraw, so the saved feature
            // is shown.
            m_Map.Extent = m_Map.Extent;
        }
        #endregion
        private void AddParaControlToUI(ref DrawingBaseTool pCurrentTool)
        {
        }
        #region ----FunGetMapLayers
        /// <summary>
        /// 得到地图所有的Maplayer
        /// </summary>
        /// <param name="pMap"></param>
        /// <returns></returns>
        private SortedList<string, MapLayer> GetMapLayers(ref AxMap pMap)
        {
            // The loop reads indices 0 to Count-1. SortedList.Add throws ArgumentException on a
            // duplicate key, so two layers with the same name make the constructor fail.
            SortedList<string, MapLayer> play = new SortedList<string, MapLayer>(0);
            for (int i = 0; i < pMap.Layers.Count; i++)
            {
                    MapLayer pLayer = (MapLayer)pMap.Layers.Item(i);
                    play.Add(pLayer.Name, pLayer);
            }
            return play;
        }
        #endregion
        #region ----FunProcInsectTun
        /// <summary>
        /// 处理掘进施工巷道
        /// </summary>
        public void ProcInsectTun()
        {
            // This sets a static flag on ElementViewSearcher, which affects every searcher
            // instance and not only m_EleViewSearcher.
            ElementViewSearcher.m_IsIntsectProc = true;
        }
        #endregion
        #region ----FunZoomOut
        /// <summary>
        /// 缩小
        /// </summary>
        public void ZoomOut()
        {
            // Each navigation method follows the same order. It removes old handlers, calls
            // ControlDraw on the drawing tool, records the tool's kind, disposes the tool, freezes
            // the searcher's selection and then subscribes one handler.
            m_Map.MousePointer = MousePointerConstants.moZoomOut;
            DisposeMapEvent();
            if (m_CurrentTool != null)
            {
                m_CurrentTool.ControlDraw();
                m_IsRemenberTool = true;
                
                // A tool of any other type sets the flag but leaves m_strCurrTool at its previous
                // value.
                if (m_CurrentTool is DrawingToolConstractTunnl)
                    m_strCurrTool = "ConstTool";
                else if (m_CurrentTool is DrawingToolDesignTunnl)
                    m_strCurrTool = "DesignTool";
                
                m_CurrentTool.DisposeTool();
                m_CurrentTool = null;


            }
            if (m_EleViewSearcher != null)
            {
                // SetRemainSeleProp is set before searching stops, so the current selection
                // survives the navigation step.
                m_EleViewSearcher.SetRemainSeleProp = true;
                m_EleViewSearcher.IsStopSearch = true;
            }

            m_Map.MouseDownEvent += new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_ZoomOut_MouseDownEvent);
        }
        #endregion
        #region ----FunFullext
        /// <summary>
        /// 全幅显示
        /// </summary>
        public void FullExt()
        {
            m_Map.MousePointer = MousePointerConstants.moDefault;
            DisposeMapEvent();
            if (m_CurrentTool != null)
            {
                m_CurrentTool.ControlDraw();
                m_IsRemenberTool = true;

                if (m_CurrentTool is DrawingToolConstractTunnl)
                    m_strCurrTool = "ConstTool";
                else if (m_CurrentTool is DrawingToolDesignTunnl)
                    m_strCurrTool = "DesignTool";

                m_CurrentTool.DisposeTool();
                m_CurrentTool = null;
            }
            if (m_EleViewSearcher != null)
            {
                m_EleViewSearcher.SetRemainSeleProp = true;
                m_EleViewSearcher.IsStopSearch = true;
            }
            // The view is zoomed at once to the view envelope of m_View. A later click sets the
            // map to its own FullExtent instead, which can differ from that envelope.
            Rectangle recFull = new RectangleClass();
            recFull.Left = m_View.ViewEnvelope.MinX;
            recFull.Right = m_View.ViewEnvelope.MaxX;
            recFull.Bottom = m_View.ViewEnvelope.MinY;
            recFull.Top = m_View.ViewEnvelope.MaxY;
            m_Map.Extent = recFull;

            m_Map.MouseDownEvent += new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_FullExt_MouseDownEvent);
        }
        #endregion
        #region ----FunPan
        /// <summary>
        /// 平移
        /// </summary>
        public void Pan()
        {
            m_Map.MousePointer = MousePointerConstants.moPan;
            DisposeMapEvent();
            if (m_CurrentTool != null)
            {
                m_CurrentTool.ControlDraw();
                m_IsRemenberTool = true;

                if (m_CurrentTool is DrawingToolConstractTunnl)
                    m_strCurrTool = "ConstTool";
                else if (m_CurrentTool is DrawingToolDesignTunnl)
                    m_strCurrTool = "DesignTool";

                m_CurrentTool.DisposeTool();
                m_CurrentTool = null;
            }
            if (m_EleViewSearcher != null)
            {
                m_EleViewSearcher.SetRemainSeleProp = true;
                m_EleViewSearcher.IsStopSearch = true;
            }
            // Pan() on the map control lets the user drag the view while the button is held.
            m_Map.MouseDownEvent += new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_Pan_MouseDownEvent);
        }

        #endregion
        #region ----FunZoomIn
        /// <summary>
        /// 放大
        /// </summary>
        public void ZoomIn()
        {
            m_Map.MousePointer = MousePointerConstants.moZoomIn;
            DisposeMapEvent();
            if (m_CurrentTool != null)
            {
                m_CurrentTool.ControlDraw();
                m_IsRemenberTool = true;

                if (m_CurrentTool is DrawingToolConstractTunnl)
                    m_strCurrTool = "ConstTool";
                else if (m_CurrentTool is DrawingToolDesignTunnl)
                    m_strCurrTool = "DesignTool";

                m_CurrentTool.DisposeTool();
                m_CurrentTool = null;
            }
            if (m_EleViewSearcher != null)
            {
                m_EleViewSearcher.SetRemainSeleProp = true;
                m_EleViewSearcher.IsStopSearch = true;
            }
            m_Map.MouseDownEvent += new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_ZoomIn_MouseDownEvent);
        }
        #endregion

        //CtlSnapManager
        private CtlSnapManager m_CtlSnapMngr;
        //FunSnap
        public void Snap()
        {
            // Snap does nothing without an active tool. The snap manager is created once and
            // reused.
            if (m_CurrentTool != null)
            {
                m_EleView = m_CurrentTool.EleVieProp;
                if (m_CtlSnapMngr == null)
                    m_CtlSnapMngr = new CtlSnapManager(ref m_Map);
                
                if(m_EleView!=null)
                {
                    // Only plan views of the two tunnel element types get the manager attached.
                    // For any other element the manager is still shown and added to the map.
                    switch (m_EleView.ElementType)
                    {
                        case EnumOIMSElementType.ConstractTunnelPlanform:
                            if (m_EleView.ViewType == EnumDrawingViewType.Plan)
                                ((ConstractTunnelPlanformElement)m_EleView).CtlSnapMngrProp = m_CtlSnapMngr;
                            break;
                        case EnumOIMSElementType.DesignTunnelPlanform:
                            if (m_EleView.ViewType == EnumDrawingViewType.Plan)
                                ((DesignTunnlPlanformElement)m_EleView).CtlSnapMngrProp = m_CtlSnapMngr;
                            break;
                        default:
                            break; 
                    }
                    m_CtlSnapMngr.Visible = true;
                    // ContainsKey looks up child controls by Name, so this check relies on the
                    // manager's Name being "CtlSnapManager".
                    if(!((Control)m_Map).Controls.ContainsKey("CtlSnapManager"))
                        ((Control)m_Map).Controls.Add(m_CtlSnapMngr);
                }
            }
        }

        #region ----Fun_RollBackEdit
        /// <summary>
        /// 撤消编辑
        /// </summary>
        public void RollBackEdit()
        {
            try
            {
                // SortedList orders by key, so the entry taken is the one whose table name sorts
                // last. The rolled-back recordset then moves to the commit list so that CommitEdit
                // can redo it.
                SortedList<string, Recordset> pCol = EditBase.Instance.FunGetRollBackEditCol();
                if (pCol.Count > 0)
                {
                    Recordset pRecordset = pCol.Values[pCol.Count - 1];
                    string strTabName = pCol.Keys[pCol.Count - 1];
                    pRecordset.StartTransaction();
                    pRecordset.RollbackTransaction();
                    EditBase.Instance.FunGetRollBackEditCol().RemoveAt(pCol.Count - 1);
                    EditBase.Instance.FunAddCommintEdit(strTabName,pRecordset); 
                }
            }
            catch (Exception err)
            {
                // Rethrowing wraps the error in a plain Exception, so callers receive only the
                // message text, without the original type or stack trace.
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region ----Fun_CommitEdit
        /// <summary>
        /// 恢复撤消前的操作
        /// </summary>
        public void CommitEdit()
        {
            try
            {
                SortedList<string, Recordset> pCol = EditBase.Instance.FunGetCommitEditCol();
                if (pCol.Count > 0)
                {
                    // CommitEdit takes the entry whose table name sorts first, commits it and
                    // moves it back to the rollback list. If that table name is already a key
                    // there, Add throws and the error is rethrown below.
                    Recordset pRecordset = pCol.Values[0];
                    string strTabName = pCol.Keys[0];
                    pRecordset.Edit();
                    pRecordset.StartTransaction();
                    pRecordset.CommitTransaction();
                    EditBase.Instance.FunGetCommitEditCol().RemoveAt(0);
                    EditBase.Instance.FunGetRollBackEditCol().Add(strTabName, pRecordset);
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region ----DisposeMapEvent
        private void DisposeMapEvent()
        {

            // Each new delegate equals the one added earlier because delegate equality compares
            // target and method. Removing a handler that was never subscribed does nothing, so
            // calling this repeatedly is harmless.
            m_Map.MouseDownEvent -= new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_ZoomIn_MouseDownEvent);
            m_Map.MouseDownEvent -= new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_ZoomOut_MouseDownEvent);
            m_Map.MouseDownEvent -= new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_Pan_MouseDownEvent);
            m_Map.MouseDownEvent -= new ESRI.MapObjects2.Core.MouseDownEventHandler(m_Map_FullExt_MouseDownEvent);

        }
        #endregion

        private void m_Map_Pan_MouseDownEvent(object sender, ESRI.MapObjects2.Core.MouseDownEventArgs e)
        {
            m_Map.Pan();
        }
        private void m_Map_FullExt_MouseDownEvent(object sender, ESRI.MapObjects2.Core.MouseDownEventArgs e)
        { 
            m_Map.Extent= m_Map.FullExtent;
        }
        private void m_Map_ZoomOut_MouseDownEvent(object sender, ESRI.MapObjects2.Core.MouseDownEventArgs e)
        {
            // Take a dragged box 100 units wide on an extent 1000 wide. The scale is 2*1000/100 =
            // 20, the map centres on the box, and scaling the box by 20 gives a 2000-unit extent,
            // twice the old one.
            Rectangle recView = m_Map.TrackRectangle();
            double ZoomScale = 1;
            if (recView.Width > 0 && recView.Height > 0)
            {
                ZoomScale = 2d * m_Map.Extent.Width / recView.Width;
                m_Map.CenterAt(recView.Center.X, recView.Center.Y);
            }
            else
            {
                // A plain click gives a box with no width or height. In that case the map centres
                // on the clicked point and enlarges the current extent 1.5 times, so 1000 becomes
                // 1500.
                Point pCenter = m_Map.ToMapPoint((float)e.x, (float)e.y);
                ZoomScale = 1.5;
                m_Map.CenterAt(pCenter.X, pCenter.Y);
                recView = m_Map.Extent;

            }
            recView.ScaleRectangle(ZoomScale);
            m_Map.Extent = recView;
        }

        private void m_Map_ZoomIn_MouseDownEvent(object sender, ESRI.MapObjects2.Core.MouseDownEventArgs e)
        {
            // The map takes the extent of the rectangle the user drags out, which zooms in to that
            // area.
            m_Map.Extent= m_Map.TrackRectangle();
        }

    }
    #endregion
}
