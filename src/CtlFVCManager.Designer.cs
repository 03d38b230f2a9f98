namespace IXVOTEC.OIMS.Drawing
{
    partial class CtlFVCManager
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("预测孔");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("校检孔");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("E2705采煤面", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("采煤工作面", new System.Windows.Forms.TreeNode[] {
            treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("预测孔");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("校检孔");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("E2705运输巷上", new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode6});
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("煤巷掘进工作面", new System.Windows.Forms.TreeNode[] {
            treeNode7});
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("石门工作面");
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStripContainer3 = new System.Windows.Forms.ToolStripContainer();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.TViewList = new System.Windows.Forms.TreeView();
            this.BtAddNew = new System.Windows.Forms.Button();
            this.BtViewTable = new System.Windows.Forms.Button();
            this.BtViewImage = new System.Windows.Forms.Button();
            this.CBoxLast = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.toolStripContainer3.ContentPanel.SuspendLayout();
            this.toolStripContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.toolStripContainer2.ContentPanel.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.toolStripContainer3);
            this.groupBox1.Controls.Add(this.toolStripContainer2);
            this.groupBox1.Controls.Add(this.toolStripContainer1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(800, 600);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "预测校检施工管理";
            // 
            // toolStripContainer3
            // 
            // 
            // toolStripContainer3.BottomToolStripPanel
            // 
            this.toolStripContainer3.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer3.ContentPanel
            // 
            this.toolStripContainer3.ContentPanel.Controls.Add(this.dataGridView1);
            this.toolStripContainer3.ContentPanel.Size = new System.Drawing.Size(644, 549);
            this.toolStripContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer3.LeftToolStripPanel
            // 
            this.toolStripContainer3.LeftToolStripPanelVisible = false;
            this.toolStripContainer3.Location = new System.Drawing.Point(153, 48);
            this.toolStripContainer3.Name = "toolStripContainer3";
            // 
            // toolStripContainer3.RightToolStripPanel
            // 
            this.toolStripContainer3.RightToolStripPanelVisible = false;
            this.toolStripContainer3.Size = new System.Drawing.Size(644, 549);
            this.toolStripContainer3.TabIndex = 2;
            this.toolStripContainer3.Text = "toolStripContainer3";
            // 
            // toolStripContainer3.TopToolStripPanel
            // 
            this.toolStripContainer3.TopToolStripPanelVisible = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(644, 549);
            this.dataGridView1.TabIndex = 0;
            // 
            // toolStripContainer2
            // 
            // 
            // toolStripContainer2.BottomToolStripPanel
            // 
            this.toolStripContainer2.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer2.ContentPanel
            // 
            this.toolStripContainer2.ContentPanel.Controls.Add(this.CBoxLast);
            this.toolStripContainer2.ContentPanel.Controls.Add(this.BtViewImage);
            this.toolStripContainer2.ContentPanel.Controls.Add(this.BtViewTable);
            this.toolStripContainer2.ContentPanel.Controls.Add(this.BtAddNew);
            this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(644, 31);
            this.toolStripContainer2.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // toolStripContainer2.LeftToolStripPanel
            // 
            this.toolStripContainer2.LeftToolStripPanelVisible = false;
            this.toolStripContainer2.Location = new System.Drawing.Point(153, 17);
            this.toolStripContainer2.Name = "toolStripContainer2";
            // 
            // toolStripContainer2.RightToolStripPanel
            // 
            this.toolStripContainer2.RightToolStripPanelVisible = false;
            this.toolStripContainer2.Size = new System.Drawing.Size(644, 31);
            this.toolStripContainer2.TabIndex = 1;
            this.toolStripContainer2.Text = "toolStripContainer2";
            // 
            // toolStripContainer2.TopToolStripPanel
            // 
            this.toolStripContainer2.TopToolStripPanelVisible = false;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.TViewList);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(150, 580);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(3, 17);
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.RightToolStripPanel
            // 
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(150, 580);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // TViewList
            // 
            this.TViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TViewList.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TViewList.Location = new System.Drawing.Point(0, 0);
            this.TViewList.Name = "TViewList";
            treeNode1.Name = "节点6";
            treeNode1.Text = "预测孔";
            treeNode2.Name = "节点7";
            treeNode2.Text = "校检孔";
            treeNode3.Name = "NCoalName";
            treeNode3.Text = "E2705采煤面";
            treeNode4.Name = "NCoalWFace";
            treeNode4.Text = "采煤工作面";
            treeNode5.Name = "节点8";
            treeNode5.Text = "预测孔";
            treeNode6.Name = "节点9";
            treeNode6.Text = "校检孔";
            treeNode7.Name = "NDugName";
            treeNode7.Text = "E2705运输巷上";
            treeNode8.Name = "NDugWFace";
            treeNode8.Text = "煤巷掘进工作面";
            treeNode9.Name = "NStoneWFace";
            treeNode9.Text = "石门工作面";
            this.TViewList.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode8,
            treeNode9});
            this.TViewList.Size = new System.Drawing.Size(150, 580);
            this.TViewList.TabIndex = 0;
            // 
            // BtAddNew
            // 
            this.BtAddNew.Location = new System.Drawing.Point(63, 5);
            this.BtAddNew.Name = "BtAddNew";
            this.BtAddNew.Size = new System.Drawing.Size(89, 23);
            this.BtAddNew.TabIndex = 0;
            this.BtAddNew.Text = "添加循环钻孔";
            this.BtAddNew.UseVisualStyleBackColor = true;
            this.BtAddNew.Click += new System.EventHandler(this.BtAddNew_Click);
            // 
            // BtViewTable
            // 
            this.BtViewTable.Location = new System.Drawing.Point(179, 5);
            this.BtViewTable.Name = "BtViewTable";
            this.BtViewTable.Size = new System.Drawing.Size(89, 23);
            this.BtViewTable.TabIndex = 0;
            this.BtViewTable.Text = "查看表单";
            this.BtViewTable.UseVisualStyleBackColor = true;
            // 
            // BtViewImage
            // 
            this.BtViewImage.Location = new System.Drawing.Point(291, 5);
            this.BtViewImage.Name = "BtViewImage";
            this.BtViewImage.Size = new System.Drawing.Size(89, 23);
            this.BtViewImage.TabIndex = 0;
            this.BtViewImage.Text = "钻孔布置图";
            this.BtViewImage.UseVisualStyleBackColor = true;
            this.BtViewImage.Click += new System.EventHandler(this.BtViewImage_Click);
            // 
            // CBoxLast
            // 
            this.CBoxLast.AutoSize = true;
            this.CBoxLast.Location = new System.Drawing.Point(406, 9);
            this.CBoxLast.Name = "CBoxLast";
            this.CBoxLast.Size = new System.Drawing.Size(108, 16);
            this.CBoxLast.TabIndex = 1;
            this.CBoxLast.Text = "显示前三个循环";
            this.CBoxLast.UseVisualStyleBackColor = true;
            // 
            // CtlFVCManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "CtlFVCManager";
            this.Size = new System.Drawing.Size(800, 600);
            this.groupBox1.ResumeLayout(false);
            this.toolStripContainer3.ContentPanel.ResumeLayout(false);
            this.toolStripContainer3.ResumeLayout(false);
            this.toolStripContainer3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.toolStripContainer2.ContentPanel.ResumeLayout(false);
            this.toolStripContainer2.ContentPanel.PerformLayout();
            this.toolStripContainer2.ResumeLayout(false);
            this.toolStripContainer2.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer2;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer3;
        private System.Windows.Forms.TreeView TViewList;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.CheckBox CBoxLast;
        private System.Windows.Forms.Button BtViewImage;
        private System.Windows.Forms.Button BtViewTable;
        private System.Windows.Forms.Button BtAddNew;
    }
}
