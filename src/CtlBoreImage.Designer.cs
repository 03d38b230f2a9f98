namespace IXVOTEC.OIMS.Drawing
{
    partial class CtlBoreImage
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlBoreImage));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.BoreImageGrid = new FlexCell.Grid();
            this.MapViewTrip = new System.Windows.Forms.ToolStrip();
            this.ToolName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtSaveImg = new System.Windows.Forms.ToolStripButton();
            this.BtToolPan = new System.Windows.Forms.ToolStripButton();
            this.BtToolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.BtToolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.BtBackView = new System.Windows.Forms.ToolStripButton();
            this.ToolGrid = new System.Windows.Forms.ToolStrip();
            this.BtExportGrid = new System.Windows.Forms.ToolStripButton();
            this.BtPreView = new System.Windows.Forms.ToolStripButton();
            this.BtPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.MapViewTrip.SuspendLayout();
            this.ToolGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(720, 461);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(720, 486);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.ToolGrid);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.MapViewTrip);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.BoreImageGrid);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(720, 461);
            this.splitContainer1.SplitterDistance = 253;
            this.splitContainer1.TabIndex = 0;
            // 
            // BoreImageGrid
            // 
            this.BoreImageGrid.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("BoreImageGrid.CheckedImage")));
            this.BoreImageGrid.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.BoreImageGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BoreImageGrid.Font = new System.Drawing.Font("宋体", 9F);
            this.BoreImageGrid.Location = new System.Drawing.Point(0, 0);
            this.BoreImageGrid.Name = "BoreImageGrid";
            this.BoreImageGrid.Rows = 1;
            this.BoreImageGrid.Size = new System.Drawing.Size(720, 461);
            this.BoreImageGrid.TabIndex = 0;
            this.BoreImageGrid.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("BoreImageGrid.UncheckedImage")));
            this.BoreImageGrid.DoubleClick += new FlexCell.Grid.DoubleClickEventHandler(this.BoreImageGrid_DoubleClick);
            // 
            // MapViewTrip
            // 
            this.MapViewTrip.Dock = System.Windows.Forms.DockStyle.None;
            this.MapViewTrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolName,
            this.toolStripSeparator1,
            this.BtSaveImg,
            this.BtToolPan,
            this.BtToolZoomIn,
            this.BtToolZoomOut,
            this.BtBackView});
            this.MapViewTrip.Location = new System.Drawing.Point(6, 0);
            this.MapViewTrip.Name = "MapViewTrip";
            this.MapViewTrip.Size = new System.Drawing.Size(193, 25);
            this.MapViewTrip.TabIndex = 1;
            this.MapViewTrip.Visible = false;
            // 
            // ToolName
            // 
            this.ToolName.Name = "ToolName";
            this.ToolName.Size = new System.Drawing.Size(0, 22);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // BtSaveImg
            // 
            this.BtSaveImg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtSaveImg.Image = ((System.Drawing.Image)(resources.GetObject("BtSaveImg.Image")));
            this.BtSaveImg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtSaveImg.Name = "BtSaveImg";
            this.BtSaveImg.Size = new System.Drawing.Size(35, 22);
            this.BtSaveImg.Text = "保存";
            this.BtSaveImg.ToolTipText = "保存图片";
            this.BtSaveImg.Click += new System.EventHandler(this.BtSaveImg_Click);
            // 
            // BtToolPan
            // 
            this.BtToolPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtToolPan.Image = ((System.Drawing.Image)(resources.GetObject("BtToolPan.Image")));
            this.BtToolPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtToolPan.Name = "BtToolPan";
            this.BtToolPan.Size = new System.Drawing.Size(35, 22);
            this.BtToolPan.Text = "平移";
            this.BtToolPan.Click += new System.EventHandler(this.BtToolPan_Click);
            // 
            // BtToolZoomIn
            // 
            this.BtToolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtToolZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("BtToolZoomIn.Image")));
            this.BtToolZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtToolZoomIn.Name = "BtToolZoomIn";
            this.BtToolZoomIn.Size = new System.Drawing.Size(35, 22);
            this.BtToolZoomIn.Text = "放大";
            this.BtToolZoomIn.Click += new System.EventHandler(this.BtToolZoomIn_Click);
            // 
            // BtToolZoomOut
            // 
            this.BtToolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtToolZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("BtToolZoomOut.Image")));
            this.BtToolZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtToolZoomOut.Name = "BtToolZoomOut";
            this.BtToolZoomOut.Size = new System.Drawing.Size(35, 22);
            this.BtToolZoomOut.Text = "缩小";
            this.BtToolZoomOut.Click += new System.EventHandler(this.BtToolZoomOut_Click);
            // 
            // BtBackView
            // 
            this.BtBackView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtBackView.Image = ((System.Drawing.Image)(resources.GetObject("BtBackView.Image")));
            this.BtBackView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtBackView.Name = "BtBackView";
            this.BtBackView.Size = new System.Drawing.Size(35, 22);
            this.BtBackView.Text = "返回";
            this.BtBackView.Click += new System.EventHandler(this.BtBackView_Click);
            // 
            // ToolGrid
            // 
            this.ToolGrid.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtExportGrid,
            this.BtPreView,
            this.BtPrint});
            this.ToolGrid.Location = new System.Drawing.Point(3, 0);
            this.ToolGrid.Name = "ToolGrid";
            this.ToolGrid.Size = new System.Drawing.Size(117, 25);
            this.ToolGrid.TabIndex = 2;
            // 
            // BtExportGrid
            // 
            this.BtExportGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtExportGrid.Image = ((System.Drawing.Image)(resources.GetObject("BtExportGrid.Image")));
            this.BtExportGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtExportGrid.Name = "BtExportGrid";
            this.BtExportGrid.Size = new System.Drawing.Size(35, 22);
            this.BtExportGrid.Text = "导出";
            this.BtExportGrid.Click += new System.EventHandler(this.BtExportGrid_Click);
            // 
            // BtPreView
            // 
            this.BtPreView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtPreView.Image = ((System.Drawing.Image)(resources.GetObject("BtPreView.Image")));
            this.BtPreView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtPreView.Name = "BtPreView";
            this.BtPreView.Size = new System.Drawing.Size(35, 22);
            this.BtPreView.Text = "预览";
            this.BtPreView.Click += new System.EventHandler(this.BtPreViewGrid_Click);
            // 
            // BtPrint
            // 
            this.BtPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtPrint.Image = ((System.Drawing.Image)(resources.GetObject("BtPrint.Image")));
            this.BtPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtPrint.Name = "BtPrint";
            this.BtPrint.Size = new System.Drawing.Size(35, 22);
            this.BtPrint.Text = "打印";
            this.BtPrint.Click += new System.EventHandler(this.BtPrint_Click);
            // 
            // CtlBoreImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "CtlBoreImage";
            this.Size = new System.Drawing.Size(720, 486);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.MapViewTrip.ResumeLayout(false);
            this.MapViewTrip.PerformLayout();
            this.ToolGrid.ResumeLayout(false);
            this.ToolGrid.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private FlexCell.Grid BoreImageGrid;
        private System.Windows.Forms.ToolStrip MapViewTrip;
        private System.Windows.Forms.ToolStripLabel ToolName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton BtSaveImg;
        private System.Windows.Forms.ToolStripButton BtToolPan;
        private System.Windows.Forms.ToolStripButton BtToolZoomIn;
        private System.Windows.Forms.ToolStripButton BtToolZoomOut;
        private System.Windows.Forms.ToolStripButton BtBackView;
        private System.Windows.Forms.ToolStrip ToolGrid;
        private System.Windows.Forms.ToolStripButton BtExportGrid;
        private System.Windows.Forms.ToolStripButton BtPreView;
        private System.Windows.Forms.ToolStripButton BtPrint;
    }
}
