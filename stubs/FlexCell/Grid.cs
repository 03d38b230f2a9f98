// FlexCell stand-in: the report grid control. It replaces the FlexCell grid component used by the
// bore entry sheet and the report sheets. Row 0 and column 0 are the header row and column; Rows
// and Cols count them. This part holds the sheet model (cells, row heights, column widths, merges,
// pictures) and the members the callers use; painting and editing are in GridView.cs, files in
// GridFile.cs, printing and export in GridPrint.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FlexCell
{
    public partial class Grid : UserControl
    {
        public delegate void ClickEventHandler(object Sender, EventArgs e);
        public delegate void DoubleClickEventHandler(object Sender, EventArgs e);
        /// <summary>Raised after a click has made the clicked cell the ActiveCell.</summary>
        public new event ClickEventHandler Click;
        /// <summary>Raised after a double click has made the clicked cell the ActiveCell.</summary>
        public new event DoubleClickEventHandler DoubleClick;

        public class LeaveCellEventArgs : EventArgs
        {
            private readonly int m_Row, m_Col;
            public LeaveCellEventArgs(int pRow, int pCol) { m_Row = pRow; m_Col = pCol; }
            public int Row { get { return m_Row; } }
            public int Col { get { return m_Col; } }
            public bool Cancel { get; set; }
        }
        public class LeaveRowEventArgs : EventArgs
        {
            private readonly int m_Row;
            public LeaveRowEventArgs(int pRow) { m_Row = pRow; }
            public int Row { get { return m_Row; } }
            public bool Cancel { get; set; }
        }

        internal int m_DefRowHeight = 20, m_DefColWidth = 64;
        internal List<LineData> m_RowList = new List<LineData>();
        internal List<LineData> m_ColList = new List<LineData>();
        /// <summary>Merged areas as (firstRow, firstCol, lastRow, lastCol).</summary>
        internal List<Rectangle> m_MergeList = new List<Rectangle>();
        private readonly ImageCollection m_Images;
        private readonly PageSetup m_PageSetup = new PageSetup();
        private Font m_DefaultFont = new Font("宋体", 9F);
        private SelectionModeEnum m_SelectionMode;
        private int m_ActiveRow = 1, m_ActiveCol = 1;

        public Grid()
        {
            m_Images = new ImageCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
            BackColor = Color.White;
            FunResize(10, 5);
        }

        #region 行列
        public int Rows
        {
            get { return m_RowList.Count; }
            set { FunResize(Math.Max(1, value), m_ColList.Count); }
        }
        public int Cols
        {
            get { return m_ColList.Count; }
            set { FunResize(m_RowList.Count, Math.Max(1, value)); }
        }

        /// <summary>Cuts or appends rows and columns at the end.</summary>
        internal void FunResize(int pRows, int pCols)
        {
            FunEndEdit(true);
            while (m_RowList.Count > pRows) m_RowList.RemoveAt(m_RowList.Count - 1);
            while (m_RowList.Count < pRows) m_RowList.Add(new LineData(m_DefRowHeight));
            while (m_ColList.Count > pCols) m_ColList.RemoveAt(m_ColList.Count - 1);
            while (m_ColList.Count < pCols) m_ColList.Add(new LineData(m_DefColWidth));
            foreach (LineData pRow in m_RowList)
                if (pRow.Cells != null && pRow.Cells.Count > pCols) pRow.Cells.RemoveRange(pCols, pRow.Cells.Count - pCols);
            m_MergeList.RemoveAll(m => m.Bottom >= pRows || m.Right >= pCols);
            FunLayoutChanged();
        }

        /// <summary>Removes rows pFirst..pLast; merges move up with their rows or shrink.</summary>
        internal void FunDeleteRows(int pFirst, int pLast)
        {
            FunEndEdit(false);
            pFirst = Math.Max(0, pFirst); pLast = Math.Min(Rows - 1, pLast);
            int pCount = pLast - pFirst + 1;
            if (pCount <= 0 || pCount >= Rows) return;
            m_RowList.RemoveRange(pFirst, pCount);
            List<Rectangle> pMerges = new List<Rectangle>();
            foreach (Rectangle m in m_MergeList)
            {
                int pTop = m.Y, pBottom = m.Bottom;
                if (pBottom < pFirst) { pMerges.Add(m); continue; }
                pTop = pTop > pLast ? pTop - pCount : Math.Min(pTop, pFirst);
                pBottom = pBottom > pLast ? pBottom - pCount : pFirst - 1;
                if (pBottom >= pTop && (pBottom > pTop || m.Right > m.X)) pMerges.Add(Rectangle.FromLTRB(m.X, pTop, m.Right, pBottom));
            }
            m_MergeList = pMerges;
            FunLayoutChanged();
        }

        internal LineData FunLine(bool pIsRow, int pIndex)
        {
            List<LineData> pList = pIsRow ? m_RowList : m_ColList;
            if (pIndex < 0 || pIndex >= pList.Count) return new LineData(0);
            return pList[pIndex];
        }
        #endregion

        #region 单元格
        public Cell Cell(int row, int col) { return new Cell(this, row, col); }
        public Range Range(int firstRow, int firstCol, int lastRow, int lastCol) { return new Range(this, firstRow, firstCol, lastRow, lastCol); }
        public Row Row(int row) { return new Row(this, row); }
        public Column Column(int col) { return new Column(this, col); }
        public ComboBox ComboBox(int col)
        {
            LineData pCol = FunLine(false, col);
            if (pCol.Combo == null) pCol.Combo = new ComboBox();
            return pCol.Combo;
        }
        /// <summary>The cell with the focus; for a merged area its top-left cell.</summary>
        public Cell ActiveCell { get { return new Cell(this, m_ActiveRow, m_ActiveCol); } }
        public ImageCollection Images { get { return m_Images; } }
        public PageSetup PageSetup { get { return m_PageSetup; } }
        public SelectionModeEnum SelectionMode { get { return m_SelectionMode; } set { m_SelectionMode = value; } }
        /// <summary>The font of cells that set no size or weight of their own.</summary>
        public new Font DefaultFont
        {
            get { return m_DefaultFont; }
            set { if (value != null) { m_DefaultFont = value; FunClearFonts(); Invalidate(); } }
        }
        /// <summary>Kept for the designer; the sheets use no check box cells.</summary>
        public System.Drawing.Image CheckedImage { get; set; }
        public System.Drawing.Image UncheckedImage { get; set; }

        /// <summary>The data of one cell, made when pCreate; null outside the grid.</summary>
        internal CellData FunGetData(int pRow, int pCol, bool pCreate)
        {
            if (pRow < 0 || pRow >= m_RowList.Count || pCol < 0 || pCol >= m_ColList.Count) return null;
            LineData pLine = m_RowList[pRow];
            if (pLine.Cells == null)
            {
                if (!pCreate) return null;
                pLine.Cells = new List<CellData>();
            }
            while (pLine.Cells.Count <= pCol)
            {
                if (!pCreate) return null;
                pLine.Cells.Add(null);
            }
            if (pLine.Cells[pCol] == null && pCreate) pLine.Cells[pCol] = new CellData();
            return pLine.Cells[pCol];
        }

        internal void FunForEach(int pRow1, int pCol1, int pRow2, int pCol2, Action<CellData> pSet)
        {
            for (int r = Math.Max(0, pRow1); r <= Math.Min(Rows - 1, pRow2); r++)
                for (int c = Math.Max(0, pCol1); c <= Math.Min(Cols - 1, pCol2); c++)
                    pSet(FunGetData(r, c, true));
            Invalidate();
        }

        internal void FunBorders(int pRow1, int pCol1, int pRow2, int pCol2, EdgeEnum pEdge)
        {
            for (int r = Math.Max(0, pRow1); r <= Math.Min(Rows - 1, pRow2); r++)
                for (int c = Math.Max(0, pCol1); c <= Math.Min(Cols - 1, pCol2); c++)
                {
                    EdgeEnum pOwn = 0;
                    if ((pEdge & EdgeEnum.edgeLeft) != 0 && c == pCol1) pOwn |= EdgeEnum.edgeLeft;
                    if ((pEdge & EdgeEnum.edgeTop) != 0 && r == pRow1) pOwn |= EdgeEnum.edgeTop;
                    if ((pEdge & EdgeEnum.edgeRight) != 0 && c == pCol2) pOwn |= EdgeEnum.edgeRight;
                    if ((pEdge & EdgeEnum.edgeBottom) != 0 && r == pRow2) pOwn |= EdgeEnum.edgeBottom;
                    if ((pEdge & EdgeEnum.edgeInsideVertical) != 0 && c < pCol2) pOwn |= EdgeEnum.edgeRight;
                    if ((pEdge & EdgeEnum.edgeInsideHorizontal) != 0 && r < pRow2) pOwn |= EdgeEnum.edgeBottom;
                    if (pOwn != 0) FunGetData(r, c, true).Edges |= pOwn;
                }
            Invalidate();
        }

        internal void FunMerge(int pRow1, int pCol1, int pRow2, int pCol2)
        {
            pRow1 = Math.Max(0, pRow1); pCol1 = Math.Max(0, pCol1);
            pRow2 = Math.Min(Rows - 1, pRow2); pCol2 = Math.Min(Cols - 1, pCol2);
            if (pRow2 < pRow1 || pCol2 < pCol1) return;
            Rectangle pNew = Rectangle.FromLTRB(pCol1, pRow1, pCol2, pRow2);
            m_MergeList.RemoveAll(m => m.X <= pNew.Right && pNew.X <= m.Right && m.Y <= pNew.Bottom && pNew.Y <= m.Bottom);
            if (pRow2 > pRow1 || pCol2 > pCol1) m_MergeList.Add(pNew);
            FunLayoutChanged();
        }

        private static Dictionary<int, Color> m_KnownColors;
        /// <summary>The named colour with the same value (white gives Color.White), else the colour.</summary>
        internal static Color FunKnownColor(Color pColor)
        {
            if (pColor.IsEmpty || (pColor.IsNamedColor && !pColor.IsSystemColor)) return pColor;
            if (m_KnownColors == null)
            {
                Dictionary<int, Color> pMap = new Dictionary<int, Color>();
                foreach (KnownColor k in Enum.GetValues(typeof(KnownColor)))
                {
                    Color c = Color.FromKnownColor(k);
                    if (!c.IsSystemColor && c.A == 255 && !pMap.ContainsKey(c.ToArgb())) pMap.Add(c.ToArgb(), c);
                }
                m_KnownColors = pMap;
            }
            Color pNamed;
            return m_KnownColors.TryGetValue(pColor.ToArgb(), out pNamed) ? pNamed : Color.FromArgb(pColor.ToArgb());
        }
        #endregion
    }
}
