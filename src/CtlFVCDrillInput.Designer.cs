namespace IXVOTEC.OIMS.Drawing
{
    partial class CtlFVCDrillInput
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

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlFVCDrillInput));
            this.InputGrid = new FlexCell.Grid();
            this.ctStripBore = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctmAddBore = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmDeleteBore = new System.Windows.Forms.ToolStripMenuItem();
            this.tscMain = new System.Windows.Forms.ToolStripContainer();
            this.ctStripBore.SuspendLayout();
            this.tscMain.ContentPanel.SuspendLayout();
            this.tscMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // InputGrid
            // 
            this.InputGrid.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("InputGrid.CheckedImage")));
            this.InputGrid.ContextMenuStrip = this.ctStripBore;
            this.InputGrid.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.InputGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputGrid.Font = new System.Drawing.Font("宋体", 9F);
            this.InputGrid.Location = new System.Drawing.Point(0, 0);
            this.InputGrid.Name = "InputGrid";
            this.InputGrid.Rows = 1;
            this.InputGrid.Size = new System.Drawing.Size(755, 470);
            this.InputGrid.TabIndex = 1;
            this.InputGrid.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("InputGrid.UncheckedImage")));
            // 
            // ctStripBore
            // 
            this.ctStripBore.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctmAddBore,
            this.ctmDeleteBore});
            this.ctStripBore.Name = "ctStripBore";
            this.ctStripBore.Size = new System.Drawing.Size(123, 48);
            // 
            // ctmAddBore
            // 
            this.ctmAddBore.Name = "ctmAddBore";
            this.ctmAddBore.Size = new System.Drawing.Size(122, 22);
            this.ctmAddBore.Text = "添加钻孔";
            this.ctmAddBore.Click += new System.EventHandler(this.ctmAddBore_Click);
            // 
            // ctmDeleteBore
            // 
            this.ctmDeleteBore.Name = "ctmDeleteBore";
            this.ctmDeleteBore.Size = new System.Drawing.Size(122, 22);
            this.ctmDeleteBore.Text = "删除钻孔";
            this.ctmDeleteBore.Click += new System.EventHandler(this.ctmDeleteBore_Click);
            // 
            // tscMain
            // 
            this.tscMain.BottomToolStripPanelVisible = false;
            // 
            // tscMain.ContentPanel
            // 
            this.tscMain.ContentPanel.Controls.Add(this.InputGrid);
            this.tscMain.ContentPanel.Size = new System.Drawing.Size(755, 470);
            this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscMain.LeftToolStripPanelVisible = false;
            this.tscMain.Location = new System.Drawing.Point(0, 0);
            this.tscMain.Name = "tscMain";
            this.tscMain.RightToolStripPanelVisible = false;
            this.tscMain.Size = new System.Drawing.Size(755, 470);
            this.tscMain.TabIndex = 2;
            this.tscMain.Text = "toolStripContainer2";
            this.tscMain.TopToolStripPanelVisible = false;
            // 
            // CtlFVCDrillInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tscMain);
            this.Name = "CtlFVCDrillInput";
            this.Size = new System.Drawing.Size(755, 470);
            this.ctStripBore.ResumeLayout(false);
            this.tscMain.ContentPanel.ResumeLayout(false);
            this.tscMain.ResumeLayout(false);
            this.tscMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip ctStripBore;
        private System.Windows.Forms.ToolStripMenuItem ctmAddBore;
        private System.Windows.Forms.ToolStripMenuItem ctmDeleteBore;
        private FlexCell.Grid InputGrid;
        private System.Windows.Forms.ToolStripContainer tscMain;
    }
}
