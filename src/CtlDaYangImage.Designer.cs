namespace IXVOTEC.OIMS.Drawing
{
    partial class CtlDaYangImage
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CustomToolDrawingEdit m_CTDE;
        private CustomtoolStripElementDrawig m_CTEE;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlDaYangImage));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.GridDaYang = new FlexCell.Grid();
            this.ToolTable = new System.Windows.Forms.ToolStripContainer();
            this.ToolStripTable = new System.Windows.Forms.ToolStrip();
            this.BtExport = new System.Windows.Forms.ToolStripButton();
            this.BtPrintSet = new System.Windows.Forms.ToolStripButton();
            this.BtPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
            this.MoMap = new ESRI.MapObjects2.Core.AxMap();
            this.ToolMap = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.CBoxChouFang = new System.Windows.Forms.CheckBox();
            this.CBoxCheckOut = new System.Windows.Forms.CheckBox();
            this.DateTimeEnd = new System.Windows.Forms.DateTimePicker();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.DateTimeStart = new System.Windows.Forms.DateTimePicker();
            this.CBoxForcast = new System.Windows.Forms.CheckBox();
            this.CBoxPaiFang = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BtRedraw = new System.Windows.Forms.ToolStripButton();
            this.BtBackToTable = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.ToolTable.ContentPanel.SuspendLayout();
            this.ToolTable.SuspendLayout();
            this.ToolStripTable.SuspendLayout();
            this.toolStripContainer2.ContentPanel.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MoMap)).BeginInit();
            this.ToolMap.ContentPanel.SuspendLayout();
            this.ToolMap.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.GridDaYang);
            this.splitContainer1.Panel1.Controls.Add(this.ToolTable);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.toolStripContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.ToolMap);
            this.splitContainer1.Size = new System.Drawing.Size(918, 464);
            this.splitContainer1.SplitterDistance = 240;
            this.splitContainer1.TabIndex = 0;
            // 
            // GridDaYang
            // 
            this.GridDaYang.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("GridDaYang.CheckedImage")));
            this.GridDaYang.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.GridDaYang.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridDaYang.Font = new System.Drawing.Font("宋体", 9F);
            this.GridDaYang.Location = new System.Drawing.Point(0, 30);
            this.GridDaYang.Name = "GridDaYang";
            this.GridDaYang.Rows = 1;
            this.GridDaYang.Size = new System.Drawing.Size(918, 210);
            this.GridDaYang.TabIndex = 1;
            this.GridDaYang.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("GridDaYang.UncheckedImage")));
            this.GridDaYang.DoubleClick += new FlexCell.Grid.DoubleClickEventHandler(this.GridDaYang_DoubleClick);
            // 
            // ToolTable
            // 
            this.ToolTable.BottomToolStripPanelVisible = false;
            // 
            // ToolTable.ContentPanel
            // 
            this.ToolTable.ContentPanel.Controls.Add(this.ToolStripTable);
            this.ToolTable.ContentPanel.Size = new System.Drawing.Size(918, 30);
            this.ToolTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolTable.LeftToolStripPanelVisible = false;
            this.ToolTable.Location = new System.Drawing.Point(0, 0);
            this.ToolTable.Name = "ToolTable";
            this.ToolTable.RightToolStripPanelVisible = false;
            this.ToolTable.Size = new System.Drawing.Size(918, 30);
            this.ToolTable.TabIndex = 0;
            this.ToolTable.Text = "toolStripContainer1";
            this.ToolTable.TopToolStripPanelVisible = false;
            // 
            // ToolStripTable
            // 
            this.ToolStripTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtExport,
            this.BtPrintSet,
            this.BtPrint});
            this.ToolStripTable.Location = new System.Drawing.Point(0, 0);
            this.ToolStripTable.Name = "ToolStripTable";
            this.ToolStripTable.Size = new System.Drawing.Size(918, 25);
            this.ToolStripTable.TabIndex = 0;
            this.ToolStripTable.Text = "toolStrip1";
            // 
            // BtExport
            // 
            this.BtExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtExport.Image = ((System.Drawing.Image)(resources.GetObject("BtExport.Image")));
            this.BtExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtExport.Name = "BtExport";
            this.BtExport.Size = new System.Drawing.Size(35, 22);
            this.BtExport.Text = "导出";
            this.BtExport.Click += new System.EventHandler(this.BtExport_Click);
            // 
            // BtPrintSet
            // 
            this.BtPrintSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtPrintSet.Image = ((System.Drawing.Image)(resources.GetObject("BtPrintSet.Image")));
            this.BtPrintSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtPrintSet.Name = "BtPrintSet";
            this.BtPrintSet.Size = new System.Drawing.Size(35, 22);
            this.BtPrintSet.Text = "预览";
            this.BtPrintSet.Click += new System.EventHandler(this.BtPrintSet_Click);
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
            // toolStripContainer2
            // 
            this.toolStripContainer2.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer2.ContentPanel
            // 
            this.toolStripContainer2.ContentPanel.Controls.Add(this.MoMap);
            this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(918, 190);
            this.toolStripContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer2.LeftToolStripPanelVisible = false;
            this.toolStripContainer2.Location = new System.Drawing.Point(0, 30);
            this.toolStripContainer2.Name = "toolStripContainer2";
            this.toolStripContainer2.RightToolStripPanelVisible = false;
            this.toolStripContainer2.Size = new System.Drawing.Size(918, 190);
            this.toolStripContainer2.TabIndex = 1;
            this.toolStripContainer2.Text = "toolStripContainer2";
            this.toolStripContainer2.TopToolStripPanelVisible = false;
            // 
            // MoMap
            // 
            this.MoMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MoMap.Location = new System.Drawing.Point(0, 0);
            this.MoMap.Name = "MoMap";
            this.MoMap.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("MoMap.OcxState")));
            this.MoMap.Size = new System.Drawing.Size(918, 190);
            this.MoMap.TabIndex = 4;
            // 
            // ToolMap
            // 
            this.ToolMap.BottomToolStripPanelVisible = false;
            // 
            // ToolMap.ContentPanel
            // 
            this.ToolMap.ContentPanel.Controls.Add(this.splitContainer2);
            this.ToolMap.ContentPanel.Size = new System.Drawing.Size(918, 30);
            this.ToolMap.ContentPanel.DoubleClick += new System.EventHandler(this.toolStripContainer1_ContentPanel_DoubleClick);
            this.ToolMap.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolMap.LeftToolStripPanelVisible = false;
            this.ToolMap.Location = new System.Drawing.Point(0, 0);
            this.ToolMap.Name = "ToolMap";
            this.ToolMap.RightToolStripPanelVisible = false;
            this.ToolMap.Size = new System.Drawing.Size(918, 30);
            this.ToolMap.TabIndex = 0;
            this.ToolMap.Text = "toolStripContainer1";
            this.ToolMap.TopToolStripPanelVisible = false;
            this.ToolMap.DoubleClick += new System.EventHandler(this.ToolMap_DoubleClick);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer2.Size = new System.Drawing.Size(918, 30);
            this.splitContainer2.SplitterDistance = 200;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 9;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.CBoxChouFang, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.CBoxCheckOut, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.DateTimeEnd, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.button2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.DateTimeStart, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.CBoxForcast, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.CBoxPaiFang, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 8, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(717, 30);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // CBoxChouFang
            // 
            this.CBoxChouFang.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxChouFang.AutoSize = true;
            this.CBoxChouFang.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.CBoxChouFang.Location = new System.Drawing.Point(519, 6);
            this.CBoxChouFang.Name = "CBoxChouFang";
            this.CBoxChouFang.Size = new System.Drawing.Size(58, 17);
            this.CBoxChouFang.TabIndex = 9;
            this.CBoxChouFang.Text = "抽放";
            this.CBoxChouFang.UseVisualStyleBackColor = true;
            // 
            // CBoxCheckOut
            // 
            this.CBoxCheckOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxCheckOut.AutoSize = true;
            this.CBoxCheckOut.Checked = true;
            this.CBoxCheckOut.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CBoxCheckOut.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.CBoxCheckOut.Location = new System.Drawing.Point(391, 6);
            this.CBoxCheckOut.Name = "CBoxCheckOut";
            this.CBoxCheckOut.Size = new System.Drawing.Size(58, 17);
            this.CBoxCheckOut.TabIndex = 5;
            this.CBoxCheckOut.Text = "效检";
            this.CBoxCheckOut.UseVisualStyleBackColor = true;
            // 
            // DateTimeEnd
            // 
            this.DateTimeEnd.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.DateTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DateTimeEnd.Location = new System.Drawing.Point(237, 3);
            this.DateTimeEnd.Name = "DateTimeEnd";
            this.DateTimeEnd.Size = new System.Drawing.Size(84, 22);
            this.DateTimeEnd.TabIndex = 3;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button2.Enabled = false;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.button2.Location = new System.Drawing.Point(165, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(66, 24);
            this.button2.TabIndex = 2;
            this.button2.Text = "结束时间";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button1.Enabled = false;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(66, 24);
            this.button1.TabIndex = 0;
            this.button1.Text = "开始时间";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // DateTimeStart
            // 
            this.DateTimeStart.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.DateTimeStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DateTimeStart.Location = new System.Drawing.Point(75, 3);
            this.DateTimeStart.Name = "DateTimeStart";
            this.DateTimeStart.Size = new System.Drawing.Size(84, 22);
            this.DateTimeStart.TabIndex = 1;
            this.DateTimeStart.ValueChanged += new System.EventHandler(this.DateTimeStart_ValueChanged);
            // 
            // CBoxForcast
            // 
            this.CBoxForcast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxForcast.AutoSize = true;
            this.CBoxForcast.Checked = true;
            this.CBoxForcast.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CBoxForcast.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.CBoxForcast.Location = new System.Drawing.Point(327, 6);
            this.CBoxForcast.Name = "CBoxForcast";
            this.CBoxForcast.Size = new System.Drawing.Size(58, 17);
            this.CBoxForcast.TabIndex = 4;
            this.CBoxForcast.Text = "预测";
            this.CBoxForcast.UseVisualStyleBackColor = true;
            // 
            // CBoxPaiFang
            // 
            this.CBoxPaiFang.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxPaiFang.AutoSize = true;
            this.CBoxPaiFang.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.CBoxPaiFang.Location = new System.Drawing.Point(455, 6);
            this.CBoxPaiFang.Name = "CBoxPaiFang";
            this.CBoxPaiFang.Size = new System.Drawing.Size(58, 17);
            this.CBoxPaiFang.TabIndex = 7;
            this.CBoxPaiFang.Text = "排放";
            this.CBoxPaiFang.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtRedraw,
            this.BtBackToTable});
            this.toolStrip1.Location = new System.Drawing.Point(580, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(137, 30);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BtRedraw
            // 
            this.BtRedraw.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtRedraw.Image = ((System.Drawing.Image)(resources.GetObject("BtRedraw.Image")));
            this.BtRedraw.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtRedraw.Name = "BtRedraw";
            this.BtRedraw.Size = new System.Drawing.Size(35, 27);
            this.BtRedraw.Text = "绘制";
            this.BtRedraw.Click += new System.EventHandler(this.BtRedraw_Click);
            // 
            // BtBackToTable
            // 
            this.BtBackToTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtBackToTable.Image = ((System.Drawing.Image)(resources.GetObject("BtBackToTable.Image")));
            this.BtBackToTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtBackToTable.Name = "BtBackToTable";
            this.BtBackToTable.Size = new System.Drawing.Size(35, 27);
            this.BtBackToTable.Text = "返回";
            this.BtBackToTable.Click += new System.EventHandler(this.BtBackToTable_Click);
            // 
            // CtlDaYangImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CtlDaYangImage";
            this.Size = new System.Drawing.Size(918, 464);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ToolTable.ContentPanel.ResumeLayout(false);
            this.ToolTable.ContentPanel.PerformLayout();
            this.ToolTable.ResumeLayout(false);
            this.ToolTable.PerformLayout();
            this.ToolStripTable.ResumeLayout(false);
            this.ToolStripTable.PerformLayout();
            this.toolStripContainer2.ContentPanel.ResumeLayout(false);
            this.toolStripContainer2.ResumeLayout(false);
            this.toolStripContainer2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MoMap)).EndInit();
            this.ToolMap.ContentPanel.ResumeLayout(false);
            this.ToolMap.ResumeLayout(false);
            this.ToolMap.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;

        private FlexCell.Grid GridDaYang;
        private System.Windows.Forms.ToolStripContainer ToolTable;
        private System.Windows.Forms.ToolStrip ToolStripTable;
        private System.Windows.Forms.ToolStripButton BtExport;
        private System.Windows.Forms.ToolStripButton BtPrintSet;
        private System.Windows.Forms.ToolStripButton BtPrint;
        private System.Windows.Forms.ToolStripContainer toolStripContainer2;
        private ESRI.MapObjects2.Core.AxMap MoMap;
        private System.Windows.Forms.ToolStripContainer ToolMap;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DateTimePicker DateTimeEnd;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DateTimePicker DateTimeStart;
        private System.Windows.Forms.CheckBox CBoxForcast;
        private System.Windows.Forms.CheckBox CBoxPaiFang;
        private System.Windows.Forms.CheckBox CBoxCheckOut;
        private System.Windows.Forms.CheckBox CBoxChouFang;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton BtRedraw;
        private System.Windows.Forms.ToolStripButton BtBackToTable;

    }
}
