// FlexCell stand-in: the report grid's own file format, a plain XML used both for saved sheets
// (SaveFile/OpenFile) and for templates (LoadFromXML). Part of the FlexCell grid replacement.
//
// <FlexCellSheet Version="1" Rows="46" Cols="21" BackColor="White" RowHeight="20" ColWidth="64" Landscape="1">
//   <Row I="24" I2="30" H="30" V="0"/>          rows I..I2 (I2 optional): height H, V="0" hidden
//   <Col I="2" W="80" Type="ComboBox"><Item>早班</Item></Col>      columns likewise: width W
//   <C R="1" C="1" R2="1" C2="20" M="1" T="标题" B="Yellow" S="14" F="1" A="CenterCenter"
//      W="1" L="1" G="tag" I="imagekey" E="Outside, Inside"/>
//   <Image Key="imagekey">PNG as base64</Image>
// </FlexCellSheet>
//
// BackColor is the colour of cells without their own; Landscape="1" turns the printed page.
// A C element sets the block R,C..R2,C2 (one cell without R2/C2), in document order: T text,
// B back colour (name or #AARRGGBB), S font size, F bold, A alignment, W wrap, L locked (1/0),
// G tag, I picture key, E lines as Range.set_Borders draws them, M="1" merges the block and
// M="r,c" merges it in tiles of r rows by c columns. RS="n" / CS="n" apply the element to every
// n-th row / column of the block, one cell at a time. Anything left out keeps its default.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;

namespace FlexCell
{
    public partial class Grid
    {
        private const string CRootName = "FlexCellSheet";

