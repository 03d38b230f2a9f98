// Stub of the map component's geometry objects (replaces the MapObjects 2 interop types of
// ESRI.MapObjects2.Core: Point, Points, Parts, Line, Polygon, Rectangle, Ellipse). Only the members
// the callers in src use. The computations hand on to NetTopologySuite.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.LinearReferencing;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.MapObjects2.Core
{
    public interface IMoPoint { double X { get; set; } double Y { get; set; } }
    public interface IMoPoints { void Add(Point p); int Count { get; } Point Item(int index); void Remove(int index); }
    public interface IMoParts { void Add(Points points); int Count { get; } Points Item(int index); }
    public interface IMoLine { Parts Parts { get; } double DistanceTo(object shape); void SetMeasuresAsLength(); }

    public class Point : IMoPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double DistanceTo(object shape)
        {
            return GeoConvert.FunToNts(this).Distance(GeoConvert.FunToNts(shape));
        }

        public double DistanceToSegment(Point p1, Point p2)
        {
            return DistanceComputer.PointToSegment(GeoConvert.FunCoord(this), GeoConvert.FunCoord(p1), GeoConvert.FunCoord(p2));
        }
    }
    public class PointClass : Point { }

    /// <summary>A live list of vertices: Item returns the stored point, duplicates are kept.</summary>
    public class Points : IMoPoints
    {
        internal readonly List<Point> m_Items = new List<Point>();

        public void Add(Point p) { m_Items.Add(p); }
        public int Count { get { return m_Items.Count; } }
        public void Insert(int index, Point p) { m_Items.Insert(index, p); }
        public void Remove(int index) { m_Items.RemoveAt(index); }
        public void Set(int index, Point p) { m_Items[index] = p; }
        public Point Item(int index) { return m_Items[index]; }
        [IndexerName("Items")]
        public Point this[int index] { get { return m_Items[index]; } }
    }
    public class PointsClass : Points { }

    /// <summary>The live parts of a line or polygon; Item out of range throws.</summary>
    public class Parts : IMoParts
    {
        internal readonly List<Points> m_Items = new List<Points>();

        public void Add(Points points) { m_Items.Add(points); }
        public void Set(int index, Points points) { m_Items[index] = points; }
        public int Count { get { return m_Items.Count; } }
        public Points Item(int index) { return m_Items[index]; }
        [IndexerName("Items")]
        public Points this[int index] { get { return m_Items[index]; } }
    }

    public class Line : IMoLine
    {
        private readonly Parts m_Parts = new Parts();

        public Parts Parts { get { return m_Parts; } }
        public Rectangle Extent { get { return GeoConvert.FunExtent(m_Parts); } }
        public double Length { get { return GeoConvert.FunToNts(this).Length; } }

        public double DistanceTo(object shape)
        {
            return GeoConvert.FunToNts(this).Distance(GeoConvert.FunToNts(shape));
        }

        /// <summary>Measures here are always the length along the line, so there is nothing to set.</summary>
        public void SetMeasuresAsLength() { }

        /// <summary>Length along the line to the point of the line nearest to p.</summary>
        public double ReturnMeasure(Point p)
        {
            return new LengthIndexedLine(GeoConvert.FunToNts(this)).Project(GeoConvert.FunCoord(p));
        }

        /// <summary>The point at the given length along the line, as a Points of one item.</summary>
        public object ReturnPointEvents(double measure)
        {
            Nts.Coordinate c = new LengthIndexedLine(GeoConvert.FunToNts(this)).ExtractPoint(measure);
            Points pts = new PointsClass();
            pts.Add(GeoConvert.FunPoint(c));
            return pts;
        }

        /// <summary>Points where the shape meets this line, in the order met along this line.</summary>
        public Points GetCrossings(object shape)
        {
            Nts.Geometry pThis = GeoConvert.FunToNts(this);
            Nts.Geometry pInst = pThis.Intersection(GeoConvert.FunToNts(shape));
            List<Nts.Coordinate> pCoords = new List<Nts.Coordinate>();
            for (int i = 0; i < pInst.NumGeometries; i++)
            {
                Nts.Geometry g = pInst.GetGeometryN(i);
                if (g is Nts.Point) pCoords.Add(g.Coordinate);
                else if (g is Nts.LineString && !g.IsEmpty) pCoords.Add(g.Coordinates[0]);
            }
            LengthIndexedLine pIdx = new LengthIndexedLine(pThis);
            pCoords.Sort((a, b) => pIdx.Project(a).CompareTo(pIdx.Project(b)));
            Points pts = new PointsClass();
            foreach (Nts.Coordinate c in pCoords) pts.Add(GeoConvert.FunPoint(c));
            return pts;
        }

        /// <summary>
        /// With a line: the overlapping part as a Line, else the first crossing as a Point; with an
        /// area: the part of this line inside it, as a Line. Null when they do not meet. The extent
        /// argument is not needed.
        /// </summary>
        public object Intersect(object shape, object extent)
        {
            Nts.Geometry pInst = GeoConvert.FunToNts(this).Intersection(GeoConvert.FunToNts(shape));
            object pLine = GeoConvert.FunFromNts(pInst, Nts.Dimension.Curve);
            if (pLine != null) return pLine;
            if (shape is Line || shape is Point) return GeoConvert.FunFromNts(pInst, Nts.Dimension.Point);
            return null;
        }

        /// <summary>A polygon around the line at the given distance (round caps).</summary>
        public object Buffer(double distance, object extent)
        {
            return GeoConvert.FunFromNts(GeoConvert.FunToNts(this).Buffer(distance), Nts.Dimension.Surface);
        }
    }
    public class LineClass : Line { }

    public class Polygon
    {
        private readonly Parts m_Parts = new Parts();

        public Parts Parts { get { return m_Parts; } }
        public Rectangle Extent { get { return GeoConvert.FunExtent(m_Parts); } }

        public double DistanceTo(object shape)
        {
            return GeoConvert.FunToNts(this).Distance(GeoConvert.FunToNts(shape));
        }

        /// <summary>Point in polygon by the even-odd rule over all rings.</summary>
        public bool IsPointIn(Point p)
        {
            Nts.Coordinate c = GeoConvert.FunCoord(p);
            bool blnIn = false;
            foreach (Points ring in m_Parts.m_Items)
            {
                Nts.Coordinate[] pRing = GeoConvert.FunRingCoords(ring);
                if (pRing == null) continue;
                NetTopologySuite.Geometries.Location loc = RayCrossingCounter.LocatePointInRing(c, pRing);
                if (loc == NetTopologySuite.Geometries.Location.Boundary) return true;
                if (loc == NetTopologySuite.Geometries.Location.Interior) blnIn = !blnIn;
            }
            return blnIn;
        }

        /// <summary>The common area as a Polygon (one part per ring), or null when disjoint.</summary>
        public object Intersect(object shape, object extent)
        {
            Nts.Geometry pInst = GeoConvert.FunToNts(this).Intersection(GeoConvert.FunToNts(shape));
            return GeoConvert.FunFromNts(pInst, Nts.Dimension.Surface);
        }

        /// <summary>The symmetric difference; the largest piece comes first.</summary>
        public object Xor(object shape, object extent)
        {
            Nts.Geometry pXor = GeoConvert.FunToNts(this).SymmetricDifference(GeoConvert.FunToNts(shape));
            return GeoConvert.FunFromNts(pXor, Nts.Dimension.Surface);
        }
    }
    public class PolygonClass : Polygon { }

    public class Rectangle
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
        public double Width { get { return Right - Left; } }
        public double Height { get { return Top - Bottom; } }

        public Point Center
        {
            get { Point p = new PointClass(); p.X = (Left + Right) / 2; p.Y = (Top + Bottom) / 2; return p; }
        }

        public Rectangle Extent { get { return GeoConvert.FunRect(Left, Right, Bottom, Top); } }

        /// <summary>Scales width and height about the centre, in place.</summary>
        public void ScaleRectangle(double factor)
        {
            double cx = (Left + Right) / 2, cy = (Top + Bottom) / 2;
            double hw = (Right - Left) / 2 * factor, hh = (Top - Bottom) / 2 * factor;
            Left = cx - hw; Right = cx + hw; Bottom = cy - hh; Top = cy + hh;
        }
    }
    public class RectangleClass : Rectangle { }

    public class Ellipse
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }

        public Point Center
        {
            get { Point p = new PointClass(); p.X = (Left + Right) / 2; p.Y = (Top + Bottom) / 2; return p; }
        }
    }
    public class EllipseClass : Ellipse { }

    /// <summary>Conversions between these shapes and NetTopologySuite geometries.</summary>
    internal static class GeoConvert
    {
        internal static readonly Nts.GeometryFactory m_Factory = new Nts.GeometryFactory();
        private const int const_EllipseSegs = 72;

        internal static Nts.Coordinate FunCoord(Point p) { return new Nts.CoordinateZ(p.X, p.Y, p.Z); }

        internal static Point FunPoint(Nts.Coordinate c)
        {
            Point p = new PointClass();
            p.X = c.X; p.Y = c.Y;
            if (!double.IsNaN(c.Z)) p.Z = c.Z;
            return p;
        }

        internal static Rectangle FunRect(double pLeft, double pRight, double pBottom, double pTop)
        {
            Rectangle r = new RectangleClass();
            r.Left = pLeft; r.Right = pRight; r.Bottom = pBottom; r.Top = pTop;
            return r;
        }

        internal static Rectangle FunExtent(Parts pParts)
        {
            Nts.Envelope env = new Nts.Envelope();
            foreach (Points pts in pParts.m_Items)
                foreach (Point p in pts.m_Items) env.ExpandToInclude(p.X, p.Y);
            if (env.IsNull) return FunRect(0, 0, 0, 0);
            return FunRect(env.MinX, env.MaxX, env.MinY, env.MaxY);
        }

        private static Nts.Coordinate[] FunCoords(Points pts)
        {
            Nts.Coordinate[] cs = new Nts.Coordinate[pts.Count];
            for (int i = 0; i < cs.Length; i++) cs[i] = FunCoord(pts.m_Items[i]);
            return cs;
        }

        /// <summary>The ring closed, or null if it has fewer than three vertices.</summary>
        internal static Nts.Coordinate[] FunRingCoords(Points pts)
        {
            List<Nts.Coordinate> cs = new List<Nts.Coordinate>(FunCoords(pts));
            if (cs.Count > 0 && !cs[0].Equals2D(cs[cs.Count - 1])) cs.Add(cs[0].Copy());
            return cs.Count < 4 ? null : cs.ToArray();
        }

        internal static Nts.Geometry FunLineToNts(Line pLine)
        {
            List<Nts.LineString> pLines = new List<Nts.LineString>();
            foreach (Points pts in pLine.Parts.m_Items)
            {
                Nts.Coordinate[] cs = FunCoords(pts);
                if (cs.Length == 1) cs = new Nts.Coordinate[] { cs[0], cs[0].Copy() };
                if (cs.Length > 0) pLines.Add(m_Factory.CreateLineString(cs));
            }
            if (pLines.Count == 1) return pLines[0];
            return m_Factory.CreateMultiLineString(pLines.ToArray());
        }

        /// <summary>Rings combine by the even-odd rule, so inner rings become holes.</summary>
        internal static Nts.Geometry FunRingsToNts(IEnumerable<Points> pRings)
        {
            Nts.Geometry pArea = null;
            foreach (Points ring in pRings)
            {
                Nts.Coordinate[] cs = FunRingCoords(ring);
                if (cs == null) continue;
                Nts.Geometry g = m_Factory.CreatePolygon(cs);
                if (!g.IsValid) g = GeometryFixer.Fix(g);
                pArea = pArea == null ? g : pArea.SymmetricDifference(g);
            }
            return pArea ?? m_Factory.CreatePolygon();
        }

        internal static Points FunEllipseRing(Ellipse e)
        {
            Points pts = new PointsClass();
            double cx = (e.Left + e.Right) / 2, cy = (e.Top + e.Bottom) / 2;
            double rx = Math.Abs(e.Right - e.Left) / 2, ry = Math.Abs(e.Top - e.Bottom) / 2;
            for (int i = 0; i <= const_EllipseSegs; i++)
            {
                double a = 2 * Math.PI * (i % const_EllipseSegs) / const_EllipseSegs;
                Point p = new PointClass(); p.X = cx + rx * Math.Cos(a); p.Y = cy + ry * Math.Sin(a);
                pts.Add(p);
            }
            return pts;
        }

        internal static Nts.Geometry FunToNts(object shape)
        {
            if (shape is Point) return m_Factory.CreatePoint(FunCoord((Point)shape));
            if (shape is Line) return FunLineToNts((Line)shape);
            if (shape is Polygon) return FunRingsToNts(((Polygon)shape).Parts.m_Items);
            if (shape is Ellipse) return FunRingsToNts(new Points[] { FunEllipseRing((Ellipse)shape) });
            if (shape is Rectangle)
            {
                Rectangle r = (Rectangle)shape;
                return m_Factory.ToGeometry(new Nts.Envelope(r.Left, r.Right, r.Bottom, r.Top));
            }
            if (shape is Points)
            {
                List<Nts.Point> pList = new List<Nts.Point>();
                foreach (Point p in ((Points)shape).m_Items) pList.Add(m_Factory.CreatePoint(FunCoord(p)));
                return m_Factory.CreateMultiPoint(pList.ToArray());
            }
            throw new ArgumentException("不支持的图形类型");
        }

        /// <summary>
        /// The parts of the given dimension as a Point, Line or Polygon, or null if there are
        /// none. Polygon pieces come largest first, each outer ring followed by its holes.
        /// </summary>
        internal static object FunFromNts(Nts.Geometry g, Nts.Dimension pDim)
        {
            List<Nts.Geometry> pItems = new List<Nts.Geometry>();
            FunCollect(g, pDim, pItems);
            if (pItems.Count == 0) return null;
            if (pDim == Nts.Dimension.Point) return FunPoint(pItems[0].Coordinate);
            if (pDim == Nts.Dimension.Curve)
            {
                Line pLine = new LineClass();
                foreach (Nts.Geometry ls in pItems) pLine.Parts.Add(FunPointsOf(ls.Coordinates));
                return pLine;
            }
            pItems.Sort((a, b) => b.Area.CompareTo(a.Area));
            Polygon pPoly = new PolygonClass();
            foreach (Nts.Geometry item in pItems)
            {
                Nts.Polygon pg = (Nts.Polygon)item;
                pPoly.Parts.Add(FunPointsOf(pg.ExteriorRing.Coordinates));
                foreach (Nts.LinearRing hole in pg.InteriorRings) pPoly.Parts.Add(FunPointsOf(hole.Coordinates));
            }
            return pPoly;
        }

        private static void FunCollect(Nts.Geometry g, Nts.Dimension pDim, List<Nts.Geometry> pItems)
        {
            if (g == null || g.IsEmpty) return;
            if (g is Nts.GeometryCollection)
            {
                for (int i = 0; i < g.NumGeometries; i++) FunCollect(g.GetGeometryN(i), pDim, pItems);
            }
            else if (g.Dimension == pDim) pItems.Add(g);
        }

        internal static Points FunPointsOf(Nts.Coordinate[] cs)
        {
            Points pts = new PointsClass();
            foreach (Nts.Coordinate c in cs) pts.Add(FunPoint(c));
            return pts;
        }
    }
}
