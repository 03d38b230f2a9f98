/*
 * A WinForms control that draws one line per indicator assigned to a work face, plotting each
 * day's highest measured value over time. InitParameter must run first. For each indicator it
 * queries two measurement tables, folds the rows into per-day maxima keyed by the indicator's
 * English name, and invalidates the control. OnPaint then scales every curve to one shared date
 * range and one shared value maximum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.GuiAnalysis
{
    /// <summary>
    /// 指标分析: 工作面各指标每天的最大值随时间的曲线
    /// </summary>
    public class CtlGuiAnalysis : UserControl
    {
        /// <summary>
        /// When there are more than six curves the colors repeat, cycling by curve index.
        /// </summary>
        private static readonly Color[] CCurveColors = { Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.Brown };
        /// <summary>
        /// Keyed by indicator English name and sorted, so curve order and color follow name order.
        /// Two indicators with the same name keep only the later one.
        /// </summary>
        private SortedList<string, SortedList<DateTime, double>> m_Curves = new SortedList<string, SortedList<DateTime, double>>();

        public CtlGuiAnalysis()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.White;
        }

        /// <summary>
        /// 读出工作面指标的测定值: 掘进面报告单的钻孔指标和采煤面报告单的工作面指标
        /// </summary>
        public void InitParameter(string strWorkFaceCode)
        {
            m_Curves.Clear();
            // UNION also drops identical date and value rows from the two sources. Rows from both
            // sources that fall on the same day are merged below.
            string strSql = "SELECT v.GuiDate,MAX(v.GuiSrcValue) FROM " + ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugRoadValue)
                + " v INNER JOIN " + ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugGeneralInfo)
                + " g ON v.GeneralRID=g.RID WHERE g.FaceID=@FaceID AND v.GuiID=@GuiID GROUP BY v.GuiDate"
                + " UNION SELECT GuiDate,MAX(GuiSrcValue) FROM " + ZipClassName.GetLayerFullName(EnumLayerName.e_UIGuiData)
                + " WHERE FaceID=@FaceID AND GuiID=@GuiID GROUP BY GuiDate";
            foreach (IGuiBase pGui in new WorkFaceBase(strWorkFaceCode).GetAllCommonGuiInfo(true))
            {
                SortedList<DateTime, double> pValues = new SortedList<DateTime, double>();
                foreach (DataRow pRow in OIMSDBHelper.FunGetTable(strSql, "@FaceID", strWorkFaceCode, "@GuiID", pGui.GuiID).Rows)
                {
                    if (pRow[0] == DBNull.Value || pRow[1] == DBNull.Value) continue;
                    // Dropping the time merges readings taken at, say, 08:00 and 15:30 on one day
                    // into a single point holding the larger value.
                    DateTime pDate = Convert.ToDateTime(pRow[0]).Date;
                    double Value = Convert.ToDouble(pRow[1]);
                    pValues[pDate] = pValues.ContainsKey(pDate) ? Math.Max(pValues[pDate], Value) : Value;
                }
                m_Curves[pGui.GuiEnName] = pValues;
            }
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Leaves 60 px on the left for the value label and 120 px on the right for the legend.
            // Clamping to 1 keeps the area positive on a tiny control.
            Rectangle pArea = new Rectangle(60, 20, Math.Max(1, Width - 180), Math.Max(1, Height - 60));
            e.Graphics.DrawRectangle(Pens.Black, pArea);
            DateTime MinDate = DateTime.MaxValue, MaxDate = DateTime.MinValue;
            double MaxValue = 0;
            foreach (SortedList<DateTime, double> pValues in m_Curves.Values)
                foreach (KeyValuePair<DateTime, double> pPair in pValues)
                {
                    if (pPair.Key < MinDate) MinDate = pPair.Key;
                    if (pPair.Key > MaxDate) MaxDate = pPair.Key;
                    MaxValue = Math.Max(MaxValue, pPair.Value);
                }
            // When no curve has points, MinDate stays above MaxDate, so only the frame is drawn.
            if (MaxDate < MinDate) return;
            // Avoids dividing by zero when every value is 0 or below.
            if (MaxValue <= 0) MaxValue = 1;
            // A single day gives a span of 0, so at least one day is used. For example, with dates
            // on the 1st and the 11th the span is 10 days, and the 6th lands halfway across.
            double Days = Math.Max(1, (MaxDate - MinDate).TotalDays);
            e.Graphics.DrawString(MaxValue.ToString("0.##"), Font, Brushes.Black, 5, pArea.Top);
            e.Graphics.DrawString(MinDate.ToShortDateString(), Font, Brushes.Black, pArea.Left, pArea.Bottom + 5);
            e.Graphics.DrawString(MaxDate.ToShortDateString(), Font, Brushes.Black, pArea.Right - 60, pArea.Bottom + 5);
            for (int i = 0; i < m_Curves.Count; i++)
            {
                Pen pPen = new Pen(CCurveColors[i % CCurveColors.Length], 2);
                List<PointF> pPnts = new List<PointF>();
                foreach (KeyValuePair<DateTime, double> pPair in m_Curves.Values[i])
                    pPnts.Add(new PointF(pArea.Left + (float)((pPair.Key - MinDate).TotalDays / Days * pArea.Width),
                        pArea.Bottom - (float)(pPair.Value / MaxValue * pArea.Height)));
                // DrawLines needs at least two points, but a single point still gets its marker.
                if (pPnts.Count > 1) e.Graphics.DrawLines(pPen, pPnts.ToArray());
                foreach (PointF pPnt in pPnts) e.Graphics.FillEllipse(pPen.Brush, pPnt.X - 3, pPnt.Y - 3, 6, 6);
                e.Graphics.DrawString(m_Curves.Keys[i], Font, pPen.Brush, pArea.Right + 10, pArea.Top + 20 * i);
                pPen.Dispose();
            }
        }
    }
}