        /// <summary>Writes the whole sheet (size, lines, cells, merges, pictures) to a file.</summary>
        public bool SaveFile(string pPath)
        {
            try
            {
                FunEndEdit(true);
                XmlWriterSettings pSettings = new XmlWriterSettings();
                pSettings.Indent = true;
                using (XmlWriter w = XmlWriter.Create(pPath, pSettings))
                {
                    w.WriteStartElement(CRootName);
                    w.WriteAttributeString("Version", "1");
                    w.WriteAttributeString("Rows", FunStr(Rows));
                    w.WriteAttributeString("Cols", FunStr(Cols));
                    w.WriteAttributeString("BackColor", FunColorStr(BackColor));
                    w.WriteAttributeString("RowHeight", FunStr(m_DefRowHeight));
                    w.WriteAttributeString("ColWidth", FunStr(m_DefColWidth));
                    if (m_PageSetup.Landscape) w.WriteAttributeString("Landscape", "1");
                    FunWriteLines(w, "Row", "H", m_RowList, m_DefRowHeight);
                    FunWriteLines(w, "Col", "W", m_ColList, m_DefColWidth);
                    for (int r = 0; r < Rows; r++)
                        for (int c = 0; c < Cols; c++)
                        {
                            CellData d = FunGetData(r, c, false);
                            if (d == null) continue;
                            w.WriteStartElement("C");
                            w.WriteAttributeString("R", FunStr(r));
                            w.WriteAttributeString("C", FunStr(c));
                            if (d.Text.Length > 0) w.WriteAttributeString("T", d.Text);
                            if (!d.BackColor.IsEmpty) w.WriteAttributeString("B", FunColorStr(d.BackColor));
                            if (d.FontSize > 0) w.WriteAttributeString("S", d.FontSize.ToString(CultureInfo.InvariantCulture));
                            if (d.FontBold) w.WriteAttributeString("F", "1");
                            if (d.Alignment != AlignmentEnum.GeneralCenter) w.WriteAttributeString("A", d.Alignment.ToString());
                            if (d.WrapText) w.WriteAttributeString("W", "1");
                            if (d.Locked) w.WriteAttributeString("L", "1");
                            if (d.Tag.Length > 0) w.WriteAttributeString("G", d.Tag);
                            if (d.ImageKey != null) w.WriteAttributeString("I", d.ImageKey);
                            if (d.Edges != 0) w.WriteAttributeString("E", d.Edges.ToString());
                            w.WriteEndElement();
                        }
                    foreach (Rectangle m in m_MergeList)
                    {
                        w.WriteStartElement("C");
                        w.WriteAttributeString("R", FunStr(m.Y)); w.WriteAttributeString("C", FunStr(m.X));
                        w.WriteAttributeString("R2", FunStr(m.Bottom)); w.WriteAttributeString("C2", FunStr(m.Right));
                        w.WriteAttributeString("M", "1");
                        w.WriteEndElement();
                    }
                    foreach (KeyValuePair<string, Image> pImage in m_Images.m_Images)
                    {
                        w.WriteStartElement("Image");
                        w.WriteAttributeString("Key", pImage.Key);
                        using (MemoryStream s = new MemoryStream())
                        using (Bitmap b = new Bitmap(pImage.Value.m_Picture))
                        {
                            b.Save(s, ImageFormat.Png);
                            w.WriteString(Convert.ToBase64String(s.ToArray()));
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Replaces the whole sheet with a saved one; false (grid unchanged) for content it can't read.</summary>
        public bool OpenFile(string pPath) { return FunLoad(pPath); }

        /// <summary>Replaces the whole sheet with a template in the same format; false when it can't be read.</summary>
        public bool LoadFromXML(string pPath) { return FunLoad(pPath); }

        private bool FunLoad(string pPath)
        {
            XmlElement pRoot;
            try
            {
                XmlDocument pDoc = new XmlDocument();
                pDoc.Load(pPath);
                pRoot = pDoc.DocumentElement;
                if (pRoot == null || pRoot.Name != CRootName) return false;
            }
            catch (Exception)
            {
                return false;
            }
            FunEndEdit(false);
            int pOldRowHeight = m_DefRowHeight, pOldColWidth = m_DefColWidth;
            List<LineData> pOldRows = m_RowList, pOldCols = m_ColList;
            List<Rectangle> pOldMerges = m_MergeList;
            SortedList<string, Image> pOldImages = new SortedList<string, Image>(m_Images.m_Images, StringComparer.Ordinal);
            try
            {
                m_DefRowHeight = FunInt(pRoot, "RowHeight", m_DefRowHeight);
                m_DefColWidth = FunInt(pRoot, "ColWidth", m_DefColWidth);
                m_RowList = new List<LineData>(); m_ColList = new List<LineData>(); m_MergeList = new List<Rectangle>();
                m_Images.m_Images.Clear();
                FunResize(Math.Max(1, FunInt(pRoot, "Rows", 1)), Math.Max(1, FunInt(pRoot, "Cols", 1)));
                Color pBack = pRoot.HasAttribute("BackColor") ? FunParseColor(pRoot.GetAttribute("BackColor")) : Color.White;
                foreach (XmlNode pNode in pRoot.ChildNodes)
                {
                    XmlElement e = pNode as XmlElement;
                    if (e == null) continue;
                    if (e.Name == "Row" || e.Name == "Col") FunReadLines(e);
                    else if (e.Name == "C") FunReadBlock(e);
                    else if (e.Name == "Image")
                        using (MemoryStream s = new MemoryStream(Convert.FromBase64String(e.InnerText)))
                        using (System.Drawing.Image pPicture = System.Drawing.Image.FromStream(s))
                            m_Images.Add(pPicture, e.GetAttribute("Key"));
                }
                BackColor = pBack;
                m_PageSetup.Landscape = pRoot.GetAttribute("Landscape") == "1";
                m_ActiveRow = m_ActiveCol = 1;
                AutoScrollPosition = Point.Empty;
                FunLayoutChanged();
                return true;
            }
            catch (Exception)
            {
                m_DefRowHeight = pOldRowHeight; m_DefColWidth = pOldColWidth;
                m_RowList = pOldRows; m_ColList = pOldCols; m_MergeList = pOldMerges;
                m_Images.m_Images.Clear();
                foreach (KeyValuePair<string, Image> p in pOldImages) m_Images.m_Images.Add(p.Key, p.Value);
                FunLayoutChanged();
                return false;
            }
        }

        private void FunWriteLines(XmlWriter w, string pName, string pSizeName, List<LineData> pLines, int pDefault)
        {
            for (int i = 0; i < pLines.Count; i++)
            {
                LineData p = pLines[i];
                bool pCombo = p.CellType == CellTypeEnum.ComboBox || (p.Combo != null && p.Combo.Items.Count > 0);
                if (p.Size == pDefault && p.Visible && !pCombo) continue;
                w.WriteStartElement(pName);
                w.WriteAttributeString("I", FunStr(i));
                if (p.Size != pDefault) w.WriteAttributeString(pSizeName, FunStr(p.Size));
                if (!p.Visible) w.WriteAttributeString("V", "0");
                if (p.CellType == CellTypeEnum.ComboBox) w.WriteAttributeString("Type", p.CellType.ToString());
                if (p.Combo != null) foreach (string s in p.Combo.Items) w.WriteElementString("Item", s);
                w.WriteEndElement();
            }
        }

        private void FunReadLines(XmlElement e)
        {
            bool pIsRow = e.Name == "Row";
            int pFirst = FunInt(e, "I", 0), pLast = FunInt(e, "I2", pFirst);
            for (int i = pFirst; i <= pLast; i++)
            {
                LineData p = FunLine(pIsRow, i);
                if (e.HasAttribute(pIsRow ? "H" : "W")) p.Size = Math.Max(0, FunInt(e, pIsRow ? "H" : "W", 0));
                if (e.HasAttribute("V")) p.Visible = e.GetAttribute("V") != "0";
                if (e.HasAttribute("Type")) p.CellType = (CellTypeEnum)Enum.Parse(typeof(CellTypeEnum), e.GetAttribute("Type"));
                foreach (XmlNode pItem in e.SelectNodes("Item"))
                {
                    if (p.Combo == null) p.Combo = new ComboBox();
                    p.Combo.Items.Add(pItem.InnerText);
                }
            }
        }

        private void FunReadBlock(XmlElement e)
        {
            int r1 = FunInt(e, "R", 0), c1 = FunInt(e, "C", 0);
            int r2 = FunInt(e, "R2", r1), c2 = FunInt(e, "C2", c1);
            int pRowStep = FunInt(e, "RS", 0), pColStep = FunInt(e, "CS", 0);
            for (int r = r1; r <= r2; r += pRowStep > 0 ? pRowStep : r2 - r1 + 1)
                for (int c = c1; c <= c2; c += pColStep > 0 ? pColStep : c2 - c1 + 1)
                    FunReadBlock(e, r, c, pRowStep > 0 ? r : r2, pColStep > 0 ? c : c2);
        }

        private void FunReadBlock(XmlElement e, int r1, int c1, int r2, int c2)
        {
            if (e.HasAttribute("T")) { string s = e.GetAttribute("T"); FunForEach(r1, c1, r2, c2, d => d.Text = s); }
            if (e.HasAttribute("B")) { Color b = FunKnownColor(FunParseColor(e.GetAttribute("B"))); FunForEach(r1, c1, r2, c2, d => d.BackColor = b); }
            if (e.HasAttribute("S")) { float s = float.Parse(e.GetAttribute("S"), CultureInfo.InvariantCulture); FunForEach(r1, c1, r2, c2, d => d.FontSize = s); }
            if (e.HasAttribute("F")) { bool b = e.GetAttribute("F") == "1"; FunForEach(r1, c1, r2, c2, d => d.FontBold = b); }
            if (e.HasAttribute("A")) { AlignmentEnum a = (AlignmentEnum)Enum.Parse(typeof(AlignmentEnum), e.GetAttribute("A")); FunForEach(r1, c1, r2, c2, d => d.Alignment = a); }
            if (e.HasAttribute("W")) { bool b = e.GetAttribute("W") == "1"; FunForEach(r1, c1, r2, c2, d => d.WrapText = b); }
            if (e.HasAttribute("L")) { bool b = e.GetAttribute("L") == "1"; FunForEach(r1, c1, r2, c2, d => d.Locked = b); }
            if (e.HasAttribute("G")) { string s = e.GetAttribute("G"); FunForEach(r1, c1, r2, c2, d => d.Tag = s); }
            if (e.HasAttribute("I")) { string s = e.GetAttribute("I"); FunForEach(r1, c1, r2, c2, d => d.ImageKey = s); }
            if (e.HasAttribute("E")) FunBorders(r1, c1, r2, c2, (EdgeEnum)Enum.Parse(typeof(EdgeEnum), e.GetAttribute("E")));
            if (e.HasAttribute("M"))
            {
                string[] pTile = e.GetAttribute("M").Split(',');
                int pH = pTile.Length == 2 ? int.Parse(pTile[0], CultureInfo.InvariantCulture) : r2 - r1 + 1;
                int pW = pTile.Length == 2 ? int.Parse(pTile[1], CultureInfo.InvariantCulture) : c2 - c1 + 1;
                for (int r = r1; r <= r2; r += Math.Max(1, pH))
                    for (int c = c1; c <= c2; c += Math.Max(1, pW))
                        FunMerge(r, c, Math.Min(r2, r + pH - 1), Math.Min(c2, c + pW - 1));
            }
        }

        private static string FunStr(int pValue) { return pValue.ToString(CultureInfo.InvariantCulture); }

        private static int FunInt(XmlElement e, string pName, int pDefault)
        {
            return e.HasAttribute(pName) ? int.Parse(e.GetAttribute(pName), CultureInfo.InvariantCulture) : pDefault;
        }

        internal static string FunColorStr(Color pColor)
        {
            pColor = FunKnownColor(pColor);
            return pColor.IsNamedColor ? pColor.Name : "#" + pColor.ToArgb().ToString("X8");
        }

        private static Color FunParseColor(string pText)
        {
            if (pText.StartsWith("#")) return Color.FromArgb(int.Parse(pText.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            Color c = Color.FromName(pText);
            if (!c.IsKnownColor) throw new FormatException(pText);
            return c;
        }
    }
}
