/*
 * Lets a user draw a tunnel centre line on a map control by clicking vertices, shows a moving
 * segment from the last vertex to the cursor, and ends drawing on double-click. In new mode the
 * constructor subscribes the mouse handlers and may reuse a pending centre line held by the shared
 * TunLinePlanformViewElement instance under the key "ToFinishMLine". Otherwise it reads the centre
 * line back from the "PlanformViewLine" layer by ElementID. Temporary graphics live on the map's
 * tracking layer and are tracked in m_GeoEventCol (selection markers) and in the shared
 * m_GeoCurrMLine list ("moveMLine", "ToFinishMLine"), so DblClick and ClearSelect must remove
 * them. Saving writes layer records under a freshly scanned id and then asks the shared instance
 * to rebuild its tunnel lines and intersections. DisposeObj unsubscribes the handlers.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;
using System.Windows.Forms;
using System.Collections;

namespace IXVOTEC.OIMS.Drawing
{
    public class ConstractTunnelPlanformElement : ElementPlanformView
    {
        #region 类属性及变量
        /// <summary>
        /// 巷道信息
        /// </summary>
        private Base.TunnlProInfo m_TunInfo = null;
        
        /// <summary>
        /// 临时长度 
        /// </summary>
        private double m_TunnLen = 30;

        /// <summary>
        /// 临时宽度
        /// </summary>
        private double m_TunnWid = 4;

        /// <summary>
        /// 巷侧帮线
        /// </summary>
        private Line m_LeftTunnLine = null;

        /// <summary>
        /// 巷道右帮
        /// </summary>
        private Line m_RightTunnLine = null;

        /// <summary>
        /// 巷道中线
        /// </summary>
        private Line m_CenterTunnLine = null;

        /// <summary>
        /// 巷道中点线
        /// </summary>
        private Line m_TunnLine = null;

        /// <summary>
        /// 中点线分段集
        /// </summary>
        private Points m_MLinePts = null;

        /// <summary>
        /// 工作面当前图层
        /// </summary>
        private MapLayer m_CurrLyr;

        /// <summary>
        /// 临时点
        /// </summary>
        private Point m_InputPt = null;

        /// <summary>
        /// 动态线临时变量
        /// </summary>
        private GeoEvent m_tempGeoCLine = null;

        /// <summary>
        /// 是否移动
        /// </summary>
        private bool m_IsMove = true;

        /// <summary>
        /// 是否增加新顶点
        /// </summary>
        private bool m_IsToAddNewPt = false;

        /// <summary>
        /// 是否启用智能捕捉工具
        /// </summary>
        protected bool m_IsSnap = false;

        /// <summary>
        /// 是否已经存入中点线
        /// </summary>
        private bool m_HasSaveMLine = false;

        /// <summary>
        /// 选中状态下的追踪图元集
        /// </summary>
        protected SortedList<string, GeoEvent> m_GeoEventCol = new SortedList<string, GeoEvent>(0);

        /// <summary>
        /// Assigned only through CtlSnapMngrProp. It must be set before m_IsSnap is turned on,
        /// because the snap move handler and FunMarkCurrPos call it without a null check.
        /// </summary>
        protected CtlSnapManager m_CtlSnapMngr;
        #endregion

        #region 类构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="strElementID">图形对象</param>
        /// <param name="pView">平面图</param>
        /// <param name="LayerCol">图层列表</param>
        /// <param name="pMap">显示控件</param>
        /// <param name="IsCreateNew">是否新增</param>
        public ConstractTunnelPlanformElement(string strElementID, IViewBase pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.enumTunnel, pView, LayerCol, ref pMap, IsCreateNew)
        {
            //图层初始化
            m_CurrLyr = LayerCol["PlanformViewLine"];
                       
            //初始化工作面
            m_TunnLine = new LineClass();

            // The mouse handlers and the left, right and centre lines are set up only when m_isNew
            // is true; otherwise the centre line is loaded from the layer by ElementID instead.
            if (m_isNew)
            {
                //绑定鼠标事件                 
                pMap.MouseDownEvent += new MouseDownEventHandler(pMap_MouseDownEvent);
                // Both move handlers go on the same event and are invoked in subscription order,
                // so the snap marker is drawn before the moving segment is rebuilt on each mouse
                // move.
                pMap.MouseMoveEvent += new MouseMoveEventHandler(pMap_Snap_MouseMoveEvent);
                pMap.MouseMoveEvent += new MouseMoveEventHandler(pMap_MouseMoveEvent);
                // Double-click is the only way shown here to end drawing: it sets m_IsStopDrawing,
                // which later mouse-downs check.
                pMap.DblClick += new EventHandler(pMap_DblClick);
                                 
                // The side lines start empty. Within this class they change only through
                // LeftTunnLineProp and RightTunnLineProp, and CopyElementCutViewToLayers writes
                // whatever they hold.
                m_LeftTunnLine = new LineClass();
                m_RightTunnLine = new LineClass();
                // Reusing the shape of the shared "ToFinishMLine" event means clicks here extend
                // that pending line instead of starting a new one. The tracking graphic itself is
                // removed later in pMap_DblClick.
                if (TunLinePlanformViewElement.Instance.m_GeoCurrMLine.ContainsKey("ToFinishMLine"))
                    m_CenterTunnLine = (Line)TunLinePlanformViewElement.Instance.m_GeoCurrMLine["ToFinishMLine"].shape;
                else
                    m_CenterTunnLine = new LineClass();
            }
            else
            {
                //重新赋值数据
                FunGetElementInfo();
            }            
        }

        /// <summary>
        /// 巷道左帮
        /// </summary>
        public Line LeftTunnLineProp
        {
            get { return m_LeftTunnLine; }
            set { m_LeftTunnLine = value; }
        }

        /// <summary>
        /// 巷道右帮
        /// </summary>
        public Line RightTunnLineProp
        {
            get { return m_RightTunnLine; }
            set { m_RightTunnLine = value; }
        }

        /// <summary>
        /// 巷道中线
        /// </summary>
        public Line CenterTunnLineProp
        {
            // Setting this to null makes SaveModifyInfo delete the element's records and tunnel
            // info instead of updating them.
            get { return m_CenterTunnLine; }
            set { m_CenterTunnLine = value; }
        }

        /// <summary>
        /// 是否增加新顶点
        /// </summary>
        public bool IsAddNewPtProp
        {
            // Set to true after every accepted mouse-down and reset to false on double-click.
            get { return m_IsToAddNewPt; }
            set { m_IsToAddNewPt = value; }
        }

        /// <summary>
        /// 使能捕捉
        /// </summary>
        public bool IsSnapProp
        {
            // While true, every mouse move converts the cursor to map coordinates, draws a mouse
            // snap symbol and calls m_CtlSnapMngr.Snap.
            get { return m_IsSnap; }
            set { m_IsSnap = value; }
        }

        /// <summary>
        /// 捕捉管理器
        /// </summary>
        public CtlSnapManager CtlSnapMngrProp
        {
            get { return m_CtlSnapMngr; }
            set { m_CtlSnapMngr = value; }
        }
        #endregion

        #region 类方法

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="strValue">原始值</param>
        /// <returns>转义后的值</returns>
        private static string FunEscapeSqlText(string strValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; for
            // example a'b becomes a''b. Null stays null, and string concatenation then turns it
            // into an empty literal ''.
            return strValue == null ? null : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 显示智能捕捉结果
        /// </summary>
        /// <param name="CurrPos">当前坐标点</param>
        private void FunMarkCurrPos(Point CurrPos)
        {
            // Draws the mouse-type snap symbol at CurrPos on m_Map. The caller passes map
            // coordinates, not screen pixels.
            m_CtlSnapMngr.DrawSnapPtSymbol(m_Map, CurrPos, EnumSnapPointType.enumMouse); 
        }

        /// <summary>
        /// 光标移动捕捉点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pMap_Snap_MouseMoveEvent(object sender, MouseMoveEventArgs e)
        {
            // The event gives screen pixels, so the point is converted with ToMapPoint before it
            // is marked and snapped.
            if (m_IsSnap)
            {
                Point pMouse = (Point)m_Map.ToMapPoint((float)e.x, (float)e.y);
                FunMarkCurrPos(pMouse);
                m_CtlSnapMngr.Snap(m_Map, pMouse);                
            }
        }

        /// <summary>
        /// 结束绘图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pMap_DblClick(object sender, EventArgs e)
        {
            try
            {
                // Clearing m_IsMove stops pMap_MouseMoveEvent from drawing the moving segment, and
                // m_IsStopDrawing makes pMap_MouseDownEvent ignore further clicks.
                m_IsMove = false;
                m_IsToAddNewPt = false; //标记不增加顶点
                m_IsStopDrawing = true; //停止绘图
               
                //清除临时划线
                if (m_tempGeoCLine != null)
                {
                    // The field is nulled after removal so a later move handler never removes the
                    // same tracking index twice.
                    m_Map.TrackingLayer.RemoveEvent(m_tempGeoCLine.index);
                    m_tempGeoCLine = null;
                }

                // The pending line is removed from the tracking layer and from the shared list, so
                // another element will not reuse it as its starting centre line.
                if (TunLinePlanformViewElement.Instance.m_GeoCurrMLine.ContainsKey("ToFinishMLine"))
                {
                    m_Map.TrackingLayer.RemoveEvent(TunLinePlanformViewElement.Instance.m_GeoCurrMLine["ToFinishMLine"].index);
                    TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Remove("ToFinishMLine");
                }
                if (TunLinePlanformViewElement.Instance.m_GeoCurrMLine.ContainsKey("moveMLine"))
                {
                    // The "moveMLine" entry is removed from the tracking layer only when its
                    // stored index is not -1, and it is dropped from the shared list either way.
                    int SVPointsIndex = TunLinePlanformViewElement.Instance.m_GeoCurrMLine["moveMLine"].index;
                    if (SVPointsIndex != -1)
                        m_Map.TrackingLayer.RemoveEvent(SVPointsIndex);
                    TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Remove("moveMLine");
                }
                // Clear also drops any other keys the shared list still holds, so after a
                // double-click the shared list is empty.
                TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Clear();
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept, with a note that clearing
                // the temporary centre line failed appended to it.
                throw new Exception(ex.Message + "清除临时中线错误");
            }
        }

        /// <summary>
        /// 显示中点线临时线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pMap_MouseMoveEvent(object sender, MouseMoveEventArgs e)
        {
            // m_IsMove starts true and is cleared only on double-click, so the segment follows the
            // cursor from construction until drawing ends.
            if (m_IsMove)
            {
                Line theLineShape = new LineClass();
                Point TheRTpt = (Point)m_Map.ToMapPoint((float)e.x, (float)e.y);

                Point pTheSPt = new PointClass();
                Points pTrkPts = new PointsClass();

                Points pPts = null;
                // The segment starts at the last vertex of the first part. AddCenterLinePoint only
                // ever creates one part, so for lines built here that is the last clicked vertex.
                // With no vertices yet, the start is a freshly created PointClass.
                if (m_CenterTunnLine.Parts.Count > 0)
                    pPts = m_CenterTunnLine.Parts.Item(0);

                if (pPts != null && pPts.Count >= 1)
                {
                    pTheSPt = pPts.Item(pPts.Count - 1);
                }
                pTrkPts.Add(pTheSPt);
                pTrkPts.Add(TheRTpt);
                theLineShape.Parts.Add(pTrkPts);

                // The previous segment is removed before the new one is added, so at most one
                // moving segment is on the tracking layer.
                if (m_tempGeoCLine != null)
                    m_Map.TrackingLayer.RemoveEvent(m_tempGeoCLine.index);

                m_tempGeoCLine = m_Map.TrackingLayer.AddEvent(theLineShape, 4);
                // SortedList.Add throws on a duplicate key, so the old "moveMLine" entry is
                // removed first. This keeps the shared list pointing at the current segment for
                // pMap_DblClick.
                if (TunLinePlanformViewElement.Instance.m_GeoCurrMLine.ContainsKey("moveMLine"))
                    TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Remove("moveMLine");
                TunLinePlanformViewElement.Instance.m_GeoCurrMLine.Add("moveMLine", m_tempGeoCLine);

                theLineShape = null;
            }
        }

        /// <summary>
        /// 地图鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pMap_MouseDownEvent(object sender, MouseDownEventArgs e)
        {
                // After a double-click sets m_IsStopDrawing, clicks are ignored. Otherwise the
                // click is converted to map coordinates, appended as a centre-line vertex, and
                // m_IsToAddNewPt is set.
                if (m_IsStopDrawing)
                {
                    return;
                }
                //获取当前点空间的坐标
                m_InputPt = m_Map.ToMapPoint((float)e.x, (float)e.y);

                //生成中心线顶点
                AddCenterLinePoint(m_InputPt.X, m_InputPt.Y);

                //标记可以添加，否则鼠标移动中会自动增加顶点
                m_IsToAddNewPt = true;
        }
        
        /// <summary>
        /// 添加中心线点
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void AddCenterLinePoint(double X, double Y)
        {
            // Public, so vertices can also be entered by coordinates. Any exception is swallowed,
            // in which case no vertex-modify message is sent.
            try
            {
                //生成中心线顶点
                Point CurPoint = new PointClass();
                CurPoint.X = X;
                CurPoint.Y = Y;

                Line LMovPath = m_CenterTunnLine;
                Points lpts = null;
                // An empty line gets a new part holding the single point. Otherwise the point is
                // appended to the last part, and that part is also kept in m_MLinePts.
                if (LMovPath.Parts.Count == 0)
                {
                    lpts = new PointsClass();
                    lpts.Add(CurPoint);
                    LMovPath.Parts.Add(lpts);
                }
                else
                {
                    lpts = (Points)LMovPath.Parts.Item(LMovPath.Parts.Count - 1);
                    lpts.Add(CurPoint);
                    m_MLinePts = lpts;
                }

                // The index passed is that of the new vertex. For example, after the third click
                // the part holds 3 points and index 2 is sent with the point and its part.
                base.SendVertexModifyMessage(CurPoint, lpts, lpts.Count - 1);                
            }
            catch
            { }
        }

        /// <summary>
        /// 绕当前中点线，调入相应的要素、图形、图元
        /// </summary>
        private void FunGetElementInfo()
        {            
            // m_CurrLyr is assigned at the top of the constructor before this runs, so the search
            // has a layer.
            string SQL = "\"ElementID\"='" + FunEscapeSqlText(m_ElementID) + "'";

            //获取当前图层下的所有记录集
            Recordset pRecordset = m_CurrLyr.SearchExpression(SQL);
            // Each matching record overwrites m_CenterTunnLine, so the last match's Shape wins.
            // With no match, the field keeps its initial null, which SaveModifyInfo treats as a
            // request to delete.
            while (!pRecordset.EOF)
            {
                m_CenterTunnLine = (Line)pRecordset.Fields.Item("Shape").Value;
                pRecordset.MoveNext();
            }            
        }

        /// <summary>
        /// 选择当前要素对象
        /// </summary>
        /// <returns>返回当前要素对象</returns>
        protected override object FunSetThisSelect()
        {
            // Replaces any earlier markers with one tracking point per vertex of the first part
            // and one tracking event for the whole centre line. Returns this, or null if any step
            // throws.
            try
            {
                // Markers are cleared first because the keys reused below ("0", "1", … and the
                // line key) would make SortedList.Add throw on duplicates.
                if (m_GeoEventCol.Count > 0)
                {
                    ClearSelect();
                }

                if (m_CenterTunnLine != null)
                {
                    if (m_CenterTunnLine.Parts.Count > 0)
                    {
                        Points pts = (Points)m_CenterTunnLine.Parts.Item(0);
                        Point pt = null;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            pt = pts.Item(i);
                            GeoEvent iNewGeoEvent = m_Map.TrackingLayer.AddEvent(pt, 0);
                            // Keys are vertex indexes as strings, so SortedList orders them as
                            // text ("10" before "2"). ClearSelect removes all of them, so the
                            // order does not matter.
                            m_GeoEventCol.Add(i.ToString(), iNewGeoEvent);
                        }
                    }
                    GeoEvent iLineGeoEvent = m_Map.TrackingLayer.AddEvent(m_CenterTunnLine, 7);
                    // ClearSelect looks up the line event by this same ElementID-based key.
                    m_GeoEventCol.Add(m_ElementID + "zhongxian", iLineGeoEvent);
                }

                return this;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 清除元素对象的临时追踪
        /// </summary>
        public override void ClearSelect()
        {
            try
            {
                // The line event is removed by its key first. Every remaining entry is then a
                // vertex marker and is removed by index before the collection is cleared.
                // FunSetThisSelect adds the line key in the same pass as the vertex markers.
                if (m_GeoEventCol.Count > 0)
                {                                      
                        //清除临时状态下，中线
                        m_Map.TrackingLayer.RemoveEvent(m_GeoEventCol[m_ElementID + "zhongxian"].index);
                        m_GeoEventCol.Remove(m_ElementID + "zhongxian");

                        for (int i = 0; i < m_GeoEventCol.Count; i++)
                        {
                            //清除临时状态下，中线的顶点
                            m_Map.TrackingLayer.RemoveEvent(m_GeoEventCol.Values[i].index);
                        }
                        m_GeoEventCol.Clear();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 删除当前工作面的所有图元
        /// </summary>
        public override void Delete()
        {
            // Removes the layer records holding this element's centre line, then the tunnel info
            // for this drawing and element, and finally detaches handlers via DisposeObj.
            try
            {
                //生成sql条件
                string sql = "\"ElementID\"='" + FunEscapeSqlText(m_ElementID) + "' AND \"ShapeType\"=" + ((int)EnumOIMSElmentShapeType.enumTuCenterMLine);
                Recordset pRecordset = m_CurrLyr.SearchExpression(sql);                
                if (pRecordset.Updatable)
                {
                    m_CurrLyr.RemoveRelates();
                    pRecordset.Edit();
                    // Each record in the filtered set is deleted in turn until EOF, inside one
                    // Edit/StopEditing pair.
                    while (!pRecordset.EOF)
                    {
                        pRecordset.Delete();
                        pRecordset.MoveNext();
                    }
                   
                    pRecordset.StopEditing();
                }
                // Convert.ToInt32 requires m_ElementID to be numeric. A non-numeric id throws, and
                // the catch rethrows it with only its message.
                m_TunInfo = new IXVOTEC.OIMS.Base.TunnlProInfo(m_ViewBase.DrawingID, Convert.ToInt32(m_ElementID));
                m_TunInfo.Delete();
                DisposeObj();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 生成新ID
        /// </summary>
        /// <returns></returns>
        private int FunGetElementID()
        {
            // Scans every record and keeps one more than the largest id seen. For example, ids 3,
            // 7, 5 give -1→4, 4→8, then 5 is skipped, so the result is 8. A null or empty
            // recordset yields -1. The result is also written to m_ElementID.
            int iID = -1;
            Recordset pRs = m_CurrLyr.Records;
            if (pRs != null)
            {
                while (!pRs.EOF)
                {
                    if (iID <= (int)pRs.Fields.Item("id").Value)
                        iID = (int)pRs.Fields.Item("id").Value + 1;
                    pRs.MoveNext();
                }
            }
            m_ElementID = iID.ToString();
            return iID;
        }

        /// <summary>
        /// 保存新增的对象
        /// </summary>
        /// <param name="CurrRec">当前记录集</param>
        /// <param name="NewObj">当前图形</param>
        /// <param name="strDrawingID">当前图ID</param>
        /// <param name="EleShpType">当前图形类型</param>
        /// <param name="strWKFaceID">当前工作面ID</param>
        /// <param name="strDispName">当前图形名称</param>
        /// <param name="DViewType">当前视图类型</param>
        /// <param name="EleType">当前要素类型</param>
        /// <param name="DType">当前图形类型</param>
        private void FunSaveNewObjInfo(Recordset CurrRec, Object NewObj, String strDrawingID, EnumOIMSElmentShapeType EleShpType, string strWKFaceID, string strDispName, EnumDrawingViewType DViewType, EnumOIMSElementType EleType, EnumDrawingType DType)
        {
            //获取当前图层内的新ID
            m_ElementID = FunGetElementID().ToString();

            // When the recordset is not updatable nothing is written and m_HasSaveMLine stays as
            // it was, but m_ElementID has already been replaced by the call above.
            if (CurrRec.Updatable)
            {
                //数据入库
                CurrRec.AddNew();
                // This second scan also reassigns m_ElementID, and that value is what the
                // ElementID field receives further down.
                CurrRec.Fields.Item("id").Value = FunGetElementID();
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.enumShape)).Value = NewObj;
                // The flag is set only when the shape field reads back non-null. SaveNewInfo uses
                // it to decide whether to register the new tunnel line with the shared instance.
                if (CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.enumShape)).Value != null)
                    m_HasSaveMLine = true;
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.enumDrawingID)).Value = strDrawingID;
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.enumShapeType)).Value = (int)EleShpType;
                CurrRec.Fields.Item("WKFaceID").Value = strWKFaceID;
                CurrRec.Fields.Item("DispName").Value = strDispName;
                CurrRec.Fields.Item("ViewType").Value = DViewType;
                CurrRec.Fields.Item("EleType").Value = (int)EleType;
                CurrRec.Fields.Item("DWType").Value = DType;
                CurrRec.Fields.Item("ElementID").Value = m_ElementID;
                CurrRec.Update();
                // Editing is stopped after each record, so one recordset can take several calls in
                // a row, as CopyElementCutViewToLayers does.
                CurrRec.StopEditing();
            }
        }

        /// <summary>
        /// 保存修改的对象
        /// </summary>
        /// <param name="ModifyObj">修改的图形</param>
        /// <param name="EleType">当前要素类型</param>
        /// <param name="EleShpType">当前图形类型</param>
        private void FunSaveModifyObjInfo(Object ModifyObj, EnumOIMSElementType EleType, EnumOIMSElmentShapeType EleShpType)
        {
            //生成查询sql串
            Recordset pRecordset = m_CurrLyr.SearchExpression(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.enumEleType) + "=" + (int)EleType + " AND " + ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.enumShapeType) + "=" + (int)EleShpType);
            if (pRecordset.Updatable)
            {
                pRecordset.Edit();
                pRecordset.Fields.Item("Shape").Value = ModifyObj;
                pRecordset.Update();
                pRecordset.StopEditing();
            }
        }

        /// <summary>
        /// 判断节点附近X米的点
        /// </summary>
        /// <param name="CurrLine">当前线</param>
        /// <param name="CurrPt">给定的点</param>
        /// <param name="NodePartIdx">顶点对应的线段ID</param>
        /// <param name="NodePointIdx">顶点ID</param>
        /// <param name="NearPt">顶点</param>
        /// <returns>是否在点附近</returns>
        private bool FunIsNearPoint(Line CurrLine, Point CurrPt, out int NodePartIdx, out int NodePointIdx, out Point NearPt)
        {
            NodePartIdx = -1;
            NodePointIdx = -1;
            NearPt = null;
            try
            {
                for (int i = 0; i < CurrLine.Parts.Count; i++)
                {
                    Points lpts = (Points)CurrLine.Parts.Item(i);
                    for (int j = 0; j < lpts.Count; j++)
                    {
                        Point pTmpPt = lpts.Item(j);
                        if (pTmpPt.DistanceTo(CurrPt) < m_Map.FullExtent.Width / 200)
                        {
                            NodePartIdx = i;
                            NodePointIdx = j;
                            NearPt = pTmpPt;
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 复制工作面的位置到视图中的图层
        /// </summary>
        /// <param name="Layers">要视图图层列表</param>
        public override void CopyElementCutViewToLayers(SortedList<string, MapLayer> Layers)
        {
            // Writes the left side, right side and centre line as three new records. Each call
            // rescans m_CurrLyr for a new id and overwrites m_ElementID, so the finally block
            // restores the element's own id even when a save throws.
            string strOrigElementID = m_ElementID;
            try
            {
                Recordset CurrRec = Layers["PlanformViewLine"].Records;
                //添加左右边线
                FunSaveNewObjInfo(CurrRec, m_LeftTunnLine, m_ViewBase.DrawingID, EnumOIMSElmentShapeType.enumTuLeft, m_ViewBase.WorkFaceID, "巷道左帮", EnumDrawingViewType.enumPlanView, EnumOIMSElementType.enumTunnel, m_ViewBase.DrawingType);
                // New ids come from scanning m_CurrLyr, while the records are added to the
                // "PlanformViewLine" layer of the Layers argument.
                FunSaveNewObjInfo(CurrRec, m_RightTunnLine, m_ViewBase.DrawingID, EnumOIMSElmentShapeType.enumTuRight, m_ViewBase.WorkFaceID, "巷道右帮", EnumDrawingViewType.enumPlanView, EnumOIMSElementType.enumTunnel, m_ViewBase.DrawingType);
                // The centre line is saved last; the element's own ID is restored afterwards.
                FunSaveNewObjInfo(CurrRec, m_CenterTunnLine, m_ViewBase.DrawingID, EnumOIMSElmentShapeType.enumTuCenterMLine, m_ViewBase.WorkFaceID, "巷道中线", EnumDrawingViewType.enumPlanView, EnumOIMSElementType.enumTunnel, m_ViewBase.DrawingType);

                //重绘图层
                m_Map.RefreshLayer((short)m_LayerCol.IndexOfKey("PlanformViewLine"), m_CenterTunnLine.Extent);
            }
            catch (Exception ex)
            {
                // Only the message is kept; the finally block still restores the id.
                throw new Exception(ex.Message);
            }
            finally
            {
                m_ElementID = strOrigElementID;
            }
        }
        
        /// <summary>
        /// 保存新生成的对象信息
        /// </summary>
        protected override void SaveNewInfo()
        {
            // Writes the centre line as a new record and zooms to it. If the record was stored, it
            // registers the line with the shared tunnel instance and recomputes intersections over
            // all tunnel shapes.
            try
            {
                //生成新的图形，获取新ID
                Recordset CurrRec = m_CurrLyr.Records;
                FunSaveNewObjInfo(CurrRec, m_CenterTunnLine, m_ViewBase.DrawingID, EnumOIMSElmentShapeType.enumTuCenterMLine, m_ViewBase.WorkFaceID, "巷道中线", EnumDrawingViewType.enumPlanView, EnumOIMSElementType.enumTunnel, m_ViewBase.DrawingType);
                #region 放大绘制中的元素
                Rectangle SelRect = m_CenterTunnLine.Extent;
                // The extent is enlarged by 1.2, so a 100-unit-wide line extent becomes 120 wide.
                // This leaves a margin around the new element.
                SelRect.ScaleRectangle(1.2);
                m_Map.Extent = SelRect;
                // The enlarged extent is kept for SaveModifyInfo, which falls back to it when no
                // centre line exists.
                ExtRectForSave = SelRect;
                #endregion
                if (m_HasSaveMLine)
                {
                    #region 插入新中点线
                    // FullCol holds every tunnel shape of the drawing and is passed by ref to the
                    // intersection processing after the new line is added.
                    SortedList<int, IOIMSShape> FullCol = m_ViewBase.OIMSDrawing.ProShapeClass[EnumOIMSElementType.enumTunnel];
                    TunLinePlanformViewElement.Instance.FunAddTunLineByID(Convert.ToInt32(m_ElementID), m_ViewBase.OIMSDrawing, m_Map);
                    TunLinePlanformViewElement.Instance.FunAddTunIntsectProc(ref FullCol, ref m_Map);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances: it holds the zoom extent of whichever element
        /// most recently went through SaveNewInfo.
        /// </summary>
        private static Rectangle ExtRectForSave = null; 

        /// <summary>
        /// 保存修改的对象信息
        /// </summary>
        protected override void SaveModifyInfo()
        {
            try
            {
                //修改图形，移除当前编号的信息
                TunLinePlanformViewElement.Instance.FunRemoveTunLineByID(Convert.ToInt32(m_ElementID), m_Map);

                // Zoom order: the centre line's extent if it exists, otherwise the last saved
                // new-element extent, otherwise the whole layer.
                if (m_CenterTunnLine != null)
                    m_Map.Extent = m_CenterTunnLine.Extent;
                else
                {
                    if (ExtRectForSave != null)
                       m_Map.Extent = ExtRectForSave.Extent;
                    else
                        m_Map.Extent = m_CurrLyr.Extent;
                }

                // A null centre line means the element was emptied. Its records and tunnel info
                // are deleted, intersections are updated for the removed id, and nothing is
                // re-added.
                if (m_CenterTunnLine == null)
                {
                    Delete();
                    TunLinePlanformViewElement.Instance.FunDelTunInsectProc(m_ElementID, m_Map);
                    return;
                }

                if (m_CenterTunnLine != null)
                {
                    //生成sql条件
                    string sql = "\"ElementID\"='" + FunEscapeSqlText(m_ElementID) + "' AND \"ShapeType\"=" + ((int)EnumOIMSElmentShapeType.enumTuCenterMLine);
                    Recordset pRecordset = m_CurrLyr.SearchExpression(sql);                    
                    if (pRecordset.Updatable)
                    {
                        Line tmpLine = new LineClass();
                        m_CurrLyr.RemoveRelates();
                        pRecordset.Edit();
                        // tmpLine starts as an empty new line, so the first pass writes the shape
                        // and DispName and moves on. After that tmpLine is the same object as
                        // m_CenterTunnLine, so the next pass breaks. Only the first matching
                        // record is written.
                        while (!pRecordset.EOF)
                        {
                            if (tmpLine.Equals(m_CenterTunnLine))
                            {
                                break;
                            }
                            if (!tmpLine.Equals(m_CenterTunnLine))
                            {
                                //设定保存
                                pRecordset.Fields.Item("SHAPE").Value = m_CenterTunnLine;
                                tmpLine = m_CenterTunnLine;
                                // The display name comes from m_DispText, kept by the base class.
                                pRecordset.Fields.Item("DispName").Value = m_DispText;
                                pRecordset.Update();
                                pRecordset.MoveNext();
                            }
                        }
                        
                        pRecordset.StopEditing();
                    }

                    #region 插入新中点线
                    // The line is re-registered from the saved record, and intersections are
                    // recomputed against the layer's records for the changed centre line.
                    TunLinePlanformViewElement.Instance.FunAddTunLineByID(Convert.ToInt32(m_ElementID), m_ViewBase.OIMSDrawing, m_Map);
                    TunLinePlanformViewElement.Instance.FunModiTunIntsectProc(m_CenterTunnLine, m_ElementID, m_LayerCol["PlanformViewLine"].Records, ref m_Map);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        public override void DisposeObj()
        {
            // Removing a handler builds a new delegate for the same method and instance, which
            // matches the one added in the constructor. Removing one that was never added, as for
            // elements loaded with IsCreateNew false, does nothing.
            m_Map.MouseDownEvent -= new MouseDownEventHandler(pMap_MouseDownEvent);
            m_Map.MouseMoveEvent -= new MouseMoveEventHandler(pMap_Snap_MouseMoveEvent);
            m_Map.MouseMoveEvent -= new MouseMoveEventHandler(pMap_MouseMoveEvent);
            m_Map.DblClick -= new EventHandler(pMap_DblClick);
            // When the base flag m_IsRemainSele is true, the selection markers stay on the
            // tracking layer after disposal.
            if (!m_IsRemainSele)
                ClearSelect();
        }
        #endregion
    }
}
