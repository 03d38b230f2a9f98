/*
 * Shows a view's envelope (minimum and maximum X and Y) and its view angle in five text boxes, and
 * on OK writes the edited values back to the view, saves it, then zooms and rotates the map to
 * match. Callers set ProMap and call InitParameter before the user presses OK; if either is
 * missing, the click handler's dereference throws and the error is shown in a message box.
 */
using System;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    public partial class CtlMapSetting : UserControl
    {
        /// <summary>
        /// Map control that BtnOK_Click zooms and rotates; it is only stored here, so it must be
        /// assigned before OK is pressed.
        /// </summary>
        public ESRI.MapObjects2.Core.AxMap ProMap
        {
            get
            {
                return m_Map;
            }
            set
            {
                m_Map = value;
            }
        }
        public CtlMapSetting()
        {
            InitializeComponent();
        }

        private void cmbViewSelect_ON_ViewTypeSelectted(object SelecttedItem, object sender)
        {
        }

        private IViewBase m_View = null;
        private IOIMSDrawing m_Drawing = null;
        /// <summary>
        /// Caches the view and its drawing, then fills the text boxes from the view; pView is
        /// dereferenced first, so it must not be null.
        /// </summary>
        public void InitParameter(IViewBase pView)
        {
            m_Drawing = pView.OIMSDrawing;
            m_View = pView;
            InitControl();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            if (m_View == null) {
                txtMinX.Text = "";
                txtMinY.Text = "";
                TxtMaxX.Text = "";
                TxtMaxY.Text = "";
                TxtViewAngle.Text = ""; return;
            }
            // The cast requires ViewEnvelope to be a ViewEnv. "#0.0" rounds to one decimal and
            // keeps one integer digit, e.g. 1234.56 becomes "1234.6" and 0.04 becomes "0.0".
            ViewEnv Env = (ViewEnv)m_View.ViewEnvelope;
            txtMinX.Text = Env.MinX.ToString("#0.0");
            txtMinY.Text = Env.MinY.ToString("#0.0");
            TxtMaxX.Text = Env.MaxX.ToString("#0.0");
            TxtMaxY.Text = Env.MaxY.ToString("#0.0");
            TxtViewAngle.Text = m_View.ViewAngle.ToString();
        }


        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                double MinX = Convert.ToDouble(txtMinX.Text);
                double MinY = Convert.ToDouble(txtMinY.Text);
                double MaxX = Convert.ToDouble(TxtMaxX.Text);
                double MaxY = Convert.ToDouble(TxtMaxY.Text);
                double Angle = Convert.ToDouble(TxtViewAngle.Text);

                //保存视图数据
                ViewEnv vEnv = new ViewEnv();
                vEnv.MinX = MinX;
                vEnv.MinY = MinY;
                vEnv.MaxX = MaxX;
                vEnv.MaxY = MaxY;
                m_View.ViewEnvelope = vEnv;
                m_View.ViewAngle = Angle;
                // The view is saved before the map is updated, so a failure while changing the map
                // still leaves the new envelope and angle saved.
                m_View.Save();

                //缩放显示当前视图
                ESRI.MapObjects2.Core.Rectangle envRect = new ESRI.MapObjects2.Core.RectangleClass();
                envRect.Left = vEnv.MinX;
                envRect.Right = vEnv.MaxX;
                // Top is given MaxY and Bottom MinY, so the rectangle's top edge is the larger Y
                // value.
                envRect.Top = vEnv.MaxY;
                envRect.Bottom = vEnv.MinY;
                m_Map.Extent = envRect;
                m_Map.RotationAngle = Angle;
                m_Map.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
