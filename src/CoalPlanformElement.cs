/*
 * Builds plan-view outlines of a coal face on the map from the face's width and bevel length,
 * anchored at a base point. The parameterless Draw nests two U-shaped tunnel outlines as parts of
 * one Line. Draw(EnumSide) instead builds an inner and an outer rectangle open at one end, can
 * rotate both about the inner outline's centre, and hands each to the geometry selector. The first
 * constructor draws at once onto the tracking layer. The second only stores its inputs and creates
 * the selector that both Draw overloads call.
 */
using System.Collections.Generic;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.MetadataLib;
using System.Windows.Forms;
using IXVOTEC.OIMS.Data;

namespace IXVOTEC.OIMS.Drawing
{
    public class CoalPlanformElement : ElementPlanformView
    {
        /// <summary>
        /// Supplies FaceWidth and BevelLength to every shape builder; both constructors set it.
        /// </summary>
        private OIMSCoalBaseInfo m_OIMSCoalBaseInfo = null;

        /// <summary>
        /// Base point of the drawing; the second constructor replaces these defaults with the
        /// caller's coordinates.
        /// </summary>
        private double m_BaseXValue = 3.951493e+07;
        private double m_BaseYValue = 3.712618e+06;
        /// <summary>
        /// Extra widths of the outer outline. MachTunnWid pushes its left side out and WindTunnWid
        /// its right side. BaseSpaceWid lowers its base line while its top stays level with the
        /// inner outline's top.
        /// </summary>
        private double m_MachTunnWid = 3;
        private double m_WindTunnWid = 3;
        private double m_BaseSpaceWid = 3;
        /// <summary>
        /// Default only: both constructors overwrite it with BevelLength, and CoalFaceLong exposes
        /// it so it can be changed before Draw.
        /// </summary>
        private double m_WorkFaceLong = 300;
        /// <summary>
        /// Holds the nested outlines as parts, inner first; it is recreated before each build so
        /// parts from an earlier build do not pile up.
        /// </summary>
        private Line m_CoalFaceLine = null;
        private MOGeometrySelector m_GeoSelector;

        public double MachTunnWid
        {
            get
            {
                return m_MachTunnWid;
            }
            set
            {
                m_MachTunnWid = value;
            }
        }

        public double WindTunnWid
        {
            get
            {
                return m_WindTunnWid;
            }
            set
            {
                m_WindTunnWid = value;
            }
        }

        public double BaseSpaceWid
        {
            get
            {
                return m_BaseSpaceWid;
            }
            set
            {
                m_BaseSpaceWid = value;
            }
        }

        public double CoalFaceLong
        {
            get
            {
                return m_WorkFaceLong;
            }
            set
            {
                m_WorkFaceLong = value;
            }
        }

        public CoalPlanformElement(string strElementID, IViewBase  pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.Coalface, pView, LayerCol, ref pMap, IsCreateNew)
        {

            // Loads the face data for the view's work face; width and length for all later
            // geometry come from here.
            m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(m_ViewBase.WorkFaceID, false);
            m_WorkFaceLong = m_OIMSCoalBaseInfo.BevelLength;
            // Must exist before the two builders run, since each appends a part to it.
            m_CoalFaceLine = new LineClass() as Line;
            FunAddInnerTunnBaseLine(m_BaseXValue, m_BaseYValue);
            // The outer outline's base sits BaseSpaceWid below the inner one's; with base y 0 and
            // BaseSpaceWid 3 it is at y -3.
            FunAddOuterTunnBaseLine(m_BaseXValue, m_BaseYValue - m_BaseSpaceWid);
            m_Map.TrackingLayer.AddEvent(m_CoalFaceLine, 0);
            // Zooms to the outline's extent enlarged by 1.2 so the shape keeps a margin inside the
            // view.
            Rectangle ext = m_CoalFaceLine.Extent;
            ext.ScaleRectangle(1.2);
            m_Map.Extent = ext;
        }

