/*
 * Edits the name and the first part's vertices of one line feature. Setting ProEditFea fills a
 * text box and a two-column grid from the feature. Cell edits change the points of the held Line,
 * and SaveInfo writes the name and that Line back to the feature.
 */
using System;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 图形编辑: 选中要素的名称和折点坐标编辑面板
    /// </summary>
    public class CtlVerticModify : UserControl
    {
        private AxMap m_Map;
        private IOIMSDrawing m_Drawing;
        private IOIMSFeature m_EditFea = null;
        private Line m_EditShape = null;
        private TextBox TxtName;
        private DataGridView GridVertic;

        public CtlVerticModify()
        {
            Label LblName = new Label();
            LblName.Text = "名称";
            LblName.Dock = DockStyle.Top;
            TxtName = new TextBox();
            TxtName.Dock = DockStyle.Top;
            GridVertic = new DataGridView();
            GridVertic.Dock = DockStyle.Fill;
            GridVertic.AllowUserToAddRows = false;
            GridVertic.AllowUserToDeleteRows = false;
            GridVertic.Columns.Add("X", "X坐标");
            GridVertic.Columns.Add("Y", "Y坐标");
            GridVertic.CellEndEdit += new DataGridViewCellEventHandler(GridVertic_CellEndEdit);
            this.Controls.Add(GridVertic);
            // Added as grid, text box, label and docked in reverse, so the label sits at the top,
            // the text box below it and the grid fills the rest.
            this.Controls.Add(TxtName);
            this.Controls.Add(LblName);
        }

        public void InitParameter(ref AxMap pMap, IOIMSDrawing pDrawing)
        {
            m_Map = pMap;
            m_Drawing = pDrawing;
        }

        /// <summary>
        /// 正在编辑的要素; 设置时把名称和图形的拷贝装入面板
        /// </summary>
        public IOIMSFeature ProEditFea
        {
            get { return m_EditFea; }
            set
            {
                // Reset first, so a null or non-line feature leaves the grid empty and m_EditShape
                // null, which makes SaveInfo do nothing.
                FunReSet();
                m_EditFea = value;
                if (m_EditFea == null) return;
                TxtName.Text = m_EditFea.GeoName;
                m_EditShape = m_EditFea.FunGetCopyShape() as Line;
                if (m_EditShape == null || m_EditShape.Parts.Count == 0) return;
                // Only the first part is listed, one row per point in order, so a row index is a
                // point index.
                Points pPnts = m_EditShape.Parts.Item(0);
                for (int i = 0; i < pPnts.Count; i++)
                    GridVertic.Rows.Add(pPnts.Item(i).X, pPnts.Item(i).Y);
            }
        }

        public string ProEditName
        {
            get { return TxtName.Text; }
        }

        /// <summary>
        /// 编辑后的图形, 没有要素时为null
        /// </summary>
        public object ProEditShape
        {
            get { return m_EditShape; }
        }

        private void GridVertic_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            double Value;
            Points pPnts = m_EditShape.Parts.Item(0);
            // Rows exist only after a Line was loaded, so m_EditShape is set here; text that is
            // not a number leaves the point as it was.
            if (!double.TryParse(Convert.ToString(GridVertic[e.ColumnIndex, e.RowIndex].Value), out Value)) return;
            Point pPnt = pPnts.Item(e.RowIndex);
            if (e.ColumnIndex == 0) pPnt.X = Value; else pPnt.Y = Value;
        }

        public void FunReSet()
        {
            m_EditFea = null;
            m_EditShape = null;
            TxtName.Text = "";
            GridVertic.Rows.Clear();
        }

        /// <summary>
        /// 把面板中的名称和图形写回要素
        /// </summary>
        public void SaveInfo()
        {
            if (m_EditFea == null || m_EditShape == null) return;
            m_EditFea.Shape = m_EditShape;
            m_EditFea.GeoName = TxtName.Text;
        }

        public void ClearSelectting()
        {
            // Unlike FunReSet, this also clears the feature's selection before emptying the panel.
            if (m_EditFea != null) m_EditFea.FunClearSelect();
            FunReSet();
        }
    }
}
