// FlexCell stand-in: how the report grid shows itself and how the user works in it (painting of
// text, colours, fonts, alignment, lines, merged areas and pictures; scrolling; the active cell;
// in-place text and drop-down editing of unlocked cells). Part of the FlexCell grid replacement.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FlexCell
{
    public partial class Grid
    {
        private int[] m_XPos, m_YPos;
        private int[,] m_MergeMap;
        private readonly Dictionary<string, Font> m_FontList = new Dictionary<string, Font>();
        private int m_SelRow, m_SelCol;
        private bool m_Dragging;
        private Control m_Editor;
        private int m_EditRow, m_EditCol;

        #region 布局
        /// <summary>Column lefts (X) and row tops (Y) in sheet pixels; hidden lines take no room.</summary>
        internal int[] ProXPos { get { FunPositions(); return m_XPos; } }
        internal int[] ProYPos { get { FunPositions(); return m_YPos; } }

        private void FunPositions()
        {
            if (m_XPos != null) return;
            m_XPos = FunOffsets(m_ColList);
            m_YPos = FunOffsets(m_RowList);
        }

        private static int[] FunOffsets(List<LineData> pLines)
        {
            int[] pPos = new int[pLines.Count + 1];
            for (int i = 0; i < pLines.Count; i++) pPos[i + 1] = pPos[i] + (pLines[i].Visible ? pLines[i].Size : 0);
            return pPos;
        }

        internal void FunLayoutChanged()
        {
            m_XPos = null; m_MergeMap = null;
            FunSetActive(m_ActiveRow, m_ActiveCol, false);
            AutoScrollMinSize = new Size(ProXPos[Cols], ProYPos[Rows]);
            Invalidate();
        }

        /// <summary>The merged area (firstCol, firstRow, lastCol, lastRow) holding a cell, or the cell.</summary>
        private Rectangle FunArea(int pRow, int pCol)
        {
            if (m_MergeMap == null)
            {
                m_MergeMap = new int[Rows, Cols];
                for (int i = 0; i < m_MergeList.Count; i++)
                {
                    Rectangle m = m_MergeList[i];
                    for (int r = m.Y; r <= m.Bottom; r++) for (int c = m.X; c <= m.Right; c++) m_MergeMap[r, c] = i + 1;
                }
            }
            if (pRow < 0 || pRow >= Rows || pCol < 0 || pCol >= Cols) return new Rectangle(pCol, pRow, 0, 0);
            int pIndex = m_MergeMap[pRow, pCol];
            return pIndex == 0 ? new Rectangle(pCol, pRow, 0, 0) : m_MergeList[pIndex - 1];
        }

        /// <summary>Sheet-pixel rectangle of an area of cells.</summary>
        private Rectangle FunAreaRect(Rectangle pArea)
        {
            return Rectangle.FromLTRB(ProXPos[pArea.X], ProYPos[pArea.Y], ProXPos[pArea.Right + 1], ProYPos[pArea.Bottom + 1]);
        }

        internal Rectangle FunCellBounds(int pRow, int pCol)
        {
            if (pRow < 0 || pRow >= Rows || pCol < 0 || pCol >= Cols) return Rectangle.Empty;
            Rectangle pRect = FunAreaRect(FunArea(pRow, pCol));
            pRect.Offset(AutoScrollPosition);
            return pRect;
        }

        private void FunHitTest(Point pClient, out int pRow, out int pCol)
        {
            pRow = FunFind(ProYPos, pClient.Y - AutoScrollPosition.Y);
            pCol = FunFind(ProXPos, pClient.X - AutoScrollPosition.X);
        }

        private static int FunFind(int[] pPos, int pValue)
        {
            for (int i = 0; i < pPos.Length - 1; i++) if (pValue >= pPos[i] && pValue < pPos[i + 1]) return i;
            return -1;
        }
        #endregion

        #region 绘制
        private Font FunFont(CellData pData)
        {
            float pSize = pData == null || pData.FontSize <= 0 ? m_DefaultFont.SizeInPoints : pData.FontSize;
            bool pBold = pData != null && pData.FontBold;
            string pKey = pSize.ToString(CultureInfo.InvariantCulture) + (pBold ? "B" : "");
            Font pFont;
            if (!m_FontList.TryGetValue(pKey, out pFont))
            {
                pFont = new Font(m_DefaultFont.FontFamily, pSize, pBold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point);
                m_FontList.Add(pKey, pFont);
            }
            return pFont;
        }

        private void FunClearFonts()
        {
            foreach (Font f in m_FontList.Values) f.Dispose();
            m_FontList.Clear();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(SystemColors.AppWorkspace);
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            int pTop = e.ClipRectangle.Top - AutoScrollPosition.Y, pBottom = e.ClipRectangle.Bottom - AutoScrollPosition.Y;
            int r1 = 0, r2 = Rows - 1;
            while (r1 < r2 && ProYPos[r1 + 1] <= pTop) r1++;
            while (r2 > r1 && ProYPos[r2] >= pBottom) r2--;
            FunDrawCells(g, r1, r2, 0, Cols - 1, true);

            Rectangle pActive = FunAreaRect(FunArea(m_ActiveRow, m_ActiveCol));
            Rectangle pSel = Rectangle.Union(pActive, FunAreaRect(FunArea(m_SelRow, m_SelCol)));
            if (pSel != pActive)
                using (Brush b = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight))) g.FillRectangle(b, pSel);
            if (pActive.Width > 0 && pActive.Height > 0)
                using (Pen p = new Pen(Color.Black, 2)) g.DrawRectangle(p, pActive.X + 1, pActive.Y + 1, pActive.Width - 2, pActive.Height - 2);
            base.OnPaint(e);
        }

        /// <summary>Draws rows pRow1..pRow2 and columns pCol1..pCol2 at their sheet-pixel places. The
        /// screen form adds header labels and light grid lines; the printed form shows only the set lines.</summary>
        internal void FunDrawCells(Graphics g, int pRow1, int pRow2, int pCol1, int pCol2, bool pScreen)
        {
            int[] pX = ProXPos, pY = ProYPos;
            HashSet<Rectangle> pDone = new HashSet<Rectangle>();
            using (Pen pGridPen = new Pen(Color.FromArgb(208, 215, 229)))
            {
                for (int r = pRow1; r <= pRow2; r++)
                {
                    if (pY[r + 1] == pY[r]) continue;
                    for (int c = pCol1; c <= pCol2; c++)
                    {
                        if (pX[c + 1] == pX[c]) continue;
                        Rectangle pArea = FunArea(r, c);
                        if (pArea.Width > 0 || pArea.Height > 0)
                        {
                            if (!pDone.Add(pArea)) continue;
                        }
                        Rectangle pRect = FunAreaRect(pArea);
                        if (pRect.Width <= 0 || pRect.Height <= 0) continue;
                        FunDrawCell(g, pArea.Y, pArea.X, pRect, pScreen);
                        if (pScreen) g.DrawRectangle(pGridPen, pRect.X, pRect.Y, pRect.Width - 1, pRect.Height - 1);
                    }
                }
            }
            using (Pen pLine = new Pen(Color.Black, 1))
            {
                for (int r = pRow1; r <= pRow2; r++)
                    for (int c = pCol1; c <= pCol2; c++)
                    {
                        CellData d = FunGetData(r, c, false);
                        if (d == null || d.Edges == 0) continue;
                        Rectangle pArea = FunArea(r, c);
                        int x1 = pX[c], x2 = pX[c + 1] - 1, y1 = pY[r], y2 = pY[r + 1] - 1;
                        if (x2 < x1 || y2 < y1) continue;
                        if ((d.Edges & EdgeEnum.edgeLeft) != 0 && pArea.X == c) g.DrawLine(pLine, x1, y1, x1, y2);
                        if ((d.Edges & EdgeEnum.edgeTop) != 0 && pArea.Y == r) g.DrawLine(pLine, x1, y1, x2, y1);
                        if ((d.Edges & EdgeEnum.edgeRight) != 0 && pArea.Right == c) g.DrawLine(pLine, x2, y1, x2, y2);
                        if ((d.Edges & EdgeEnum.edgeBottom) != 0 && pArea.Bottom == r) g.DrawLine(pLine, x1, y2, x2, y2);
                    }
            }
        }

        private void FunDrawCell(Graphics g, int pRow, int pCol, Rectangle pRect, bool pScreen)
        {
            CellData d = FunGetData(pRow, pCol, false);
            bool pHeader = pRow == 0 || pCol == 0;
            Color pBack = d != null && !d.BackColor.IsEmpty ? d.BackColor : (pHeader && pScreen ? SystemColors.Control : BackColor);
            using (Brush b = new SolidBrush(pBack)) g.FillRectangle(b, pRect);
            string pText = d == null ? "" : d.Text;
            if (pText.Length == 0 && pHeader && pScreen && pRow + pCol > 0)
                pText = pRow == 0 ? FunColumnName(pCol) : pRow.ToString(CultureInfo.InvariantCulture);
            Image pImage = d == null ? null : m_Images.Item(d.ImageKey);
            if (pImage != null)
            {
                System.Drawing.Image p = pImage.m_Picture;
                float pScale = Math.Min(1f, Math.Min((pRect.Width - 2) / (float)p.Width, (pRect.Height - 2) / (float)p.Height));
                if (pScale > 0)
                {
                    float w = p.Width * pScale, h = p.Height * pScale;
                    g.DrawImage(p, pRect.X + (pRect.Width - w) / 2, pRect.Y + (pRect.Height - h) / 2, w, h);
                }
            }
            if (pText.Length == 0) return;
            using (StringFormat f = new StringFormat())
            {
                AlignmentEnum pAlign = d == null ? AlignmentEnum.CenterCenter : d.Alignment;
                double pNumber;
                if (pAlign == AlignmentEnum.GeneralCenter)
                    f.Alignment = double.TryParse(pText, NumberStyles.Float, CultureInfo.InvariantCulture, out pNumber) ? StringAlignment.Far : StringAlignment.Near;
                else f.Alignment = pAlign == AlignmentEnum.flexAlignRightCenter ? StringAlignment.Far : StringAlignment.Center;
                f.LineAlignment = StringAlignment.Center;
                if (d == null || !d.WrapText) f.FormatFlags = StringFormatFlags.NoWrap;
                RectangleF pTextRect = new RectangleF(pRect.X + 2, pRect.Y + 1, pRect.Width - 4, pRect.Height - 2);
                g.DrawString(pText, FunFont(d), Brushes.Black, pTextRect, f);
            }
        }

        private static string FunColumnName(int pCol)
        {
            string pName = "";
            for (; pCol > 0; pCol = (pCol - 1) / 26) pName = (char)('A' + (pCol - 1) % 26) + pName;
            return pName;
        }
        #endregion

        #region 活动单元格与鼠标键盘
        /// <summary>Makes a cell (the top-left cell of its merged area) the active cell.</summary>
        internal void FunSetActive(int pRow, int pCol, bool pFocus)
        {
            pRow = Math.Max(Math.Min(1, Rows - 1), Math.Min(Rows - 1, pRow));
            pCol = Math.Max(Math.Min(1, Cols - 1), Math.Min(Cols - 1, pCol));
            Rectangle pArea = FunArea(pRow, pCol);
            m_ActiveRow = m_SelRow = pArea.Y; m_ActiveCol = m_SelCol = pArea.X;
            if (pFocus)
            {
                FunEndEdit(true);
                FunScrollTo(FunCellBounds(m_ActiveRow, m_ActiveCol));
                if (CanFocus) Focus();
            }
            Invalidate();
        }

        private void FunScrollTo(Rectangle pRect)
        {
            Point pNow = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            if (pRect.Right > ClientSize.Width) pNow.X += pRect.Right - ClientSize.Width;
            if (pRect.Left < 0 || pRect.Width > ClientSize.Width) pNow.X += pRect.Left - Math.Max(0, pRect.Right - ClientSize.Width);
            if (pRect.Bottom > ClientSize.Height) pNow.Y += pRect.Bottom - ClientSize.Height;
            if (pRect.Top < 0 || pRect.Height > ClientSize.Height) pNow.Y += pRect.Top - Math.Max(0, pRect.Bottom - ClientSize.Height);
            AutoScrollPosition = pNow;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            FunEndEdit(true);
            if (CanFocus) Focus();
            int r, c;
            FunHitTest(e.Location, out r, out c);
            if (r > 0 && c > 0)
            {
                FunSetActive(r, c, false);
                m_Dragging = e.Button == MouseButtons.Left && m_SelectionMode == SelectionModeEnum.Free;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            int r, c;
            FunHitTest(e.Location, out r, out c);
            if (m_Dragging && r > 0 && c > 0 && (r != m_SelRow || c != m_SelCol)) { m_SelRow = r; m_SelCol = c; Invalidate(); }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) { m_Dragging = false; base.OnMouseUp(e); }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Click != null) Click(this, e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (DoubleClick != null) DoubleClick(this, e);
            CellData d = FunGetData(m_ActiveRow, m_ActiveCol, false);
            if (d == null || d.ImageKey == null) FunBeginEdit(null);
        }

        protected override void OnScroll(ScrollEventArgs se) { FunEndEdit(true); base.OnScroll(se); }
        protected override void OnMouseWheel(MouseEventArgs e) { FunEndEdit(true); base.OnMouseWheel(e); }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Enter: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: FunMove(-1, 0); break;
                case Keys.Down: case Keys.Enter: FunMove(1, 0); break;
                case Keys.Left: FunMove(0, -1); break;
                case Keys.Right: FunMove(0, 1); break;
                case Keys.F2: FunBeginEdit(null); break;
                case Keys.Delete:
                    CellData d = FunGetData(m_ActiveRow, m_ActiveCol, false);
                    if (d != null && !d.Locked) { d.Text = ""; Invalidate(); }
                    break;
                default: base.OnKeyDown(e); return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)) { FunBeginEdit(e.KeyChar.ToString()); e.Handled = true; }
            base.OnKeyPress(e);
        }

        /// <summary>Steps to the next shown cell, over merged areas.</summary>
        private void FunMove(int pRows, int pCols)
        {
            Rectangle pArea = FunArea(m_ActiveRow, m_ActiveCol);
            int r = pRows > 0 ? pArea.Bottom + 1 : pRows < 0 ? pArea.Y - 1 : pArea.Y;
            int c = pCols > 0 ? pArea.Right + 1 : pCols < 0 ? pArea.X - 1 : pArea.X;
            while (r > 0 && r < Rows && !m_RowList[r].Visible) r += pRows;
            while (c > 0 && c < Cols && !m_ColList[c].Visible) c += pCols;
            if (r < 1 || r >= Rows || c < 1 || c >= Cols) return;
            FunSetActive(r, c, true);
        }
        #endregion

        #region 单元格内编辑
        /// <summary>Opens the editor on the active cell unless it is locked: a text box, or a drop-down
        /// list for a ComboBox column. pStart replaces the text when the user started by typing.</summary>
        private void FunBeginEdit(string pStart)
        {
            FunEndEdit(true);
            CellData d = FunGetData(m_ActiveRow, m_ActiveCol, false);
            if (d != null && d.Locked) return;
            Rectangle pBounds = FunCellBounds(m_ActiveRow, m_ActiveCol);
            if (pBounds.Width <= 0 || pBounds.Height <= 0) return;
            FunScrollTo(pBounds);
            pBounds = FunCellBounds(m_ActiveRow, m_ActiveCol);
            string pText = pStart ?? (d == null ? "" : d.Text);
            LineData pCol = m_ColList[m_ActiveCol];
            if (pCol.CellType == CellTypeEnum.ComboBox)
            {
                System.Windows.Forms.ComboBox pCombo = new System.Windows.Forms.ComboBox();
                pCombo.DropDownStyle = ComboBoxStyle.DropDown;
                if (pCol.Combo != null) pCombo.Items.AddRange(pCol.Combo.Items.ToArray());
                pCombo.Text = pText;
                pCombo.SelectionChangeCommitted += (s, e) => BeginInvoke(new Action(() => FunEndEdit(true)));
                m_Editor = pCombo;
            }
            else
            {
                TextBox pBox = new TextBox();
                pBox.BorderStyle = BorderStyle.None;
                pBox.Multiline = d != null && d.WrapText;
                pBox.Text = pText;
                m_Editor = pBox;
            }
            m_EditRow = m_ActiveRow; m_EditCol = m_ActiveCol;
            m_Editor.Font = FunFont(d);
            m_Editor.Bounds = new Rectangle(pBounds.X + 1, pBounds.Y + 1, pBounds.Width - 2, pBounds.Height - 2);
            m_Editor.KeyDown += FunEditorKeyDown;
            m_Editor.Leave += (s, e) => FunEndEdit(true);
            Controls.Add(m_Editor);
            m_Editor.Focus();
            TextBox pTextBox = m_Editor as TextBox;
            if (pTextBox != null) pTextBox.SelectionStart = pTextBox.TextLength;
            else ((System.Windows.Forms.ComboBox)m_Editor).DroppedDown = pStart == null;
        }

        private void FunEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { FunEndEdit(false); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter && !(m_Editor is TextBox && ((TextBox)m_Editor).Multiline && !e.Control))
            {
                FunEndEdit(true); FunMove(1, 0); e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>Closes the editor, writing its text into the cell when pCommit.</summary>
        internal void FunEndEdit(bool pCommit)
        {
            Control pEditor = m_Editor;
            if (pEditor == null) return;
            m_Editor = null;
            if (pCommit)
            {
                CellData d = FunGetData(m_EditRow, m_EditCol, true);
                if (d != null) d.Text = pEditor.Text ?? "";
            }
            bool pHadFocus = pEditor.Focused || pEditor.ContainsFocus;
            Controls.Remove(pEditor);
            pEditor.Dispose();
            if (pHadFocus && CanFocus) Focus();
            Invalidate();
        }
        #endregion
    }
}
