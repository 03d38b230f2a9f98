/*
 * Builds section-view outline geometry for a work face around a base point. The first constructor
 * runs when the base's m_isNew is false. It draws a fixed 3 by 2 outline into the map's tracking
 * layer and zooms the map to five times that outline's extent. The second constructor instead
 * stores the work face, the measurement info and a given centre. Draw later uses these to add a
 * four-sided outline, with one Line per side, to a geometry selector.
 */
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class ZuanChSectionViewElement:ElementSectionView
    {
        private FVCMeaBoreFyInfo m_FVCMeaBy;
        private IViewBase m_View;
        private IWorkFace m_WorkFace;
        private MOGeometrySelector m_GeoSelector;
        /// <summary>
        /// Default base point used by the first constructor. The second constructor overwrites both
        /// values with the centre it is given.
        /// </summary>
        private double m_BaseXValue = 39514928.7;
        private double m_BaseYValue = 3712617.6;
        /// <summary>
        /// Outline size used by FunCreateZuanChLine: 3 units along X and 2 units along Y.
        /// </summary>
        private double m_ZuanChWid = 3.0;
        private double m_ZuanChHgt = 2.0;
        private Line m_ZuanChLine = null;

        public ZuanChSectionViewElement(IViewBase pView, IWorkFace pWorkFace, ref AxMap pMap)
            : base("", EnumOIMSElementType.enumBoreFyInfo, pView, null,ref pMap, true)
        {
            if (!m_isNew)
            {
                this.m_ZuanChLine = new ESRI.MapObjects2.Core.Line();
                FunCreateZuanChLine(this.m_BaseXValue, this.m_BaseYValue);
                // The outline is added to the tracking layer with symbol index 2.
                this.m_Map.TrackingLayer.AddEvent(this.m_ZuanChLine, 2);
                ESRI.MapObjects2.Core.Rectangle extRec = this.m_ZuanChLine.Extent;
                // Scaling the extent by 5 before assigning it leaves a margin around the shape.
                // For example, the 3 by 2 box becomes a 15 by 10 view.
                extRec.ScaleRectangle(5);
                this.m_Map.Extent = extRec;
            }
        }

        public ZuanChSectionViewElement(IWorkFace pWorkFace,ref AxMap pMap,ref FVCMeaBoreFyInfo pFvcMeaBy, double CenterX,double CenterY)
            : base("", EnumOIMSElementType.enumBoreFyInfo, null, ref pMap, true)
        {
            m_BaseXValue = CenterX;
            m_BaseYValue = CenterY;


            m_WorkFace = pWorkFace;
            m_FVCMeaBy = pFvcMeaBy;
            m_BaseXValue = CenterX;
            m_BaseYValue = CenterY;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// Draw relies on m_FVCMeaBy and m_GeoSelector, which only the second constructor assigns.
        /// </summary>
        public void Draw()
        {
            Line pLine = new Line();
            Line pLine2 = new Line();
            Line pLine3 = new Line();
            Line pLine4 = new Line();
            Points pPoints = new Points();
            Points pPoints2 = new Points();
            Points pPoints3 = new Points();
            Points pPoints4 = new Points();


            Point pPtmp = new Point();
            Point pPtmp1 = new Point();
            Point pPtmp2 = new Point();
            Point pPtmp3 = new Point();

            // Corners go counter-clockwise starting at the top right. With centre (0,0), depth 4
            // and height 2, the points are (2,1), (-2,1), (-2,-1) and (2,-1).
            pPtmp.X = m_BaseXValue + m_FVCMeaBy.BoreFyDepth/2;
            pPtmp.Y = m_BaseYValue +m_FVCMeaBy.BoreFyHeight/2;

            pPtmp1.X = pPtmp.X - m_FVCMeaBy.BoreFyDepth;
            pPtmp1.Y = pPtmp.Y;

            pPtmp2.X = pPtmp1.X;
            pPtmp2.Y = pPtmp1.Y - m_FVCMeaBy.BoreFyHeight;

            pPtmp3.X = pPtmp2.X + m_FVCMeaBy.BoreFyDepth;
            pPtmp3.Y = pPtmp2.Y;

            // Each side is its own two-point Line, so the selector receives four separate lines
            // that share corner points rather than one ring.
            pPoints.Add(pPtmp);
            pPoints.Add(pPtmp1);

            pPoints2.Add(pPtmp1);
            pPoints2.Add(pPtmp2);

            pPoints3.Add(pPtmp2);
            pPoints3.Add(pPtmp3);

            pPoints4.Add(pPtmp3);
            pPoints4.Add(pPtmp);



            pLine.Parts.Add(pPoints);
            pLine2.Parts.Add(pPoints2);
            pLine3.Parts.Add(pPoints3);
            pLine4.Parts.Add(pPoints4);

            m_GeoSelector.AddSelectLine(pLine);
            m_GeoSelector.AddSelectLine(pLine2);
            m_GeoSelector.AddSelectLine(pLine3);
            m_GeoSelector.AddSelectLine(pLine4);

        }

        private void FunCreateZuanChLine(double BasePosX, double BasePosY)
        {
            // The base point becomes the box's top-right corner. With base (10,5) the path runs
            // (7,3), (10,3), (10,5), (7,5), and no point repeats the start.
            Point[] pFourPnts = new Point[4];
            ESRI.MapObjects2.Core.Points allPnts = new Points();

            for (int i = 0; i < pFourPnts.Length; i++)
            {
                pFourPnts[i] = new ESRI.MapObjects2.Core.Point();
            }
            pFourPnts[2].X = BasePosX;
            pFourPnts[2].Y = BasePosY;

            pFourPnts[1].X = BasePosX;
            pFourPnts[1].Y = BasePosY-this.m_ZuanChHgt;

            pFourPnts[0].X = BasePosX-this.m_ZuanChWid;
            pFourPnts[0].Y = BasePosY-this.m_ZuanChHgt;

            pFourPnts[3].X = BasePosX-this.m_ZuanChWid;
            pFourPnts[3].Y = BasePosY;

            for (int i = 0; i < pFourPnts.Length; i++)
            {
                allPnts.Add(pFourPnts[i]);
            }
            // Appended as a part of m_ZuanChLine, which the caller must create before calling this
            // method.
            this.m_ZuanChLine.Parts.Add(allPnts);




        }

        


    }
}
