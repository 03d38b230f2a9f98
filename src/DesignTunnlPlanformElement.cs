/*
 * Lets a user draw a design roadway centre line on the map by clicking vertices, saves it as a
 * roadway feature, and keeps the shared tunnel-line and intersection records in step. A new
 * element listens to the map's mouse-down, mouse-move and double-click events. Each click commits
 * a vertex through AddCenterLinePoint, mouse moves drag the trailing vertex of a temporary
 * tracking line, and a double click fixes the line and, for a new element, saves and draws the
 * feature. SaveNewInfo and SaveModifyInfo are the save paths for new and edited elements, and both
 * use the TunLinePlanformViewElement singleton, whose m_GeoCurrMLine list is shared with other
 * code. Selection is shown with tracking-layer events held in m_GeoEventCol, and DisposeObj
 * detaches the map handlers.
 */
using System;
using System.Collections.Generic;
using ESRI.MapObjects2.Core;
using System.Collections;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class DesignTunnlPlanformElement : ElementPlanformView
    {
        /// <summary>
        /// Vertices live in the first part of this line. SaveModifyInfo treats null as a request to
        /// delete the element.
        /// </summary>
        private Line m_CenterLine = null;
        protected CtlSnapManager m_CtlSnapMngr;
        //类内部参数
        private GeoEvent m_tempGeoCLine = null;
        /// <summary>
        /// Rebuilt and saved on each SaveModifyInfo call.
        /// </summary>
        private TunnlProInfo m_TunInfo;
        /// <summary>
        /// Creates the temporary drawing line and returns its feedback shape; it is bound to the
        /// map in the constructor.
        /// </summary>
        private MOGeometrySelector m_GeoSelector = null;
        /// <summary>
        /// Full roadway width. CreateRightTunn and CreateLeftTunn each offset the centre line by
        /// half of it, which is 2.5 with the default of 5.0.
        /// </summary>
        private double m_TunWid = 5.0;
        /// <summary>
        /// Static, so every instance shares it. It holds the last extent set by
        /// CreateElementDrawingInfo, and SaveModifyInfo falls back to it when the centre line is
        /// null.
        /// </summary>
        private static Rectangle ExtRectSave = null;//此变量存储现在编辑的设计巷道位置，如果不存在（即为空值则进行平移操作）
        private SortedList<int, string> m_EleIDCol = new SortedList<int, string>();//存储其他施工巷道与当前巷道相交的巷道
        /// <summary>
        /// Mouse moves drag the trailing vertex only while this is true; the double-click handler
        /// sets it to false.
        /// </summary>
        private bool m_IsMove = true;   //判断“矩形四个角点”的移动情况（默认初值：是）
        private bool m_IsToAddNewPt = false;//判断是否在进行绘制操作（x,y绘制中线吧）
        /// <summary>
        /// SaveNewInfo sets this just before calling CreateElementDrawingInfo, which then registers
        /// the tunnel line and reruns intersection processing.
        /// </summary>
        private bool m_HasSaveMLine = false;
        protected bool m_IsSnap = false;//判断是否进行了捕捉操作
        /// <summary>
        /// Vertex events are keyed by their index as a string ("0", "1"), and the whole-line event
        /// is keyed by the element ID plus "zhongxian"; FunSetThisSelect fills the list and
        /// ClearSelect empties it.
        /// </summary>
        protected SortedList<string, GeoEvent> m_GeoEventCol = new SortedList<string, GeoEvent>();//绘制中线的列表参数

        /// <summary>
        /// 巷道中线属性
        /// </summary>
        public Line CenterLine
        {
            get { return m_CenterLine; }
            set { m_CenterLine = value; }
        }

        /// <summary>
        /// 是否添加新点属性
        /// </summary>
        public bool IsToAddNewPtProp
        {
            get { return m_IsToAddNewPt; }
            set { m_IsToAddNewPt = value; }
        }

        /// <summary>
        /// 是否捕捉属性
        /// </summary>
        public bool IsSnapProp
        {
            get { return m_IsSnap; }
            set { m_IsSnap = value; }
        }
        /// <summary>
        /// 捕捉管理属性
        /// </summary>
        public CtlSnapManager CtlSnapMngrProp
        {
            get { return m_CtlSnapMngr; }
            set { m_CtlSnapMngr = value; }
        }

        /// <summary>
        /// Feature that stores this roadway. An existing element looks it up by element ID; a new
        /// element creates it fresh.
        /// </summary>
        private IOIMSFeature m_TunnlFea = null;


        /// <summary>
        /// 设计巷道构造函数
        /// </summary>
        public DesignTunnlPlanformElement(int EleID, IViewBase pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool IsCreateNew)
            : base(EleID.ToString(), EnumOIMSElementType.ProDesignRoadway, pView, LayerCol, ref pMap, IsCreateNew)
        {
            try
            {
                m_GeoSelector = new MOGeometrySelector(ref m_Map);
                // An existing element reuses the stored feature found by its ID and attaches no
                // map handlers here, so only a new element reacts to clicks.
                if (!m_isNew)
                {
                    m_TunnlFea = (IOIMSFeature)pView.OIMSDrawing.ProShapeClass[EnumOIMSElementType.ProDesignRoadway][Convert.ToInt32(m_ElementID)];
                }
                //判断图元是否为新添加的图元
                else
                {
                    m_TunnlFea = new FeaTunnl(ref m_Map,Convert.ToInt32(pView.DrawingID));
                    // A centre line already held in the shared list under this element's ID is
                    // picked up; otherwise drawing starts from an empty line.
                    if (TunLinePlanformViewElement.Instance.m_GeoCurrMLine.ContainsKey(m_ElementID))
                        m_CenterLine = (Line)TunLinePlanformViewElement.Instance.m_GeoCurrMLine[m_ElementID].shape;
                    else
                        m_CenterLine = new LineClass();
                    
                    // These three handlers drive drawing; DisposeObj removes them.
                    pMap.MouseDownEvent += new MouseDownEventHandler(DesignTunnlPlanformElement_MouseDownEvent);
                    pMap.MouseMoveEvent += new MouseMoveEventHandler(pMap_MouseMoveEvent);
                    pMap.DblClick += new EventHandler(pMap_DblClick);
                }
            }
            catch (Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// 地图双击事件，在创建添加一个图元时使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pMap_DblClick(object sender, EventArgs e)
        {
            try
            {
                // Ends drawing. Mouse moves stop dragging the trailing vertex, and once
                // m_IsStopDrawing is set the mouse-down handler returns early.
                m_IsMove = false;
                m_IsToAddNewPt = false;
                m_IsStopDrawing = true;
                if (m_tempGeoCLine != null)
                {
                    // The selector's feedback shape of the temporary line becomes the final centre
                    // line. The temporary event is then cleared and nulled, so a later
                    // AddCenterLinePoint would create a new one.
                    m_CenterLine = (Line)m_GeoSelector.FunGetFeedBackShape(m_tempGeoCLine);
                    m_GeoSelector.ClearAllSelect();
                    m_tempGeoCLine = null;
                }
                //若为新建图元时，保存项目层的图元信息
                if (m_isNew == true)
                {
                    // Only a new element is saved here: its feature gets the line, name and types,
                    // and is then drawn, saved and added to the drawing's shapes, in that order.
                    m_TunnlFea.Shape = (object)m_CenterLine;
                    m_TunnlFea.GeoName = m_DispText;
                    m_TunnlFea.ProApplyType = EnumOIMSElementType.ProDesignRoadway;
                    m_TunnlFea.ShapeType = EnumOIMSShapeType.LineZX;
                    m_TunnlFea.DrawToMap();
                    m_TunnlFea.Save();
                    m_ViewBase.OIMSDrawing.FunAddShape((IOIMSShape)m_TunnlFea);
                }

            }
            catch (Exception ex)
            {
                // The rethrown exception carries only the message text, with this suffix added;
                // the original is not attached as an inner exception.
                throw new Exception(ex.Message + "清除临时中线错误");
            }
        }

        /// <summary>
        /// 地图鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pMap_MouseMoveEvent(object sender, MouseMoveEventArgs e)
        {
            try
            {
                // A new element starts with this true, so the rubber-band follows the cursor from
                // the first click until the double click.
                if (m_IsMove == true)
                {
                    Point OtherPoint = m_Map.ToMapPoint((float)e.x, (float)e.y);
                    //修改临时中线
                    if (m_tempGeoCLine != null)
                    {
                        // Only the first part is edited, and only its last vertex, the floating
                        // end appended by AddCenterLinePoint. E.g. [A, A] after the first click
                        // becomes [A, M] when the cursor is at M.
                        Line pLine = (Line)m_tempGeoCLine.shape;
                        Points pPts = (Points)pLine.Parts.Item(0);
                        if (pPts.Count > 1)
                        {
                            pPts.Set(pPts.Count - 1, OtherPoint);
                        }
                        // Writes the edited line back to the event's shape. Any exception in this
                        // handler is ignored.
                        m_tempGeoCLine.shape = (object)pLine;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 图元绘制事件发生时调用该函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void DesignTunnlPlanformElement_MouseDownEvent(object sender, MouseDownEventArgs e)
        {
            // After a double click no further vertices are added.
            if (this.m_IsStopDrawing)
                return;
            // Screen coordinates are converted to map coordinates, and Z is always 0 for points
            // added by clicking.
            Point currPnt = m_Map.ToMapPoint((float)e.x, (float)e.y);
            this.AddCenterLinePoint(currPnt.X, currPnt.Y, 0);
            m_IsToAddNewPt = true;


        }

        /// <summary>
        /// 创建地图绘制信息
        /// </summary>
        private void CreateElementDrawingInfo()
        {
            // A feature already saved by the double-click is saved again in place, so the line is
            // stored once; only an unsaved one gets a fresh feature and a new ObjID.
            try
            {
                // A zero ObjID means the feature was never saved, so a new feature replaces it.
                if (m_TunnlFea.ObjID == 0)
                    m_TunnlFea = new FeaTunnl(ref m_Map, Convert.ToInt32(m_ViewBase.DrawingID));
                m_TunnlFea.GeoName = m_DispText;
                m_TunnlFea.ProApplyType = EnumOIMSElementType.ProDesignRoadway;
                m_TunnlFea.ShapeType = EnumOIMSShapeType.LineZX;
                m_TunnlFea.Shape = (object)m_CenterLine;
                // Save comes before registration because the drawing's shape list and m_ElementID
                // are both keyed by ObjID as it stands after saving. Assigning through the sorted
                // list's indexer replaces an earlier entry with that key rather than adding a
                // second one.
                m_TunnlFea.Save();


                //绘制图元
                m_TunnlFea.DrawToMap();
                //添加到已有图元
                m_ViewBase.OIMSDrawing.ProShapeClass[EnumOIMSElementType.ProDesignRoadway][m_TunnlFea.ObjID] = (IOIMSShape)m_TunnlFea;
                //给图元ID赋值
                m_ElementID = m_TunnlFea.ObjID.ToString();

                Rectangle r = m_CenterLine.Extent;
                // The view zooms to the line's extent enlarged by a factor of 1.2, and that
                // rectangle is kept in the static ExtRectSave.
                r.ScaleRectangle(1.2);  //利用Rectangle的方法来实现对extent的缩放
                m_Map.Extent = r;
                ExtRectSave = r;

                //如果为新建，保存矩形的中线，供提前发生交汇的设计巷道处理使用
                if (m_HasSaveMLine == true)
                {
                    // When reached from SaveNewInfo this block always runs: the line is registered
                    // by ObjID, then intersection processing runs over every design roadway shape
                    // in the drawing.
                    SortedList<int, IOIMSShape> d_TunnlDICol = m_ViewBase.OIMSDrawing.ProShapeClass[EnumOIMSElementType.ProDesignRoadway];
                    TunLinePlanformViewElement.Instance.FunAddTunLineByID(m_TunnlFea.ObjID, m_ViewBase.OIMSDrawing, m_Map);
                    TunLinePlanformViewElement.Instance.FunAddTunIntsectProc(ref d_TunnlDICol, ref m_Map);
                }
            }
            catch (Exception ex)
            {
                // Wraps the original exception as the inner exception, adding its source to the
                // message.
                throw new Exception("在保存图层时出现错误:" + ex.Message + " 代码地址:" + ex.Source, ex);
            }
        }

        /// <summary>
        /// Saves an edited element. The shared tunnel line for this ID is removed first and
        /// re-added from the edited line, and then intersections and table attributes are
        /// refreshed. A null centre line deletes the element instead.
        /// </summary>
        protected override void SaveModifyInfo()
        {
            try
            {
                //1.删除修改前的设计巷道中线
                TunLinePlanformViewElement.Instance.FunRemoveTunLineByID(Convert.ToInt32(m_ElementID), m_Map);
                //定位当前的设计巷道
                if (m_CenterLine != null)
                    m_Map.Extent = m_CenterLine.Extent; 
                else
                {
                    // With no centre line, the view falls back to the last extent stored by any
                    // instance, or stays as it is.
                    if (ExtRectSave != null)
                        m_Map.Extent = ExtRectSave.Extent;
                    else
                        m_Map.Extent = m_Map.Extent;//保持当前视图不变
                }
                // A null line means deletion: Delete runs, FunDelTunInsectProc is called for this
                // ID, and nothing below runs.
                if (m_CenterLine == null)
                {
                    Delete();
                    TunLinePlanformViewElement.Instance.FunDelTunInsectProc(m_ElementID, m_Map);
                    return;
                }
                else if (m_CenterLine != null)
                {
                    m_TunnlFea.Shape = (object)m_CenterLine;
                    m_TunnlFea.Save();
                    // Intersection processing is then redone with the new line against the records
                    // of the PlanformViewLine layer. The table attributes for this drawing and
                    // element ID are saved last.
                    TunLinePlanformViewElement.Instance.FunAddTunLineByID(Convert.ToInt32(m_ElementID), m_ViewBase.OIMSDrawing, m_Map);
                }


                //2.添加修改后的设计巷道的信息
                TunLinePlanformViewElement.Instance.FunModiTunIntsectProc(m_CenterLine,m_ElementID,((IMoMapLayer)m_LayerCol["PlanformViewLine"]).Records, ref m_Map);


                //3.存储巷道表属性
                m_TunInfo = new TunnlProInfo(m_ViewBase.DrawingID, Convert.ToInt32(m_ElementID));
                m_TunInfo.Save();
            }
            catch (Exception ex)
            {
                // Keeps the original as the inner exception.
                throw new Exception("保存修改巷道时出现错误:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 绘制巷道右边线
        /// </summary>
        /// <param name="MidTunnLine">记录巷道中线的数据集对象</param>
        /// <returns>返回创建好的巷道右边线数据集参数</returns>
        private Line CreateRightTunn(Line MidTunnLine)
        {
            try
            {
                Line RightTunnLine = new LineClass();
                Points PntsCol = (Points)MidTunnLine.Parts.Item(0);

                double DeltaX = 0.0;
                double Radian = 0.0;

                // Fewer than two vertices gives an empty line with no parts.
                if (PntsCol.Count <= 1)
                    return RightTunnLine;
                Points RightPntsCol = new PointsClass();
                for (int i = 1; i < PntsCol.Count; i++)
                {
                    Point OldP = PntsCol.Item(i - 1);
                    Point NewP = PntsCol.Item(i);
                    // Each segment's slope gives an angle in (-π/2, π/2), and the offset point
                    // sits half the width from the segment's start, perpendicular to it. E.g. for
                    // (0,0)→(10,0) the slope is 0, the angle is 0 and the right point is (0,
                    // -2.5). Atan ignores the direction of travel, so (10,0)→(0,0) also gets (10,
                    // -2.5). A vertical segment divides by zero to ±infinity, giving ±π/2. A
                    // zero-length segment, such as the doubled first vertex, gives 0/0 = NaN.
                    DeltaX = (NewP.Y - OldP.Y) / (NewP.X - OldP.X);
                    Radian = Math.Atan(DeltaX);
                    Point RPT = new PointClass();
                    RPT.X = OldP.X + m_TunWid / 2.0 * Math.Sin(Radian);
                    RPT.Y = OldP.Y - m_TunWid / 2.0 * Math.Cos(Radian);
                    RightPntsCol.Add(RPT);
                }
                // The last vertex has no following segment, so it reuses the angle of the final
                // segment.
                Point RPTF = new PointClass();
                Point PntF = PntsCol.Item(PntsCol.Count - 1);
                RPTF.X = PntF.X + m_TunWid / 2.0 * Math.Sin(Radian);
                RPTF.Y = PntF.Y - m_TunWid / 2.0 * Math.Cos(Radian);
                RightPntsCol.Add(RPTF);
                RightTunnLine.Parts.Add(RightPntsCol);
                return RightTunnLine;
            }
            catch (Exception ex)
            {
                throw new Exception("创建巷道左帮出错:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 绘制巷道左边线
        /// </summary>
        /// <param name="MidTunnLine">记录巷道中线的数据集对象</param>
        /// <returns>返回创建好的巷道左边线数据集参数</returns>
        private Line CreateLeftTunn(Line MidTunnLine)
        {
            try
            {
                Line LeftTunnLine = new LineClass();
                Points PntsCol = (Points)MidTunnLine.Parts.Item(0);

                double DeltaX = 0.0;
                double Radian = 0.0;

                if (PntsCol.Count <= 1)
                    return LeftTunnLine;
                Points LeftPntsCol = new PointsClass();
                for (int i = 1; i < PntsCol.Count; i++)
                {
                    Point OldP = PntsCol.Item(i - 1);
                    Point NewP = PntsCol.Item(i);
                    // Mirrors CreateRightTunn with the signs reversed, so (0,0)→(10,0) gives the
                    // left point (0, 2.5). Vertical and zero-length segments behave the same way.
                    DeltaX = (NewP.Y - OldP.Y) / (NewP.X - OldP.X);
                    Radian = Math.Atan(DeltaX);
                    Point LPT = new PointClass();
                    LPT.X = OldP.X - m_TunWid / 2.0 * Math.Sin(Radian);
                    LPT.Y = OldP.Y + m_TunWid / 2.0 * Math.Cos(Radian);
                    LeftPntsCol.Add(LPT);
                }
                // Like the right side, the last vertex reuses the final segment's angle.
                Point LPTF = new PointClass();
                Point PntF = PntsCol.Item(PntsCol.Count - 1);
                LPTF.X = PntF.X - m_TunWid / 2.0 * Math.Sin(Radian);
                LPTF.Y = PntF.Y + m_TunWid / 2.0 * Math.Cos(Radian);
                LeftPntsCol.Add(LPTF);
                LeftTunnLine.Parts.Add(LeftPntsCol);
                return LeftTunnLine;
            }
            catch (Exception ex)
            {
                throw new Exception("创建巷道左帮出错:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 保存矩形设计巷道
        /// </summary>
        protected override void SaveNewInfo()
        {
            //清除中线历史记录
            if (TunLinePlanformViewElement.Instance.m_GeoCurrMLine.ContainsKey("ToFinishMLine"))
            {
                // Each tracking event is removed from the map before its entry is dropped, because
                // the removal needs the stored index.
                m_Map.TrackingLayer.RemoveEvent(TunLinePlanformViewElement.Instance.m_GeoCurrMLine["ToFinishMLine"].index);
                TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Remove("ToFinishMLine");
            }
            if (TunLinePlanformViewElement.Instance.m_GeoCurrMLine.ContainsKey("moveMLine"))
            {
                m_Map.TrackingLayer.RemoveEvent(TunLinePlanformViewElement.Instance.m_GeoCurrMLine["moveMLine"].index);
                TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Remove("moveMLine");
            }
            // Clear then drops every remaining entry, including any line stored under this
            // element's ID, without removing tracking events for them.
            TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Clear();
            // Must be set before CreateElementDrawingInfo, which reads it to decide whether to
            // register the line and run intersection processing.
            m_HasSaveMLine = true;
            CreateElementDrawingInfo();
        }

        /// <summary>
        /// 将巷道图元设置为选择集
        /// </summary>
        protected override object FunSetThisSelect()
        {
            try
            {
                // Earlier selection events are cleared first, because adding the same keys again
                // would throw.
                if (m_GeoEventCol.Count > 0)
                {
                    ClearSelect();
                }
                if (m_CenterLine != null)
                {
                    if (m_CenterLine.Parts.Count > 0)
                    {
                        Points pts = m_CenterLine.Parts.Item(0) as Points;
                        // One marker event (style 0) is added per vertex of the first part, keyed
                        // by its index.
                        for (int i = 0; i < pts.Count; i++)
                        {
                            Point p1 = pts.Item(i);
                            GeoEvent ge1 = m_Map.TrackingLayer.AddEvent(p1, 0);
                            m_GeoEventCol.Add(i.ToString(), ge1);
                        }
                    }
                    // The whole line is added with style 7 under ElementID + "zhongxian", the key
                    // that ClearSelect removes first.
                    GeoEvent geomid = m_Map.TrackingLayer.AddEvent(m_CenterLine, 7);
                    m_GeoEventCol.Add(this.m_ElementID + "zhongxian", geomid);
                }
                // Returns this whether or not a centre line exists; only an exception falls
                // through to the base selection.
                return this;
            }
            catch (Exception)
            { 
                
            }
            return base.FunSetThisSelect();
        }

        /// <summary>
        /// 绘制中线添加节点函数
        /// </summary>
        /// <param name="X">X方向坐标</param>
        /// <param name="Y">Y方向坐标</param>
        /// <param name="Z">Z方向坐标</param>
        public void AddCenterLinePoint(double X, double Y, double Z)
        {
            try
            {
                Point pnt = new PointClass();
                pnt.X = X;
                pnt.Y = Y;
                pnt.Z = Z;
                Line tempm_centerline = m_CenterLine;
                Points pp;
                // The first point is added twice. The first copy stays fixed, and the second is
                // the floating end that mouse moves drag.
                if (tempm_centerline.Parts.Count == 0)
                {
                    pp = new PointsClass();
                    pp.Add(pnt);
                    pp.Add(pnt);
                    tempm_centerline.Parts.Add(pp);
                }
                else
                {
                    // Later points go into the last part: the floating end is pinned at the new
                    // point and a fresh floating copy is appended. E.g. [A, M] after moving to M
                    // becomes [A, B, B] after clicking B.
                    pp = tempm_centerline.Parts.Item(tempm_centerline.Parts.Count - 1) as Points;
                    //当有新节点产生时，把上一个节点替换
                    pp.Set(pp.Count - 1, pnt);
                    pp.Add(pnt);
                }
                //如果为空，则添加新事件；如果不为空，修改已存在事件对象
                if (m_tempGeoCLine == null)
                {
                    // The temporary line is created once, with style 4; after that only its shape
                    // is replaced.
                    m_tempGeoCLine = m_GeoSelector.AddSelectLine(tempm_centerline, 4);
                }
                else
                {
                    m_tempGeoCLine.shape = tempm_centerline;
                }
                // The base is told about the vertex at index pp.Count - 1, the floating end.
                // Exceptions in this method are swallowed, so a failed click gives the caller no
                // sign.
                base.SendVertexModifyMessage(pnt, pp, pp.Count - 1);

            }
            catch
            { }
        }

        public override void ClearSelect()
        {
            try
            {
                if (m_GeoEventCol.Count > 0)
                {
                   
                    // The whole-line entry is removed by key first. If that key is absent, the
                    // lookup throws and the empty catch leaves the vertex events on the map.
                    // Otherwise the loop removes the remaining vertex events before the list is
                    // cleared.
                    m_Map.TrackingLayer.RemoveEvent(m_GeoEventCol[this.m_ElementID + "zhongxian"].index);
                    m_GeoEventCol.Remove(this.m_ElementID + "zhongxian");
                    for (int i = 0; i < m_GeoEventCol.Count; i++)
                    {
                        m_Map.TrackingLayer.RemoveEvent(m_GeoEventCol.Values[i].index);
                    }
                    m_GeoEventCol.Clear();
                }
            }
            catch { }
        }

        public override void DisposeObj()
        {
            // Detaches the three map handlers that the constructor attaches for a new element.
            this.m_Map.MouseDownEvent -= new MouseDownEventHandler(DesignTunnlPlanformElement_MouseDownEvent);
            this.m_Map.MouseMoveEvent -= new MouseMoveEventHandler(pMap_MouseMoveEvent);
            this.m_Map.DblClick -= new EventHandler(pMap_DblClick);
            // The selection events stay on the map when m_IsRemainSele is set.
            if (!this.m_IsRemainSele)
               ClearSelect();
        }

    }
}
