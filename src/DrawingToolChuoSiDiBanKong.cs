/*
 * Draws a schematic of a work face's floor roadway, its drilling site, the coal seam and every
 * drill hole in m_MeaInfo, for a planform, profile or cutaway view. UseTool picks one of three
 * drawing methods by view type. Each method repeats the same set-up: it reads the first floor
 * roadway linked to the face plus the wind and machine tunnel IDs, finds the point BoreFyCutDis
 * along the floor roadway with GetPntAlongLine, and classifies that point against the face
 * quadrilateral. It then places each element by offsets from m_CoordinateX/Y. Drill lines go
 * through DrawDrill into m_GeoSelctor, and other shapes go to elements or the map's tracking
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// Drawing tool built once per map, measurement record, work face and view; all drawing happens
    /// in UseTool, after the constructor has fixed the base point.
    /// </summary>
    public class DrawingToolChuoSiDiBanKong : DrawingBaseTool
    {
        /// <summary>
        /// Face record rebuilt from the passed face's code; the drawing methods read it through a
        /// cast to OIMSCoalBaseInfo inside their try blocks, so a failing cast ends drawing with
        /// nothing shown.
        /// </summary>
        private IWorkFace m_WorkFace;
        /// <summary>
        /// Measurement record that supplies the cut distance, the drilling site size and side,
        /// CoalDis and the DrillList whose entries become drill lines.
        /// </summary>
        private FVCMeaInfo m_MeaInfo;
        /// <summary>
        /// Collects every drill line that DrawDrill builds, through AddSelectLine.
        /// </summary>
        private MOGeometrySelector m_GeoSelctor;
        /// <summary>
        /// 平面基准点X
        /// </summary>
        private double m_CoordinateX = 0.0;
        /// <summary>
        /// 平面基准点Y
        /// </summary>
        private double m_CoordinateY = 0.0;
        /// <summary>
        /// 底板抽孔(绘制)
        /// </summary>
        /// <param name="pMap"></param>
        /// <param name="pMeaInfo"></param>
        /// <param name="pWorkFace">工作面</param>
        /// <param name="pView">视图限定</param>
        public DrawingToolChuoSiDiBanKong(ref ESRI.MapObjects2.Core.AxMap pMap, ref FVCMeaInfo pMeaInfo, IWorkFace pWorkFace, IViewBase pView)
            : base(ref pMap, pView.OIMSDrawing, pView, EnumOIMSDrawingToolType.drawingChuoSiDiBanKong)
        {
            // The map is taken by ref and handed on, so the base tool, the selector and the drawn
            // elements all work on the same map control.
            m_MeaInfo = pMeaInfo;
            m_GeoSelctor = new MOGeometrySelector(ref pMap);
            // A face of type CoalFaceInfo is rebuilt as OIMSDugFaceInfo and any other type as
            // OIMSCoalBaseInfo, both keyed only by WorkFaceCode.
            if (pWorkFace.WorkFaceType == EnumWorkFaceType.CoalFaceInfo)
            {
                m_WorkFace = new OIMSDugFaceInfo(pWorkFace.WorkFaceCode);
            }
            else
            {
                m_WorkFace = new OIMSCoalBaseInfo(pWorkFace.WorkFaceCode);
            }
            // Only a planform view moves the base point; section and cutaway views keep it at (0,
            // 0) and draw their elements around the origin.
            if (m_View.DrawingViewType == EnumDrawingViewType.eDVTPlanform)
            {
                // Fixed planform base point; every planform element below is placed as an offset
                // from these two values.
                m_CoordinateX = 39514930;
                m_CoordinateY = 3712618;
            }
            else if (m_View.DrawingViewType == EnumDrawingViewType.eDVTSection)
            {
                return;
            }
        }
        /// <summary>
        /// 使用工具绘制
        /// </summary>
        public override void UseTool()
        {
            // Should dispatch itself throw, the tool falls back to the base class behaviour
            // instead of passing the exception to the caller.
            try
            {
                // A cutaway view runs DrawSView (the cross-section) and a planform view runs
                // DrawPView. Every other view type, section included, falls through to DrawCView
                // (the profile along the roadway).
                if (m_View.DrawingViewType == EnumDrawingViewType.eDVTCutaway)
                {
                    DrawSView();
                }
                else if (m_View.DrawingViewType == EnumDrawingViewType.eDVTPlanform)
                {
                    DrawPView();
                }
                else
                {
                    DrawCView();
                }

            }
            catch
            {
                base.UseTool();
            }
        }
        /// <summary>
        /// Draws the plan view: roadway, drilling site beside it, coal face offset sideways, then
        /// each drill projected onto the horizontal plane.
        /// </summary>
        private void DrawPView()
        {
            // Any exception in this block, such as a non-numeric ID, a non-Line shape or a null
            // start point, is swallowed and drawing simply stops.
            try
            {
                string sXLDBD = "";//下帮底板巷ID
                string sFengXiang = ((OIMSCoalBaseInfo)m_WorkFace).WindTunID;//风巷ID
                string sJiXiang = ((OIMSCoalBaseInfo)m_WorkFace).MachineTunID;//机巷ID
                List<string> pXLDBDIDList = ((OIMSCoalBaseInfo)m_WorkFace).GetBottomRelationTunnl(); //底板

                // Only the first linked floor roadway is drawn; any further ones are ignored.
                if (pXLDBDIDList.Count > 0)
                {
                    sXLDBD = pXLDBDIDList[0];
                }
                else
                {
                    MessageBox.Show("尚未定义底板巷", "防突系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Only empty IDs are rejected here; the message and return leave the map
                // untouched.
                if (sFengXiang == "" || sJiXiang == "")
                {
                    MessageBox.Show("尚未定义风巷和机巷", "防突系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                //-------------------------------------------------------
                IOIMSFeature pFeatureXLDBD = new FeatureBase(Convert.ToInt32(m_WorkFace.DrawingID), Convert.ToInt32(sXLDBD));//获取底板巷Feature对象
                // The as cast gives null when the shape is not a Line; the next use of that null
                // then throws into the catch.
                ESRI.MapObjects2.Core.Line pLineXLDBD = pFeatureXLDBD.Shape as ESRI.MapObjects2.Core.Line;//底板巷线对象

                IOIMSFeature pFeaturFeng = new FeatureBase(Convert.ToInt32(m_WorkFace.DrawingID), Convert.ToInt32(sFengXiang));//获取风巷Feature对象
                ESRI.MapObjects2.Core.Line pLineFeng = pFeaturFeng.Shape as ESRI.MapObjects2.Core.Line;//风巷线对象
                //-------------------------------------------------------
                double drankDistance = 0;//切割距离
                // A zero or negative cut distance ends drawing silently, unlike the
                // missing-roadway cases, which show a message first.
                if (m_MeaInfo.BoreFyCutDis > 0)
                {
                    drankDistance = m_MeaInfo.BoreFyCutDis;
                }
                else
                {
                    return;
                }
                //计算得到的起始点
                ESRI.MapObjects2.Core.Point oStartPointXLDBD = GetPntAlongLine(pLineXLDBD, drankDistance);
                //计算得到的风巷测量值
                double dFengXiangDistance = pLineFeng.DistanceTo(oStartPointXLDBD);
                //点是否在采面内部
                bool isPntInFace = IsPntInSideCoalFace(oStartPointXLDBD, (OIMSCoalBaseInfo)m_WorkFace);
                bool isInNearWindTunnl = false;//是否在靠近风巷内侧
                // The side test runs only for points outside the face, because
                // IsPntInWindTunnlSide builds the same quadrilateral and throws when the point
                // lies inside it.
                if (!isPntInFace)
                {
                    isInNearWindTunnl = IsPntInWindTunnlSide(oStartPointXLDBD, (OIMSCoalBaseInfo)m_WorkFace);
                }
                //--------------------------------------------------绘制巷道平面布置图
                TunnHeadDispPlanformElement pTunnHeadDispPlanformElement = new TunnHeadDispPlanformElement(ref m_Map, EnumDrawingViewType.eDVTPlanform,
                    m_CoordinateX, m_CoordinateY, 3, pLineXLDBD.Length);
                //绘制连续距离，因为要换算（巷道长度-切割距离）
                pTunnHeadDispPlanformElement.TunnlDrawLong = pLineXLDBD.Length;
                // Draw runs before the extent change, so the zoom below uses the extent of the
                // roadway just drawn.
                pTunnHeadDispPlanformElement.Draw();
                //缩放地图大小
                m_Map.Extent = pTunnHeadDispPlanformElement.GetExtend();
                //-----------------------------------------------------绘制钻场平面图
                FVCMeaBoreFyInfo pFVCMeaBoreFyInfo = m_MeaInfo.MeaBoreFy;
                // The drilling site record is passed by ref, so the element reads the same
                // FVCMeaBoreFyInfo that m_MeaInfo holds.
                ZuanChPlanfromViewElement pZuanChPlanfromViewElement = new ZuanChPlanfromViewElement(ref m_Map, ref pFVCMeaBoreFyInfo);
                // The site centre sits (roadway length − cut distance) left of base X; a 120
                // roadway cut at 30 puts it 90 to the left.
                double dZuanChDrawCenterX = m_CoordinateX - (pLineXLDBD.Length - drankDistance);
                double dZuanChDrawCenterY = m_CoordinateY;
                // The site is pushed 1.5 plus half its width off the base line, upward when
                // BoreFyIsLeft and downward otherwise; a width of 4 moves it 3.5.
                if (m_MeaInfo.BoreFyIsLeft)
                {
                    dZuanChDrawCenterY = dZuanChDrawCenterY + 1.5 + (m_MeaInfo.MeaBoreFy.BoreFyWidth / 2);
                }
                else
                {
                    dZuanChDrawCenterY = dZuanChDrawCenterY - 1.5 - (m_MeaInfo.MeaBoreFy.BoreFyWidth / 2);
                }
                pZuanChPlanfromViewElement.DrawWithCenterPnt(dZuanChDrawCenterX, dZuanChDrawCenterY, EnumSide.eSRight);
                //-----------------------------------------------------绘制煤层平面图
                double dCoalDrawBaseX = m_CoordinateX;
                // Coal face Y starts at 0 and is always replaced by one of the six branches below;
                // X stays on the base point.
                double dCoalDrawBaseY = 0;
                // Inside the face the offset is wind distance d against half the face width W:
                // wind on the right gives base − d + W/2, so d = 20 and W = 100 give base + 30.
                // Wind on the left mirrors this.
                if (isPntInFace)
                {
                    if (((OIMSCoalBaseInfo)m_WorkFace).WindTunnlSide == EnumSide.eSRight)
                    {
                        dCoalDrawBaseY = m_CoordinateY - dFengXiangDistance + (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                    }
                    else
                    {
                        dCoalDrawBaseY = m_CoordinateY + dFengXiangDistance - (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                    }
                }
                else
                {
                    // Outside the face the sign of d flips by side: wind right and near wind gives
                    // base + d + W/2, far gives base − d + W/2; wind left and near gives base − d
                    // − W/2, far gives base + d − W/2.
                    if (((OIMSCoalBaseInfo)m_WorkFace).WindTunnlSide == EnumSide.eSRight)
                    {
                        if (isInNearWindTunnl)
                        {
                            dCoalDrawBaseY = m_CoordinateY + dFengXiangDistance + (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                        else
                        {
                            dCoalDrawBaseY = m_CoordinateY - dFengXiangDistance + (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                    }
                    else
                    {
                        if (isInNearWindTunnl)
                        {
                            dCoalDrawBaseY = m_CoordinateY - dFengXiangDistance - (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                        else
                        {
                            dCoalDrawBaseY = m_CoordinateY + dFengXiangDistance - (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                    }
                }
                OIMSCoalBaseInfo pOIMSCoalBaseInfo = (OIMSCoalBaseInfo)m_WorkFace;
                CoalPlanformElement coalPlanformElement = new CoalPlanformElement(m_View, ref m_Map, ref pOIMSCoalBaseInfo, dCoalDrawBaseX, dCoalDrawBaseY);
                // The planform coal element is drawn directly with eSLeft here, not through
                // CoalFaceDraw.
                coalPlanformElement.Draw(EnumSide.eSLeft);
                //-----------------------------------------------------绘制钻孔
                for (int i = 0; i < m_MeaInfo.DrillList.Count; i++)
                {
                    // Drills are read by position in DrillList.Values, so they are drawn in the
                    // list's own order.
                    IDrill pDrill = (IDrill)m_MeaInfo.DrillList.Values[i];
                    // Every drill starts at the same X, the back edge of the drilling site, half
                    // its depth left of the site centre.
                    double dStartBS = dZuanChDrawCenterX - m_MeaInfo.MeaBoreFy.BoreFyDepth / 2;
                    // BoreWZ1 shifts the start sideways from the site centre and is not clamped to
                    // the site width in this view.
                    double dStartBH = dZuanChDrawCenterY + pDrill.BoreWZ1;
                    double dEndBS = 0;
                    double dEndBH = 0;
                    // Degrees are converted to radians for Math.Cos and Math.Sign below.
                    double dJJ = pDrill.BoreJJ * Math.PI / 180;
                    double dQJ = pDrill.BoreQJ * Math.PI / 180;
                    // Both projections assume BoreDepth is in map units and that the angles are
                    // stored in degrees.
                    // H is the bore's horizontal length and W its run along the roadway, so the
                    // square root, the run across it, is always real. Example: depth 50, QJ 10°,
                    // JJ 60° give H = 49.24, W = 24.62 and dW = 42.64. The end point is then 24.62
                    // left and 42.64 up from the start.
                    double dTempH = pDrill.BoreDepth * Math.Cos(dQJ);
                    double dTempW = dTempH * Math.Cos(dJJ);
                    double dW = Math.Sqrt((dTempH * dTempH) - (dTempW * dTempW));
                    dEndBS = dStartBS - dTempW;
                    // Math.Sign carries only the sign of JJ; a JJ of exactly zero keeps the end Y
                    // on the start Y.
                    dEndBH = dStartBH + (Math.Sign(dJJ) * dW);
                    // The returned line is not used; DrawDrill has already handed it to the
                    // selector.
                    DrawDrill(dStartBS, dStartBH, dEndBS, dEndBH);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 判断点是否在采面内部
        /// </summary>
        /// <param name="pPnt">距离工作面的关键距离点的坐标</param>
        /// <param name="pCoalFace">煤工作面</param>
        /// <returns>点在采面内部==true,不是==false</returns>
        private bool IsPntInSideCoalFace(ESRI.MapObjects2.Core.Point pPnt, OIMSCoalBaseInfo pCoalFace)
        {
            // Builds a quadrilateral from the end vertices of the wind and machine tunnels, using
            // only their first parts. The machine tunnel is walked back from its end, so the quad
            // is simple when both tunnels are digitized in the same direction. The point list is
            // closed back to the first vertex.
            try
            {
                //获取两侧巷道线对象
                IOIMSFeature pFeatureFeng = new FeatureBase(Convert.ToInt32(pCoalFace.DrawingID), Convert.ToInt32(pCoalFace.WindTunID));
                IOIMSFeature pFeatureJi = new FeatureBase(Convert.ToInt32(pCoalFace.DrawingID), Convert.ToInt32(pCoalFace.MachineTunID));
                ESRI.MapObjects2.Core.Line pLineFeng = pFeatureFeng.Shape as ESRI.MapObjects2.Core.Line;
                ESRI.MapObjects2.Core.Line pLineJi = pFeatureJi.Shape as ESRI.MapObjects2.Core.Line;

                //获取两巷道点集
                int i = ((ESRI.MapObjects2.Core.Points)pLineFeng.Parts.Item(0)).Count;
                int j = ((ESRI.MapObjects2.Core.Points)pLineJi.Parts.Item(0)).Count;

                //得到巷道起始、结束点
                ESRI.MapObjects2.Core.Point ope1 = ((ESRI.MapObjects2.Core.Points)pLineFeng.Parts.Item(0)).Item(0);
                ESRI.MapObjects2.Core.Point ope2 = ((ESRI.MapObjects2.Core.Points)pLineFeng.Parts.Item(0)).Item(i - 1);
                ESRI.MapObjects2.Core.Point ope3 = ((ESRI.MapObjects2.Core.Points)pLineJi.Parts.Item(0)).Item(0);
                ESRI.MapObjects2.Core.Point ope4 = ((ESRI.MapObjects2.Core.Points)pLineJi.Parts.Item(0)).Item(j - 1);

                // Repeating the first vertex closes the ring, giving five points for the four
                // corners.
                ESRI.MapObjects2.Core.Point pOpeAdd = ope1;

                //绘制多边形
                ESRI.MapObjects2.Core.Polygon pMachinePoly = new ESRI.MapObjects2.Core.Polygon();
                ESRI.MapObjects2.Core.Points ops = new ESRI.MapObjects2.Core.Points();
                ops.Add(ope1);
                ops.Add(ope2);
                ops.Add(ope4);
                ops.Add(ope3);
                ops.Add(pOpeAdd);
                pMachinePoly.Parts.Add(ops);

                // The result is just the polygon's IsPointIn answer.
                if (pMachinePoly.IsPointIn(pPnt))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Errors are rewrapped with a fixed prefix and kept as the inner exception; the
                // drawing methods' empty catches then swallow them.
                throw new Exception("在过程: 判断点在多边形内出错:" + ex.Message, ex);
            }
        }
        /// <summary>
        /// 判断采面外的点是否靠近风巷一侧
        /// </summary>
        /// <param name="pPnt">距离工作面的关键距离点的坐标</param>
        /// <param name="pCoalFace">煤工作面</param>
        /// <returns>风巷==true,非风巷==false</returns>
        private bool IsPntInWindTunnlSide(ESRI.MapObjects2.Core.Point pPnt, OIMSCoalBaseInfo pCoalFace)
        {
            // Uses the same quadrilateral as IsPntInSideCoalFace, so it agrees with that method
            // about which points are inside.
            try
            {

                //获取两侧巷道线对象
                IOIMSFeature pFeatureFeng = new FeatureBase(Convert.ToInt32(pCoalFace.DrawingID), Convert.ToInt32(pCoalFace.WindTunID));
                IOIMSFeature pFeatureJi = new FeatureBase(Convert.ToInt32(pCoalFace.DrawingID), Convert.ToInt32(pCoalFace.MachineTunID));
                ESRI.MapObjects2.Core.Line pLineFeng = pFeatureFeng.Shape as ESRI.MapObjects2.Core.Line;
                ESRI.MapObjects2.Core.Line pLineJi = pFeatureJi.Shape as ESRI.MapObjects2.Core.Line;

                //得到巷道起始、结束点
                ESRI.MapObjects2.Core.Point ope11 = ((ESRI.MapObjects2.Core.Points)pLineFeng.Parts.Item(0)).Item(0);
                ESRI.MapObjects2.Core.Point ope12 = ((ESRI.MapObjects2.Core.Points)pLineFeng.Parts.Item(0)).Item(((ESRI.MapObjects2.Core.Points)pLineFeng.Parts.Item(0)).Count - 1);
                ESRI.MapObjects2.Core.Point ope21 = ((ESRI.MapObjects2.Core.Points)pLineJi.Parts.Item(0)).Item(0);
                ESRI.MapObjects2.Core.Point ope22 = ((ESRI.MapObjects2.Core.Points)pLineJi.Parts.Item(0)).Item(((ESRI.MapObjects2.Core.Points)pLineJi.Parts.Item(0)).Count - 1);

                ESRI.MapObjects2.Core.Point pOpeAdd = ope11;

                //绘制多边形
                ESRI.MapObjects2.Core.Polygon pPoly = new ESRI.MapObjects2.Core.Polygon();
                ESRI.MapObjects2.Core.Points ops = new ESRI.MapObjects2.Core.Points();
                ops.Add(ope11);
                ops.Add(ope12);
                ops.Add(ope22);
                ops.Add(ope21);
                ops.Add(pOpeAdd);
                pPoly.Parts.Add(ops);

                // The nearest-tunnel comparison is only made for points outside the face; a point
                // inside is treated as an error.
                if (!pPoly.IsPointIn(pPnt))
                {
                    // Distances are to the whole tunnel lines, not just their first parts, unlike
                    // the polygon corners above.
                    Double d1 = pLineFeng.DistanceTo(pPnt);
                    Double d2 = pLineJi.DistanceTo(pPnt);

                    // The point counts as on the wind side when its distance to the wind tunnel is
                    // not greater than its distance to the machine tunnel, so ties go to the wind
                    // side.
                    if (d1 > d2)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // This exception is caught by the handler just below and rewrapped, so its
                    // message ends up with the prefix twice.
                    throw new Exception("在过程: 判断点在多边形一侧中出错");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("在过程: 判断点在多边形一侧中出错:" + ex.Message, ex);
            }
        }
        /// <summary>
        /// 绘制剖面示意图
        /// </summary>
        private void DrawCView()
        {
            // Draws the profile along the roadway; any exception is swallowed and drawing stops.
            try
            {
                string sXLDBD = "";//下帮底板巷ID
                string sFengXiang = ((OIMSCoalBaseInfo)m_WorkFace).WindTunID;//风巷ID
                string sJiXiang = ((OIMSCoalBaseInfo)m_WorkFace).MachineTunID;//机巷ID
                List<string> pXLDBDIDList = ((OIMSCoalBaseInfo)m_WorkFace).GetBottomRelationTunnl();//底板

                if (pXLDBDIDList.Count > 0)
                {
                    sXLDBD = pXLDBDIDList[0];
                }
                else
                {
                    MessageBox.Show("尚未定义底板巷", "防突系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (sFengXiang == "" || sJiXiang == "")
                {
                    MessageBox.Show("尚未定义风巷和机巷", "防突系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                //-------------------------------------------------------
                IOIMSFeature pFeatureXLDBD = new FeatureBase(Convert.ToInt32(m_WorkFace.DrawingID), Convert.ToInt32(sXLDBD));//获取底板巷Feature对象
                ESRI.MapObjects2.Core.Line pLineXLDBD = pFeatureXLDBD.Shape as ESRI.MapObjects2.Core.Line;//底板巷线对象

                IOIMSFeature pFeaturFeng = new FeatureBase(Convert.ToInt32(m_WorkFace.DrawingID), Convert.ToInt32(sFengXiang));//获取风巷Feature对象
                ESRI.MapObjects2.Core.Line pLineFeng = pFeaturFeng.Shape as ESRI.MapObjects2.Core.Line;//风巷线对象
                //-------------------------------------------------------
                double drankDistance = 0;//切割距离
                if (m_MeaInfo.BoreFyCutDis > 0)
                {
                    drankDistance = m_MeaInfo.BoreFyCutDis;
                }
                else
                {
                    return;
                }
                //计算得到的起始点
                ESRI.MapObjects2.Core.Point oStartPointXLDBD = GetPntAlongLine(pLineXLDBD, drankDistance);
                //计算得到的风巷测量值
                double dFengXiangDistance = pLineFeng.ReturnMeasure(oStartPointXLDBD);
                //点是否在采面内部
                bool isPntInFace = IsPntInSideCoalFace(oStartPointXLDBD, (OIMSCoalBaseInfo)m_WorkFace);
                bool isInNearWindTunnl = false;//是否在靠近风巷内侧
                if (!isPntInFace)
                {
                    isInNearWindTunnl = IsPntInWindTunnlSide(oStartPointXLDBD, (OIMSCoalBaseInfo)m_WorkFace);
                }
                //--------------------------------------------------绘制巷道剖面图
                TunnHeadDispPlanformElement pTunnHeadDispPlanformElement = new TunnHeadDispPlanformElement(ref m_Map, EnumDrawingViewType.eDVTSection,
                   m_CoordinateX, m_CoordinateY, 3, pLineXLDBD.Length);
                // The height is set before Draw and is read back below for the site centre and the
                // coal band height.
                pTunnHeadDispPlanformElement.TunnlHeight = 2.0;
                pTunnHeadDispPlanformElement.Draw();
                //-----------------------------------------------------绘制钻场剖面图
                double dZuanChDrawCenterX = 0;
                double dZuanChDrawCenterY = 0;

                // Same X as the plan view: a 120 roadway cut at 30 puts the site centre 90 left of
                // base X.
                dZuanChDrawCenterX = m_CoordinateX - pLineXLDBD.Length + drankDistance;
                // The site's bottom edge lines up with base Y − TunnlHeight/2; with height 2 and a
                // site height of 3 the centre is base Y + 0.5, so the bottom is base Y − 1.
                dZuanChDrawCenterY = m_CoordinateY - pTunnHeadDispPlanformElement.TunnlHeight / 2 + m_MeaInfo.MeaBoreFy.BoreFyHeight / 2;

                FVCMeaBoreFyInfo pFVCMeaBoreFyInfo = m_MeaInfo.MeaBoreFy;
                ZuanChSectionViewElement pZuanChSectionViewElement = new ZuanChSectionViewElement(m_WorkFace, ref m_Map, ref pFVCMeaBoreFyInfo,
                    dZuanChDrawCenterX, dZuanChDrawCenterY);
                pZuanChSectionViewElement.Draw();
                //-----------------------------------------------------绘制煤层剖面图
                DrawCoalSection(pLineXLDBD.Length, pTunnHeadDispPlanformElement.TunnlHeight, m_CoordinateX, m_CoordinateY + m_MeaInfo.CoalDis);//画煤层断面

                //-----------------------------------------------------绘制钻孔
                for (int i = 0; i < m_MeaInfo.DrillList.Count; i++)
                {
                    IDrill pDrill = (IDrill)m_MeaInfo.DrillList.Values[i];
                    double dStartBS = 0;
                    double dStartBH = 0;
                    // All drills start at the site's back edge, half its depth left of its centre.
                    dStartBS = dZuanChDrawCenterX - m_MeaInfo.MeaBoreFy.BoreFyDepth / 2;
                    double dTempHeight = pDrill.BoreWZ3;
                    // BoreWZ3 is capped at the site height, so no drill starts above the site
                    // roof; a negative value is not raised.
                    if (pDrill.BoreWZ3 > m_MeaInfo.MeaBoreFy.BoreFyHeight)
                    {
                        dTempHeight = m_MeaInfo.MeaBoreFy.BoreFyHeight;
                    }
                    // The start height is the site bottom plus the capped BoreWZ3; with the centre
                    // at 0.5 and site height 3 the bottom is −1, so WZ3 = 1.2 starts at 0.2.
                    dStartBH = dZuanChDrawCenterY - m_MeaInfo.MeaBoreFy.BoreFyHeight / 2 + dTempHeight;//钻孔起始点Y坐标
                    double dEndBS = 0;
                    double dEndBH = 0;
                    double dJJ = pDrill.BoreJJ * Math.PI / 180;
                    double dQJ = pDrill.BoreQJ * Math.PI / 180;
                    if (dJJ < 0)
                    {
                        dJJ = Math.Abs(dJJ);
                    }

                    // Example: depth 50, QJ 10° and JJ 60° give an end 24.62 left of the start and
                    // 8.68 above it, since 50·sin 10° = 8.68.
                    dEndBS = dStartBS - pDrill.BoreDepth * Math.Cos(dQJ) * Math.Cos(dJJ);
                    // The rise comes from QJ alone; the run along the roadway is the bore's
                    // horizontal length (depth·cos QJ) taken along JJ.
                    dEndBH = dStartBH + pDrill.BoreDepth * Math.Sin(dQJ);

                    DrawDrill(dStartBS, dStartBH, dEndBS, dEndBH);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 绘制底板抽孔切面示意图
        /// </summary>
        private void DrawSView()
        {
            // Draws the cross-section across the roadway; any exception is swallowed and drawing
            // stops.
            try
            {
                string sXLDBD = "";//下帮底板巷ID
                string sFengXiang = ((OIMSCoalBaseInfo)m_WorkFace).WindTunID;//风巷ID
                string sJiXiang = ((OIMSCoalBaseInfo)m_WorkFace).MachineTunID;//机巷ID
                List<string> pXLDBDIDList = ((OIMSCoalBaseInfo)m_WorkFace).GetBottomRelationTunnl();//底板

                if (pXLDBDIDList.Count > 0)
                {
                    sXLDBD = pXLDBDIDList[0];
                }
                else
                {
                    MessageBox.Show("尚未定义底板巷", "防突系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (sFengXiang == "" || sJiXiang == "")
                {
                    MessageBox.Show("尚未定义风巷和机巷", "防突系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                //-------------------------------------------------------
                IOIMSFeature pFeatureXLDBD = new FeatureBase(Convert.ToInt32(m_WorkFace.DrawingID), Convert.ToInt32(sXLDBD));//获取底板巷Feature对象
                ESRI.MapObjects2.Core.Line pLineXLDBD = pFeatureXLDBD.Shape as ESRI.MapObjects2.Core.Line;//底板巷线对象

                IOIMSFeature pFeaturFeng = new FeatureBase(Convert.ToInt32(m_WorkFace.DrawingID), Convert.ToInt32(sFengXiang));//获取风巷Feature对象
                ESRI.MapObjects2.Core.Line pLineFeng = pFeaturFeng.Shape as ESRI.MapObjects2.Core.Line;//风巷线对象
                //-------------------------------------------------------
                double dCutDistance = 0;//切割距离
                if (m_MeaInfo.BoreFyCutDis > 0)
                {
                    dCutDistance = m_MeaInfo.BoreFyCutDis;
                }
                else
                {
                    return;
                }
                //计算得到的起始点
                ESRI.MapObjects2.Core.Point oStartPointXLDBD = GetPntAlongLine(pLineXLDBD, dCutDistance);
                //计算得到的风巷测量值
                double dFengXiangDistance = pLineFeng.DistanceTo(oStartPointXLDBD);
                //点是否在采面内部
                bool isPntInFace = IsPntInSideCoalFace(oStartPointXLDBD, (OIMSCoalBaseInfo)m_WorkFace);
                bool isInNearWindTunnl = false;//是否在靠近风巷内侧
                if (!isPntInFace)
                {
                    isInNearWindTunnl = IsPntInWindTunnlSide(oStartPointXLDBD, (OIMSCoalBaseInfo)m_WorkFace);
                }
                //--------------------------------------------------绘制巷道切面图
                TunnHeadDispPlanformElement pTunnHeadDispPlanformElement = new TunnHeadDispPlanformElement(ref m_Map, EnumDrawingViewType.eDVTCutaway,
                    m_CoordinateX, m_CoordinateY, 3, 20);
                pTunnHeadDispPlanformElement.TunnlHeight = 2;
                pTunnHeadDispPlanformElement.Draw();
                //-----------------------------------------------------绘制钻场切面图
                double dZuanChDrawCenterX = 0;
                double dZuanChDrawCenterY = 0;
                // The site sits beside the roadway, its centre half the roadway width plus half
                // its own width from base X; a TunnlWith of 4 and a site width of 6 put it 5 to
                // the left or right.
                if (m_MeaInfo.BoreFyIsLeft)
                {
                    dZuanChDrawCenterX = m_CoordinateX - (pTunnHeadDispPlanformElement.TunnlWith / 2) - (m_MeaInfo.MeaBoreFy.BoreFyWidth / 2);
                    // As in the profile, the site's bottom edge is level with base Y −
                    // TunnlHeight/2.
                    dZuanChDrawCenterY = m_CoordinateY - pTunnHeadDispPlanformElement.TunnlHeight / 2 + m_MeaInfo.MeaBoreFy.BoreFyHeight / 2;

                }
                else
                {
                    dZuanChDrawCenterX = m_CoordinateX + (pTunnHeadDispPlanformElement.TunnlWith / 2) + (m_MeaInfo.MeaBoreFy.BoreFyWidth / 2);
                    dZuanChDrawCenterY = m_CoordinateY - pTunnHeadDispPlanformElement.TunnlHeight / 2 + m_MeaInfo.MeaBoreFy.BoreFyHeight / 2;
                }
                ZuanChCutViewElement pZuanChCutViewElement = new ZuanChCutViewElement(ref m_Map, m_MeaInfo.MeaBoreFy.BoreFyHeight, m_MeaInfo.MeaBoreFy.BoreFyWidth, dZuanChDrawCenterX, dZuanChDrawCenterY);
                pZuanChCutViewElement.Draw();
                //-----------------------------------------------------绘制煤层切面图
                double dCoalDrawBaseX = 0;
                // The coal section sits CoalDis above the base point; only its X depends on the
                // face classification.
                double dCoalDrawBaseY = m_CoordinateY + m_MeaInfo.CoalDis;

                // Same six cases as the plan view, applied to X: inside with the wind tunnel on
                // the right gives base X − d + W/2, so d = 20 and W = 100 give base X + 30.
                if (isPntInFace)//如果在工作面内部
                {
                    if (((OIMSCoalBaseInfo)m_WorkFace).WindTunnlSide == EnumSide.eSRight)//风巷为右,机巷为左
                    {
                        dCoalDrawBaseX = m_CoordinateX - dFengXiangDistance + (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                    }
                    else//风巷为左,机巷为右
                    {
                        dCoalDrawBaseX = m_CoordinateX + dFengXiangDistance - (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                    }
                }
                else//如果在工作面外部
                {
                    if (((OIMSCoalBaseInfo)m_WorkFace).WindTunnlSide == EnumSide.eSRight)//风巷为右
                    {
                        if (isInNearWindTunnl)
                        {
                            dCoalDrawBaseX = m_CoordinateX + dFengXiangDistance + (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                        else
                        {
                            dCoalDrawBaseX = m_CoordinateX - dFengXiangDistance + (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                    }
                    else//风巷为左
                    {
                        if (isInNearWindTunnl)
                        {
                            dCoalDrawBaseX = m_CoordinateX - dFengXiangDistance - (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                        else
                        {
                            dCoalDrawBaseX = m_CoordinateX + dFengXiangDistance - (((OIMSCoalBaseInfo)m_WorkFace).FaceWidth / 2);
                        }
                    }
                }

                //----------------------------------绘制煤层切面图
                OIMSCoalBaseInfo pOIMSCoalBaseInfo = (OIMSCoalBaseInfo)m_WorkFace;
                // m_View is a cutaway here, since UseTool calls this method only for cutaway
                // views, so CoalFaceDraw builds a cut-view coal element.
                CoalFaceDraw(ref m_Map, ref pOIMSCoalBaseInfo, m_View, dCoalDrawBaseX, dCoalDrawBaseY);
                //-----------------------------------------------------绘制钻孔
                for (int i = 0; i < m_MeaInfo.DrillList.Count; i++)
                {
                    IDrill pDrill = (IDrill)m_MeaInfo.DrillList.Values[i];
                    double dStartBS = 0;
                    double dStartBH = 0;
                    // BoreWZ1 beyond half the site width is clamped to the wall, keeping its sign:
                    // a width of 6 and WZ1 = −5 give −3. Zero never reaches the division, because
                    // |0| does not exceed a non-negative half width.
                    double dTempFGD = pDrill.BoreWZ1;
                    if (Math.Abs(dTempFGD) > m_MeaInfo.MeaBoreFy.BoreFyWidth / 2)
                    {
                        dTempFGD = (m_MeaInfo.MeaBoreFy.BoreFyWidth / 2) * (pDrill.BoreWZ1 / Math.Abs(pDrill.BoreWZ1));
                    }
                    dStartBS = dTempFGD + dZuanChDrawCenterX;//钻孔起始点X坐标
                    double dTempHeight = pDrill.BoreWZ3;
                    if (pDrill.BoreWZ3 > m_MeaInfo.MeaBoreFy.BoreFyHeight)
                    {
                        dTempHeight = m_MeaInfo.MeaBoreFy.BoreFyHeight;
                    }
                    // The start height is the site bottom plus BoreWZ3 capped at the site height,
                    // as in the profile view.
                    dStartBH = dZuanChDrawCenterY - m_MeaInfo.MeaBoreFy.BoreFyHeight / 2 + dTempHeight;//钻孔起始点Y坐标
                    double dEndBS = 0;
                    double dEndBH = 0;
                    double dJJ = pDrill.BoreJJ * Math.PI / 180;
                    double dQJ = pDrill.BoreQJ * Math.PI / 180;
                    // Cosine is the same for ±JJ, so the sideways direction comes from
                    // Math.Sign(BoreJJ) below, not from dJJ.
                    if (dJJ < 0)
                    {
                        dJJ = Math.Abs(dJJ);
                    }
                    // dTempW is the horizontal length and dTempH its share along the roadway, so
                    // the names are the reverse of the plan view's.
                    double dTempW = pDrill.BoreDepth * Math.Cos(dQJ);
                    double dTempH = dTempW * Math.Cos(dJJ);
                    // The horizontal run across the roadway is sqrt((depth·cos QJ)² − (depth·cos
                    // QJ·cos JJ)²). Its direction follows the sign of BoreJJ, and a BoreJJ of zero
                    // keeps the end X on the start X.
                    dEndBS = dStartBS - Math.Sign(pDrill.BoreJJ) * (Math.Sqrt((dTempW * dTempW) - (dTempH * dTempH)));
                    // Example: depth 50, QJ 10°, JJ 60° from X = 2 ends at X = −40.64, 8.68
                    // higher; JJ −60° ends at X = 44.64 instead.
                    dEndBH = dStartBH + pDrill.BoreDepth * Math.Sin(dQJ);
                    DrawDrill(dStartBS, dStartBH, dEndBS, dEndBH);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 绘制煤层剖面图
        /// </summary>
        /// <param name="CoalFaceLong">工作面长度</param>
        /// <param name="Height">高度</param>
        /// <param name="TopCenterX">钻场剖面图顶部中心X坐标</param>
        /// <param name="TopCenterY">钻场剖面图顶部中心Y坐标</param>
        private void DrawCoalSection(double CoalFaceLong, double Height, double TopCenterX, double TopCenterY)
        {
            // Builds a rectangle whose right edge is at TopCenterX and whose vertical centre is
            // TopCenterY. Length 120 and height 2 span X − 120 to X and Y − 1 to Y + 1.
            try
            {
                ESRI.MapObjects2.Core.Polygon pPolygon = new ESRI.MapObjects2.Core.Polygon();
                ESRI.MapObjects2.Core.Points pPoints = new ESRI.MapObjects2.Core.Points();
                ESRI.MapObjects2.Core.Point pPoint1 = new ESRI.MapObjects2.Core.Point();
                ESRI.MapObjects2.Core.Point pPoint2 = new ESRI.MapObjects2.Core.Point();
                ESRI.MapObjects2.Core.Point pPoint3 = new ESRI.MapObjects2.Core.Point();
                ESRI.MapObjects2.Core.Point pPoint4 = new ESRI.MapObjects2.Core.Point();
                ESRI.MapObjects2.Core.Point pPoint5 = new ESRI.MapObjects2.Core.Point();
                pPoint1.X = TopCenterX;
                pPoint1.Y = TopCenterY + Height / 2;
                pPoint2.X = pPoint1.X - CoalFaceLong;
                pPoint2.Y = pPoint1.Y;
                pPoint3.X = pPoint2.X;
                pPoint3.Y = pPoint2.Y - Height;
                pPoint4.X = pPoint3.X + CoalFaceLong;
                pPoint4.Y = pPoint3.Y;
                pPoint5.X = pPoint1.X;
                // The fifth point repeats the first to close the ring.
                pPoint5.Y = pPoint1.Y;
                pPoints.Add(pPoint1);
                pPoints.Add(pPoint2);
                pPoints.Add(pPoint3);
                pPoints.Add(pPoint4);
                pPoints.Add(pPoint5);
                pPolygon.Parts.Add(pPoints);
                // The band is only added to the map's tracking layer as an event with symbol index
                // 0; any failure is swallowed.
                m_Map.TrackingLayer.AddEvent(pPolygon, 0);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取直线上固定点(以直线A点为起始点)
        /// </summary>
        /// <param name="pLine">直线</param>
        /// <param name="Measure">测量值(m)</param>
        /// <returns></returns>
        private ESRI.MapObjects2.Core.Point GetPntAlongLine(ESRI.MapObjects2.Core.Line pLine, double Measure)
        {
            // Walks the first part's segments, adding up their lengths until the total reaches
            // Measure, then steps the remainder along that segment from its first vertex. Segments
            // of 30 and 40 with Measure 50 give a point 20 along the second one.
            try
            {
                ESRI.MapObjects2.Core.Point retPnt = new ESRI.MapObjects2.Core.Point();
                ESRI.MapObjects2.Core.Points pNodeList = (ESRI.MapObjects2.Core.Points)pLine.Parts.Item(0);
                double Measured = 0;//总测量值
                int jj = 0;
                // An empty or one-vertex part skips the loop and returns null, as does a Measure
                // longer than the whole part.
                while (jj < pNodeList.Count - 1)
                {
                    ESRI.MapObjects2.Core.Point p1 = pNodeList.Item(jj);
                    ESRI.MapObjects2.Core.Point p2 = pNodeList.Item(jj + 1);
                    double x0;
                    double x1;
                    double x2;
                    double y0;
                    double y1;
                    double y2;
                    double ax;
                    double ay;
                    double MeasureAdd = Measured;//前一段测量值累加
                    Measured = Measured + Math.Sqrt((p2.Y - p1.Y) * (p2.Y - p1.Y) + (p2.X - p1.X) * (p2.X - p1.X));
                    // A Measure that falls exactly on a vertex resolves to the end of the earlier
                    // segment; a Measure of zero or less stops on the first segment.
                    if (Measured >= Measure)//起终点之间
                    {
                        x1 = p1.X;
                        y1 = p1.Y;
                        //线段上面点
                        x0 = p2.X;
                        y0 = p2.Y;
                        //线段下面点,基线段
                        x2 = 0;
                        y2 = 0;
                        OIMSAPI.GetParaByTwoPnt(x1, y1, x0, y0, ref x2, ref y2);
                        //线段方位角
                        double OutMeasure = 0;
                        OutMeasure = OIMSAPI.FunGetRealVertic(x0, y0, x1, y1);
                        // Moving with increasing or decreasing X picks the sign of the cosine
                        // step, so the point runs from p1 towards p2.
                        if (x0 > x1)
                        {
                            ax = x1 + Math.Cos(OutMeasure) * (Measure - MeasureAdd);
                        }
                        else
                        {
                            ax = x1 - Math.Cos(OutMeasure) * (Measure - MeasureAdd);
                        }
                        // A vertical segment has no slope, so Y moves straight up by the remainder
                        // when the angle is π/2 and down otherwise.
                        if (x1 != x0)  //直线y=kx+b
                        {
                            ay = y1 + Math.Sin(OutMeasure) * (Measure - MeasureAdd);
                        }
                        else
                        {
                            if (OutMeasure == Math.PI / 2)//y=x
                            {
                                ay = y1 + (Measure - MeasureAdd);
                            }
                            else//y=-x
                            {
                                ay = y1 - (Measure - MeasureAdd);
                            }
                        }
                        retPnt.X = ax;
                        retPnt.Y = ay;
                        return retPnt;
                    }
                    else
                    {
                        jj++;
                    }
                }
                // Reached only when Measure exceeds the part's total length; callers then hit a
                // null start point.
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 绘制抽钻孔图
        /// </summary>
        /// <param name="StartX">起始点X坐标</param>
        /// <param name="StartY">起始点Y坐标</param>
        /// <param name="EndX">终止点X坐标</param>
        /// <param name="EndY">终止点Y坐标</param>
        /// <returns></returns>
        private ESRI.MapObjects2.Core.Line DrawDrill(double StartX, double StartY, double EndX, double EndY)
        {
            // Builds a two-point line from start to end and registers it with m_GeoSelctor; on any
            // exception it returns null and nothing is added.
            try
            {
                //绘制钻孔线
                ESRI.MapObjects2.Core.Line DrillLine = new ESRI.MapObjects2.Core.Line();
                ESRI.MapObjects2.Core.Points pDrillPoints = new ESRI.MapObjects2.Core.Points();
                ESRI.MapObjects2.Core.Point pDrillStartPoint = new ESRI.MapObjects2.Core.Point();
                ESRI.MapObjects2.Core.Point pDrillEndPoint = new ESRI.MapObjects2.Core.Point();
                pDrillStartPoint.X = StartX;
                pDrillStartPoint.Y = StartY;
                pDrillEndPoint.X = EndX;
                pDrillEndPoint.Y = EndY;
                pDrillPoints.Add(pDrillStartPoint);
                pDrillPoints.Add(pDrillEndPoint);
                DrillLine.Parts.Add(pDrillPoints);
                m_GeoSelctor.AddSelectLine(DrillLine);
                return DrillLine;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 2010-06-22——工作面绘制小图标
        /// </summary>
        /// <param name="pMap">覆盖窗口</param>
        /// <param name="pCoalFace">煤工作面</param>
        /// <param name="pView">限定视图</param>
        /// <param name="BaseX">基准点X</param>
        /// <param name="BaseY">基准点Y</param>
        private IElementView CoalFaceDraw(ref ESRI.MapObjects2.Core.AxMap pMap, ref OIMSCoalBaseInfo pCoalFace,
            IViewBase pView, double BaseX, double BaseY)
        {
            // Chooses the coal element by view: a cutaway gets CoalCutViewElement with a last
            // argument of 0, a planform gets CoalPlanformElement fixed to CoalFaceLong 100 and
            // drawn, and any other view gets null.
            if (pView.DrawingViewType == EnumDrawingViewType.eDVTCutaway)
            {
                CoalCutViewElement pCutView = new CoalCutViewElement(ref pCoalFace, pView, ref pMap, BaseX, BaseY, 0);
                return pCutView;
            }
            else if (pView.DrawingViewType == EnumDrawingViewType.eDVTPlanform)
            {
                CoalPlanformElement pPlanView = new CoalPlanformElement(pView, ref pMap, ref pCoalFace, BaseX, BaseY);
                pPlanView.CoalFaceLong = 100;
                pPlanView.Draw();
                return pPlanView;
            }
            else
            {
                return null;
            }
        }
    }
}
