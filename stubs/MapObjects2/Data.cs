// Stub of the map component's data objects (replaces the MapObjects 2 interop types of
// ESRI.MapObjects2.Core: DataConnection, GeoDataset, MapLayer, Layers, Recordset, Fields, Field).
// A workspace is a folder of shapefiles, read and written with NetTopologySuite.IO.Esri.Shapefile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.MapObjects2.Core
{
    public enum ShapeTypeConstants { moShapeTypePoint = 21, moShapeTypeLine = 22, moShapeTypePolygon = 23 }

    public interface IMoMapLayer { Recordset Records { get; } Recordset SearchExpression(string expression); }

    /// <summary>A folder workspace. FindGeoDataset connects by itself.</summary>
    public class DataConnection
    {
        private bool m_Connected;

        public string Database { get; set; }
        public bool Connected { get { return m_Connected; } }

        /// <summary>The shapefile "name.shp" of the workspace folder, or null when there is none.</summary>
        public GeoDataset FindGeoDataset(string name)
        {
            string pFolder = GeoDataset.FunLocalPath(Database ?? "");
            string pName = GeoDataset.FunLocalPath(name);
            if (!pName.EndsWith(".shp", StringComparison.OrdinalIgnoreCase)) pName += ".shp";
            string pPath = Path.GetFullPath(Path.Combine(pFolder, pName));
            if (!File.Exists(pPath)) return null;
            m_Connected = true;
            return GeoDataset.FunOpen(pPath);
        }

        public void Disconnect() { m_Connected = false; }
    }
    public class DataConnectionClass : DataConnection { }

    /// <summary>One shapefile held in memory and written back whole on every committed change.</summary>
    public class GeoDataset
    {
        private static readonly Dictionary<string, GeoDataset> m_Open = new Dictionary<string, GeoDataset>(StringComparer.OrdinalIgnoreCase);

        internal readonly string m_Path;
        internal readonly string m_Name;
        internal ShapeType m_ShapeType;
        internal readonly List<DbfField> m_Fields = new List<DbfField>();
        internal List<Row> m_Rows = new List<Row>();

        internal class Row
        {
            public Nts.Geometry Shape;
            public object[] Values;
        }

        public bool AllowSharing { get; set; }

        private GeoDataset(string pPath)
        {
            m_Path = pPath;
            m_Name = Path.GetFileNameWithoutExtension(pPath);
            m_ShapeType = Shapefile.GetShapeType(pPath);
            using (ShapefileReader reader = Shapefile.OpenRead(pPath))
            {
                m_Fields.AddRange(reader.Fields);
                while (reader.Read())
                {
                    Row r = new Row();
                    r.Shape = reader.Geometry;
                    r.Values = new object[m_Fields.Count];
                    for (int i = 0; i < m_Fields.Count; i++) r.Values[i] = FunCoerce(i, reader.Fields[i].Value);
                    m_Rows.Add(r);
                }
            }
        }

        /// <summary>Backslash paths of the code work on any platform.</summary>
        internal static string FunLocalPath(string p)
        {
            return Path.DirectorySeparatorChar == '/' ? p.Replace('\\', '/') : p;
        }

        internal static GeoDataset FunOpen(string pPath)
        {
            lock (m_Open)
            {
                GeoDataset ds;
                if (!m_Open.TryGetValue(pPath, out ds))
                {
                    ds = new GeoDataset(pPath);
                    m_Open.Add(pPath, ds);
                }
                return ds;
            }
        }

        internal ShapeTypeConstants ProShapeType
        {
            get
            {
                if (m_ShapeType.IsPoint() || m_ShapeType.IsMultiPoint()) return ShapeTypeConstants.moShapeTypePoint;
                if (m_ShapeType.IsPolygon()) return ShapeTypeConstants.moShapeTypePolygon;
                return ShapeTypeConstants.moShapeTypeLine;
            }
        }

        /// <summary>Index of a field (case-insensitive), -2 for the shape field, -1 if missing.</summary>
        internal int FunFieldIndex(string pName)
        {
            if (string.Equals(pName, "Shape", StringComparison.OrdinalIgnoreCase)) return -2;
            for (int i = 0; i < m_Fields.Count; i++)
                if (string.Equals(m_Fields[i].Name, pName, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        /// <summary>
        /// A value as its field keeps it: whole numbers as Int32, text as string. An empty number
        /// is 0 and empty text is "", as in a new record.
        /// </summary>
        internal object FunCoerce(int pIndex, object pValue)
        {
            DbfField f = m_Fields[pIndex];
            if (pValue == null || pValue is DBNull)
            {
                if (f.FieldType == DbfType.Character) return "";
                if (f.FieldType == DbfType.Numeric || f.FieldType == DbfType.Float) return f.NumericScale == 0 ? (object)0 : 0.0;
                return null;
            }
            switch (f.FieldType)
            {
                case DbfType.Character:
                    string s = Convert.ToString(pValue).TrimEnd();
                    return s;
                case DbfType.Numeric:
                case DbfType.Float:
                    if (f.NumericScale == 0) return Convert.ToInt32(pValue);
                    return Convert.ToDouble(pValue);
                case DbfType.Logical:
                    return Convert.ToBoolean(pValue);
                case DbfType.Date:
                    return Convert.ToDateTime(pValue);
            }
            return pValue;
        }

        internal Nts.Geometry FunShapeToNts(object pShape)
        {
            if (pShape == null) return null;
            if (ProShapeType == ShapeTypeConstants.moShapeTypePolygon)
            {
                List<Points> pRings = new List<Points>();
                if (pShape is Ellipse) pRings.Add(GeoConvert.FunEllipseRing((Ellipse)pShape));
                else pRings.AddRange(((Polygon)pShape).Parts.m_Items);
                List<Nts.Polygon> pPolys = new List<Nts.Polygon>();
                foreach (Points ring in pRings)
                {
                    Nts.Coordinate[] cs = GeoConvert.FunRingCoords(ring);
                    if (cs != null) pPolys.Add(GeoConvert.m_Factory.CreatePolygon(cs));
                }
                return GeoConvert.m_Factory.CreateMultiPolygon(pPolys.ToArray());
            }
            Nts.Geometry g = GeoConvert.FunToNts(pShape);
            if (g is Nts.LineString) g = GeoConvert.m_Factory.CreateMultiLineString(new Nts.LineString[] { (Nts.LineString)g });
            return g;
        }

        /// <summary>A new shape object of the layer's type on every read.</summary>
        internal object FunShapeFromNts(Nts.Geometry g)
        {
            if (g == null || g.IsEmpty) return null;
            if (ProShapeType == ShapeTypeConstants.moShapeTypePoint) return GeoConvert.FunPoint(g.Coordinate);
            if (ProShapeType == ShapeTypeConstants.moShapeTypeLine)
            {
                Line pLine = new LineClass();
                for (int i = 0; i < g.NumGeometries; i++) pLine.Parts.Add(GeoConvert.FunPointsOf(g.GetGeometryN(i).Coordinates));
                return pLine;
            }
            Polygon pPoly = new PolygonClass();
            for (int i = 0; i < g.NumGeometries; i++)
            {
                Nts.Polygon pg = (Nts.Polygon)g.GetGeometryN(i);
                pPoly.Parts.Add(GeoConvert.FunPointsOf(pg.ExteriorRing.Coordinates));
                foreach (Nts.LinearRing hole in pg.InteriorRings) pPoly.Parts.Add(GeoConvert.FunPointsOf(hole.Coordinates));
            }
            return pPoly;
        }

        /// <summary>Writes every row back to the .shp/.shx/.dbf files.</summary>
        internal void FunSave()
        {
            ShapefileWriterOptions opt = new ShapefileWriterOptions(m_ShapeType, new DbfField[0]);
            opt.Encoding = Encoding.UTF8;
            foreach (DbfField f in m_Fields)
            {
                if (f.FieldType == DbfType.Character) opt.AddCharacterField(f.Name, f.Length);
                else if ((f.FieldType == DbfType.Numeric || f.FieldType == DbfType.Float) && f.NumericScale == 0) opt.AddNumericInt32Field(f.Name);
                else if (f.FieldType == DbfType.Logical) opt.AddLogicalField(f.Name);
                else if (f.FieldType == DbfType.Date) opt.AddDateField(f.Name);
                else opt.AddNumericDoubleField(f.Name);
            }
            using (ShapefileWriter writer = Shapefile.OpenWrite(m_Path, opt))
            {
                foreach (Row r in m_Rows)
                {
                    writer.Geometry = r.Shape ?? FunEmptyShape();
                    for (int i = 0; i < m_Fields.Count; i++) writer.Fields[i].Value = r.Values[i];
                    writer.Write();
                }
            }
        }

        private Nts.Geometry FunEmptyShape()
        {
            if (ProShapeType == ShapeTypeConstants.moShapeTypePoint) return GeoConvert.m_Factory.CreatePoint();
            if (ProShapeType == ShapeTypeConstants.moShapeTypePolygon) return GeoConvert.m_Factory.CreateMultiPolygon();
            return GeoConvert.m_Factory.CreateMultiLineString();
        }
    }

    public class MapLayer : IMoMapLayer
    {
        private GeoDataset m_Dataset;

        /// <summary>The layer takes the name of its dataset.</summary>
        public string Name { get; set; }

        public GeoDataset GeoDataset
        {
            get { return m_Dataset; }
            set { m_Dataset = value; if (value != null) Name = value.m_Name; }
        }

        /// <summary>A fresh cursor over all committed records, on the first one.</summary>
        public Recordset Records { get { return new Recordset(m_Dataset, new List<GeoDataset.Row>(m_Dataset.m_Rows)); } }

        public Recordset SearchExpression(string expression)
        {
            SearchFilter pFilter = new SearchFilter(m_Dataset, expression);
            List<GeoDataset.Row> pRows = new List<GeoDataset.Row>();
            foreach (GeoDataset.Row r in m_Dataset.m_Rows) if (pFilter.FunMatch(r)) pRows.Add(r);
            return new Recordset(m_Dataset, pRows);
        }

        public Recordset SearchByDistance(object shape, double distance, string expression)
        {
            SearchFilter pFilter = new SearchFilter(m_Dataset, expression);
            Nts.Geometry g = GeoConvert.FunToNts(shape);
            List<GeoDataset.Row> pRows = new List<GeoDataset.Row>();
            foreach (GeoDataset.Row r in m_Dataset.m_Rows)
                if (r.Shape != null && !r.Shape.IsEmpty && r.Shape.IsWithinDistance(g, distance) && pFilter.FunMatch(r)) pRows.Add(r);
            return new Recordset(m_Dataset, pRows);
        }

        /// <summary>No relates are ever added here.</summary>
        public void RemoveRelates() { }

        /// <summary>Bounding box of the layer's shapes, a new rectangle; null when the layer is empty.</summary>
        public Rectangle Extent
        {
            get
            {
                Nts.Envelope env = new Nts.Envelope();
                foreach (GeoDataset.Row r in m_Dataset.m_Rows) if (r.Shape != null) env.ExpandToInclude(r.Shape.EnvelopeInternal);
                if (env.IsNull) return null;
                return GeoConvert.FunRect(env.MinX, env.MaxX, env.MinY, env.MaxY);
            }
        }

        public ShapeTypeConstants shapeType { get { return m_Dataset.ProShapeType; } }
    }
    public class MapLayerClass : MapLayer { }

    /// <summary>The map's layers; index 0 is the top layer, the last added.</summary>
    public class Layers
    {
        internal readonly List<MapLayer> m_Items = new List<MapLayer>();
        internal AxMap m_Map;

        public int Count { get { return m_Items.Count; } }

        public object Item(object index)
        {
            if (index is string)
            {
                foreach (MapLayer l in m_Items) if (string.Equals(l.Name, (string)index, StringComparison.OrdinalIgnoreCase)) return l;
                throw new ArgumentException("图层不存在: " + index);
            }
            return m_Items[Convert.ToInt32(index)];
        }

        public void Clear() { m_Items.Clear(); FunChanged(); }

        public bool Add(object layer)
        {
            MapLayer l = layer as MapLayer;
            if (l == null || l.GeoDataset == null) return false;
            m_Items.Insert(0, l);
            FunChanged();
            return true;
        }

        private void FunChanged() { if (m_Map != null) m_Map.FunLayersChanged(); }
    }

    /// <summary>The expressions of the callers: [quoted] field = integer or 'text', joined by AND.</summary>
    internal class SearchFilter
    {
        private readonly List<int> m_Fields = new List<int>();
        private readonly List<object> m_Values = new List<object>();

        public SearchFilter(GeoDataset pDataset, string pExpr)
        {
            pExpr = pExpr ?? "";
            int pos = 0;
            while (FunSkip(pExpr, ref pos) < pExpr.Length)
            {
                if (m_Fields.Count > 0)
                {
                    if (string.Compare(pExpr, pos, "AND", 0, 3, StringComparison.OrdinalIgnoreCase) != 0) throw new ArgumentException("查询表达式错误: " + pExpr);
                    pos += 3;
                    FunSkip(pExpr, ref pos);
                }
                string pName = FunToken(pExpr, ref pos, '"');
                int idx = pDataset.FunFieldIndex(pName);
                if (idx < 0) throw new ArgumentException("字段不存在: " + pName);
                FunSkip(pExpr, ref pos);
                if (pos >= pExpr.Length || pExpr[pos] != '=') throw new ArgumentException("查询表达式错误: " + pExpr);
                pos++;
                FunSkip(pExpr, ref pos);
                object v = pExpr[pos] == '\'' ? (object)FunToken(pExpr, ref pos, '\'') : FunToken(pExpr, ref pos, '\0');
                m_Fields.Add(idx);
                m_Values.Add(pDataset.FunCoerce(idx, v));
            }
        }

        private static int FunSkip(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
            return pos;
        }

        /// <summary>A quoted token (doubled quotes stand for one) or a bare word.</summary>
        private static string FunToken(string s, ref int pos, char pQuote)
        {
            StringBuilder sb = new StringBuilder();
            if (pQuote != '\0' && s[pos] == pQuote)
            {
                pos++;
                while (pos < s.Length)
                {
                    if (s[pos] == pQuote)
                    {
                        if (pos + 1 < s.Length && s[pos + 1] == pQuote) { sb.Append(pQuote); pos += 2; continue; }
                        pos++;
                        return sb.ToString();
                    }
                    sb.Append(s[pos++]);
                }
                throw new ArgumentException("查询表达式错误: " + s);
            }
            while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_' || s[pos] == '-' || s[pos] == '.')) sb.Append(s[pos++]);
            if (sb.Length == 0) throw new ArgumentException("查询表达式错误: " + s);
            return sb.ToString();
        }

        public bool FunMatch(GeoDataset.Row r)
        {
            for (int i = 0; i < m_Fields.Count; i++)
                if (!object.Equals(m_Values[i], r.Values[m_Fields[i]])) return false;
            return true;
        }
    }

    /// <summary>
    /// A forward cursor over a fixed list of records. AddNew/Edit open a buffer that Update writes
    /// to the dataset (and to disk); a pending new row is seen by no other cursor.
    /// </summary>
    public class Recordset
    {
        private readonly GeoDataset m_Dataset;
        private readonly List<GeoDataset.Row> m_Rows;
        private int m_Pos;
        private GeoDataset.Row m_Buffer;
        private GeoDataset.Row m_EditTarget;
        private List<GeoDataset.Row> m_TransRows;
        private readonly Fields m_Fields;

        internal Recordset(GeoDataset pDataset, List<GeoDataset.Row> pRows)
        {
            m_Dataset = pDataset;
            m_Rows = pRows;
            m_Fields = new Fields(this);
        }

        public bool EOF { get { return m_Pos >= m_Rows.Count; } }
        /// <summary>
        /// Always true in this stub, whatever the dataset; in MapObjects 2, Updatable reports
        /// whether the recordset's records can be changed, so it can also be false.
        /// </summary>
        public bool Updatable { get { return true; } }
        public Fields Fields { get { return m_Fields; } }

        public void MoveFirst() { m_Pos = 0; m_Buffer = null; }
        public void MoveNext() { if (m_Pos < m_Rows.Count) m_Pos++; m_Buffer = null; }

        public void AddNew()
        {
            m_Buffer = new GeoDataset.Row();
            m_Buffer.Values = new object[m_Dataset.m_Fields.Count];
            for (int i = 0; i < m_Buffer.Values.Length; i++) m_Buffer.Values[i] = m_Dataset.FunCoerce(i, null);
            m_EditTarget = null;
        }

        /// <summary>Starts editing the record the cursor is on.</summary>
        public void Edit()
        {
            if (EOF) { m_Buffer = null; return; }
            m_EditTarget = m_Rows[m_Pos];
            m_Buffer = new GeoDataset.Row();
            m_Buffer.Shape = m_EditTarget.Shape;
            m_Buffer.Values = (object[])m_EditTarget.Values.Clone();
        }

        public void Update()
        {
            if (m_Buffer == null) return;
            if (m_EditTarget == null)
            {
                m_Dataset.m_Rows.Add(m_Buffer);
                m_Rows.Add(m_Buffer);
                m_Pos = m_Rows.Count - 1;
            }
            else
            {
                m_EditTarget.Shape = m_Buffer.Shape;
                m_EditTarget.Values = m_Buffer.Values;
            }
            m_Buffer = null;
            m_EditTarget = null;
            m_Dataset.FunSave();
        }

        /// <summary>Ends the edit session; a row not yet updated is dropped.</summary>
        public void StopEditing() { m_Buffer = null; m_EditTarget = null; }

        /// <summary>Deletes the current record without moving the cursor.</summary>
        public void Delete()
        {
            if (EOF) return;
            m_Dataset.m_Rows.Remove(m_Rows[m_Pos]);
            m_Buffer = null;
            m_Dataset.FunSave();
        }

        public void StartTransaction() { m_TransRows = new List<GeoDataset.Row>(m_Dataset.m_Rows); }
        public void CommitTransaction() { m_TransRows = null; }

        public void RollbackTransaction()
        {
            if (m_TransRows == null) return;
            m_Dataset.m_Rows = m_TransRows;
            m_TransRows = null;
            m_Dataset.FunSave();
        }

        internal GeoDataset ProDataset { get { return m_Dataset; } }

        /// <summary>The row that field reads and writes go to: the edit buffer, else the current record.</summary>
        internal GeoDataset.Row FunCurrent(bool pForWrite)
        {
            if (m_Buffer == null && pForWrite) Edit();
            if (m_Buffer != null) return m_Buffer;
            if (EOF) throw new InvalidOperationException("记录集已到末尾");
            return m_Rows[m_Pos];
        }
    }

    public class Fields
    {
        private readonly Recordset m_Recordset;

        internal Fields(Recordset pRecordset) { m_Recordset = pRecordset; }

        /// <summary>A field by name, case-insensitive; "Shape" is the geometry.</summary>
        public Field Item(object index)
        {
            string pName = Convert.ToString(index);
            int idx = m_Recordset.ProDataset.FunFieldIndex(pName);
            if (idx == -1) throw new ArgumentException("字段不存在: " + pName);
            return new Field(m_Recordset, idx);
        }

        [IndexerName("Items")]
        public Field this[object index] { get { return Item(index); } }
    }

    public class Field
    {
        private readonly Recordset m_Recordset;
        private readonly int m_Index;

        internal Field(Recordset pRecordset, int pIndex) { m_Recordset = pRecordset; m_Index = pIndex; }

        public object Value
        {
            get
            {
                GeoDataset.Row r = m_Recordset.FunCurrent(false);
                if (m_Index == -2) return m_Recordset.ProDataset.FunShapeFromNts(r.Shape);
                return m_Recordset.ProDataset.FunCoerce(m_Index, r.Values[m_Index]);
            }
            set
            {
                GeoDataset.Row r = m_Recordset.FunCurrent(true);
                if (m_Index == -2) r.Shape = m_Recordset.ProDataset.FunShapeToNts(value);
                else r.Values[m_Index] = m_Recordset.ProDataset.FunCoerce(m_Index, value);
            }
        }

        public string ValueAsString
        {
            get { object v = Value; return v == null ? "" : Convert.ToString(v); }
        }
    }
}
