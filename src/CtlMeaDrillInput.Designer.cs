namespace IXVOTEC.OIMS.Drawing
{
    partial class CtlMeaDrillInput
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tscDrawingEdit = new System.Windows.Forms.ToolStripContainer();
            this.spcContent = new System.Windows.Forms.SplitContainer();
            this.tbpContent = new System.Windows.Forms.TableLayoutPanel();
            this.btnParaModify = new System.Windows.Forms.Button();
            this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
            this.ProGridBaseInfo = new IXVOTEC.OIMS.Drawing.OIMSPropertyGrid();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.BtInputDrill = new System.Windows.Forms.Button();
            this.tscDrawingEdit.ContentPanel.SuspendLayout();
            this.tscDrawingEdit.SuspendLayout();
            this.spcContent.Panel1.SuspendLayout();
            this.spcContent.Panel2.SuspendLayout();
            this.spcContent.SuspendLayout();
            this.tbpContent.SuspendLayout();
            this.toolStripContainer2.ContentPanel.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tscDrawingEdit
            // 
            this.tscDrawingEdit.BottomToolStripPanelVisible = false;
            // 
            // tscDrawingEdit.ContentPanel
            // 
            this.tscDrawingEdit.ContentPanel.Controls.Add(this.spcContent);
            this.tscDrawingEdit.ContentPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tscDrawingEdit.ContentPanel.Size = new System.Drawing.Size(632, 376);
            this.tscDrawingEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscDrawingEdit.LeftToolStripPanelVisible = false;
            this.tscDrawingEdit.Location = new System.Drawing.Point(0, 0);
            this.tscDrawingEdit.Margin = new System.Windows.Forms.Padding(0);
            this.tscDrawingEdit.Name = "tscDrawingEdit";
            this.tscDrawingEdit.RightToolStripPanelVisible = false;
            this.tscDrawingEdit.Size = new System.Drawing.Size(632, 376);
            this.tscDrawingEdit.TabIndex = 0;
            this.tscDrawingEdit.Text = "toolStripContainer1";
            this.tscDrawingEdit.TopToolStripPanelVisible = false;
            // 
            // spcContent
            // 
            this.spcContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcContent.Location = new System.Drawing.Point(0, 0);
            this.spcContent.Margin = new System.Windows.Forms.Padding(0);
            this.spcContent.Name = "spcContent";
            this.spcContent.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spcContent.Panel1
            // 
            this.spcContent.Panel1.Controls.Add(this.tbpContent);
            this.spcContent.Panel1MinSize = 0;
            // 
            // spcContent.Panel2
            // 
            this.spcContent.Panel2.Controls.Add(this.toolStripContainer2);
            this.spcContent.Panel2.Controls.Add(this.toolStripContainer1);
            this.spcContent.Panel2MinSize = 30;
            this.spcContent.Size = new System.Drawing.Size(632, 376);
            this.spcContent.SplitterDistance = 30;
            this.spcContent.SplitterIncrement = 2;
            this.spcContent.SplitterWidth = 1;
            this.spcContent.TabIndex = 0;
            // 
            // tbpContent
            // 
            this.tbpContent.ColumnCount = 1;
            this.tbpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbpContent.Controls.Add(this.btnParaModify, 0, 1);
            this.tbpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbpContent.Location = new System.Drawing.Point(0, 0);
            this.tbpContent.Margin = new System.Windows.Forms.Padding(0);
            this.tbpContent.Name = "tbpContent";
            this.tbpContent.RowCount = 2;
            this.tbpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tbpContent.Size = new System.Drawing.Size(632, 30);
            this.tbpContent.TabIndex = 2;
            // 
            // btnParaModify
            // 
            this.btnParaModify.BackColor = System.Drawing.SystemColors.Control;
            this.btnParaModify.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnParaModify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnParaModify.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.btnParaModify.ForeColor = System.Drawing.Color.Blue;
            this.btnParaModify.Location = new System.Drawing.Point(0, 3);
            this.btnParaModify.Margin = new System.Windows.Forms.Padding(0);
            this.btnParaModify.Name = "btnParaModify";
            this.btnParaModify.Size = new System.Drawing.Size(632, 27);
            this.btnParaModify.TabIndex = 11;
            this.btnParaModify.Text = "措施参数";
            this.btnParaModify.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnParaModify.UseVisualStyleBackColor = false;
            this.btnParaModify.Click += new System.EventHandler(this.btnParaModify_Click);
            // 
            // toolStripContainer2
            // 
            this.toolStripContainer2.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer2.ContentPanel
            // 
            this.toolStripContainer2.ContentPanel.Controls.Add(this.ProGridBaseInfo);
            this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(632, 312);
            this.toolStripContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer2.LeftToolStripPanelVisible = false;
            this.toolStripContainer2.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer2.Name = "toolStripContainer2";
            this.toolStripContainer2.RightToolStripPanelVisible = false;
            this.toolStripContainer2.Size = new System.Drawing.Size(632, 312);
            this.toolStripContainer2.TabIndex = 2;
            this.toolStripContainer2.Text = "toolStripContainer2";
            this.toolStripContainer2.TopToolStripPanelVisible = false;
            // 
            // ProGridBaseInfo
            // 
            this.ProGridBaseInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ProGridBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProGridBaseInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ProGridBaseInfo.Location = new System.Drawing.Point(0, 0);
            this.ProGridBaseInfo.Name = "ProGridBaseInfo";
            this.ProGridBaseInfo.Size = new System.Drawing.Size(632, 312);
            this.ProGridBaseInfo.TabIndex = 0;
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.BtInputDrill);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(632, 33);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 312);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(632, 33);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // BtInputDrill
            // 
            this.BtInputDrill.BackColor = System.Drawing.SystemColors.Control;
            this.BtInputDrill.Dock = System.Windows.Forms.DockStyle.Top;
            this.BtInputDrill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtInputDrill.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.BtInputDrill.ForeColor = System.Drawing.Color.Blue;
            this.BtInputDrill.Location = new System.Drawing.Point(0, 0);
            this.BtInputDrill.Margin = new System.Windows.Forms.Padding(0);
            this.BtInputDrill.Name = "BtInputDrill";
            this.BtInputDrill.Size = new System.Drawing.Size(632, 27);
            this.BtInputDrill.TabIndex = 12;
            this.BtInputDrill.Text = "钻孔参数";
            this.BtInputDrill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtInputDrill.UseVisualStyleBackColor = false;
            this.BtInputDrill.Click += new System.EventHandler(this.BtInputDrill_Click);
            // 
            // CtlMeaDrillInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tscDrawingEdit);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CtlMeaDrillInput";
            this.Size = new System.Drawing.Size(632, 376);
            this.tscDrawingEdit.ContentPanel.ResumeLayout(false);
            this.tscDrawingEdit.ResumeLayout(false);
            this.tscDrawingEdit.PerformLayout();
            this.spcContent.Panel1.ResumeLayout(false);
            this.spcContent.Panel2.ResumeLayout(false);
            this.spcContent.ResumeLayout(false);
            this.tbpContent.ResumeLayout(false);
            this.toolStripContainer2.ContentPanel.ResumeLayout(false);
            this.toolStripContainer2.ResumeLayout(false);
            this.toolStripContainer2.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer tscDrawingEdit;
        private System.Windows.Forms.SplitContainer spcContent;
        private OIMSPropertyGrid ProGridBaseInfo;
        private System.Windows.Forms.TableLayoutPanel tbpContent;
        private System.Windows.Forms.Button btnParaModify;
        private System.Windows.Forms.ToolStripContainer toolStripContainer2;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.Button BtInputDrill;
    }
}
