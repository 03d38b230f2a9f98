namespace IXVOTEC.OIMS.Drawing
{
    partial class CtlMapSetting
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMinX = new System.Windows.Forms.TextBox();
            this.lblMinY = new System.Windows.Forms.Label();
            this.txtMinY = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtMaxX = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TxtMaxY = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtViewAngle = new System.Windows.Forms.TextBox();
            this.BtnOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 89F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtMinX, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblMinY, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtMinY, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.TxtMaxX, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.TxtMaxY, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.TxtViewAngle, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.BtnOK, 3, 2);
            this.tableLayoutPanel1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new global::System.Drawing.Font("宋体", 13F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.tableLayoutPanel1.Location = new global::System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new global::System.Drawing.Size(365, 99);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(7, 10);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "最小X坐标";
            // 
            // txtMinX
            // 
            this.txtMinX.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinX.Location = new global::System.Drawing.Point(89, 6);
            this.txtMinX.Name = "txtMinX";
            this.txtMinX.Size = new global::System.Drawing.Size(83, 22);
            this.txtMinX.TabIndex = 2;
            // 
            // lblMinY
            // 
            this.lblMinY.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            this.lblMinY.AutoSize = true;
            this.lblMinY.Location = new global::System.Drawing.Point(184, 10);
            this.lblMinY.Name = "lblMinY";
            this.lblMinY.Size = new global::System.Drawing.Size(71, 13);
            this.lblMinY.TabIndex = 0;
            this.lblMinY.Text = "最小Y坐标";
            // 
            // txtMinY
            // 
            this.txtMinY.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinY.Location = new global::System.Drawing.Point(267, 6);
            this.txtMinY.Name = "txtMinY";
            this.txtMinY.Size = new global::System.Drawing.Size(92, 22);
            this.txtMinY.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Location = new global::System.Drawing.Point(7, 41);
            this.label3.Name = "label3";
            this.label3.Size = new global::System.Drawing.Size(71, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "最大X坐标";
            // 
            // TxtMaxX
            // 
            this.TxtMaxX.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            this.TxtMaxX.Location = new global::System.Drawing.Point(89, 37);
            this.TxtMaxX.Name = "TxtMaxX";
            this.TxtMaxX.Size = new global::System.Drawing.Size(83, 22);
            this.TxtMaxX.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Location = new global::System.Drawing.Point(184, 41);
            this.label4.Name = "label4";
            this.label4.Size = new global::System.Drawing.Size(71, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "最大Y坐标";
            // 
            // TxtMaxY
            // 
            this.TxtMaxY.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            this.TxtMaxY.Location = new global::System.Drawing.Point(267, 37);
            this.TxtMaxY.Name = "TxtMaxY";
            this.TxtMaxY.Size = new global::System.Drawing.Size(92, 22);
            this.TxtMaxY.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new global::System.Drawing.Point(11, 74);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(63, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "视图角度";
            // 
            // TxtViewAngle
            // 
            this.TxtViewAngle.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            this.TxtViewAngle.Location = new global::System.Drawing.Point(89, 69);
            this.TxtViewAngle.Name = "TxtViewAngle";
            this.TxtViewAngle.Size = new global::System.Drawing.Size(83, 22);
            this.TxtViewAngle.TabIndex = 7;
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new global::System.Drawing.Point(267, 68);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new global::System.Drawing.Size(48, 22);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "确定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // CtlMapSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CtlMapSetting";
            this.Size = new global::System.Drawing.Size(365, 99);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblMinY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.TextBox txtMinX;
        private System.Windows.Forms.TextBox txtMinY;
        private System.Windows.Forms.TextBox TxtMaxX;
        private System.Windows.Forms.TextBox TxtMaxY;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtViewAngle;
        private ESRI.MapObjects2.Core.AxMap m_Map = null;
    }
}
