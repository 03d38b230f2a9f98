/*
 * Draws the borehole advance-distance picture for one measurement on a MapObjects map. UseTool
 * first resets the drawing origin for the 截面视图 and 切眼剖面视图 views. It then draws the work face: a
 * tunnel head for 巷道掘进工作面, otherwise coal face elements. Finally DrawToMap draws the boreholes of
 * the measurement's single group. In the 主视图 view the plan-view borehole elements feed
 * CreateLeftKongZhiJu, CreateRightKongZhiJu and DrawPermitDis, and the lengths they return are
 * written back to the shared FVCMeaInfo and saved. The origin fields, m_EleHeadDispEle and
 * m_WorkFace are shared state that earlier steps set and later steps read. Two SQL lookups read
 * ids from the SDE database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// Keeps its own drawing origin in m_CoordintaX and m_CoordintaY; every element position
    /// computed below is an offset from that point.
    /// </summary>
    public class DrawinToolChuoSiChaoqianKong : DrawingBaseTool
    {
        /// <summary>
        /// Default origin used by 主视图 and any other view; UseTool overwrites both with 0 for 截面视图
        /// and 切眼剖面视图, so ProBaseX and ProBaseY only take effect in the other views.
        /// </summary>
        private double m_CoordintaX = 39514930;
        private double m_CoordintaY = 3712618;
        private MOGeometrySelector m_GeoSelector;
        /// <summary>
        /// Maps group id to (drill key to drill); UseTool replaces it with the single group held by
        /// m_MeaInfo.
        /// </summary>
        private SortedList<int, SortedList<int, IDrill>> m_DrillCol = new SortedList<int,SortedList<int,IDrill>>();
        /// <summary>
        /// Assigned only by UseTool when the face is 巷道掘进工作面; the control-distance lines,
        /// DrawSectionViewChaoqianJu and the final extent step read its TunnlLong, TunnlDrawLong
        /// and TunnlHeight.
        /// </summary>
        private TunnHeadDispPlanformElement m_EleHeadDispEle;
        private SortedList<string, MapLayer> m_LayerCol = new SortedList<string,MapLayer>();
        /// <summary>
        /// Supplies the drill list, EffectRadius and LimitDis, and receives the computed
        /// CtrlDisLeftM, CtrlDisRightW and PerDis before DrawToMap saves it.
        /// </summary>
        private FVCMeaInfo m_MeaInfo = null;
        /// <summary>
        /// Starts as a WorkFaceBase; DrawToMap swaps it for an OIMSDugFaceInfo or OIMSCoalBaseInfo
        /// with the same code, which is what lets the drawing helpers cast it.
        /// </summary>
        private IWorkFace m_WorkFace;
        /// <summary>
        /// When false, DrawToMap skips DrawPermitDis and saves m_MeaInfo with PerDis left as it
        /// was.
        /// </summary>
        private bool m_IsDrawPermitDis = true;
        public bool IsDrawPermitDis
        {
            get
            {
                return m_IsDrawPermitDis;
            }
            set
            {
                m_IsDrawPermitDis = value;
            }
        }
        public double ProBaseX
        {
            get
            {
                return m_CoordintaX;
            }
            set
            {
                m_CoordintaX = value;
            }
        }
        public double ProBaseY
        {
            get
            {
                return m_CoordintaY;
            }
            set
            {
                m_CoordintaY = value;
            }
        }
        /// <summary>
        /// The map is taken by ref and shared with the geometry selector and every element drawn
        /// later; the work face is looked up from the drawing's WKFaceID.
        /// </summary>
        public DrawinToolChuoSiChaoqianKong(
            ref FVCMeaInfo pFvcMeainfo,
            ref ESRI.MapObjects2.Core.AxMap pMap,
            IOIMSDrawing pDrawing,
            IViewBase pView) 
            : base(ref pMap, pDrawing, pView, EnumOIMSDrawingToolType.钻孔超前曲线)
        {
            m_MeaInfo = pFvcMeainfo;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
            m_WorkFace = new WorkFaceBase(pDrawing.WKFaceID);
            // The layer collection is captured once here and handed to each
            // DrillSectionViewElement.
            m_LayerCol = OIMSViewLoader.stcGetLayerCol(m_Map);
        }
        /// <summary>
        /// Runs the steps in a fixed order: face elements come first because the tunnel head
        /// element they create is needed by DrawToMap's control-distance lines and by the final
        /// extent. Any exception is swallowed and silently stops the remaining steps.
        /// </summary>
        public override void UseTool()
        {
            try
            {
                base.UseTool();
                //1 得到钻孔组集合
                m_DrillCol = new SortedList<int, SortedList<int,IDrill>>();
                // Only one group is added, so DrawToMap's outer loop runs once.
                m_DrillCol.Add(m_MeaInfo.MeaGroupID, m_MeaInfo.DrillList);
                // Section and cut views draw in local coordinates around (0,0); this overwrites
                // any ProBaseX or ProBaseY set earlier, and the zeroed origin persists for later
                // calls.
                if (this.m_View.DrawingViewType == EnumDrawingViewType.截面视图)
                {
                    this.m_CoordintaX = 0;
                    this.m_CoordintaY = 0;
                }
                else if (m_View.DrawingViewType == EnumDrawingViewType.切眼剖面视图)
                {
                    this.m_CoordintaX = 0;
                    this.m_CoordintaY = 0;
                }
                //2 绘制工作面实体要素
                if (this.m_WorkFace.WorkFaceType == EnumWorkFaceType.巷道掘进工作面)
                {
                    //绘制巷道断面
                    OIMSDugFaceInfo pDugFace = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                    // The tunnel head sits at the origin; its TunnlDrawLong of 100 becomes the
                    // length of both control-distance lines drawn in the 主视图 view.
                    this.m_EleHeadDispEle = new TunnHeadDispPlanformElement(m_WorkFace, ref m_Map, m_View, m_CoordintaX, m_CoordintaY, pDugFace.LeftHeiht, 18);
                    this.m_EleHeadDispEle.TunnlHeight = pDugFace.LeftHeiht;
                    this.m_EleHeadDispEle.TunnlDrawLong = 100;
                    this.m_EleHeadDispEle.Draw();
                }
                else
                {
                    OIMSCoalBaseInfo pCoalFace = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);
                    if (m_View.DrawingViewType == EnumDrawingViewType.切眼剖面视图)
                    {
                        CoalCutViewElement pCoalCutEle = new CoalCutViewElement(ref pCoalFace, m_View, ref m_Map, m_CoordintaX, m_CoordintaY, 0);
                        // pAngle stays 0, so Cos gives 1 and Sin gives 0. Each tunnel section
                        // therefore lands on the origin's Y, shifted in X by half the face width
                        // plus half the tunnel bottom width; with FaceWidth 150 and
                        // BottomWidthValue 4 the shift is 77.
                        int pTunnlID = 0;
                        double pTunnlX = 0;
                        double pTunnlY = 0;
                        double pAngle = 0;
                        //绘制机巷断面
                        if (pCoalFace.MachineTunID != "")
                        {
                            // Convert.ToInt32 throws on a non-numeric id, which ends UseTool
                            // through its outer catch before any borehole is drawn.
                            pTunnlID = Convert.ToInt32(pCoalFace.MachineTunID);
                            TunnlProInfo pTunnlInfo = new TunnlProInfo(((OperBase)pCoalFace).DrawingID, pTunnlID);
                            if (pCoalFace.MachineTunnlSide == EnumSide.左帮)
                            {
                                pTunnlX = m_CoordintaX - (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Cos(pAngle);
                                pTunnlY = m_CoordintaY - (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Sin(pAngle);
                            }
                            else
                            {
                                pTunnlX = m_CoordintaX + (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Cos(pAngle);
                                pTunnlY = m_CoordintaY + (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Sin(pAngle);
                            }
                            TunnlCutViewDrawingElement pMachineTunnlEle = new TunnlCutViewDrawingElement(ref m_Map, pTunnlX, pTunnlY, pAngle, ((OperBase)pCoalFace).DrawingID, pTunnlID);
                            pMachineTunnlEle.Draw();
                        }
                        //绘制风巷断面
                        if (pCoalFace.WindTunID != "")
                        {
                            pTunnlID = Convert.ToInt32(pCoalFace.WindTunID);
                            TunnlProInfo pTunnlInfo = new TunnlProInfo(((OperBase)pCoalFace).DrawingID, pTunnlID);
                            // The wind tunnel is also placed by MachineTunnlSide, but on the
                            // opposite side: a machine tunnel on 左帮 puts the wind tunnel at plus
                            // the shift.
                            if (pCoalFace.MachineTunnlSide == EnumSide.左帮)
                            {
                                pTunnlX = m_CoordintaX + (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Cos(pAngle);
                                pTunnlY = m_CoordintaY + (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Sin(pAngle);
                            }
                            else
                            {
                                pTunnlX = m_CoordintaX - (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Cos(pAngle);
                                pTunnlY = m_CoordintaY - (pCoalFace.FaceWidth / 2 + pTunnlInfo.BottomWidthValue / 2) * Math.Sin(pAngle);
                            }
                            TunnlCutViewDrawingElement pWindTunnlEle = new TunnlCutViewDrawingElement(ref m_Map, pTunnlX, pTunnlY, pAngle, ((OperBase)pCoalFace).DrawingID, pTunnlID);
                            pWindTunnlEle.Draw();
                        }
                    }
                    else if (m_View.DrawingViewType == EnumDrawingViewType.主视图)
                    {
                        // For a coal face, only 主视图 and 切眼剖面视图 draw a face element; 截面视图 draws
                        // none.
                        CoalPlanformElement pCoalPlanEle = new CoalPlanformElement(m_View, ref m_Map, ref pCoalFace, m_CoordintaX, m_CoordintaY);
                        pCoalPlanEle.CoalFaceLong = 30;
                        pCoalPlanEle.Draw();
                    }
                }
                //绘制钻孔
                this.DrawToMap(m_DrillCol);
                if (this.m_WorkFace.WorkFaceType == EnumWorkFaceType.巷道掘进工作面)
                {
                    // Only for a 巷道掘进工作面 in 主视图 or 截面视图 does the map switch to the tunnel head
                    // extent after ScaleRectangle(2.2); 切眼剖面视图 and coal faces keep the current
                    // extent.
                    Rectangle pExtent = m_EleHeadDispEle.GetExtend();
                    if (m_View.DrawingViewType == EnumDrawingViewType.主视图)
                    {
                        pExtent.ScaleRectangle(2.2);
                        m_Map.Extent = pExtent;
                    }
                    else if (m_View.DrawingViewType == EnumDrawingViewType.截面视图)
                    {
                        pExtent.ScaleRectangle(2.2);
                        m_Map.Extent = pExtent;
                    }
                }
            }
            catch
            {
            }
        }
        //负责绘制每个钻孔组的钻孔
        //将钻孔元素返回主类的集合当中 便于绘制超前控制距和敏感点距离标识
        private SortedList<int, SortedList<int, IElementView>> DrawToMap(SortedList<int, SortedList<int, IDrill>> DrillGroupCol)
        {
            // Returns group id to (BoreID to element). Any exception, including an empty group
            // reaching Values[0], returns an empty collection and leaves the remaining groups
            // undrawn.
            try
            {
                SortedList<int, SortedList<int, IElementView>> pGroupCol = new SortedList<int, SortedList<int, IElementView>>();
                //根据工作面类型创建相应的工作面实体
                if (this.m_WorkFace.WorkFaceType == EnumWorkFaceType.巷道掘进工作面)
                {
                    // Reloading the face as its concrete type is needed because DrawPlateFormDrill
                    // casts m_WorkFace to OIMSDugFaceInfo or OIMSCoalBaseInfo, and DrawCutDrill
                    // receives it through an as cast.
                    this.m_WorkFace = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                }
                else
                {
                    this.m_WorkFace = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);
                }
                //外循环 遍历钻孔组集合 负责画每个钻孔组
                for (int pGroupIndex = 0; pGroupIndex < DrillGroupCol.Count; pGroupIndex++)
                {
                    int pGroupKey = DrillGroupCol.Keys[pGroupIndex];
                    SortedList<int, IDrill> pDrillCol = DrillGroupCol[pGroupKey];
                    //创建一个钻孔组元素的容器
                    SortedList<int, IElementView> pGroupDrillView = new SortedList<int, IElementView>();
                    //定义下一级控制距的绘制坐标Y
                    double pMaxY = 0;
                    //定义钻孔的绘制坐标X
                    double pDrillDrawInitX = pDrillCol.Values[0].BoreWZ4;
                    //内循环 遍历每个钻孔组的钻孔元素 将钻孔画到地图上并将钻孔迹点等信息返回到主类中
                    for (int pIndex = 0; pIndex < pDrillCol.Count; pIndex++)
                    {
                        IDrill pDrill = pDrillCol.Values[pIndex];
                        IElementView pDrillView;
                        // On a tunnel face, 切眼剖面视图 draws each drill from the origin itself; on a
                        // coal face, DrawCutDrill computes the start point.
                        if (this.m_View.DrawingViewType == EnumDrawingViewType.切眼剖面视图)
                        {
                            if (this.m_WorkFace.WorkFaceType == EnumWorkFaceType.巷道掘进工作面)
                            {
                                pDrillView = new DrillCutViewElement(pDrill.BoreID.ToString(), m_View, this.m_WorkFace, ref m_MeaInfo, ref m_Map, m_CoordintaX, m_CoordintaY);
                                (pDrillView as DrillCutViewElement).Draw();
                            }
                            else
                            {
                                pDrillView = this.DrawCutDrill(pDrill, pDrillDrawInitX, m_WorkFace as OIMSCoalBaseInfo);
                            }
                        }
                        else if (this.m_View.DrawingViewType == EnumDrawingViewType.主视图)
                        {
                            pDrillView = this.DrawPlateFormDrill(pDrill, this.m_WorkFace, pDrillCol.Values[0].BoreWZ4);
                        }
                        else if (this.m_View.DrawingViewType == EnumDrawingViewType.截面视图)
                        {
                            pDrillView = new DrillSectionViewElement(pDrill.BoreID.ToString(), m_View, m_LayerCol, this.m_WorkFace, ref m_Map, m_CoordintaX, m_CoordintaY, true);
                        }
                        else
                        {
                            // Any other view stores a null element for the drill; only 主视图 nulls
                            // are skipped below.
                            pDrillView = null;
                        }
                        // Boreholes are keyed by BoreID. A duplicate id, or a plan-view borehole
                        // that failed to draw, is skipped so the rest of the group is still used.
                        if (pGroupDrillView.ContainsKey(pDrill.BoreID) ||
                            (pDrillView == null && this.m_View.DrawingViewType == EnumDrawingViewType.主视图))
                        {
                            continue;
                        }
                        pGroupDrillView.Add(pDrill.BoreID, pDrillView);
                        if (this.m_View.DrawingViewType == EnumDrawingViewType.主视图)
                        {
                            // Tracks the farthest lateral reach of any plan-view borehole end from
                            // the centre line. Null plan-view elements were skipped above, so the
                            // cast always sees a DrillPlanfromElement.
                            double pCurY = Math.Abs((pDrillView as DrillPlanfromElement).EndY - m_CoordintaY);
                            if (pCurY > pMaxY)
                            {
                                pMaxY = pCurY;
                            }
                        }

                    }
                    // Lengths are stored in m_MeaInfo and saved only after all of the group's
                    // drills are drawn, so they reflect every kept drill.
                    if (this.m_View.DrawingViewType == EnumDrawingViewType.主视图) //绘制超前钻孔控制距
                    {
                        if (this.m_WorkFace.WorkFaceType == EnumWorkFaceType.巷道掘进工作面)
                        {
                            // Both sides are measured from the origin Y: the left side looks at
                            // drill ends above it, the right side at ends below it.
                            double pLeftKZJLength = this.CreateLeftKongZhiJu(pGroupDrillView, m_CoordintaY);
                            this.m_MeaInfo.CtrlDisLeftM = pLeftKZJLength;
                            double pRightKZJLength = this.CreateRightKongZhiJu(pGroupDrillView, m_CoordintaY);
                            this.m_MeaInfo.CtrlDisRightW = pRightKZJLength;
                            if (this.m_IsDrawPermitDis) //绘制敏感点距
                            {
                                // Height 3 is the length of the vertical marker; LimitDis is
                                // pulled back from the farthest drill end.
                                double pPermitLength = this.DrawPermitDis(pGroupDrillView, m_CoordintaX, m_CoordintaY, 3, this.m_MeaInfo.LimitDis);
                                m_MeaInfo.PerDis = pPermitLength;
                            }
                            this.m_MeaInfo.Save();
                        }
                        else
                        {
                            // Coal faces get no computed distances; instead a horizontal line at
                            // LimitDis beyond the origin spans the full face width. With FaceWidth
                            // 150 and LimitDis 20 it runs from (X-75, Y+20) to (X+75, Y+20).
                            OIMSCoalBaseInfo pCoalFace = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);
                            Point newLeft = new PointClass();
                            Point newRight = new PointClass();
                            newLeft.X = m_CoordintaX - pCoalFace.FaceWidth / 2;
                            newLeft.Y = m_CoordintaY+ m_MeaInfo.LimitDis;
                            newRight.X = m_CoordintaX+ pCoalFace.FaceWidth / 2;
                            newRight.Y = m_CoordintaY + m_MeaInfo.LimitDis;
                            Line pNewLine = new LineClass();
                            Points pNewLinePnts = new PointsClass();
                            pNewLinePnts.Add(newLeft);
                            pNewLinePnts.Add(newRight);
                            pNewLine.Parts.Add(pNewLinePnts);
                            this.m_GeoSelector.AddSelectLine(pNewLine, 14);
                        }
                    }
                    else if (this.m_View.DrawingViewType == EnumDrawingViewType.截面视图)
                    {
                        // The line depends only on the origin, LimitDis and the tunnel height, not
                        // on the group's drills.
                        DrawSectionViewChaoqianJu();
                    }
                    pGroupCol.Add(pGroupKey, pGroupDrillView);
                }
                return pGroupCol;
            }
            catch
            {
                return new SortedList<int, SortedList<int, IElementView>>();
            }
        }
        /// <summary>
        /// 负责在主视图上绘制左侧控制距钻孔 并返回控制距的长度-
        /// </summary>
        private double CreateLeftKongZhiJu(SortedList<int, IElementView> DrillCol, double CenterYValue)
        {
            try
            {
                double pReturnValue = 0;
                // Starting at the origin keeps the result at least EffectRadius: when no drill end
                // lies above the centre line, pCurY stays at the origin.
                double pCurY = m_CoordintaY;
                for (int pIndex = 0; pIndex < DrillCol.Count; pIndex++)
                {
                    // Every element must be a DrillPlanfromElement; any other element, or a null,
                    // throws and the method returns 0.
                    DrillPlanfromElement pDrill = (DrillPlanfromElement)DrillCol.Values[pIndex];
                    if (pDrill.EndY > m_CoordintaY)
                    {
                        if (pDrill.EndY > pCurY)
                        {
                            pCurY = pDrill.EndY;
                        }
                    }
                }
                // Example: origin Y 0, ends at 12, -8 and 30, EffectRadius 1.5. The highest end,
                // 30, becomes 31.5, the line is drawn there and 31.5 is returned.
                pCurY = pCurY + this.m_MeaInfo.EffectRadius;
                Line pLine = new LineClass();
                Points pPointsNew = new PointsClass();
                Point pNewPLF = new PointClass();
                // The line starts TunnlLong behind the origin and is TunnlDrawLong long, which
                // UseTool sets to 100.
                pNewPLF.X = m_CoordintaX - m_EleHeadDispEle.TunnlLong;
                pNewPLF.Y = pCurY;
                Point pNewPLT = new PointClass();
                pNewPLT.X = pNewPLF.X + m_EleHeadDispEle.TunnlDrawLong;
                pNewPLT.Y = pNewPLF.Y;
                pPointsNew.Add(pNewPLF);
                pPointsNew.Add(pNewPLT);
                pLine.Parts.Add(pPointsNew);
                m_GeoSelector.AddSelectLine(pLine);
                // The scan uses m_CoordintaY but the length is taken from CenterYValue; DrawToMap
                // passes m_CoordintaY, so the two agree.
                pReturnValue = pCurY - CenterYValue;
                return pReturnValue;
            }
            catch
            {
                return 0;
            }
        }
        //绘制平面视图钻孔 都是在地图上绘制要素实体层
        private IElementView DrawPlateFormDrill(IDrill pDrill, IWorkFace pWorkFace, double InitDis)
        {
            // Returns the drawn plan element, or null on any exception, and DrawToMap then skips
            // that drill.
            try
            {
                IElementView pNewElement = new DrillPlanfromElement(pDrill.BoreID.ToString(), m_View, m_WorkFace, ref m_Map);
                double pDrillInitY = 0;
                double pDrillInitX = 0;
                EnumSide side = EnumSide.左帮;
                // On a tunnel face every drill starts at the origin X, offset sideways by BoreWZ1,
                // and is drawn from the 钻机 side.
                if (this.m_WorkFace.WorkFaceType == EnumWorkFaceType.巷道掘进工作面)
                {
                    OIMSDugFaceInfo pDugFace = (OIMSDugFaceInfo)this.m_WorkFace;
                    pDrillInitX = m_CoordintaX;
                    pDrillInitY = m_CoordintaY + pDrill.BoreWZ1;
                    side = EnumSide.钻机;
                }
                else
                {
                    OIMSCoalBaseInfo pCoalFace = (OIMSCoalBaseInfo)this.m_WorkFace;
                    double pObliquity = Math.PI * pCoalFace.CoalObliquity / 180;
                    double pDisUseFromBase = pDrill.FunGetUseDistFromBase(pCoalFace);
                    side = EnumSide.通风机牌坊1;
                    // MTunnDirection 0 measures from the machine tunnel's side, any other value
                    // from the wind tunnel's side. From a 左帮 edge X grows inward: origin 0,
                    // FaceWidth 150, use distance 10, BoreWZ3 2 and InitDis 5 give -75+10+2+5 =
                    // -58, and from the other edge the result mirrors to 58.
                    if (pDrill.MTunnDirection == 0)
                    {
                        // A failure here leaves X at 0 and the drill is still drawn.
                        try
                        {
                            pDrillInitY = m_CoordintaY;
                            if (pCoalFace.MachineTunnlSide == EnumSide.左帮)
                            {
                                pDrillInitX = m_CoordintaX - pCoalFace.FaceWidth / 2 + pDisUseFromBase + pDrill.BoreWZ3 + InitDis;
                            }
                            else
                            {
                                pDrillInitX = m_CoordintaX + pCoalFace.FaceWidth / 2 - pDisUseFromBase - pDrill.BoreWZ3 - InitDis;
                            }
                        }
                        catch { }
                    }
                    else
                    {
                        pDrillInitY = m_CoordintaY;
                        try
                        {
                            if (pCoalFace.WindTunnlSide == EnumSide.左帮)
                            {
                                pDrillInitX = m_CoordintaX - pCoalFace.FaceWidth / 2 + pDisUseFromBase + pDrill.BoreWZ3 + InitDis;
                            }
                            else
                            {
                                pDrillInitX = m_CoordintaX + pCoalFace.FaceWidth / 2 - pDisUseFromBase - pDrill.BoreWZ3 - InitDis;
                            }
                        }
                        catch { }
                    }
                }
                (pNewElement as DrillPlanfromElement).DrawInfoDrill(pDrillInitX, pDrillInitY, side);
                return pNewElement;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Uses the same X rule as the coal-face plan view. Y starts at the bottom of the face,
        /// half FaceHeight below the origin, raised by BoreWZ3; FaceHeight 3 and BoreWZ3 0.5 give
        /// origin minus 1. Returns null on failure, and 切眼剖面视图 keeps that null in the group.
        /// </summary>
        private IElementView DrawCutDrill(IDrill pDrill, double InitDis, OIMSCoalBaseInfo pCoalFace)
        {
            try
            {
                IElementView pNewElement = new DrillCutViewElement(pDrill.BoreID.ToString(), m_View, m_WorkFace, ref m_Map);
                double pObliquity = 0;
                double pDisUseFromBase = pDrill.FunGetUseDistFromBase(pCoalFace);
                double pDrillInitX = 0;
                double pDrillInitY = 0;
                if (pDrill.MTunnDirection == 0)
                {
                    pObliquity = 0;
                    try
                    {
                        if (pCoalFace.MachineTunnlSide == EnumSide.左帮)
                        {
                            pDrillInitX = m_CoordintaX - pCoalFace.FaceWidth / 2 + pDrill.BoreWZ3 + pDisUseFromBase + InitDis;
                            pDrillInitY = m_CoordintaY - pCoalFace.FaceHeight / 2 + pDrill.BoreWZ3;
                        }
                        else
                        {
                            pDrillInitX = m_CoordintaX + pCoalFace.FaceWidth / 2 - pDrill.BoreWZ3 - pDisUseFromBase - InitDis;
                            pDrillInitY = m_CoordintaY - pCoalFace.FaceHeight / 2 + pDrill.BoreWZ3;
                        }
                    }
                    catch { }
                }
                else
                {

                    try
                    {
                        pObliquity = 0;
                        if (pCoalFace.WindTunnlSide == EnumSide.左帮)
                        {
                            pDrillInitX = m_CoordintaX - pCoalFace.FaceWidth / 2 + pDrill.BoreWZ3 + pDisUseFromBase + InitDis;
                            pDrillInitY = m_CoordintaY - pCoalFace.FaceHeight / 2 + pDrill.BoreWZ3;
                        }
                        else
                        {
                            pDrillInitX = m_CoordintaX + pCoalFace.FaceWidth / 2 - pDrill.BoreWZ3 - pDisUseFromBase - InitDis;
                            pDrillInitY = m_CoordintaY - pCoalFace.FaceHeight / 2 + pDrill.BoreWZ3;
                        }
                    }
                    catch { }
                }
                (pNewElement as DrillCutViewElement).DrawDrillWithPara(pDrillInitX, pDrillInitY);
                return pNewElement;
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Mirrors CreateLeftKongZhiJu below the centre line: the lowest end under the origin,
        /// minus EffectRadius, sets the line and the returned distance. With origin Y 0, ends at -8
        /// and 5 and EffectRadius 1.5 give a line at -9.5 and a result of 9.5.
        /// </summary>
        private double CreateRightKongZhiJu(SortedList<int, IElementView> DrillCol, double CenterYValue)
        {
            try
            {
                double pReturnValue = 0;
                double pCurY = m_CoordintaY;
                for (int pIndex = 0; pIndex < DrillCol.Count; pIndex++)
                {
                    DrillPlanfromElement pDrill = (DrillPlanfromElement)DrillCol.Values[pIndex];
                    if (pDrill.EndY < m_CoordintaY)
                    {
                        if (pDrill.EndY < pCurY)
                        {
                            pCurY = pDrill.EndY;
                        }
                    }
                }
                pCurY = pCurY - this.m_MeaInfo.EffectRadius;
                Line pLine = new LineClass();
                Points pPointsNew = new PointsClass();
                Point pNewPLF = new PointClass();
                pNewPLF.X = m_CoordintaX - m_EleHeadDispEle.TunnlLong;
                pNewPLF.Y = pCurY;
                Point pNewPLT = new PointClass();
                pNewPLT.X = pNewPLF.X + m_EleHeadDispEle.TunnlDrawLong;
                pNewPLT.Y = pNewPLF.Y;
                pPointsNew.Add(pNewPLF);
                pPointsNew.Add(pNewPLT);
                pLine.Parts.Add(pPointsNew);
                m_GeoSelector.AddSelectLine(pLine);
                pReturnValue = CenterYValue - pCurY;
                return pReturnValue;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Draws a vertical segment LimitDis along X from the origin, as tall as the tunnel and
        /// centred on the origin Y; height 4 and LimitDis 20 give (20, 2) to (20, -2) once UseTool
        /// has zeroed the origin. It reads m_EleHeadDispEle, which only UseTool's 巷道掘进工作面 branch
        /// sets, and failures are swallowed.
        /// </summary>
        private void DrawSectionViewChaoqianJu()
        {
            try
            {
                //在切眼工作面步距安全警戒线最内侧绘制一条长度等于巷道高度的垂直线段用于表示超前支护距
                Line pNewLine = new LineClass();
                Points pLinePnts = new PointsClass();
                Point pPntTop = new PointClass();
                Point pPntButtom = new PointClass();
                pPntTop.X = m_CoordintaX + this.m_MeaInfo.LimitDis;
                pPntTop.Y = m_CoordintaY + m_EleHeadDispEle.TunnlHeight / 2;
                pPntButtom.X = pPntTop.X;
                pPntButtom.Y = pPntTop.Y - m_EleHeadDispEle.TunnlHeight;
                pLinePnts.Add(pPntTop);
                pLinePnts.Add(pPntButtom);
                pNewLine.Parts.Add(pLinePnts);
                m_GeoSelector.AddSelectLine(pNewLine);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Finds the farthest drill end ahead of CenterX, then draws a vertical marker InputDis
        /// short of it and returns that distance.
        /// </summary>
        private double DrawPermitDis(SortedList<int, IElementView> DrillCol, double CenterX, double CenterY, double Height, double InputDis)
        {
            try
            {
                double pReturnValue = 0;
                // Starting at 0 ignores ends behind CenterX: if every end is behind, the marker
                // sits at CenterX - InputDis and the result is -InputDis.
                double pCurX = 0;
                for (int pIndex = 0; pIndex < DrillCol.Count; pIndex++)
                {
                    IElementView pView = DrillCol.Values[pIndex];
                    double pProDX = (pView as DrillPlanfromElement).EndX - CenterX;
                    if (pProDX > pCurX)
                    {
                        pCurX = pProDX;
                    }
                }
                Line pNewLine = new LineClass();
                Points pLinePnts = new PointsClass();
                Point pPntTop = new PointClass();
                Point pPntButtom = new PointClass();
                // Example: ends 40 and 55 ahead, InputDis 20, Height 3. The marker sits at CenterX
                // + 35, from CenterY + 1.5 to CenterY - 1.5, and 35 is returned.
                pPntTop.X = CenterX + pCurX - InputDis;
                pPntTop.Y = CenterY + Height / 2;
                pPntButtom.X = pPntTop.X;
                pPntButtom.Y = pPntTop.Y - Height;
                pLinePnts.Add(pPntTop);
                pLinePnts.Add(pPntButtom);
                pNewLine.Parts.Add(pLinePnts);
                m_GeoSelector.AddSelectLine(pNewLine, 3);
                pReturnValue = pCurX - InputDis;
                return pReturnValue;
            }
            catch
            {
                return 0;
            }
        }
        private SortedList<int, SortedList<int, IDrill>> GetDrillCol(int intOperLogID, int intGroupID)
        {
            // Builds the same single-group collection that UseTool builds, from m_MeaInfo alone;
            // on failure it returns an empty collection.
            try
            {
                SortedList<int, SortedList<int, IDrill>> pReturnDrillCol = new SortedList<int, SortedList<int, IDrill>>();
                pReturnDrillCol.Add(this.m_MeaInfo.MeaGroupID, this.m_MeaInfo.DrillList);
                return pReturnDrillCol;
            }
            catch
            {
                return new SortedList<int, SortedList<int, IDrill>>();
            }
        }
        private int GetMeaGroupIDByGroupID(int GroupID, int OperLogID, string strFaceID, EnumBoreMeaType MeaType)
        {
            // Reads MeaGroupID from the CoalPlateFaceInfo table, filtered by MeaType, FaceID and
            // OperLogID. FaceID is passed as a parameter, with null sent as an empty string, while
            // the two numbers are formatted into the text.
            try
            {
                SqlConnection pSDE = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                SqlCommand pCmd = pSDE.CreateCommand();
                string pQueryStr = "SELECT MeaGroupID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.CoalPlateFaceInfo) + " WHERE MeaType=" + (int)MeaType + " AND FaceID=@FaceID AND OperLogID=" + OperLogID;
                int pReturnGroupID = -1;
                pCmd.CommandText = pQueryStr;
                pCmd.Parameters.AddWithValue("@FaceID", strFaceID ?? string.Empty);
                // The using block disposes the connection even if the reader throws.
                using (pSDE)
                {
                    pSDE.Open();
                    SqlDataReader pReader = pCmd.ExecuteReader();
                    while (pReader.Read())
                    {
                        // Each row overwrites the result, so the last row read wins; no matching
                        // row leaves -1.
                        pReturnGroupID = pReader["MeaGroupID"] == null ? -1 : (int)pReader["MeaGroupID"];
                    }
                    pSDE.Close();
                }
                return pReturnGroupID;
            }
            catch
            {
                // Any exception, including a failed connection or cast, also gives -1.
                return -1;
            }
        }
        /// <summary>
        /// Looks up OperationLogID by DrawingID in the RequestSurveyBoe table. It returns -2 when
        /// no row matches or the value is DBNull, -1 when any exception occurs, and otherwise the
        /// id from the last row read.
        /// </summary>
        public static int GetOperLogIDByDrawingID(string strDrawingID)
        {
            try
            {
                SqlConnection pSDE = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                SqlCommand pCmd = pSDE.CreateCommand();
                string pQueryStr = "SELECT OperationLogID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.RequestSurveyBoe) + " WHERE DrawingID=@DrawingID";
                int pReturnOperLogID = -2;
                using (pSDE)
                {
                    pCmd.CommandText = pQueryStr;
                    pCmd.Parameters.AddWithValue("@DrawingID", strDrawingID ?? string.Empty);
                    pSDE.Open();
                    SqlDataReader pReader = pCmd.ExecuteReader();
                    while (pReader.Read())
                    {
                        pReturnOperLogID = pReader["OperationLogID"] == DBNull.Value ? -2 : (int)pReader["OperationLogID"];
                    }
                    pSDE.Close();
                }
                return pReturnOperLogID;
            }
            catch
            {
                return -1;
            }
        }
    }
}
