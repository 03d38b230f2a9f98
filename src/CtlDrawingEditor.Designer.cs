namespace IXVOTEC.OIMS.Drawing
{
    partial class CtlDrawingEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlDrawingEditor));
            this.ToolTxt = new System.Windows.Forms.ToolStripContainer();
            this.BtTxtTime = new System.Windows.Forms.Button();
            this.BtTxt = new System.Windows.Forms.Button();
            this.tscDrawing = new System.Windows.Forms.ToolStripContainer();
            this.spcDrawingControl = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BoxEPara = new System.Windows.Forms.GroupBox();
            this.GridViewEPara = new System.Windows.Forms.DataGridView();
            this.gpPfPreView = new System.Windows.Forms.GroupBox();
            this.ctlcPre = new CtlPreviewPic();
            this.gpCutView = new System.Windows.Forms.GroupBox();
            this.ctlpfPre = new CtlPreviewPic();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctlSPre = new CtlPreviewPic();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.GridBorePara = new System.Windows.Forms.DataGridView();
            this.MapViewTrip = new System.Windows.Forms.ToolStrip();
            this.ToolName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtSaveImg = new System.Windows.Forms.ToolStripButton();
            this.BtToolPan = new System.Windows.Forms.ToolStripButton();
            this.BtToolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.BtToolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.BtBackView = new System.Windows.Forms.ToolStripButton();
            this.BtDaYang = new System.Windows.Forms.ToolStripButton();
            this.ToolTxt.ContentPanel.SuspendLayout();
            this.ToolTxt.SuspendLayout();
            this.tscDrawing.ContentPanel.SuspendLayout();
            this.tscDrawing.TopToolStripPanel.SuspendLayout();
            this.tscDrawing.SuspendLayout();
            this.spcDrawingControl.Panel1.SuspendLayout();
            this.spcDrawingControl.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.BoxEPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridViewEPara)).BeginInit();
            this.gpPfPreView.SuspendLayout();
            this.gpCutView.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridBorePara)).BeginInit();
            this.MapViewTrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolTxt
            // 
            this.ToolTxt.BottomToolStripPanelVisible = false;
            this.ToolTxt.ContentPanel.Controls.Add(this.BtTxtTime);
            this.ToolTxt.ContentPanel.Controls.Add(this.BtTxt);
            this.ToolTxt.ContentPanel.Size = new System.Drawing.Size(837, 34);
            this.ToolTxt.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolTxt.LeftToolStripPanelVisible = false;
            this.ToolTxt.Location = new System.Drawing.Point(0, 0);
            this.ToolTxt.Name = "ToolTxt";
            this.ToolTxt.RightToolStripPanelVisible = false;
            this.ToolTxt.Size = new System.Drawing.Size(837, 34);
            this.ToolTxt.TabIndex = 0;
            this.ToolTxt.Text = "toolStripContainer1";
            this.ToolTxt.TopToolStripPanelVisible = false;
            // 
            // BtTxtTime
            // 
            this.BtTxtTime.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtTxtTime.Enabled = false;
            this.BtTxtTime.FlatAppearance.BorderSize = 0;
            this.BtTxtTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtTxtTime.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.BtTxtTime.Location = new System.Drawing.Point(651, 0);
            this.BtTxtTime.Name = "BtTxtTime";
            this.BtTxtTime.Size = new System.Drawing.Size(186, 34);
            this.BtTxtTime.TabIndex = 1;
            this.BtTxtTime.UseVisualStyleBackColor = true;
            // 
            // BtTxt
            // 
            this.BtTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtTxt.Enabled = false;
            this.BtTxt.FlatAppearance.BorderSize = 0;
            this.BtTxt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtTxt.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.BtTxt.Location = new System.Drawing.Point(0, 0);
            this.BtTxt.Name = "BtTxt";
            this.BtTxt.Size = new System.Drawing.Size(837, 34);
            this.BtTxt.TabIndex = 0;
            this.BtTxt.UseVisualStyleBackColor = true;
            // 
            // tscDrawing
            // 
            this.tscDrawing.ContentPanel.Controls.Add(this.spcDrawingControl);
            this.tscDrawing.ContentPanel.Size = new System.Drawing.Size(837, 641);
            this.tscDrawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscDrawing.Location = new System.Drawing.Point(0, 34);
            this.tscDrawing.Name = "tscDrawing";
            this.tscDrawing.Size = new System.Drawing.Size(837, 666);
            this.tscDrawing.TabIndex = 1;
            this.tscDrawing.Text = "toolStripContainer1";
            this.tscDrawing.TopToolStripPanel.Controls.Add(this.MapViewTrip);
            // 
            // spcDrawingControl
            // 
            this.spcDrawingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcDrawingControl.Location = new System.Drawing.Point(0, 0);
            this.spcDrawingControl.Name = "spcDrawingControl";
            this.spcDrawingControl.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.spcDrawingControl.Panel1.Controls.Add(this.splitContainer1);
            this.spcDrawingControl.Panel2Collapsed = true;
            this.spcDrawingControl.Size = new System.Drawing.Size(837, 641);
            this.spcDrawingControl.SplitterDistance = 327;
            this.spcDrawingControl.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(837, 641);
            this.splitContainer1.SplitterDistance = 534;
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.BoxEPara, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.gpPfPreView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gpCutView, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(837, 534);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // BoxEPara
            // 
            this.BoxEPara.Controls.Add(this.GridViewEPara);
            this.BoxEPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BoxEPara.Location = new System.Drawing.Point(421, 270);
            this.BoxEPara.Name = "BoxEPara";
            this.BoxEPara.Size = new System.Drawing.Size(413, 261);
            this.BoxEPara.TabIndex = 3;
            this.BoxEPara.TabStop = false;
            // 
            // GridViewEPara
            // 
            this.GridViewEPara.AllowUserToAddRows = false;
            this.GridViewEPara.AllowUserToResizeColumns = false;
            this.GridViewEPara.AllowUserToResizeRows = false;
            this.GridViewEPara.BackgroundColor = System.Drawing.Color.White;
            this.GridViewEPara.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridViewEPara.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridViewEPara.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GridViewEPara.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridViewEPara.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridViewEPara.DefaultCellStyle = dataGridViewCellStyle2;
            this.GridViewEPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridViewEPara.Location = new System.Drawing.Point(3, 18);
            this.GridViewEPara.MultiSelect = false;
            this.GridViewEPara.Name = "GridViewEPara";
            this.GridViewEPara.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridViewEPara.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.GridViewEPara.RowHeadersVisible = false;
            this.GridViewEPara.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            this.GridViewEPara.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.GridViewEPara.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridViewEPara.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.GridViewEPara.RowTemplate.Height = 23;
            this.GridViewEPara.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.GridViewEPara.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridViewEPara.Size = new System.Drawing.Size(407, 240);
            this.GridViewEPara.TabIndex = 4;
            // 
            // gpPfPreView
            // 
            this.gpPfPreView.Controls.Add(this.ctlcPre);
            this.gpPfPreView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpPfPreView.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.gpPfPreView.Location = new System.Drawing.Point(3, 3);
            this.gpPfPreView.Name = "gpPfPreView";
            this.gpPfPreView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.gpPfPreView.Size = new System.Drawing.Size(412, 261);
            this.gpPfPreView.TabIndex = 0;
            this.gpPfPreView.TabStop = false;
            this.gpPfPreView.Text = "断面图";
            // 
            // ctlcPre
            // 
            this.ctlcPre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlcPre.ForeColor = System.Drawing.SystemColors.Control;
            this.ctlcPre.Location = new System.Drawing.Point(3, 18);
            this.ctlcPre.MsgChannel = null;
            this.ctlcPre.Name = "ctlcPre";
            this.ctlcPre.Size = new System.Drawing.Size(406, 240);
            this.ctlcPre.TabIndex = 1;
            this.ctlcPre.DoubleClick += new System.EventHandler(this.ctlcPre_DoubleClick);
            // 
            // gpCutView
            // 
            this.gpCutView.BackColor = System.Drawing.Color.White;
            this.gpCutView.Controls.Add(this.ctlpfPre);
            this.gpCutView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpCutView.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.gpCutView.Location = new System.Drawing.Point(421, 3);
            this.gpCutView.Name = "gpCutView";
            this.gpCutView.Size = new System.Drawing.Size(413, 261);
            this.gpCutView.TabIndex = 1;
            this.gpCutView.TabStop = false;
            this.gpCutView.Text = "平面图";
            // 
            // ctlpfPre
            // 
            this.ctlpfPre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlpfPre.ForeColor = System.Drawing.Color.White;
            this.ctlpfPre.Location = new System.Drawing.Point(3, 18);
            this.ctlpfPre.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ctlpfPre.MsgChannel = null;
            this.ctlpfPre.Name = "ctlpfPre";
            this.ctlpfPre.Size = new System.Drawing.Size(407, 240);
            this.ctlpfPre.TabIndex = 3;
            this.ctlpfPre.DoubleClick += new System.EventHandler(this.ctlpfPre_DoubleClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ctlSPre);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.groupBox2.Location = new System.Drawing.Point(3, 270);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(412, 261);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "侧视图";
            // 
            // ctlSPre
            // 
            this.ctlSPre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlSPre.Location = new System.Drawing.Point(3, 18);
            this.ctlSPre.MsgChannel = null;
            this.ctlSPre.Name = "ctlSPre";
            this.ctlSPre.Size = new System.Drawing.Size(406, 240);
            this.ctlSPre.TabIndex = 0;
            this.ctlSPre.DoubleClick += new System.EventHandler(this.ctlSPre_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.GridBorePara);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(837, 103);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // GridBorePara
            // 
            this.GridBorePara.AllowUserToAddRows = false;
            this.GridBorePara.AllowUserToResizeColumns = false;
            this.GridBorePara.AllowUserToResizeRows = false;
            this.GridBorePara.BackgroundColor = System.Drawing.Color.White;
            this.GridBorePara.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridBorePara.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridBorePara.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.GridBorePara.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridBorePara.DefaultCellStyle = dataGridViewCellStyle6;
            this.GridBorePara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridBorePara.Location = new System.Drawing.Point(3, 18);
            this.GridBorePara.MultiSelect = false;
            this.GridBorePara.Name = "GridBorePara";
            this.GridBorePara.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridBorePara.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.GridBorePara.RowHeadersVisible = false;
            this.GridBorePara.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            this.GridBorePara.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.GridBorePara.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridBorePara.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.GridBorePara.RowTemplate.Height = 23;
            this.GridBorePara.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridBorePara.Size = new System.Drawing.Size(831, 82);
            this.GridBorePara.TabIndex = 3;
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
            this.BtBackView,
            this.BtDaYang});
            this.MapViewTrip.Location = new System.Drawing.Point(3, 0);
            this.MapViewTrip.Name = "MapViewTrip";
            this.MapViewTrip.Size = new System.Drawing.Size(271, 25);
            this.MapViewTrip.TabIndex = 0;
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
            // BtDaYang
            // 
            this.BtDaYang.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtDaYang.Image = ((System.Drawing.Image)(resources.GetObject("BtDaYang.Image")));
            this.BtDaYang.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtDaYang.Name = "BtDaYang";
            this.BtDaYang.Size = new System.Drawing.Size(47, 22);
            this.BtDaYang.Text = "大样图";
            this.BtDaYang.Click += new System.EventHandler(this.BtDaYang_Click);
            // 
            // CtlDrawingEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tscDrawing);
            this.Controls.Add(this.ToolTxt);
            this.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.Name = "CtlDrawingEditor";
            this.Size = new System.Drawing.Size(837, 700);
            this.ToolTxt.ContentPanel.ResumeLayout(false);
            this.ToolTxt.ResumeLayout(false);
            this.ToolTxt.PerformLayout();
            this.tscDrawing.ContentPanel.ResumeLayout(false);
            this.tscDrawing.TopToolStripPanel.ResumeLayout(false);
            this.tscDrawing.TopToolStripPanel.PerformLayout();
            this.tscDrawing.ResumeLayout(false);
            this.tscDrawing.PerformLayout();
            this.spcDrawingControl.Panel1.ResumeLayout(false);
            this.spcDrawingControl.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.BoxEPara.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridViewEPara)).EndInit();
            this.gpPfPreView.ResumeLayout(false);
            this.gpCutView.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridBorePara)).EndInit();
            this.MapViewTrip.ResumeLayout(false);
            this.MapViewTrip.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStripContainer ToolTxt;
        private System.Windows.Forms.Button BtTxt;
        private System.Windows.Forms.ToolStripContainer tscDrawing;
        private System.Windows.Forms.SplitContainer spcDrawingControl;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gpPfPreView;
        private CtlPreviewPic ctlcPre;
        private System.Windows.Forms.GroupBox gpCutView;
        private CtlPreviewPic ctlpfPre;
        private System.Windows.Forms.ToolStrip MapViewTrip;
        private System.Windows.Forms.ToolStripLabel ToolName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton BtSaveImg;
        private System.Windows.Forms.ToolStripButton BtToolPan;
        private System.Windows.Forms.ToolStripButton BtToolZoomIn;
        private System.Windows.Forms.ToolStripButton BtToolZoomOut;
        private System.Windows.Forms.ToolStripButton BtBackView;
        private System.Windows.Forms.GroupBox groupBox2;
        private CtlPreviewPic ctlSPre;
        private System.Windows.Forms.GroupBox BoxEPara;
        private System.Windows.Forms.DataGridView GridViewEPara;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView GridBorePara;
        private System.Windows.Forms.ToolStripButton BtDaYang;
        private System.Windows.Forms.Button BtTxtTime;
    }
}
