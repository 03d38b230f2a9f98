/*
 * Builds the plan-view outline of a drilling site as MapObjects line geometry and passes every
 * outline to a MOGeometrySelector over the map. Which fields are filled depends on the constructor
 * used. The site's depth and width come from an FVCMeaBoreFyInfo. The base point, work face, side
 * and opening distance come from the constructor arguments. Draw picks the shape from the work
 * face type: a centered four-segment rectangle, or a three-sided outline set back from a tunnel
 * base point. DrawWithCenterPnt draws a closed rectangle around a center the caller passes in and
 * needs no work face.
 */
#region 命名空间

using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.GuiAnalyst;
using IXVOTEC.OIMS.SystemConfigs;

using ESRI.MapObjects2.Core;

#endregion
namespace IXVOTEC.OIMS.Drawing
{
    public class ZuanChPlanfromViewElement : ElementPlanformView
    {
        //--------生成平面图图元--------
        public ZuanChPlanfromViewElement(
            string strElementID, IViewBase pView,
            System.Collections.Generic.SortedList<string, MapLayer> LayerCol, ref AxMap pMap,
            int TunnShpType, double DistFromTunBasePos,
            bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.BoreFy, pView, LayerCol, ref pMap, IsCreateNew)
        {

            // Only the selector is set here, so m_FVCMeaBy and m_WorkFace stay null. Draw would
            // throw on the null work face, and DrawWithCenterPnt would catch the failure and
            // return null.
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// 绘制石门钻场通用函数
        /// </summary>
        /// <param name="pView"></param>
        /// <param name="pMap"></param>
        /// <param name="pWorkFace"></param>
        /// <param name="pMeaBy"></param>
        /// <param name="BaseX"></param>
        /// <param name="BaseY"></param>
        /// <param name="KaiKouJu">开门口距离，指到工作面切眼或到巷道的开口距离</param>
        /// <param name="IsInLeft">钻场在切眼的那一侧，为true时钻场在切眼左侧</param>
        public ZuanChPlanfromViewElement(IViewBase pView, ref AxMap pMap,IWorkFace pWorkFace, FVCMeaBoreFyInfo pMeaBy, double BaseX, double BaseY, double KaiKouJu, bool IsInLeft)
            : base("", EnumOIMSElementType.ZuanCh, pView, null, ref pMap, true)
        {
            // For a dug face, the site is placed KaiKouJu back along X from this base point. It
            // sits beside the tunnel on the side that IsInLeft selects.
            m_TunBasePosX = BaseX;
            m_TunBasePosY = BaseY;
            m_FVCMeaBy = pMeaBy;
            m_WorkFace = pWorkFace;
            m_IsInLeft = IsInLeft;
            m_KaiKouKu = KaiKouJu;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        //绘制综合图指标上报的时候需要的数据
        public ZuanChPlanfromViewElement(ref AxMap pMap, ref OIMSCoalBaseInfo pWorkFace, FVCMeaBoreFyInfo pMeaBy, double CenterX, double CenterY)
            : base("", EnumOIMSElementType.ZuanCh, null, null, ref pMap, true)
        {
            // Here the point is the rectangle's center. m_IsInLeft and m_KaiKouKu stay false and
            // 0, which matters only if the work face turns out to be a dug face.
            m_TunBasePosX = CenterX;
            m_TunBasePosY = CenterY;
            m_FVCMeaBy = pMeaBy;
            m_WorkFace = pWorkFace;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// Only the size information is stored, so DrawWithCenterPnt, which takes its center as
        /// arguments, works. Draw would throw on the null m_WorkFace.
        /// </summary>
        public ZuanChPlanfromViewElement(ref AxMap pMap, ref FVCMeaBoreFyInfo pMeaBy)
            : base("", EnumOIMSElementType.ZuanCh, null, null, ref pMap, true)
        {
            m_FVCMeaBy = pMeaBy;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// Draws the site as a rectangle centered on the base point, with depth along X and width
        /// along Y. It is built from four separate two-point lines rather than one closed line.
        /// </summary>
        private void DrawCoalFaceZhuanChuang()
        {
            Line leftLine = new LineClass();
            Line middLine = new LineClass();
            Line rightLine = new LineClass();
            Line middDividerLine = new LineClass();

            Points leftPnts = new PointsClass();
            Points middPnts = new PointsClass();
            Points rightPnts = new PointsClass();
            Points middDividerPnts = new PointsClass();

            Point pnt1 = new PointClass();
            Point pnt2 = new PointClass();
            Point pnt3 = new PointClass();
            Point pnt4 = new PointClass();

            // Corners run clockwise from the top right. Example: base (0,0), depth 4 and width 2
            // give (2,1), (-2,1), (-2,-1), (2,-1).
            pnt1.X = m_TunBasePosX + m_FVCMeaBy.BoreFyDepth / 2; pnt1.Y = m_TunBasePosY + m_FVCMeaBy.BoreFyWidth / 2;
            pnt2.X = pnt1.X - m_FVCMeaBy.BoreFyDepth; pnt2.Y = pnt1.Y;
            pnt3.X = pnt2.X; pnt3.Y = pnt2.Y - m_FVCMeaBy.BoreFyWidth;
            pnt4.X = pnt3.X + m_FVCMeaBy.BoreFyDepth; pnt4.Y = pnt3.Y;

            leftPnts.Add(pnt1);
            leftPnts.Add(pnt2);
            middPnts.Add(pnt2);
            middPnts.Add(pnt3);
            rightPnts.Add(pnt3);
            rightPnts.Add(pnt4);
            // The last segment runs from pnt4 back to pnt1, which closes the rectangle.
            middDividerPnts.Add(pnt4);
            middDividerPnts.Add(pnt1);

            leftLine.Parts.Add(leftPnts);
            middLine.Parts.Add(middPnts);
            rightLine.Parts.Add(rightPnts);
            middDividerLine.Parts.Add(middDividerPnts);

            // Each side is registered on its own, so the selector holds four lines for one site.
            m_GeoSelector.AddSelectLine(leftLine);
            m_GeoSelector.AddSelectLine(middLine);
            m_GeoSelector.AddSelectLine(rightLine);
            m_GeoSelector.AddSelectLine(middDividerLine);
        }

        /// <summary>
        /// Returns the same closed line it adds to the selector. If building the line fails, it
        /// returns null and leaves the selector unchanged.
        /// </summary>
        public Line DrawWithCenterPnt(double CenterX, double CenterY, EnumSide SideInfo)
        {
            try
            {
                Line zuanChLine = DrawChaoLeftZC(CenterX, CenterY);

                if (zuanChLine != null)
                {
                    m_GeoSelector.AddSelectLine(zuanChLine);
                }

                return zuanChLine;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the rectangle but does not register it; the caller adds it to the selector.
        /// Returns null if building throws, for example when no size information was stored.
        /// </summary>
        private Line DrawChaoLeftZC(double CenterX, double CenterY)
        {
            try
            {
                Line zuanChLine = new LineClass();

                Points pnts = new PointsClass();
                Point pnt1 = new PointClass();
                Point pnt2 = new PointClass();
                Point pnt3 = new PointClass();
                Point pnt4 = new PointClass();
                Point pnt5 = new PointClass();

                // The five points run clockwise from the top right: down, left, up, and back to
                // the start. Example: center (10,20), depth 4 and width 2 give (12,21), (12,19),
                // (8,19), (8,21), (12,21).
                pnt1.X = CenterX + m_FVCMeaBy.BoreFyDepth / 2; pnt1.Y = CenterY + m_FVCMeaBy.BoreFyWidth / 2;
                pnt2.X = pnt1.X; pnt2.Y = pnt1.Y - m_FVCMeaBy.BoreFyWidth;
                pnt3.X = pnt2.X - m_FVCMeaBy.BoreFyDepth; pnt3.Y = pnt2.Y;
                pnt4.X = pnt3.X; pnt4.Y = pnt3.Y + m_FVCMeaBy.BoreFyWidth;
                // Repeating the first point closes the outline within a single part.
                pnt5.X = pnt1.X; pnt5.Y = pnt1.Y;

                pnts.Add(pnt1);
                pnts.Add(pnt2);
                pnts.Add(pnt3);
                pnts.Add(pnt4);
                pnts.Add(pnt5);

                zuanChLine.Parts.Add(pnts);

                return zuanChLine;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// m_WorkFace must be set before this is called. Work face types other than the two handled
        /// here draw nothing.
        /// </summary>
        public void Draw()
        {
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.DuGongMian)
            {
                FunCreateDugFaceZuanChLine(m_TunBasePosX, m_TunBasePosY);
            }
            else if (m_WorkFace.WorkFaceType == EnumWorkFaceType.CoalFace)
            {
                DrawCoalFaceZhuanChuang();
            }            
        }

        /// <summary>
        /// 绘制钻场
        /// </summary>
        /// <param name="BasePosX"></param>
        /// <param name="BasePosY"></param>
        private void FunCreateDugFaceZuanChLine(double BasePosX, double BasePosY)
        {
            Point[] pntarr = new Point[4];
            Points pnts = new PointsClass();

            for (int i = 0; i < pntarr.Length; i++)
            {
                pntarr[i] = new PointClass();
            }

            double X, Y;
            // The dug-face record is looked up by the work face code to get the tunnel's bottom
            // width. Half of that width sets how far from the base line the site starts.
            OIMSDugFaceInfo MyOIMSDugFaceInfo = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
            m_ZuanChLine = new LineClass();

            // Four points with no closing point give a three-sided outline. The side from the last
            // point back to the first lies on the tunnel wall and stays open. X is chosen so the
            // site is centered KaiKouKu behind the base point.
            if (m_IsInLeft == true)
            {
                //所在方向为正方向，方向为下方
                X = BasePosX - m_KaiKouKu - m_FVCMeaBy.BoreFyDepth / 2;
                // Example: base (100,0), KaiKouKu 10, depth 4, width 3 and bottom width 5 give
                // (88,2.5), (88,5.5), (92,5.5), (92,2.5). This spans X 88 to 92 around 90.
                Y = BasePosY + MyOIMSDugFaceInfo.BottomWith / 2;
                pntarr[0].X = X; pntarr[0].Y = Y;
                pntarr[1].X = pntarr[0].X; pntarr[1].Y = pntarr[0].Y + m_FVCMeaBy.BoreFyWidth;
                pntarr[2].X = pntarr[1].X + m_FVCMeaBy.BoreFyDepth; pntarr[2].Y = pntarr[1].Y;
                pntarr[3].X = pntarr[2].X; pntarr[3].Y = pntarr[2].Y - m_FVCMeaBy.BoreFyWidth;
            }
            else
            {
                //所在方向为负方向，方向为上方
                X = BasePosX - m_KaiKouKu - m_FVCMeaBy.BoreFyDepth / 2;
                // Mirror of the other branch: the site starts half the bottom width below the base
                // line and extends downward by the width.
                Y = BasePosY - MyOIMSDugFaceInfo.BottomWith / 2;
                pntarr[0].X = X; pntarr[0].Y = Y;
                pntarr[1].X = pntarr[0].X; pntarr[1].Y = pntarr[0].Y - m_FVCMeaBy.BoreFyWidth;
                pntarr[2].X = pntarr[1].X + m_FVCMeaBy.BoreFyDepth; pntarr[2].Y = pntarr[1].Y;
                pntarr[3].X = pntarr[2].X; pntarr[3].Y = pntarr[2].Y + m_FVCMeaBy.BoreFyWidth;
            }
            for (int i = 0; i < pntarr.Length; i++)
            {
                pnts.Add(pntarr[i]);
            }

            m_ZuanChLine.Parts.Add(pnts);
            // m_ZuanChLine is replaced on each call, and each call also adds a new line to the
            // selector. Drawing twice therefore registers two outlines.
            m_GeoSelector.AddSelectLine(m_ZuanChLine);
        }

        public FVCMeaBoreFyInfo FVCMeaBoreBy { get { return m_FVCMeaBy; } }
        public double KaiKouJu { get { return m_KaiKouKu; } }
        public bool IsInLeft { get { return m_IsInLeft; } }

        private double m_ZuanChWid = 3d;
        private double m_ZuanChHgt = 3d;
        private int m_TunnShpType = -1;
        private double m_DistFromTunBasePos = 0d;
        private double m_TunnWid = 5d;

        //巷道坐标
        private double m_TunBasePosX = 39514930d;
        /// <summary>
        /// These starting values remain the base point when the first or last constructor is used,
        /// since neither one sets it.
        /// </summary>
        private double m_TunBasePosY = 3712618d;
        private Line m_ZuanChLine = null;
        private double m_KaiKouKu = 0d;//开口距
        private bool m_IsInLeft = false; //所在方向，主要用于判断钻场的方向

        /// <summary>
        /// Set only by the second and third constructors. Draw reads its WorkFaceType, and the
        /// dug-face path reads its WorkFaceCode.
        /// </summary>
        private IWorkFace m_WorkFace;
        private FVCMeaBoreFyInfo m_FVCMeaBy;
        /// <summary>
        /// Created in every constructor, and every draw path adds its lines here.
        /// </summary>
        private MOGeometrySelector m_GeoSelector;
    }
}