        /// <summary>
        /// Takes a caller-supplied face record and base point and draws nothing yet; the selector
        /// created here is where both Draw overloads add their geometry.
        /// </summary>
        public CoalPlanformElement(IViewBase pView,ref AxMap pMap, ref OIMSCoalBaseInfo pCoalFace,double BaseX,double BaseY ): 
        base("", EnumOIMSElementType.CoalfacePlanform, pView, null, ref pMap, true)
        {
            m_BaseXValue = BaseX;
            m_BaseYValue = BaseY;
            m_OIMSCoalBaseInfo = pCoalFace;
            m_WorkFaceLong = m_OIMSCoalBaseInfo.BevelLength;
            m_GeoSelector=new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// Same build as the first constructor, but the combined line goes to the geometry selector
        /// instead of the tracking layer.
        /// </summary>
        public void Draw()
        {
            m_CoalFaceLine = new LineClass() as Line;
            FunAddInnerTunnBaseLine(m_BaseXValue, m_BaseYValue);
            FunAddOuterTunnBaseLine(m_BaseXValue, m_BaseYValue - m_BaseSpaceWid);
            m_GeoSelector.AddSelectLine(m_CoalFaceLine);
            Rectangle ext = m_CoalFaceLine.Extent;
            ext.ScaleRectangle(1.2);
            m_Map.Extent = ext;
        }

        public void Draw(EnumSide SideInfo)
        {
            Line innnerLine,outerLine;
            double angle =0;
            GetLeftSideCoal(out innnerLine, out outerLine);
            // EnumSide.右 gives 90, 上 gives 0, 左 gives 180 and 下 gives 270; any other value leaves
            // 0.
            if (SideInfo == EnumSide.右)
                angle = 90;
            else if (SideInfo == EnumSide.上)
                angle = 0;
            else if (SideInfo == EnumSide.左)
                angle = 180;
            else if (SideInfo == EnumSide.下)
                angle = 270;
            // A zero angle, as for 上, skips rotation and keeps the shape with its open end toward
            // -X.
            if (angle > 0)
                RotateFace(ref  innnerLine,ref outerLine,angle);
            // Null lines come only from a failed GetLeftSideCoal and are skipped.
            if (innnerLine != null)
            {
                m_GeoSelector.AddSelectLine(innnerLine);
            }
            if (outerLine != null)
            {
                m_GeoSelector.AddSelectLine(outerLine);
            }
        }

        /// <summary>
        /// Builds two four-vertex outlines open at their left end. With WorkFaceLong 300 and
        /// FaceWidth 150, the inner one runs (Bx-300,By+75), (Bx,By+75), (Bx,By-75),
        /// (Bx-300,By-75).
        /// </summary>
        private void GetLeftSideCoal(out Line OutLineInner, out Line OutLineOuter)
        {
            try
            {
                // The outer outline pads the inner one by this amount on top, bottom and right,
                // while its left ends stay at Bx-WorkFaceLong. With the numbers above it runs
                // (Bx-300,By+78), (Bx+3,By+78), (Bx+3,By-78), (Bx-300,By-78).
                double ExterndValue=3;
                Line lineInner = new LineClass();
                Line lineOuter = new LineClass();
                Points pointsInner = new PointsClass();
                Points pointsOuter = new PointsClass();
                //第一个
                Point pnt1 = new PointClass();
                Point pnt2 = new PointClass();
                Point pnt3 = new PointClass();
                Point pnt4 = new PointClass();
                pnt1.X = m_BaseXValue - m_WorkFaceLong;
                pnt1.Y = m_BaseYValue + m_OIMSCoalBaseInfo.FaceWidth / 2;
                pnt2.X = pnt1.X + m_WorkFaceLong;
                pnt2.Y = pnt1.Y;
                pnt3.X = pnt2.X;
                pnt3.Y = pnt2.Y - m_OIMSCoalBaseInfo.FaceWidth;
                pnt4.X = pnt3.X - m_WorkFaceLong;
                pnt4.Y = pnt3.Y;
                pointsInner.Add(pnt1);
                pointsInner.Add(pnt2);
                pointsInner.Add(pnt3);
                pointsInner.Add(pnt4);
                lineInner.Parts.Add(pointsInner);
                Point pnt11 = new PointClass();
                Point pnt21 = new PointClass();
                Point pnt31 = new PointClass();
                Point pnt41 = new PointClass();

                pnt11.X=m_BaseXValue-m_WorkFaceLong;
                pnt11.Y=m_BaseYValue+m_OIMSCoalBaseInfo.FaceWidth/2+ExterndValue;
                pnt21.X=pnt11.X+m_WorkFaceLong+ExterndValue;
                pnt21.Y=pnt11.Y;
                pnt31.X=pnt21.X;
                pnt31.Y = pnt21.Y - m_OIMSCoalBaseInfo.FaceWidth-2*ExterndValue;
                pnt41.X=pnt31.X-m_WorkFaceLong-ExterndValue;
                pnt41.Y=pnt31.Y;
                pointsOuter.Add(pnt11);
                pointsOuter.Add(pnt21);
                pointsOuter.Add(pnt31);
                pointsOuter.Add(pnt41);
                lineOuter.Parts.Add(pointsOuter);
                OutLineInner = lineInner;
                OutLineOuter = lineOuter;
                return;
            }
            catch
            {
                // Any failure yields two nulls for the caller to skip.
                OutLineInner = null;
                OutLineOuter = null;
            }
        }

        /// <summary>
        /// Rotates every vertex in place about the centre of the inner outline's extent. The lines
        /// passed in are mutated.
        /// </summary>
        public void RotateFace(ref Line pLineInnter, ref Line pLineOuter,double Angle)
        {
            try
            {
                // Only the first part of each line is turned. The outer points are indexed with
                // the inner count, so both lines must hold the same number of vertices, as
                // GetLeftSideCoal makes them.
                Points pInnerPoints = pLineInnter.Parts[0] as Points;
                Points pOuterPoints = pLineOuter.Parts[0] as Points;
                Point pInnterCenter = pLineInnter.Extent.Center;
                // Outer points use the inner centre, so both outlines turn about one pivot and
                // keep their relative position.
                Point pOuterCenter = pInnterCenter;
                for (int i = 0; i < pInnerPoints.Count; i++)
                {
                    Point pInnterPoint = pInnerPoints[i];
                    Point pOuterPoint = pOuterPoints[i];
                    double x=0, y=0;
                    OIMSAPI.RotatePnt(pInnterPoint.X, pInnterPoint.Y, pInnterCenter.X, pInnterCenter.Y, Angle, ref x, ref y);
                    pInnterPoint.X = x;
                    pInnterPoint.Y = y;
                    OIMSAPI.RotatePnt(pOuterPoint.X, pOuterPoint.Y, pOuterCenter.X, pOuterCenter.Y, Angle, ref x, ref y);
                    pOuterPoint.X = x;
                    pOuterPoint.Y = y;
                }
            }
            catch
            {
            }
        }

        private void DrawRightSideCoal()
        {
 
        }

        #region 函数
        /// <summary>
        /// 添加中布置图机巷基线 
        /// </summary>
        /// <param name="x">中间坐标（基线中间点）</param>
        /// <param name="y"></param>
        private void FunAddInnerTunnBaseLine(double x, double y)
        {
            double width = m_OIMSCoalBaseInfo.FaceWidth;
            double length = m_WorkFaceLong;
            Point[] points = new Point[5];
            Points mPoints = new PointsClass(); //多点临时变量
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new PointClass();
            }
            // Five vertices form a U opening toward +Y, with x,y as the middle vertex. Width 150
            // and length 300 give (x-75,y+300), (x-75,y), (x,y), (x+75,y), (x+75,y+300).
            points[2].X = x;
            points[2].Y = y;
            points[0].X = x - width / 2;
            points[0].Y = y + length;
            points[1].X = x - width / 2;
            points[1].Y = y;
            points[3].X = x + width / 2;
            points[3].Y = y;
            points[4].X = x + width / 2;
            points[4].Y = y + length;
            for (int i = 0; i < points.Length; i++)//创建Points 
            {
                mPoints.Add(points[i]);
            }
            // Appended as a new part, so call order decides part order in m_CoalFaceLine.
            m_CoalFaceLine.Parts.Add(mPoints);
        }

