/*
 * Shows a view's preview image scaled to fit the inner picture box, rescales it whenever the box
 * changes size, and re-raises the box's double-click as this control's own DoubleClick event. One
 * of the InitParameter overloads must run first to supply the view; until then resizing draws
 * nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;


namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 图形预览类
    /// </summary>
    public partial class CtlPreviewPic : UserControl
    {
        //constructors
        public CtlPreviewPic()
        {
            InitializeComponent();
        }

        //public methods
        public void InitParameter(IViewBase pView)
        {
            m_View = pView;
            if (m_View.PreView != null)
            {
                // This sizes from the control itself rather than the inner picture box;
                // ZoomToImage takes height before width.
                PicPreView.Image = OIMSAPI.ZoomToImage(this.Height, this.Width, m_View.PreView);

            }
        }

        public void InitParameter(IOIMSDrawing pDrawing, EnumDrawingViewType ViewType, bool IsCreateNew)
        {
            m_Drawing = pDrawing;

            m_IsCreateNew = IsCreateNew;

            m_View = pDrawing.GetView(ViewType);
            // With no preview it returns at once, and any image already shown stays.
            if (m_View.PreView == null)
            {
                return;
            }

            if (m_View.PreView != null)
            {
                
                Image tempImage = OIMSAPI.ZoomToImage(PicPreView.Height, PicPreView.Width, m_View.PreView);
                PicPreView.Image = tempImage;



            }



        }

        private void PicPreView_Click(object sender, EventArgs e)
        {

        }

        private void PicPreView_SizeChanged(object sender, EventArgs e)
        {
            // m_View stays null until an InitParameter overload has run, so resizes during the
            // first layout are ignored.
            if (m_View!=null)
            {  

                if (m_View.PreView!=null)
                {
                    PicPreView.Image = OIMSAPI.ZoomToImage(PicPreView.Height, PicPreView.Width, m_View.PreView);

                }

            }
        }

        private void PicPreView_DoubleClick(object sender, EventArgs e)
        {
            // Raises DoubleClick on the user control, so a parent subscribes here and not to the
            // inner box.
            this.OnDoubleClick(e);
        }
    }
}
