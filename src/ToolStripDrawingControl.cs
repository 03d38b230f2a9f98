/*
 * Builds a toolbar of three buttons and routes clicks on it to a CustomToolDrawingEdit.
 * InitParameter must be called before clicks are handled, because it stores the editor that the
 * save button calls and creates the buttons themselves.
 */
using System.Windows.Forms;

namespace IXVOTEC.OIMS.Drawing
{
    public class ToolStripDrawingControl : ToolStrip
    {
        private CustomToolDrawingEdit m_CstoolDrawingEdit;

        /// <summary>
        /// Calling again replaces the editor and rebuilds the buttons from scratch, since
        /// InitControl clears Items first.
        /// </summary>
        public void InitParameter(ref CustomToolDrawingEdit pCsToolDrawingEdit)
        {
            m_CstoolDrawingEdit = pCsToolDrawingEdit;
            InitControl();
        }

        private void InitControl()
        {
            Items.Clear();

            //加按钮 : EleSele
            ToolStripButton tsbEleSele = new ToolStripButton();
            tsbEleSele.Name = "EleSele";
            tsbEleSele.Text = "选择图元";
            this.Items.Add(tsbEleSele);
            tsbEleSele.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            //加按钮 : newView
            ToolStripButton tsbNewView = new ToolStripButton();
            tsbNewView.Name = "NewView";
            tsbNewView.Text = "新建视图";
            this.Items.Add(tsbNewView);
          

            //加按钮 : tsbSaveView
            ToolStripButton tsbSaveView = new ToolStripButton();
            tsbSaveView.Name = "tsbSaveView";
            tsbSaveView.Text = "保存视图";
            tsbSaveView.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this.Items.Add(tsbSaveView);
        
        }

        /// <summary>
        /// The base call comes first so ItemClicked subscribers are raised before this switch runs.
        /// </summary>
        protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
        {
            base.OnItemClicked(e);
            string clickedItemName;

            // Dispatch matches the Name values set in InitControl, so renaming a button breaks its
            // case; only the save button acts, and the new-view button falls to default.
            clickedItemName = e.ClickedItem.Name;
            switch (clickedItemName)
            {
                //保存视图
                case "tsbSaveView":
                    this.m_CstoolDrawingEdit.SaveView();
                    break;
                case "EleSele":
                    break;
                default:
                    break;
            }
        }
    }
}