        /// <summary>
        /// 添加中布置图风巷基线 
        /// </summary>
        /// <param name="x">中间坐标（基线中间点）</param>
        /// <param name="y"></param>
        private void FunAddOuterTunnBaseLine(double x, double y)
        {
            double width = m_OIMSCoalBaseInfo.FaceWidth;
            double length = m_WorkFaceLong;
            Point[] points = new Point[5];
            Points mPoints = new PointsClass(); //多点临时变量
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new PointClass();
            }
            points[2].X = x;
            points[2].Y = y;
            // Widened left by MachTunnWid and right by WindTunnWid, and lengthened by
            // BaseSpaceWid. Because callers pass y already lowered by BaseSpaceWid, the top ends
            // level with the inner outline: base 0 becomes -3, and the top is -3+300+3 = 300.
            points[0].X = x - width / 2 - m_MachTunnWid;
            points[0].Y = y + length + m_BaseSpaceWid;
            points[1].X = x - width / 2 - m_MachTunnWid;
            points[1].Y = y;
            points[3].X = x + width / 2 + m_WindTunnWid;
            points[3].Y = y;
            points[4].X = x + width / 2 + m_WindTunnWid;
            points[4].Y = y + length + m_BaseSpaceWid;
            for (int i = 0; i < points.Length; i++)//创建Points 
            {
                mPoints.Add(points[i]);
            }
            m_CoalFaceLine.Parts.Add(mPoints);
        }
        #endregion
    }
}
