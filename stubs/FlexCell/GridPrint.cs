// FlexCell stand-in: printing (Print, PrintPreview, ShowPageSetupDialog through
// System.Drawing.Printing) and export (.xls through NPOI's HSSF, .pdf through PDFsharp with each
// page drawn as a picture, .html) of the report grid. Part of the FlexCell grid replacement.
// Pages show rows and columns from 1 on (not the headers), shrunk to the page width when wider,
// and break between rows, keeping merged areas whole where they fit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using XlBorder = NPOI.SS.UserModel.BorderStyle;
using PaperSize = System.Drawing.Printing.PaperSize;
using NPOI.SS.Util;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace FlexCell
{
    public partial class Grid
    {
        #region 打印
        public void Print()
        {
            FunEndEdit(true);
            using (PrintDocument pDoc = FunDocument()) pDoc.Print();
        }

        /// <summary>Shows the printed pages in a window, with a button to print them.</summary>
        public void PrintPreview()
        {
            FunEndEdit(true);
            using (Form pForm = new Form())
            {
                pForm.Text = "打印预览";
                pForm.Size = new Size(760, 700);
                pForm.StartPosition = FormStartPosition.CenterParent;
                FlowLayoutPanel pPanel = new FlowLayoutPanel();
                pPanel.Dock = DockStyle.Fill; pPanel.AutoScroll = true; pPanel.BackColor = SystemColors.AppWorkspace;
                pPanel.FlowDirection = FlowDirection.TopDown; pPanel.WrapContents = false;
                Rectangle b = FunPaper();
                int pCount = 1;
                for (int i = 0; i < pCount; i++)
                {
                    PictureBox pBox = new PictureBox();
                    pBox.Image = FunPageImage(i, b.Width, b.Height, out pCount);
                    pBox.SizeMode = PictureBoxSizeMode.Zoom;
                    pBox.Size = new Size(680, 680 * b.Height / b.Width);
                    pBox.Margin = new Padding(20, 10, 0, 10);
                    pPanel.Controls.Add(pBox);
                }
                ToolStrip pTools = new ToolStrip();
                pTools.Items.Add("打印", null, (s, e) =>
                {
                    try { Print(); }
                    catch (Exception ex) { MessageBox.Show(ex.Message, "打印", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                });
                pTools.Items.Add("关闭", null, (s, e) => pForm.Close());
                pForm.Controls.Add(pPanel);
                pForm.Controls.Add(pTools);
                pForm.ShowDialog(this);
                foreach (Control c in pPanel.Controls) ((PictureBox)c).Image.Dispose();
            }
        }

        /// <summary>Margins and orientation chosen here apply to later Print, PrintPreview and
        /// ExportToPDF. Without an installed printer a small form of its own asks for them.</summary>
        public void ShowPageSetupDialog()
        {
            if (PrinterSettings.InstalledPrinters.Count == 0) { FunPageSetupForm(); return; }
            using (PageSetupDialog pDlg = new PageSetupDialog())
            {
                PageSettings pSettings = FunPageSettings();
                pDlg.PageSettings = pSettings;
                if (pDlg.ShowDialog(this) != DialogResult.OK) return;
                Margins m = pSettings.Margins;
                m_PageSetup.LeftMargin = m.Left * 0.0254f; m_PageSetup.RightMargin = m.Right * 0.0254f;
                m_PageSetup.TopMargin = m.Top * 0.0254f; m_PageSetup.BottomMargin = m.Bottom * 0.0254f;
                m_PageSetup.Landscape = pSettings.Landscape;
            }
        }

        private void FunPageSetupForm()
        {
            using (Form pForm = new Form())
            {
                pForm.Text = "页面设置";
                pForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                pForm.MinimizeBox = pForm.MaximizeBox = false;
                pForm.StartPosition = FormStartPosition.CenterParent;
                pForm.ClientSize = new Size(300, 230);
                RadioButton pPortrait = new RadioButton { Text = "纵向", Location = new Point(20, 15), Checked = !m_PageSetup.Landscape, AutoSize = true };
                RadioButton pLandscape = new RadioButton { Text = "横向", Location = new Point(120, 15), Checked = m_PageSetup.Landscape, AutoSize = true };
                pForm.Controls.Add(pPortrait); pForm.Controls.Add(pLandscape);
                string[] pNames = { "上边距(厘米)", "下边距(厘米)", "左边距(厘米)", "右边距(厘米)" };
                float[] pValues = { m_PageSetup.TopMargin, m_PageSetup.BottomMargin, m_PageSetup.LeftMargin, m_PageSetup.RightMargin };
                NumericUpDown[] pBoxes = new NumericUpDown[4];
                for (int i = 0; i < 4; i++)
                {
                    pForm.Controls.Add(new Label { Text = pNames[i], Location = new Point(20, 50 + i * 28), AutoSize = true });
                    pBoxes[i] = new NumericUpDown { Location = new Point(130, 47 + i * 28), Width = 80, DecimalPlaces = 1, Increment = 0.1m, Maximum = 10, Value = (decimal)Math.Min(10, pValues[i]) };
                    pForm.Controls.Add(pBoxes[i]);
                }
                CheckBox pCenter = new CheckBox { Text = "水平居中", Location = new Point(20, 162), Checked = m_PageSetup.CenterHorizontally, AutoSize = true };
                Button pOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(120, 195) };
                Button pCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(205, 195) };
                pForm.Controls.Add(pCenter); pForm.Controls.Add(pOk); pForm.Controls.Add(pCancel);
                pForm.AcceptButton = pOk; pForm.CancelButton = pCancel;
                if (pForm.ShowDialog(this) != DialogResult.OK) return;
                m_PageSetup.Landscape = pLandscape.Checked;
                m_PageSetup.CenterHorizontally = pCenter.Checked;
                m_PageSetup.TopMargin = (float)pBoxes[0].Value; m_PageSetup.BottomMargin = (float)pBoxes[1].Value;
                m_PageSetup.LeftMargin = (float)pBoxes[2].Value; m_PageSetup.RightMargin = (float)pBoxes[3].Value;
            }
        }

        /// <summary>A4 in hundredths of an inch, turned for landscape.</summary>
        private Rectangle FunPaper()
        {
            return m_PageSetup.Landscape ? new Rectangle(0, 0, 1169, 827) : new Rectangle(0, 0, 827, 1169);
        }

        /// <summary>A4 with the PageSetup margins (hundredths of an inch) and orientation.</summary>
        private PageSettings FunPageSettings()
        {
            PageSettings p = new PageSettings();
            p.PaperSize = new PaperSize("A4", 827, 1169);
            p.Landscape = m_PageSetup.Landscape;
            p.Margins = new Margins(FunHundredths(m_PageSetup.LeftMargin), FunHundredths(m_PageSetup.RightMargin),
                FunHundredths(m_PageSetup.TopMargin), FunHundredths(m_PageSetup.BottomMargin));
            return p;
        }

        private static int FunHundredths(float pCm) { return (int)Math.Round(pCm / 2.54f * 100f); }

        private PrintDocument FunDocument()
        {
            PrintDocument pDoc = new PrintDocument();
            pDoc.DefaultPageSettings = FunPageSettings();
            int pPage = 0;
            pDoc.BeginPrint += (s, e) => pPage = 0;
            pDoc.PrintPage += (s, e) =>
            {
                Rectangle b = e.PageBounds;
                int pCount;
                using (Bitmap pImage = FunPageImage(pPage, b.Width, b.Height, out pCount)) e.Graphics.DrawImage(pImage, b);
                e.HasMorePages = ++pPage < pCount;
            };
            return pDoc;
        }

        /// <summary>Page pPage drawn on a white paper of pWidth × pHeight hundredths of an inch, as a
        /// picture at CPageDpi; pCount is the number of pages.</summary>
        private Bitmap FunPageImage(int pPage, int pWidth, int pHeight, out int pCount)
        {
            const int CPageDpi = 150;
            Bitmap pImage = new Bitmap(pWidth * CPageDpi / 100, pHeight * CPageDpi / 100);
            // Sheet pixels are 1/96 inch; the margins come in centimetres.
            float pLeft = m_PageSetup.LeftMargin / 2.54f * 96, pTop = m_PageSetup.TopMargin / 2.54f * 96;
            float pAreaW = pWidth * 0.96f - pLeft - m_PageSetup.RightMargin / 2.54f * 96;
            float pAreaH = pHeight * 0.96f - pTop - m_PageSetup.BottomMargin / 2.54f * 96;
            int[] x = ProXPos, y = ProYPos;
            int c1 = Math.Min(1, Cols - 1);
            float pSheetW = Math.Max(1, x[Cols] - x[c1]);
            float pScale = Math.Max(0.05f, Math.Min(1f, pAreaW / pSheetW));
            List<int[]> pPages = FunPages(pAreaH / pScale);
            pCount = pPages.Count;
            using (Graphics g = Graphics.FromImage(pImage))
            {
                g.Clear(Color.White);
                if (pPage >= pPages.Count) return pImage;
                int a = pPages[pPage][0], b = pPages[pPage][1];
                float pOffset = m_PageSetup.CenterHorizontally ? Math.Max(0, (pAreaW - pSheetW * pScale) / 2) : 0;
                g.ScaleTransform(CPageDpi / 96f, CPageDpi / 96f);
                g.TranslateTransform(pLeft + pOffset, pTop);
                g.ScaleTransform(pScale, pScale);
                g.TranslateTransform(-x[c1], -y[a]);
                g.SetClip(Rectangle.FromLTRB(x[c1], y[a], x[Cols], y[b + 1]));
                FunDrawCells(g, a, b, c1, Cols - 1, false);
            }
            return pImage;
        }

        /// <summary>Rows from 1 on, cut into pages of pHeight sheet pixels as [first, last] pairs.</summary>
        private List<int[]> FunPages(float pHeight)
        {
            List<int[]> pPages = new List<int[]>();
            int[] y = ProYPos;
            int a = Math.Min(1, Rows - 1);
            while (a < Rows)
            {
                int b = a;
                while (b + 1 < Rows && y[b + 2] - y[a] <= pHeight) b++;
                bool pMoved = true;
                while (pMoved && b + 1 < Rows)
                {
                    pMoved = false;
                    foreach (Rectangle m in m_MergeList)
                        if (m.Y > a && m.Y <= b && m.Bottom > b) { b = m.Y - 1; pMoved = true; }
                }
                pPages.Add(new[] { a, b });
                a = b + 1;
            }
            if (pPages.Count == 0) pPages.Add(new[] { 0, 0 });
            return pPages;
        }
        #endregion

        #region 导出
        /// <summary>Writes a PDF of the printed pages, each page as a picture.</summary>
        public bool ExportToPDF(string pPath)
        {
            try
            {
                FunEndEdit(true);
                Rectangle pBounds = FunPaper();
                using (PdfDocument pDoc = new PdfDocument())
                {
                    int pCount = 1;
                    for (int i = 0; i < pCount; i++)
                        using (Bitmap pBitmap = FunPageImage(i, pBounds.Width, pBounds.Height, out pCount))
                        using (MemoryStream s = new MemoryStream())
                        {
                            pBitmap.Save(s, ImageFormat.Png);
                            PdfPage pPage = pDoc.AddPage();
                            pPage.Width = XUnit.FromPoint(pBounds.Width * 0.72);
                            pPage.Height = XUnit.FromPoint(pBounds.Height * 0.72);
                            s.Position = 0;
                            using (XGraphics x = XGraphics.FromPdfPage(pPage))
                            using (XImage pImage = XImage.FromStream(s))
                                x.DrawImage(pImage, 0, 0, pPage.Width.Point, pPage.Height.Point);
                        }
                    pDoc.Save(pPath);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Writes an .xls workbook with the sheet's text, colours, fonts, alignment, lines,
        /// merges, sizes and pictures. The two flags the callers pass do not change the output.</summary>
        public bool ExportToExcel(string pPath, bool pOption1, bool pOption2)
        {
            try
            {
                FunEndEdit(true);
                HSSFWorkbook pBook = new HSSFWorkbook();
                ISheet pSheet = pBook.CreateSheet("Sheet1");
                HSSFPalette pPalette = pBook.GetCustomPalette();
                Dictionary<string, ICellStyle> pStyles = new Dictionary<string, ICellStyle>();
                for (int c = 1; c < Cols; c++)
                {
                    pSheet.SetColumnWidth(c - 1, Math.Min(255 * 256, m_ColList[c].Size * 256 / 7));
                    if (!m_ColList[c].Visible) pSheet.SetColumnHidden(c - 1, true);
                }
                for (int r = 1; r < Rows; r++)
                {
                    IRow pRow = pSheet.CreateRow(r - 1);
                    pRow.HeightInPoints = m_RowList[r].Size * 0.75f;
                    if (!m_RowList[r].Visible) pRow.ZeroHeight = true;
                    for (int c = 1; c < Cols; c++)
                    {
                        CellData d = FunGetData(r, c, false) ?? new CellData();
                        Color pBack = FunKnownColor(d.BackColor.IsEmpty ? BackColor : d.BackColor);
                        string pKey = pBack.ToArgb() + "|" + d.FontSize + "|" + d.FontBold + "|" + d.Alignment + "|" + d.WrapText + "|" + (int)d.Edges;
                        ICellStyle pStyle;
                        if (!pStyles.TryGetValue(pKey, out pStyle))
                        {
                            pStyle = pBook.CreateCellStyle();
                            if (pBack != Color.White)
                            {
                                pStyle.FillForegroundColor = pPalette.FindSimilarColor(pBack.R, pBack.G, pBack.B).Indexed;
                                pStyle.FillPattern = FillPattern.SolidForeground;
                            }
                            IFont pFont = pBook.CreateFont();
                            pFont.FontName = m_DefaultFont.Name;
                            pFont.FontHeightInPoints = d.FontSize > 0 ? d.FontSize : m_DefaultFont.SizeInPoints;
                            pFont.IsBold = d.FontBold;
                            pStyle.SetFont(pFont);
                            pStyle.Alignment = d.Alignment == AlignmentEnum.GeneralCenter ? HorizontalAlignment.General :
                                d.Alignment == AlignmentEnum.flexAlignRightCenter ? HorizontalAlignment.Right : HorizontalAlignment.Center;
                            pStyle.VerticalAlignment = VerticalAlignment.Center;
                            pStyle.WrapText = d.WrapText;
                            if ((d.Edges & EdgeEnum.edgeLeft) != 0) pStyle.BorderLeft = XlBorder.Thin;
                            if ((d.Edges & EdgeEnum.edgeTop) != 0) pStyle.BorderTop = XlBorder.Thin;
                            if ((d.Edges & EdgeEnum.edgeRight) != 0) pStyle.BorderRight = XlBorder.Thin;
                            if ((d.Edges & EdgeEnum.edgeBottom) != 0) pStyle.BorderBottom = XlBorder.Thin;
                            pStyles.Add(pKey, pStyle);
                        }
                        ICell pCell = pRow.CreateCell(c - 1);
                        pCell.CellStyle = pStyle;
                        if (d.Text.Length > 0) pCell.SetCellValue(d.Text);
                    }
                }
                foreach (Rectangle m in m_MergeList)
                    if (m.X >= 1 && m.Y >= 1) pSheet.AddMergedRegion(new CellRangeAddress(m.Y - 1, m.Bottom - 1, m.X - 1, m.Right - 1));
                IDrawing pDrawing = null;
                for (int r = 1; r < Rows; r++)
                    for (int c = 1; c < Cols; c++)
                    {
                        CellData d = FunGetData(r, c, false);
                        Image pImage = d == null ? null : m_Images.Item(d.ImageKey);
                        if (pImage == null) continue;
                        Rectangle pArea = FunArea(r, c), pRect = FunAreaRect(pArea);
                        System.Drawing.Image p = pImage.m_Picture;
                        float pScale = Math.Min(1f, Math.Min(pRect.Width / (float)p.Width, pRect.Height / (float)p.Height));
                        if (pScale <= 0) continue;
                        int w = (int)(p.Width * pScale), h = (int)(p.Height * pScale);
                        int x1 = pRect.X + (pRect.Width - w) / 2, y1 = pRect.Y + (pRect.Height - h) / 2;
                        int pCol1, pDx1, pCol2, pDx2, pRow1, pDy1, pRow2, pDy2;
                        FunAnchor(ProXPos, x1, 1024, out pCol1, out pDx1); FunAnchor(ProXPos, x1 + w, 1024, out pCol2, out pDx2);
                        FunAnchor(ProYPos, y1, 256, out pRow1, out pDy1); FunAnchor(ProYPos, y1 + h, 256, out pRow2, out pDy2);
                        using (MemoryStream s = new MemoryStream())
                        using (Bitmap b = new Bitmap(p))
                        {
                            b.Save(s, ImageFormat.Png);
                            int pIndex = pBook.AddPicture(s.ToArray(), PictureType.PNG);
                            if (pDrawing == null) pDrawing = pSheet.CreateDrawingPatriarch();
                            pDrawing.CreatePicture(new HSSFClientAnchor(pDx1, pDy1, pDx2, pDy2, pCol1 - 1, pRow1 - 1, pCol2 - 1, pRow2 - 1), pIndex);
                        }
                    }
                using (FileStream f = File.Create(pPath)) pBook.Write(f);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The line holding sheet pixel pValue and the offset in it, in pUnits parts of the line.</summary>
        private static void FunAnchor(int[] pPos, int pValue, int pUnits, out int pIndex, out int pOffset)
        {
            pIndex = pPos.Length - 2;
            for (int i = 1; i < pPos.Length - 1; i++) if (pValue < pPos[i + 1]) { pIndex = i; break; }
            int pSize = Math.Max(1, pPos[pIndex + 1] - pPos[pIndex]);
            pOffset = Math.Max(0, Math.Min(pUnits - 1, (pValue - pPos[pIndex]) * pUnits / pSize));
        }

        /// <summary>Writes an HTML page with the sheet as a table, pictures inline.</summary>
        public bool ExportToHTML(string pPath)
        {
            try
            {
                FunEndEdit(true);
                StringBuilder h = new StringBuilder();
                h.Append("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"></head><body>\r\n");
                h.AppendFormat("<table style=\"border-collapse:collapse;table-layout:fixed;font-family:'{0}'\">\r\n<colgroup>", m_DefaultFont.Name);
                for (int c = 1; c < Cols; c++) if (m_ColList[c].Visible) h.AppendFormat("<col style=\"width:{0}px\">", m_ColList[c].Size);
                h.Append("</colgroup>\r\n");
                for (int r = 1; r < Rows; r++)
                {
                    if (!m_RowList[r].Visible) continue;
                    h.AppendFormat("<tr style=\"height:{0}px\">", m_RowList[r].Size);
                    for (int c = 1; c < Cols; c++)
                    {
                        Rectangle pArea = FunArea(r, c);
                        if (!m_ColList[c].Visible || pArea.Y != r || pArea.X != c) continue;
                        CellData d = FunGetData(r, c, false) ?? new CellData();
                        int pRowSpan = 0, pColSpan = 0;
                        for (int i = pArea.Y; i <= pArea.Bottom; i++) if (m_RowList[i].Visible) pRowSpan++;
                        for (int i = pArea.X; i <= pArea.Right; i++) if (m_ColList[i].Visible) pColSpan++;
                        CellData pLast = FunGetData(pArea.Bottom, pArea.Right, false) ?? d;
                        h.AppendFormat("<td rowspan=\"{0}\" colspan=\"{1}\" style=\"background:{2};font-size:{3}pt;font-weight:{4};text-align:{5};white-space:{6};{7}{8}{9}{10}\">",
                            pRowSpan, pColSpan, ColorTranslator.ToHtml(FunKnownColor(d.BackColor.IsEmpty ? BackColor : d.BackColor)),
                            d.FontSize > 0 ? d.FontSize : m_DefaultFont.SizeInPoints, d.FontBold ? "bold" : "normal",
                            d.Alignment == AlignmentEnum.GeneralCenter ? "left" : d.Alignment == AlignmentEnum.flexAlignRightCenter ? "right" : "center",
                            d.WrapText ? "normal" : "nowrap",
                            (d.Edges & EdgeEnum.edgeLeft) != 0 ? "border-left:1px solid #000;" : "",
                            (d.Edges & EdgeEnum.edgeTop) != 0 ? "border-top:1px solid #000;" : "",
                            (pLast.Edges & EdgeEnum.edgeRight) != 0 ? "border-right:1px solid #000;" : "",
                            (pLast.Edges & EdgeEnum.edgeBottom) != 0 ? "border-bottom:1px solid #000;" : "");
                        Image pImage = m_Images.Item(d.ImageKey);
                        if (pImage != null)
                            using (MemoryStream s = new MemoryStream())
                            using (Bitmap b = new Bitmap(pImage.m_Picture))
                            {
                                b.Save(s, ImageFormat.Png);
                                h.AppendFormat("<img style=\"max-width:100%;max-height:100%\" src=\"data:image/png;base64,{0}\">", Convert.ToBase64String(s.ToArray()));
                            }
                        h.Append(WebUtility.HtmlEncode(d.Text).Replace("\n", "<br>")).Append("</td>");
                    }
                    h.Append("</tr>\r\n");
                }
                h.Append("</table></body></html>\r\n");
                File.WriteAllText(pPath, h.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
