/*
 * Round-trip tests for drawings and their contents. Each test creates a drawing with
 * OIMSDrawing.FunCreateDrawing, writes a shape or a view through its Save, then builds a fresh
 * object from the drawing code or the object ID and compares what comes back. NewLine builds the
 * polyline shapes from flat coordinate triples. The drawing code is a string that the feature
 * constructors need as an int. A shape gets its ObjID on its first Save, and later saves of the
 * same object must keep that ID.
 */
using System;
using System.Drawing;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.MetadataLib;
using Xunit;
using Point = ESRI.MapObjects2.Core.Point;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// Drawings, their shapes and views are stored in the database (the stand-in on port 14333) and
    /// read back. Each test works on a drawing of its own.
    /// </summary>
    public class DrawingTests
    {
        /// <summary>
        /// Builds a one-part line from coordinates read three at a time as X, Y, Z, so nine values
        /// give three points. One or two leftover values that do not complete a triple are ignored,
        /// because the loop needs i + 2 inside the array. No values at all give a line with one
        /// empty part.
        /// </summary>
        private static Line NewLine(params double[] pXYZ)
        {
            Line pLine = new LineClass();
            Points pPoints = new PointsClass();
            for (int i = 0; i + 2 < pXYZ.Length; i += 3)
            {
                Point pPoint = new PointClass();
                pPoint.X = pXYZ[i];
                pPoint.Y = pXYZ[i + 1];
                pPoint.Z = pXYZ[i + 2];
                pPoints.Add(pPoint);
            }
            // All points go into a single part, which the tests read back with Parts.Item(0).
            pLine.Parts.Add(pPoints);
            return pLine;
        }

        [Fact]
        public void FaultLineIsSavedAndReadBack()
        {
            IOIMSDrawing pDrawing = OIMSDrawing.FunCreateDrawing("TEST-F1", EnumDrawingType.WorkFace, EnumDrawingViewType.pfView);
            // The feature constructors take the drawing ID as an int, so the code must be numeric
            // text or Convert.ToInt32 throws.
            int iDrawingID = Convert.ToInt32(pDrawing.DrawingCode);
            AxMap pMap = null;
            OIMSFeaDuanCeng pFault = new OIMSFeaDuanCeng(ref pMap, iDrawingID);
            pFault.ProApplyType = EnumOIMSElementType.Plan;
            pFault.ShapeType = EnumOIMSShapeType.Section;
            pFault.GeoName = "断层F1";
            pFault.Shape = NewLine(100, 200, 0, 150.5, 260.25, 1.5, 180, 300, -2);
            pFault.Save();
            // Save gives a new feature a positive ObjID, and the read-back below uses that ID as
            // its key.
            Assert.True(pFault.ObjID > 0);

            // A second OIMSDrawing, built only from the code, must list the saved ID under the
            // Plan element type the fault was given.
            Assert.Contains(pFault.ObjID, new OIMSDrawing(pDrawing.DrawingCode).FunGetShapeListBy(EnumOIMSElementType.Plan));
            OIMSFeaDuanCeng pRead = new OIMSFeaDuanCeng(ref pMap, iDrawingID, pFault.ObjID);
            Assert.Equal("断层F1", pRead.GeoName);
            Assert.Equal(EnumOIMSElementType.Plan, pRead.ProApplyType);
            // The second point (index 1) carries the fractional values and the third point the
            // negative Z. These asserts therefore catch coordinates rounded to whole numbers or a
            // lost sign.
            Points pPoints = (Points)((Line)pRead.Shape).Parts.Item(0);
            Assert.Equal(3, pPoints.Count);
            Assert.Equal(150.5, pPoints.Item(1).X);
            Assert.Equal(260.25, pPoints.Item(1).Y);
            Assert.Equal(-2, pPoints.Item(2).Z);

            // FunGetFeature must return the very instance that was added (Assert.Same), not a copy
            // read again.
            pDrawing.FunAddShape(pRead);
            Assert.Same(pRead, pDrawing.FunGetFeature(pRead.ObjID, EnumOIMSElementType.Plan));
        }

        [Fact]
        public void TunnelIsUpdatedInPlace()
        {
            IOIMSDrawing pDrawing = OIMSDrawing.FunCreateDrawing("TEST-T1", EnumDrawingType.Tunnl);
            int iDrawingID = Convert.ToInt32(pDrawing.DrawingCode);
            AxMap pMap = null;
            FeaTunnl pTunnel = new FeaTunnl(ref pMap, iDrawingID);
            pTunnel.ProApplyType = EnumOIMSElementType.Tunnel;
            pTunnel.GeoName = "运输巷";
            pTunnel.Shape = NewLine(0, 0, 0, 50, 0, 0);
            pTunnel.Save();
            int iObjID = pTunnel.ObjID;
            // The same feature is saved again with a three-point shape. Its ObjID must stay the
            // same, and the drawing must still list exactly one tunnel, so the second save updates
            // the record instead of adding one.
            pTunnel.Shape = NewLine(0, 0, 0, 50, 0, 0, 80, 30, 0);
            pTunnel.Save();

            Assert.Equal(iObjID, pTunnel.ObjID);
            Assert.Equal(new System.Collections.Generic.List<int> { iObjID }, pDrawing.FunGetShapeListBy(EnumOIMSElementType.Tunnel));
            FeaTunnl pRead = new FeaTunnl(ref pMap, iDrawingID, iObjID);
            Points pPoints = (Points)((Line)pRead.Shape).Parts.Item(0);
            Assert.Equal(3, pPoints.Count);
            // A Y of 30 exists only in the second shape, so reading it back shows the update was
            // stored.
            Assert.Equal(30, pPoints.Item(2).Y);
        }

        [Fact]
        public void ViewEnvelopeAndPreviewAreSavedAndReadBack()
        {
            IOIMSDrawing pDrawing = OIMSDrawing.FunCreateDrawing("TEST-V1", EnumDrawingType.WorkFace, EnumDrawingViewType.pfView);
            // A new drawing's view points back to the drawing code and to the workface ID given at
            // creation, and it has no preview yet.
            IViewBase pView = pDrawing.GetView(EnumDrawingViewType.pfView);
            Assert.Equal(pDrawing.DrawingCode, pView.DrawingID);
            Assert.Equal("TEST-V1", pView.WorkFaceID);
            Assert.Null(pView.PreView);

            // Large eastings with fractional parts check that the envelope comes back without
            // rounding.
            pView.ViewEnvelope.MinX = 39516000.5;
            pView.ViewEnvelope.MinY = 3712885;
            pView.ViewEnvelope.MaxX = 39516400;
            pView.ViewEnvelope.MaxY = 3713100.25;
            pView.ViewAngle = 35;
            // The 60 by 40 preview has its left half (x 0 to 29) blue and its right half white.
            // Sampling x 10 and x 50 after the read-back checks both the content and the
            // orientation of the stored image.
            using (Bitmap pImage = new Bitmap(60, 40))
            {
                using (Graphics g = Graphics.FromImage(pImage))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Blue, 0, 0, 30, 40);
                }
                pView.PreView = pImage;
                pView.Save();
            }
            // The image given to the view was disposed after Save; the view keeps its own copy.
            Assert.Equal(60, pView.PreView.Width);

            IViewBase pRead = new OIMSDrawing(pDrawing.DrawingCode).GetView(EnumDrawingViewType.pfView);
            Assert.Equal(39516000.5, pRead.ViewEnvelope.MinX);
            Assert.Equal(3712885, pRead.ViewEnvelope.MinY);
            Assert.Equal(39516400, pRead.ViewEnvelope.MaxX);
            Assert.Equal(3713100.25, pRead.ViewEnvelope.MaxY);
            Assert.Equal(35, pRead.ViewAngle);
            Bitmap pPreView = (Bitmap)pRead.PreView;
            Assert.Equal(new Size(60, 40), pPreView.Size);
            Assert.Equal(Color.Blue.ToArgb(), pPreView.GetPixel(10, 20).ToArgb());
            Assert.Equal(Color.White.ToArgb(), pPreView.GetPixel(50, 20).ToArgb());
        }
    }
}
