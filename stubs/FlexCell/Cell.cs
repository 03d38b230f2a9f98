// FlexCell stand-in: the cell, range, row and column handles, the column drop-down list, the
// keyed picture store, the page setup and the enums of the report grid control that the sheets
// (CtlFVCDrillInput, CtlDugReportManage, CtlCoalReportManage, CtlBoreImage, CtlDaYangImage,
// OIMSOutburstSheetUtil) use. It replaces the FlexCell grid component. Handles are live: they hold
// a position and read and write the grid's own data each time.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace FlexCell
{
    public enum AlignmentEnum { GeneralCenter = 0, CenterCenter = 1, ImageAlignCenter = 2, flexAlignRightCenter = 3 }

    [Flags]
    public enum EdgeEnum
    {
        edgeLeft = 1, edgeTop = 2, edgeRight = 4, edgeBottom = 8,
        edgeInsideVertical = 16, edgeInsideHorizontal = 32, Outside = 15, Inside = 48
    }

    /// <summary>Both names draw a thin line.</summary>
    public enum LineStyleEnum { Thin = 1, lsThin = 1 }

    public enum SelectionModeEnum { Free = 0, ByCell = 1 }

    /// <summary>A column without a type is a text column.</summary>
    public enum CellTypeEnum { ComboBox = 1 }

    /// <summary>一个单元格(行号,列号)的句柄</summary>
    public class Cell
    {
        private readonly Grid m_Grid;
        private readonly int m_Row, m_Col;

        internal Cell(Grid pGrid, int pRow, int pCol) { m_Grid = pGrid; m_Row = pRow; m_Col = pCol; }

        public int Row { get { return m_Row; } }
        public int Col { get { return m_Col; } }

        private CellData ProData { get { return m_Grid.FunGetData(m_Row, m_Col, false); } }
        private void FunSet(Action<CellData> pSet)
        {
            CellData pData = m_Grid.FunGetData(m_Row, m_Col, true);
            if (pData == null) return;
            pSet(pData);
            m_Grid.Invalidate();
        }

        /// <summary>Never null: an empty cell gives "".</summary>
        public string Text
        {
            get { CellData d = ProData; return d == null ? "" : d.Text; }
            set { FunSet(d => d.Text = value ?? ""); }
        }
        /// <summary>Blocks the user only; code may still write the cell.</summary>
        public bool Locked
        {
            get { CellData d = ProData; return d != null && d.Locked; }
            set { FunSet(d => d.Locked = value); }
        }
        /// <summary>The number in Text, or 0 for blank or other text.</summary>
        public double DoubleValue
        {
            get
            {
                double pValue;
                if (double.TryParse(Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pValue)
                    && !double.IsNaN(pValue) && !double.IsInfinity(pValue)) return pValue;
                return 0;
            }
        }
        /// <summary>DoubleValue cut to a whole number ("2.5" gives 2).</summary>
        public int IntegerValue
        {
            get
            {
                double pValue = Math.Truncate(DoubleValue);
                if (pValue > int.MaxValue || pValue < int.MinValue) return 0;
                return (int)pValue;
            }
        }
        /// <summary>A cell without its own colour shows the grid's BackColor. Colours read back as
        /// their known name (white as Color.White).</summary>
        public Color BackColor
        {
            get { CellData d = ProData; return Grid.FunKnownColor(d == null || d.BackColor.IsEmpty ? m_Grid.BackColor : d.BackColor); }
            set { FunSet(d => d.BackColor = Grid.FunKnownColor(value)); }
        }
        public AlignmentEnum Alignment
        {
            get { CellData d = ProData; return d == null ? AlignmentEnum.GeneralCenter : d.Alignment; }
            set { FunSet(d => d.Alignment = value); }
        }
        /// <summary>Default "".</summary>
        public string Tag
        {
            get { CellData d = ProData; return d == null ? "" : d.Tag; }
            set { FunSet(d => d.Tag = value ?? ""); }
        }
        /// <summary>The area on screen (the whole merged area for a merged cell), in client coordinates.</summary>
        public Rectangle Bounds { get { return m_Grid.FunCellBounds(m_Row, m_Col); } }
        public bool FontBold
        {
            get { CellData d = ProData; return d != null && d.FontBold; }
            set { FunSet(d => d.FontBold = value); }
        }
        /// <summary>Points; 0 uses the grid's DefaultFont size.</summary>
        public float FontSize
        {
            get { CellData d = ProData; return d == null || d.FontSize <= 0 ? m_Grid.DefaultFont.SizeInPoints : d.FontSize; }
            set { FunSet(d => d.FontSize = value); }
        }
        public bool WrapText
        {
            get { CellData d = ProData; return d != null && d.WrapText; }
            set { FunSet(d => d.WrapText = value); }
        }
        /// <summary>Shows the picture kept in Grid.Images under this key; the cell follows the key.</summary>
        public void SetImage(string pKey) { FunSet(d => d.ImageKey = string.IsNullOrEmpty(pKey) ? null : pKey); }
        /// <summary>Makes this the active cell and scrolls it into view.</summary>
        public void SetFocus() { m_Grid.FunSetActive(m_Row, m_Col, true); }
    }

    /// <summary>一个矩形单元格区域的句柄</summary>
    public class Range
    {
        private readonly Grid m_Grid;
        private readonly int m_FirstRow, m_FirstCol, m_LastRow, m_LastCol;

        internal Range(Grid pGrid, int pRow1, int pCol1, int pRow2, int pCol2)
        {
            m_Grid = pGrid;
            m_FirstRow = Math.Min(pRow1, pRow2); m_LastRow = Math.Max(pRow1, pRow2);
            m_FirstCol = Math.Min(pCol1, pCol2); m_LastCol = Math.Max(pCol1, pCol2);
        }

        public int FirstRow { get { return m_FirstRow; } }
        public int FirstCol { get { return m_FirstCol; } }
        public int LastRow { get { return m_LastRow; } }
        public int LastCol { get { return m_LastCol; } }

        private void FunSet(Action<CellData> pSet) { m_Grid.FunForEach(m_FirstRow, m_FirstCol, m_LastRow, m_LastCol, pSet); }

        public Color BackColor { set { Color c = Grid.FunKnownColor(value); FunSet(d => d.BackColor = c); } }
        public bool Locked { set { FunSet(d => d.Locked = value); } }
        public AlignmentEnum Alignment { set { FunSet(d => d.Alignment = value); } }
        public float FontSize { set { FunSet(d => d.FontSize = value); } }

        /// <summary>Joins the block into one cell shown by its top-left cell; merges it overlaps are replaced.</summary>
        public void Merge() { m_Grid.FunMerge(m_FirstRow, m_FirstCol, m_LastRow, m_LastCol); }
        /// <summary>Deletes the rows the block spans; later rows move up.</summary>
        public void DeleteByRow() { m_Grid.FunDeleteRows(m_FirstRow, m_LastRow); }
        /// <summary>Draws the outside and/or inside lines of the block (the indexed property Borders(edge)).</summary>
        public void set_Borders(EdgeEnum pEdge, LineStyleEnum pStyle)
        {
            m_Grid.FunBorders(m_FirstRow, m_FirstCol, m_LastRow, m_LastCol, pEdge);
        }
    }

    public class Row
    {
        private readonly Grid m_Grid; private readonly int m_Index;
        internal Row(Grid pGrid, int pIndex) { m_Grid = pGrid; m_Index = pIndex; }
        public bool Visible
        {
            get { return m_Grid.FunLine(true, m_Index).Visible; }
            set { m_Grid.FunLine(true, m_Index).Visible = value; m_Grid.FunLayoutChanged(); }
        }
        /// <summary>Pixels.</summary>
        public short Height
        {
            get { return (short)m_Grid.FunLine(true, m_Index).Size; }
            set { m_Grid.FunLine(true, m_Index).Size = Math.Max((short)0, value); m_Grid.FunLayoutChanged(); }
        }
        /// <summary>Removes the row; later rows move up.</summary>
        public void Delete() { m_Grid.FunDeleteRows(m_Index, m_Index); }
    }

    public class Column
    {
        private readonly Grid m_Grid; private readonly int m_Index;
        internal Column(Grid pGrid, int pIndex) { m_Grid = pGrid; m_Index = pIndex; }
        public bool Visible
        {
            get { return m_Grid.FunLine(false, m_Index).Visible; }
            set { m_Grid.FunLine(false, m_Index).Visible = value; m_Grid.FunLayoutChanged(); }
        }
        /// <summary>Pixels.</summary>
        public short Width
        {
            get { return (short)m_Grid.FunLine(false, m_Index).Size; }
            set { m_Grid.FunLine(false, m_Index).Size = Math.Max((short)0, value); m_Grid.FunLayoutChanged(); }
        }
        /// <summary>ComboBox makes the column's cells drop-down editors with Grid.ComboBox(col).Items.</summary>
        public CellTypeEnum CellType
        {
            get { return m_Grid.FunLine(false, m_Index).CellType; }
            set { m_Grid.FunLine(false, m_Index).CellType = value; }
        }
    }

    /// <summary>一列的下拉列表</summary>
    public class ComboBox
    {
        private readonly List<string> m_Items = new List<string>();
        public List<string> Items { get { return m_Items; } }
    }

    /// <summary>A picture kept by the grid under a key.</summary>
    public class Image
    {
        internal readonly System.Drawing.Image m_Picture;
        internal Image(System.Drawing.Image pPicture) { m_Picture = pPicture; }
        public void SaveAs(string pPath, System.Drawing.Imaging.ImageFormat pFormat)
        {
            using (Bitmap pCopy = new Bitmap(m_Picture)) pCopy.Save(pPath, pFormat);
        }
    }

    /// <summary>The grid's keyed picture store; cells show a picture by key.</summary>
    public class ImageCollection
    {
        private readonly Grid m_Grid;
        internal readonly SortedList<string, Image> m_Images = new SortedList<string, Image>(StringComparer.Ordinal);
        internal ImageCollection(Grid pGrid) { m_Grid = pGrid; }

        /// <summary>Null when no picture has this key.</summary>
        public Image Item(string pKey)
        {
            Image pImage;
            return pKey != null && m_Images.TryGetValue(pKey, out pImage) ? pImage : null;
        }
        /// <summary>Keeps a copy of the picture; a picture already under the key is replaced.</summary>
        public void Add(System.Drawing.Image pPicture, string pKey)
        {
            if (pPicture == null || pKey == null) return;
            m_Images[pKey] = new Image(new Bitmap(pPicture));
            m_Grid.Invalidate();
        }
        public void Remove(string pKey)
        {
            if (pKey != null && m_Images.Remove(pKey)) m_Grid.Invalidate();
        }
    }

    /// <summary>Page layout for Print, PrintPreview and ExportToPDF; margins in centimetres.</summary>
    public class PageSetup
    {
        internal float m_Top = 1.5f, m_Bottom = 1.5f, m_Left = 1.5f, m_Right = 1.5f;
        internal bool m_Center, m_Landscape;
        public float TopMargin { get { return m_Top; } set { m_Top = Math.Max(0, value); } }
        public float BottomMargin { get { return m_Bottom; } set { m_Bottom = Math.Max(0, value); } }
        public float LeftMargin { get { return m_Left; } set { m_Left = Math.Max(0, value); } }
        public float RightMargin { get { return m_Right; } set { m_Right = Math.Max(0, value); } }
        public bool CenterHorizontally { get { return m_Center; } set { m_Center = value; } }
        public bool Landscape { get { return m_Landscape; } set { m_Landscape = value; } }
    }

    /// <summary>What one cell holds.</summary>
    internal class CellData
    {
        public string Text = "";
        public Color BackColor = Color.Empty;
        public float FontSize;
        public bool FontBold, WrapText, Locked;
        public AlignmentEnum Alignment;
        public string Tag = "";
        public string ImageKey;
        /// <summary>The cell's own lines: edgeLeft, edgeTop, edgeRight, edgeBottom bits.</summary>
        public EdgeEnum Edges;
    }

    /// <summary>A row's height or a column's width, visibility and (for columns) type.</summary>
    internal class LineData
    {
        public int Size;
        public bool Visible = true;
        public CellTypeEnum CellType;
        public ComboBox Combo;
        public List<CellData> Cells;
        public LineData(int pSize) { Size = pSize; }
    }
}
