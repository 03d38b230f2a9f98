/*
 * Draws one measure record's BoreFy outline and its drill holes onto a MapObjects map, choosing
 * geometry by work-face type (tunnel, or anything else treated as a coal face) and by view type
 * (section or plane). The constructor stores the record, work face and a line selector, and sets
 * the base origin from the view type. UseTool then runs the base tool, DrawZhuangChang and
 * DrawDrill in that order. DrawZhuangChang fills m_ZhuangChangEle and the m_ZCCenterX/Y centre,
 * and DrawDrill reads both afterwards to place the holes. Every position drawn is an offset from
 * the origin held in m_CoordinateX/Y.
 */
using System.Collections.Generic;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    class DrawingToolChuoSiHangBangKong : DrawingBaseTool
    {
        /// <summary>
        /// Measure record that supplies the BoreFy sizes, the drill list, the measure position and
        /// the left/right flag; it is set once in the constructor and read by every draw method.
        /// </summary>
        private FVCMeaInfo m_FVCMeaInfo=null;
        /// <summary>
        /// Work face whose type picks the tunnel or coal-face branch and whose WorkFaceCode loads
        /// the OIMSDugFaceInfo or OIMSCoalBaseInfo used for sizes.
        /// </summary>
        private IWorkFace m_WorkFace = null;

        /// <summary>
        /// X of the base origin that every drawn coordinate is offset from; the constructor sets it
        /// from the view type, and setting ProBaseX before UseTool shifts the whole drawing.
        /// </summary>
        private double m_CoordinateX = 0;
        public double ProBaseX
        {
            get { return m_CoordinateX; }
            set { m_CoordinateX = value; }
        }
        /// <summary>
        /// Y part of the same origin, exposed through ProBaseY.
        /// </summary>
        private double m_CoordinateY = 0;
        public double ProBaseY
        {
            get { return m_CoordinateY; }
            set { m_CoordinateY = value; }
        }

        /// <summary>
        /// BoreFy element built by DrawZhuangChang for tunnel faces when BoreFyID is not -1;
        /// otherwise it stays null, and DrawDrill passes it on to each tunnel drill element.
        /// </summary>
        private IElementView m_ZhuangChangEle = null;
        /// <summary>
        /// Collects the plain polylines that DrawCoalZhuanChang and DrawPlantFChaoQianJu build, via
        /// AddSelectLine, instead of drawing them as elements.
        /// </summary>
        private MOGeometrySelector m_GeoSelector = null;

        /// <summary>
        /// Holds the TunnHeadDispPlanformElement that DrawZhuangChang last drew, for either face
        /// type.
        /// </summary>
        private TunnHeadDispPlanformElement m_DispTunnlEle = null;

        /// <summary>
        /// 横向钻孔
        /// </summary>
        private double m_ZCCenterX = 0;
        /// <summary>
        /// 横向钻孔
        /// </summary>
        private double m_ZCCenterY = 0;

        /// <summary>
        /// The base receives MeaInfo.OIMSDrawing and the Error tool type; the body relies on the
        /// base-class fields m_Map and m_View being usable once the base constructor has run.
        /// </summary>
        public DrawingToolChuoSiHangBangKong(ref FVCMeaInfo MeaInfo, IViewBase pView, IWorkFace pWorkFace, ref ESRI.MapObjects2.Core.AxMap pMap)
            : base("", ref pMap, MeaInfo.OIMSDrawing, pView, EnumOIMSDrawingToolType.OIMSDrawingTool_Error)
        {
            m_FVCMeaInfo = MeaInfo;
            m_WorkFace = pWorkFace;
          
            // The selector wraps the same map field, so the lines it collects land on this tool's
            // map.
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
            //初始化基准原点
            if (m_View.DrawingViewType == EnumDrawingViewType.SectionView)
            {
                m_CoordinateX = 0;
                m_CoordinateY = 0;
            }
            else if (m_View.DrawingViewType == EnumDrawingViewType.PlaneView)
            {
                // Plane view uses this fixed pair of constants as the origin. Section view and any
                // other view type both use (0,0), so the first and last branches give the same
                // result.
                m_CoordinateX = 39514930d;
                m_CoordinateY = 3712618d;
            }
            else
            {
                m_CoordinateX = 0;
                m_CoordinateY = 0;
            }
        }

        /// <summary>
        /// Order matters: DrawZhuangChang must run before DrawDrill, because the drill code reads
        /// m_ZhuangChangEle and m_ZCCenterX/Y, which DrawZhuangChang sets.
        /// </summary>
        public override void UseTool()
        {
            // Base behaviour runs before any drawing by this class.
            base.UseTool();

            //绘制装载点列表
            DrawZhuangChang();
            //绘制物理对象列表
            DrawDrill();
        }

        /// <summary>
        /// 绘制装载点列表
        /// </summary>
        private void DrawZhuangChang()
        {
            // BoreFy part of the record; the plane coal-face branch below reads its BoreFyWidth to
            // offset the centre.
            FVCMeaBoreFyInfo pMeaInfo = m_FVCMeaInfo.MeaBoreFy;
            // Tunnel faces draw the heading outline first, then a BoreFy element only when
            // BoreFyID is not -1. The coal branch tests BoreFyID > 0 instead, so a BoreFyID of 0
            // draws a BoreFy here but not for a coal face.
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.WorkFaceTunnl)//如绘制巷道掘进迎头时
            {
                OIMSDugFaceInfo pDugFace = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                // Heading outline starts at the origin, with the dug face's BottomWith as its
                // width.
                TunnHeadDispPlanformElement pPlatEle = new TunnHeadDispPlanformElement(m_WorkFace, ref m_Map, m_View, m_CoordinateX, m_CoordinateY, pDugFace.BottomWith, 50);
                pPlatEle.Draw();
                this.m_DispTunnlEle = pPlatEle;


                if (m_View.DrawingViewType == EnumDrawingViewType.SectionView)
                {
                    if (m_FVCMeaInfo.BoreFyID != -1)
                    {
                        // Section-view BoreFy element; it is kept in m_ZhuangChangEle so that
                        // DrawDrill can link each hole element to it.
                        m_ZhuangChangEle = new ZuanChCutViewElement(m_View, ref m_Map, m_WorkFace, ref pMeaInfo, m_CoordinateX, m_CoordinateY,m_FVCMeaInfo.BoreFyIsLeft);
                        (m_ZhuangChangEle as ZuanChCutViewElement).Draw();                        
                    }
                }
                else if (m_View.DrawingViewType == EnumDrawingViewType.PlaneView)
                {
                    if (m_FVCMeaInfo.BoreFyID != -1)
                    {
                        // Plane-view BoreFy element, built from the same origin and left/right
                        // flag.
                        m_ZhuangChangEle = new ZuanChPlanfromViewElement(m_View, ref m_Map, m_WorkFace, pMeaInfo, m_CoordinateX, m_CoordinateY, 6, m_FVCMeaInfo.BoreFyIsLeft);
                        (m_ZhuangChangEle as ZuanChPlanfromViewElement).Draw();
                    }
                }
            }
            else//绘制采煤工作面时
            {
                // Coal-face sizes (bevel length, face width, linked roadway IDs and sides) are
                // loaded by the work face code.
                OIMSCoalBaseInfo pCoalFace = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);
                if (m_View.DrawingViewType == EnumDrawingViewType.SectionView)
                {
                    // Bevel length sets both the drawn length and the start offset below.
                    double pBevelLong = pCoalFace.BevelLength;
                    if(m_FVCMeaInfo.BoreFyID>0)
                    {
                        // Start X sits back from the origin by the bevel length minus the cut
                        // distance: with origin 0, bevel 80 and cut distance 30, l_sX = 50.
                        double l_sX = m_CoordinateX + (pBevelLong - m_FVCMeaInfo.BoreFyCutDis);
                        double l_sY = m_CoordinateY;
                        TunnHeadDispPlanformElement pPlatEle = new TunnHeadDispPlanformElement(ref m_Map, EnumDrawingViewType.CutView, l_sX, l_sY, 3, pBevelLong);
                        pPlatEle.TunnlDrawLong = pBevelLong;
                        // Height comes from the BoreFy record, so the cut-view strip is as tall as
                        // the BoreFy.
                        pPlatEle.TunnlHeight = m_FVCMeaInfo.MeaBoreFy.BoreFyHeight;
                        pPlatEle.Draw();
                        this.m_DispTunnlEle = pPlatEle;

                        // In section view the hole centre is the origin itself, not l_sX;
                        // DrawDrill adds each hole's BoreWZ1 and BoreWZ3 to it.
                        m_ZCCenterX = m_CoordinateX;
                        m_ZCCenterY = m_CoordinateY;

                        // This element is not drawn here; it is built only so its extent can size
                        // the map view.
                        ZuanChCutViewElement CutViewEle = new ZuanChCutViewElement(ref m_Map, pPlatEle.TunnlHeight, m_FVCMeaInfo.MeaBoreFy.BoreFyHeight, m_CoordinateX, m_CoordinateY);
                        ESRI.MapObjects2.Core.Rectangle pRect = CutViewEle.GetExtend();
                        // The extent is scaled by 2.0 before it becomes the map extent, which
                        // leaves a margin around the BoreFy.
                        pRect.ScaleRectangle(2.0);
                     
                        m_Map.Extent = pRect;
                    }
                    else
                     {
                         // With BoreFyID 0 or below, only the coal-face section from CoalFaceDraw
                         // is produced.
                         IElementView pCoalEle = CoalFaceDraw(ref m_Map, ref pCoalFace, m_View, m_CoordinateX, m_CoordinateY);
                     }
                }
                else if (m_View.DrawingViewType == EnumDrawingViewType.PlaneView)
                {
                    // CoalFaceDraw draws the plane coal face with CoalFaceLong set to 100. This
                    // branch is plane view only, so the cast to CoalPlanformElement finds the type
                    // it returned.
                    IElementView pCoalEle = CoalFaceDraw(ref m_Map, ref pCoalFace, m_View, m_CoordinateX, m_CoordinateY);
                    CoalPlanformElement CoalPlatEle = pCoalEle as CoalPlanformElement;

                    if (m_FVCMeaInfo.BoreFyID > 0)
                    {
                        double pBaseX = 0;
                        double pBaseY = 0;
                        // Y is the face length minus the cut distance: with CoalFaceLong 100 and
                        // BoreFyCutDis 30, pBaseY = origin Y + 70.
                        pBaseY = m_CoordinateY + ( CoalPlatEle.CoalFaceLong - m_FVCMeaInfo.BoreFyCutDis);
                        //横向钻场
                        if (m_FVCMeaInfo.MeaPosition == EnumMeaPosition.HSDisePos)
                        {
                            // An empty MachineTunID means no machine roadway is linked, so no side
                            // can be chosen.
                            if (pCoalFace.MachineTunID != "")
                            {
                                // Four X cases, for origin 0, FaceWidth 100, BoreFyWidth 10 and
                                // BaseSpaceWid 20. With the roadway on the right, a left BoreFy
                                // gives 0 - 20 - 50 - 5 = -75 and a right one gives -50 + 5 = -45.
                                // With the roadway on the left the signs flip, to +75 and +45. If
                                // the side is neither value, pBaseX stays 0.
                                if (pCoalFace.MachineTunnlSide == EnumSide.Right)
                                {
                                    if (m_FVCMeaInfo.BoreFyIsLeft)//左侧
                                    {
                                        pBaseX = m_CoordinateX - CoalPlatEle.BaseSpaceWid
                                            - pCoalFace.FaceWidth / 2 - pMeaInfo.BoreFyWidth / 2;
                                    }
                                    else
                                    {
                                        pBaseX = m_CoordinateX - pCoalFace.FaceWidth / 2 + pMeaInfo.BoreFyWidth / 2;
                                    }
                                }
                                else if (pCoalFace.MachineTunnlSide == EnumSide.Left)
                                {
                                    if (!m_FVCMeaInfo.BoreFyIsLeft)
                                    {
                                        pBaseX = m_CoordinateX + CoalPlatEle.BaseSpaceWid + pCoalFace.FaceWidth / 2 + pMeaInfo.BoreFyWidth / 2;
                                    }
                                    else
                                    {
                                        pBaseX = m_CoordinateX + pCoalFace.FaceWidth / 2 - pMeaInfo.BoreFyWidth / 2;
                                    }
                                }
                            }
                            else
                            {
                                // After this warning the method does not return: pBaseX stays 0
                                // and the centre is still stored and drawn with that X.
                                System.Windows.Forms.MessageBox.Show("生成图形失败:尚未关联机巷,请在关联后进行操作！", "防突管理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                        }
                        else if (m_FVCMeaInfo.MeaPosition == EnumMeaPosition.FSDisePos)
                        {
                            // The same four formulas as the machine branch, with WindTunID and
                            // WindTunnlSide in place of the machine roadway.
                            if (pCoalFace.WindTunID != "")
                            {
                                if (pCoalFace.WindTunnlSide == EnumSide.Right)
                                {
                                    // This wind-roadway test is on BoreFyIsLeft, as in the
                                    // machine-roadway branch above.
                                    if (m_FVCMeaInfo.BoreFyIsLeft)
                                    {
                                        pBaseX = m_CoordinateX - CoalPlatEle.BaseSpaceWid
                                            - pCoalFace.FaceWidth / 2 - pMeaInfo.BoreFyWidth / 2;
                                    }
                                    else
                                    {
                                        pBaseX = m_CoordinateX - pCoalFace.FaceWidth / 2 + pMeaInfo.BoreFyWidth / 2;
                                    }
                                }
                                else if (pCoalFace.WindTunnlSide == EnumSide.Left)
                                {
                                    if (!m_FVCMeaInfo.BoreFyIsLeft)
                                    {
                                        pBaseX = m_CoordinateX + CoalPlatEle.BaseSpaceWid + pCoalFace.FaceWidth / 2 + pMeaInfo.BoreFyWidth / 2;
                                    }
                                    else
                                    {
                                        pBaseX = m_CoordinateX + pCoalFace.FaceWidth / 2 - pMeaInfo.BoreFyWidth / 2;
                                    }
                                }
                            }
                            else
                            {
                                // As in the machine branch, drawing continues after the warning
                                // with pBaseX left at 0.
                                System.Windows.Forms.MessageBox.Show("生成图形失败:尚未关联风巷,请在关联后进行操作！", "防突管理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                        }
                        // This stored centre is what DrawDrill's plane branch uses to put hole
                        // mouths at half the BoreFy width from it. If MeaPosition is neither
                        // roadway value, X is 0 here.
                        m_ZCCenterX = pBaseX;
                        m_ZCCenterY = pBaseY;
                        // The outline is drawn around the centre just computed.
                        this.DrawCoalZhuanChang(pBaseX, pBaseY, ref m_FVCMeaInfo);
                    }

                }
            }
        }

        /// <summary>
        /// 显示横向钻场的图形
        /// </summary>
        /// <param name="pMeaInfo"></param>
        private void DrawCoalZhuanChang(double CenterX, double CenterY,ref FVCMeaInfo pMeaInfo)
        {
            // Builds a closed BoreFyWidth by BoreFyDepth rectangle centred on (CenterX, CenterY)
            // and adds it to the selector as a line. Any exception ends the method, and nothing is
            // added.
            try
            {
                ESRI.MapObjects2.Core.Line geoXline = new LineClass();
                Points m_Points = new PointsClass();
                Point pBasePoint=new PointClass();
                Point pBasePoint1 = new PointClass();
                Point pBasePoint2 = new PointClass();
                Point pBasePoint3 = new PointClass();

                // Both branches produce the same four corners; only the order differs. A left
                // BoreFy starts top-right and runs leftward, and a right one starts top-left and
                // runs rightward. With centre (0,0), width 10 and depth 6, the corners are (±5,
                // ±3).
                if (pMeaInfo.BoreFyIsLeft)
                {
                    //右顶点
                    pBasePoint.X = CenterX + pMeaInfo.MeaBoreFy.BoreFyWidth / 2;
                    // Depth runs along Y, so the top edge is half the depth above the centre.
                    pBasePoint.Y = CenterY + pMeaInfo.MeaBoreFy.BoreFyDepth / 2;
                    //左顶点
                    pBasePoint1.X = pBasePoint.X - pMeaInfo.MeaBoreFy.BoreFyWidth;
                    pBasePoint1.Y = pBasePoint.Y;
                    //左底点
                    pBasePoint2.X = pBasePoint1.X;
                    pBasePoint2.Y = pBasePoint1.Y - pMeaInfo.MeaBoreFy.BoreFyDepth;
                    //右底点
                    pBasePoint3.X = pBasePoint2.X + pMeaInfo.MeaBoreFy.BoreFyWidth;
                    pBasePoint3.Y = pBasePoint2.Y;
                }
                else
                {
                    //右上点
                    pBasePoint.X = CenterX - pMeaInfo.MeaBoreFy.BoreFyWidth / 2;
                    pBasePoint.Y = CenterY + pMeaInfo.MeaBoreFy.BoreFyDepth / 2;

                    //左上点
                    pBasePoint1.X = pBasePoint.X + pMeaInfo.MeaBoreFy.BoreFyWidth;
                    pBasePoint1.Y = pBasePoint.Y;

                    //左下点
                    pBasePoint2.X = pBasePoint1.X;
                    pBasePoint2.Y = pBasePoint1.Y - pMeaInfo.MeaBoreFy.BoreFyDepth;

                    //右下点
                    pBasePoint3.X = pBasePoint2.X - pMeaInfo.MeaBoreFy.BoreFyWidth;
                    pBasePoint3.Y = pBasePoint2.Y;
                }
                m_Points.Add(pBasePoint);
                m_Points.Add(pBasePoint1);
                m_Points.Add(pBasePoint2);
                m_Points.Add(pBasePoint3);
                // Re-adding the first point closes the ring, since this is a Line with one part,
                // not a polygon.
                m_Points.Add(pBasePoint);
                // All five points form the single part of the line.
                geoXline.Parts.Add(m_Points);

                // The selector receives the line; no element is drawn for it here.
                m_GeoSelector.AddSelectLine(geoXline);
            }
            catch
            {
                // Exceptions are swallowed, and UseTool goes on to DrawDrill.
                return;
            }
        }

        /// <summary>
        /// 绘制物理对象
        /// </summary>
        private void DrawDrill()
        {
            // The list is sorted by its int key, and reading Values[i] by index visits the holes
            // in ascending key order.
            SortedList<int, IDrill> m_DrillList = m_FVCMeaInfo.DrillList;
            //绘制掘进巷道
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.WorkFaceTunnl)
            {
                // Tunnel faces create one drill element per hole. In section view it is typed Beam
                // and linked to the BoreFy element, which is null when no BoreFy was drawn.
                for (int i = 0; i < m_DrillList.Count; i++)
                {
                    IDrill pBore = m_DrillList.Values[i];
                    IElementView DrillEle = null;
                    if (m_View.DrawingViewType == EnumDrawingViewType.SectionView)
                    {
                        DrillEle = new DrillCutViewElement(pBore.BoreID.ToString(), m_View, m_WorkFace, ref m_Map, m_CoordinateX, m_CoordinateY);
                        (DrillEle as DrillCutViewElement).BoreMeaType = EnumBoreMeaType.Beam;
                        (DrillEle as DrillCutViewElement).ZhuanChangEle = m_ZhuangChangEle as ZuanChCutViewElement;
                        (DrillEle as DrillCutViewElement).Draw();
                    }
                    else if (m_View.DrawingViewType == EnumDrawingViewType.PlaneView)
                    {
                        // In plane view the element is built with m_ZhuangChangEle but is not
                        // drawn here. DrawPlantFChaoQianJu runs once per hole and adds the same
                        // LimitDis line each time.
                        DrillEle = new DrillPlanfromElement(pBore.BoreID.ToString(), m_View, m_WorkFace, ref m_Map, m_CoordinateX, m_CoordinateY, m_ZhuangChangEle,EnumBoreMeaType.Beam);
                        DrawPlantFChaoQianJu();
                    }
                }
            }
            else//绘制采煤工作面时
            {
                //1、获取工作面属性
                OIMSCoalBaseInfo pCoalFace = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);

                // An empty list returns before Values[0] is read below, which would throw on an
                // empty list.
                if (m_DrillList.Count == 0)
                {
                    return;
                }
                // The first hole's BoreWZ4 serves as the collar offset for every hole in the loop.
                double StartPointY = m_DrillList.Values[0].BoreWZ4;//钻孔原点到钻孔开孔点的距离
                for (int i = 0; i < m_DrillList.Count; i++)//遍历
                {
                    IDrill pBore = m_DrillList.Values[i];
                    IElementView DrillEle = null;
                    
                    if (m_View.DrawingViewType == EnumDrawingViewType.SectionView)
                    {
                        // Hole start is measured from the BoreFy bottom. With centre (0,0),
                        // BoreFyHeight 4, BoreWZ1 2 and BoreWZ3 1, the start is (2, -2 + 1) = (2,
                        // -1).
                        if (m_FVCMeaInfo.BoreFyID > 0)//横向钻孔
                        {
                            double l_DrillStartX = m_ZCCenterX + pBore.BoreWZ1;
                            double l_DrillStartY = m_ZCCenterY - m_FVCMeaInfo.MeaBoreFy.BoreFyHeight / 2 + pBore.BoreWZ3;

                            DrillCutViewElement pBoreEle = new DrillCutViewElement(pBore.BoreID.ToString(), m_View, m_WorkFace, ref m_Map);
                            // The hole is drawn directly from the computed start rather than
                            // through Draw.
                            pBoreEle.DrawDrillWithPara(l_DrillStartX, l_DrillStartY, 0.1);
                        }
                        else//输煤钻孔
                        {
                            // Without a BoreFy, holes are drawn from the record as ShuMeiCaiBeam,
                            // with the face width as the drawn length.
                            DrillEle = new DrillCutViewElement(pBore.BoreID.ToString(), m_View, m_WorkFace, ref m_FVCMeaInfo, ref m_Map, m_CoordinateX, m_CoordinateY);
                            (DrillEle as DrillCutViewElement).BoreMeaType = EnumBoreMeaType.ShuMeiCaiBeam;
                            (DrillEle as DrillCutViewElement).DrawingTunnlLong = pCoalFace.FaceWidth;
                            (DrillEle as DrillCutViewElement).Draw();
                        }
                    }
                    else if (m_View.DrawingViewType == EnumDrawingViewType.PlaneView)
                    {
                        double pDrillMpx = 0;
                        double pDrillMpy = 0;
                        // Right is only the default; every branch below that reaches the final
                        // draw sets it again.
                        EnumSide pMachineOption = EnumSide.Right;
                        DrillEle = new DrillPlanfromElement(pBore.BoreID.ToString(), m_View, m_WorkFace, ref m_Map);
                        
                        // Any BoreFyID of 0 or more takes this branch and reads m_ZCCenterX/Y.
                        // DrawZhuangChang sets these only when BoreFyID is above 0; otherwise they
                        // keep their current value, initially 0.
                        if (m_FVCMeaInfo.BoreFyID >=0)
                        {
                            // A left BoreFy puts the mouth on its left edge, with the option set
                            // to Right. With centre X -75 and width 10, the mouth X is -80; a
                            // right BoreFy mirrors this to centre + 5.
                            if (m_FVCMeaInfo.BoreFyIsLeft)
                            {
                                pMachineOption = EnumSide.Right;
                                pDrillMpx = m_ZCCenterX - m_FVCMeaInfo.MeaBoreFy.BoreFyWidth / 2;
                                pDrillMpy = m_ZCCenterY;
                            }
                            else
                            {
                                pMachineOption = EnumSide.Left;
                                pDrillMpx = m_ZCCenterX + m_FVCMeaInfo.MeaBoreFy.BoreFyWidth / 2;
                                pDrillMpy = m_ZCCenterY;
                            }
                        }
                        else
                        {
                            //工作面钻孔孔口位置仅仅计算：
                            if (m_FVCMeaInfo.MeaPosition == EnumMeaPosition.HSDisePos)
                            {
                                // A missing roadway returns from the whole method, so the holes
                                // after this one are not drawn either.
                                if (pCoalFace.MachineTunID == "")
                                {
                                    System.Windows.Forms.MessageBox.Show("生成图形失败:尚未关联机巷!", "防突系统", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    return;
                                }
                                // The mouth sits on the face edge: for a face 100 wide, X = origin
                                // - 50 with the roadway on the right, or origin + 50 otherwise.
                                // The option is set opposite to the roadway side.
                                if (pCoalFace.MachineTunnlSide == EnumSide.Right)
                                {
                                    pDrillMpx = m_CoordinateX - pCoalFace.FaceWidth / 2;
                                    pMachineOption = EnumSide.Left;
                                }
                                else
                                {
                                    pDrillMpx = m_CoordinateX + pCoalFace.FaceWidth / 2;
                                    pMachineOption = EnumSide.Right;
                                }
                                //计算斜距
                                double pBevelDis = pBore.GetCurrentDigDistence(pCoalFace) + pBore.FunGetUseDistFromBase(pCoalFace);
                                // On the machine side, the distance is the dig distance plus the
                                // used distance from the base, and 0 is accepted. With 40 + 5 = 45
                                // and an offset of 3, Y = origin + 48 when MTunnDirection is 0.
                                // Otherwise, with a bevel of 80, Y = origin + 45 + 80 - 3 = origin
                                // + 122.
                                if (pBevelDis >= 0)
                                {
                                    pDrillMpy = m_CoordinateY + pBevelDis;

                                    if (pBore.MTunnDirection==0)//顺槽钻孔,沿煤层走向
                                    {
                                        pDrillMpy += StartPointY;
                                    }
                                    else
                                    {
                                        pDrillMpy = pDrillMpy +pCoalFace.BevelLength - StartPointY;
                                    }
                                }
                                else
                                {
                                     // A negative distance shows the hole ID and ends the method,
                                     // leaving the later holes undrawn.
                                     System.Windows.Forms.MessageBox.Show("不能对钻孔开孔点进行定位:未能获取到掘进距离,钻孔号:" + pBore.BoreID.ToString(), "防突系统", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                     return;
                                }
                            }
                            else if (m_FVCMeaInfo.MeaPosition == EnumMeaPosition.FSDisePos)
                            {
                                 // Wind-roadway position follows the same pattern, keyed on the
                                 // wind roadway's ID and side.
                                 if (pCoalFace.WindTunID == "")
                                {
                                  System.Windows.Forms.MessageBox.Show("生成图形失败:尚未关联风巷!", "防突系统", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    return;
                                }
                                if (pCoalFace.WindTunnlSide == EnumSide.Right)
                                {
                                    pDrillMpx = m_CoordinateX - pCoalFace.FaceWidth / 2;
                                    pMachineOption = EnumSide.Left;
                                }
                                else
                                {
                                    pDrillMpx = m_CoordinateX + pCoalFace.FaceWidth / 2;
                                    pMachineOption = EnumSide.Right;
                                }
                                //计算斜距
                                double pBevelDis = pBore.GetCurrentDigDistence(pCoalFace);
                                // Here only the dig distance is used and it must be strictly
                                // positive, so a zero distance is rejected on this side but
                                // accepted on the machine side.
                                if (pBevelDis > 0)
                                {
                                    pDrillMpy = m_CoordinateY + pBevelDis;
                                    if (pBore.MTunnDirection==0)//顺槽钻孔
                                    {
                                        pDrillMpy += StartPointY;
                                    }
                                    else
                                    {
                                        pDrillMpy = pDrillMpy + pCoalFace.BevelLength - StartPointY;
                                    }
                                    
                                }
                                else
                                {
                                     // This ends the method as well, so the holes that follow are
                                     // skipped.
                                     System.Windows.Forms.MessageBox.Show("不能对钻孔开孔点进行定位:未能获取到掘进距离,钻孔号:" + pBore.BoreID.ToString(), "防突系统", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                            {
                                // When the position is neither roadway, Y stays at the origin. X
                                // is shifted from the origin across the face width by the collar offset
                                // and the used distance.
                                pDrillMpy = m_CoordinateY;
                                pDrillMpx = m_CoordinateX;

                                // Holes with MTunnDirection 0 need the machine roadway; any other
                                // value needs the wind roadway, and both use the same X formula.
                                if (pBore.MTunnDirection==0)//顺槽钻孔
                                {
                                    if (pCoalFace.MachineTunID != "")
                                    {
                                        if (pCoalFace.MachineTunnlSide == EnumSide.Right)
                                        {
                                            // With the roadway on the right, a face 100 wide, an
                                            // offset of 3 and a base of 5, X = origin - 50 + 3 + 5 =
                                            // origin - 42. The left side mirrors this.
                                            pDrillMpx = pDrillMpx - pCoalFace.FaceWidth / 2 + StartPointY + pBore.FunGetUseDistFromBase(pCoalFace);
                                        }
                                        else
                                        {
                                            pDrillMpx = pDrillMpx + pCoalFace.FaceWidth / 2 - StartPointY - pBore.FunGetUseDistFromBase(pCoalFace);
                                        }
                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show("生成图形失败:尚未关联机巷!", "防突系统", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        return;
                                    }
                                }                                
                                else//穿层钻孔
                                {
                                    //风巷穿层
                                    if (pCoalFace.WindTunID != "")
                                    {
                                        // Wind roadway on the right: X moves in from the left face
                                        // edge by the offset plus the used distance, as in the
                                        // machine case.
                                        if (pCoalFace.WindTunnlSide == EnumSide.Right)
                                        {
                                            pDrillMpx = pDrillMpx - pCoalFace.FaceWidth / 2 + StartPointY + pBore.FunGetUseDistFromBase(pCoalFace);
                                        }
                                        else
                                        {
                                            pDrillMpx = pDrillMpx + pCoalFace.FaceWidth / 2 - StartPointY - pBore.FunGetUseDistFromBase(pCoalFace);
                                        }
                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show("生成图形失败:尚未关联风巷!", "防突系统", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        // A missing wind roadway also ends the method, leaving the
                                        // remaining holes undrawn.
                                        return;
                                    }
                                }
                            }
                        }
                        (DrillEle as DrillPlanfromElement).DrawInfoDrill(pDrillMpx, pDrillMpy, pMachineOption);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制判定指标工工作面剖面图
        /// </summary>
        private IElementView CoalFaceDraw(ref ESRI.MapObjects2.Core.AxMap pMap, ref OIMSCoalBaseInfo pCoalFace,
            IViewBase pView,double BaseX, double BaseY)
        {                
            // Returns the coal-face element for section or plane view and null for any other view.
            // The section element is created with a trailing 0 and is not drawn by this method.
            IElementView pCoalEle;

            if (pView.DrawingViewType == EnumDrawingViewType.SectionView)
            {
                CoalCutViewElement CutElement = new CoalCutViewElement(ref pCoalFace, pView, ref pMap, BaseX, BaseY, 0);
                return CutElement;
            }
            else if (pView.DrawingViewType == EnumDrawingViewType.PlaneView)
            {
                CoalPlanformElement CoalFaceElement = new CoalPlanformElement(pView, ref pMap,ref pCoalFace, BaseX, BaseY);
                // The fixed length of 100 is what DrawZhuangChang reads back as CoalFaceLong to
                // place the BoreFy Y.
                CoalFaceElement.CoalFaceLong = 100;
                CoalFaceElement.Draw();
                return CoalFaceElement;
            }
            // DrawZhuangChang calls this only from its section and plane branches, so this null is
            // not reached there.
            return null;
        }

        /// <summary>
        /// 绘制工作面钻场
        /// </summary>
        /// <param name="pCoalFace"></param>
        /// <param name="pMeaInfo"></param>
        /// <param name="pMap"></param>
        private void DrawCoalFaceZhuanChuang(ref OIMSCoalBaseInfo pCoalFace, ref FVCMeaInfo pMeaInfo,
             ref ESRI.MapObjects2.Core.AxMap pMap,IViewBase pView, double BaseX, double BaseY)
        {
            // Section view draws a ZuanChSectionViewElement, and plane view a
            // ZuanChPlanfromViewElement whose centre is also stored in m_ZCCenterX/Y. A BoreFyID
            // of -1 draws nothing. The WorkFacePos position draws nothing in either view.
            if (pView.DrawingViewType == EnumDrawingViewType.SectionView)
            {
                if (pMeaInfo.BoreFyID != -1)
                {
                    double MapPX = BaseX;
                    double MapPY = BaseY;

                    FVCMeaBoreFyInfo pCaYangInfo = pMeaInfo.MeaBoreFy;
                    if (pMeaInfo.MeaPosition == EnumMeaPosition.WorkFacePos)
                    {

                    }
                    else
                    {
                        // In section view every non-WorkFacePos position requires a linked wind
                        // roadway, including HSDisePos.
                        if (pCoalFace.WindTunID == "")
                        {
                            System.Windows.Forms.MessageBox.Show("尚未设置风巷,不能进行计算", "防突管理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return;
                        }
                        //横坐标输入为压块本身的中心坐标
                        double l_vertexX = m_CoordinateX - pMeaInfo.BoreFyCutDis - 0 * pMeaInfo.MeaBoreFy.BoreFyDepth;

                        double l_vertexY = m_CoordinateY;
                        ZuanChSectionViewElement l_AddElement = new ZuanChSectionViewElement(pCoalFace, ref pMap,
                            ref pCaYangInfo,
                            l_vertexX,
                            l_vertexY
                            );
                        l_AddElement.Draw();
                    }
                }
            }
            else if (pView.DrawingViewType == EnumDrawingViewType.PlaneView)
            {
                if (pMeaInfo.BoreFyID != -1)
                {
                    double l_vertexX = 0;
                    double l_vertexY = 0;

                    FVCMeaBoreFyInfo pZuanChangInfo = pMeaInfo.MeaBoreFy;

                    if (pMeaInfo.MeaPosition == EnumMeaPosition.WorkFacePos)
                    {
                        return;
                    }
                    // HSDisePos needs a machine roadway; any other position reaching here needs a
                    // wind roadway.
                    if (pMeaInfo.MeaPosition == EnumMeaPosition.HSDisePos)
                    {
                        if (pCoalFace.MachineTunID == "")
                        {
                            System.Windows.Forms.MessageBox.Show("尚未设置机巷,不能进行计算", "防突管理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return;
                        }


                        // X is the same for both sides, origin minus the cut distance minus half
                        // the depth. Y is set inside the face edge by half the BoreFy height: for
                        // a face 100 wide and a height of 4, Y = origin - 48 on the right side and
                        // origin + 48 otherwise.
                        if (pCoalFace.MachineTunnlSide == EnumSide.Right)
                        {
                            l_vertexX = m_CoordinateX - pMeaInfo.BoreFyCutDis - pMeaInfo.MeaBoreFy.BoreFyDepth / 2;
                            l_vertexY = m_CoordinateY - pCoalFace.FaceWidth / 2 + pMeaInfo.MeaBoreFy.BoreFyHeight / 2;
                        }
                        else
                        {
                            l_vertexX = m_CoordinateX - pMeaInfo.BoreFyCutDis - pMeaInfo.MeaBoreFy.BoreFyDepth / 2;
                            l_vertexY = m_CoordinateY + pCoalFace.FaceWidth / 2 - pMeaInfo.MeaBoreFy.BoreFyHeight / 2;
                        }
                    }
                    else
                    {
                        if (pCoalFace.WindTunID == "")
                        {
                            System.Windows.Forms.MessageBox.Show("尚未设置风巷,不能进行计算", "防突管理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return;
                        }

                        if (pCoalFace.WindTunnlSide == EnumSide.Right)
                        {
                            l_vertexX = m_CoordinateX - pMeaInfo.BoreFyCutDis - pMeaInfo.MeaBoreFy.BoreFyDepth / 2;
                            l_vertexY = m_CoordinateY - pCoalFace.FaceWidth / 2 + pMeaInfo.MeaBoreFy.BoreFyHeight / 2;
                        }
                        else
                        {
                            l_vertexX = m_CoordinateX - pMeaInfo.BoreFyCutDis - pMeaInfo.MeaBoreFy.BoreFyDepth / 2;
                            l_vertexY = m_CoordinateY + pCoalFace.FaceWidth / 2 - pMeaInfo.MeaBoreFy.BoreFyHeight / 2;
                        }
                    }
                    // Storing the vertex as the centre lets DrawDrill place hole mouths relative
                    // to this element.
                    m_ZCCenterX = l_vertexX;
                    m_ZCCenterY = l_vertexY;
                    ZuanChPlanfromViewElement AddElement = new ZuanChPlanfromViewElement(ref pMap, ref pCoalFace,
                        pZuanChangInfo,
                        l_vertexX, l_vertexY);
                    AddElement.Draw();
                }
            }
        }

        /// <summary>
        /// 绘制平面图的掘进迎面
        /// </summary>
        private void DrawPlantFChaoQianJu()
        {
            // Adds, only for tunnel faces in plane view, a two-point line across the heading width
            // at X = origin + LimitDis. With LimitDis 10 and BottomWith 4, it runs from (X+10,
            // Y-2) to (X+10, Y+2).
            ESRI.MapObjects2.Core.Line geoXline = new ESRI.MapObjects2.Core.LineClass();

            Points m_Points = new PointsClass();
            Point pBase = new PointClass();
            Point pBase1 = new PointClass();

            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.WorkFaceTunnl)
            {
                OIMSDugFaceInfo pDugFace = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                if (m_View.DrawingViewType == EnumDrawingViewType.PlaneView)
                {
                    pBase.X = m_CoordinateX + m_FVCMeaInfo.LimitDis;
                    // The line starts half the bottom width below the origin Y and spans the full
                    // width upward.
                    pBase.Y = m_CoordinateY - pDugFace.BottomWith / 2;

                    pBase1.X = pBase.X;
                    pBase1.Y = pBase.Y + pDugFace.BottomWith;

                    m_Points.Add(pBase);
                    m_Points.Add(pBase1);
                    geoXline.Parts.Add(m_Points);

                    // Like the BoreFy outline, the line goes to the selector rather than being
                    // drawn as an element.
                    m_GeoSelector.AddSelectLine(geoXline);
                }
            }
           
        }
    }
}
