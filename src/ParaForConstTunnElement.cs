/*
 * Holds the editable settings for drawing a construction tunnel. Each public property only reads
 * or writes one protected field. Its Category, DisplayName and ReadOnly(false) attributes give
 * property grids the group, the Chinese label and editability. There are four groups: plan-view
 * drawing, editing a centerline point, extending the plan-view tunnel, and cross-section drawing.
 * No setter checks its value, so negative widths, lengths or tolerances are stored as given.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace IXVOTEC.OIMS.Drawing
{
    public class ParaForConstTunnElement
    {
        /// <summary>
        /// The label reads as plan-view construction tunnel width, while the property and field
        /// names say height; both name the same m_ConstTunnPlanformTunnHgt value.
        /// </summary>
        [Category("施工巷道平面图绘制参数"), DisplayName("平面施工巷道宽度"), ReadOnly(false)]
        public double ConstTunnPlanformTunnHeigh
        {
            get
            {
                return m_ConstTunnPlanformTunnHgt;
            }
            set
            {
                m_ConstTunnPlanformTunnHgt = value;
            }
        }
        /// <summary>
        /// An int index choosing a centerline point, edited together with the X and Y below; it
        /// starts at -1, while every other numeric field starts at 0.
        /// </summary>
        [Category("修改巷道中线点参数"), DisplayName("中线点"), ReadOnly(false)]
        public int ConstTunnMidLinePt
        {
            get
            {
                return m_ConstTunnMidLinePt;
            }
            set
            {
                m_ConstTunnMidLinePt = value;
            }
        }
        [Category("修改巷道中线点参数"), DisplayName("X坐标"),ReadOnly(false)]
        public double ConstTunnMidLinePtX
        {
            get
            {
                return m_ConstTunnMidLinePtX;
            }
            set
            {
                m_ConstTunnMidLinePtX = value;
            }
        }
        [Category("修改巷道中线点参数"), DisplayName("Y坐标"),ReadOnly(false)]
        public double ConstTunnMidLinePtY
        {
            get
            {
                return m_ConstTunnMidLinePtY;
            }
            set
            {
                m_ConstTunnMidLinePtY = value;
            }
        }
        /// <summary>
        /// Length and angle for extending the plan-view tunnel, both defaulting to 0.
        /// </summary>
        [Category("延伸平面施工巷道参数"), DisplayName("延伸平面施工巷道长度值"),ReadOnly(false)]
        public double ConstTunnExtentLength
        {
            get
            {
                return m_ConstTunnExtLen;
            }
            set
            {
                m_ConstTunnExtLen = value;
            }
        }
        [Category("延伸平面施工巷道参数"), DisplayName("延伸平面施工巷道角度值"),ReadOnly(false)]
        public double ConstTunnExtentAngle
        {
            get
            {
                return m_ConstTunnExtAngle;
            }
            set
            {
                m_ConstTunnExtAngle = value;
            }
        }
        /// <summary>
        /// A plain string rather than an enum, so any text is accepted; it defaults to 圆拱 (round
        /// arch).
        /// </summary>
        [Category("施工巷道断面图绘制参数"), DisplayName("施工巷道断面轮廓"),ReadOnly(false)]
        public string ConstTunnCutViewType
        {
            get
            {
                return m_ConstTunnCutViewType;
            }
            set
            {
                m_ConstTunnCutViewType = value;
            }
        }
        /// <summary>
        /// The top and bottom widths and the left and right heights below describe the
        /// cross-section outline; all four default to 0.
        /// </summary>
        [Category("施工巷道断面图绘制参数"), DisplayName("断面施工巷道顶部宽度"),ReadOnly(false)]
        public double ConstTunnCutViewUpWidth
        {
            get
            {
                return m_ConstTunnCutViewUpWid;
            }
            set
            {
                m_ConstTunnCutViewUpWid = value;
            }
        }
        [Category("施工巷道断面图绘制参数"), DisplayName("断面施工巷道底部宽度"),ReadOnly(false)]
        public double ConstTunnCutViewDownWidth
        {
            get
            {
                return m_ConstTunnCutViewDownWid;
            }
            set
            {
                m_ConstTunnCutViewDownWid = value;
            }
        }
        [Category("施工巷道断面图绘制参数"), DisplayName("断面施工巷道左边高度"),ReadOnly(false)]
        public double ConstTunnCutViewLeftHeight
        {
            get
            {
                return m_ConstTunnCutViewLHgt;
            }
            set
            {
                m_ConstTunnCutViewLHgt = value;
            }
        }
        [Category("施工巷道断面图绘制参数"), DisplayName("断面施工巷道右边高度"),ReadOnly(false)]
        public double ConstTunnCutViewRightHeigt
        {
            get
            {
                return m_ConstTunnCutViewRHgt;
            }
            set
            {
                m_ConstTunnCutViewRHgt = value;
            }
        }
        /// <summary>
        /// Drawing tolerance for the cross-section, stored as given and defaulting to 0.
        /// </summary>
        [Category("施工巷道断面图绘制参数"), DisplayName("断面施工巷道绘制容差"),ReadOnly(false)]
        public double ConstTunnCutViewDrawTolerence
        {
            get
            {
                return m_ConstTunnCutViewTole;
            }
            set
            {
                m_ConstTunnCutViewTole = value;
            }
        }
        /// <summary>
        /// Protected, so derived classes can set values without the properties; these initializers
        /// are the values a new instance shows in the grid.
        /// </summary>
        protected double m_ConstTunnPlanformTunnHgt = 0.0;
        protected int m_ConstTunnMidLinePt = -1;
        protected double m_ConstTunnMidLinePtX = 0.0;
        protected double m_ConstTunnMidLinePtY = 0.0;
        protected double m_ConstTunnExtLen = 0.0;
        protected double m_ConstTunnExtAngle = 0.0;
        protected string m_ConstTunnCutViewType = "圆拱";
        protected double m_ConstTunnCutViewUpWid = 0.0;
        protected double m_ConstTunnCutViewDownWid = 0.0;
        protected double m_ConstTunnCutViewLHgt=0.0;
        protected double m_ConstTunnCutViewRHgt=0.0;
        protected double m_ConstTunnCutViewTole = 0.0;
    }
}
