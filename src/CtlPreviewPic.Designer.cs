namespace IXVOTEC.OIMS.Drawing
{
    public partial class CtlPreviewPic
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>

        private System.ComponentModel.IContainer components = null;

        private IXVOTEC.OIMS.Base.IOIMSDrawing m_Drawing;

        private IXVOTEC.OIMS.Base.IViewBase m_View;


        private System.Windows.Forms.PictureBox PicPreView;

        private bool m_IsCreateNew = false;



        private IXVOTEC.OIMS.Base.IMessageChannel m_MessageChannel;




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
            this.PicPreView = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PicPreView)).BeginInit();
            this.SuspendLayout();
            // 
            // PicPreView
            // 
            this.PicPreView.BackColor = System.Drawing.Color.White;
            this.PicPreView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PicPreView.Location = new System.Drawing.Point(0, 0);
            this.PicPreView.Name = "PicPreView";
            this.PicPreView.Size = new System.Drawing.Size(373, 266);
            this.PicPreView.TabIndex = 0;
            this.PicPreView.TabStop = false;
            this.PicPreView.DoubleClick += new System.EventHandler(this.PicPreView_DoubleClick);
            this.PicPreView.SizeChanged += new System.EventHandler(this.PicPreView_SizeChanged);
            // 
            // CtlPreviewPic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PicPreView);
            this.Name = "CtlPreviewPic";
            this.Size = new System.Drawing.Size(373, 266);
            ((System.ComponentModel.ISupportInitialize)(this.PicPreView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public IXVOTEC.OIMS.Base.IMessageChannel MsgChannel
        {
            get
            {
                return m_MessageChannel;
            }
            set
            {
                m_MessageChannel = value;
            }
        }


    }
}
