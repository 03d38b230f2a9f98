/*
 * Builds a WinForms toolbar whose buttons forward their clicks to a CustomtoolStripElementDrawig
 * instance that does the map work. The constructor adds nothing. FunInitParameter stores the
 * target and then builds the buttons, so nothing appears until it is called. Zoom in, zoom out,
 * full extent and pan are always added. Save, RollBackEdit, CommitEdit, the drawing tools,
 * selection, snapping and same-layer intersection handling are added only when IsLoadDrawingTool
 * is true at build time. Most handlers record the clicked button in m_Button; some swallow
 * exceptions while others let them propagate out of the click event.
 */
using System;
using System.Windows.Forms;

namespace IXVOTEC.OIMS.Drawing
{
    public class ToolStripElementDrawing : System.Windows.Forms.ToolStrip
    {
        //绘图窗体关联
        private CustomtoolStripElementDrawig m_CustomToolDrawing;
        //声明变量的类型为System.Object，以一个变量指向不同的类型（注：Object为所有类的最上层的基类）
        private object m_Button;
        /// <summary>
        /// Read only when FunInitControl builds the buttons, so it must be set before
        /// FunInitParameter to take effect.
        /// </summary>
        private bool m_IsLoadDrawingTool = true;

        /// <summary>
        /// 编辑图工具栏相关的按钮是否加载属性
        /// </summary>
        public bool IsLoadDrawingTool
        {
            get { return m_IsLoadDrawingTool; }
            set { m_IsLoadDrawingTool = value; }
        }

        /// <summary>
        /// 获取当前工具栏锁对应的绘制图层实体
        /// </summary>
        public CustomtoolStripElementDrawig CutomDrawingTool
        {
            // Null until FunInitParameter is called.
            get { return m_CustomToolDrawing; }
        }

        /// <summary>
        /// Creates an empty toolbar; only FunInitParameter builds the buttons.
        /// </summary>
        public ToolStripElementDrawing()
		{
		}

        /// <summary>
        /// 初始化图形绘制类的对象
        /// </summary>
        /// <param name="pCustomEleDrawingTool">图形自定义工具栏</param>
        public void FunInitParameter(ref CustomtoolStripElementDrawig pCustomEleDrawingTool)
        {
            //给图形绘制类对象赋值
            m_CustomToolDrawing = pCustomEleDrawingTool;
            // The target is assigned before the buttons are built because every button handler
            // calls through m_CustomToolDrawing.
            FunInitControl();
        }

        /// <summary>
        /// 加载按钮
        /// </summary>
        private void FunInitControl()
        {
            // Clearing first lets FunInitParameter be called again, for instance after changing
            // IsLoadDrawingTool, without doubling the buttons.
            Items.Clear();
            //放大缩小操作
            ToolStripButton tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            // Each button gets a Name that identifies it in Items and a caption as its Text; its
            // click handler is attached after it is added.
            tsbZoomIn.Name = "Zoom In";
            tsbZoomIn.Text = "放大";
            Items.Add(tsbZoomIn);
            tsbZoomIn.Click += new System.EventHandler(tsbZoomIn_Click);
            
            ToolStripButton tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            tsbZoomOut.Name = "Zoom Out";
            tsbZoomOut.Text = "缩小";
            Items.Add(tsbZoomOut);
            tsbZoomOut.Click += new System.EventHandler(tsbZoomOut_Click);

            //其他操作
            ToolStripButton tsbFullExt = new System.Windows.Forms.ToolStripButton();
            tsbFullExt.Name = "FullExt";
            tsbFullExt.Text = "全图";
            Items.Add(tsbFullExt);
            tsbFullExt.Click += new System.EventHandler(tsbFullExt_Click);

            ToolStripButton tsbPan = new System.Windows.Forms.ToolStripButton();
            tsbPan.Name = "Pan";
            tsbPan.Text = "平移";
            Items.Add(tsbPan);
            tsbPan.Click += new System.EventHandler(tsbPan_Click);

            // The editing and drawing group depends on the flag's value at this moment.
            if (m_IsLoadDrawingTool)
            {
                #region 保存操作（编辑图层操作）

                //保存
                ToolStripButton tsbSave = new System.Windows.Forms.ToolStripButton();
                tsbSave.Name = "Save";
                tsbSave.Text = "保存";
                Items.Add(tsbSave);
                tsbSave.Click += new System.EventHandler(tsbSave_Click);

                //回退
                ToolStripButton tsbRollBackEdit = new System.Windows.Forms.ToolStripButton();
                tsbRollBackEdit.Name = "RollBackEdit";
                tsbRollBackEdit.Text = "回退";
                Items.Add(tsbRollBackEdit);
                tsbRollBackEdit.Click += new System.EventHandler(tsbRollBackEdit_Click);

                //重复操作
                ToolStripButton tsbCommitEdit = new System.Windows.Forms.ToolStripButton();
                tsbCommitEdit.Name = "CommitEdit";
                tsbCommitEdit.Text = "重复操作";
                Items.Add(tsbCommitEdit);
                tsbCommitEdit.Click += new System.EventHandler(tsbCommitEdit_Click);   

                #endregion

                #region 绘图操作

               
                //绘制施工巷道
                ToolStripButton tsbConstrcutTunnlElement = new System.Windows.Forms.ToolStripButton();
                tsbConstrcutTunnlElement.Name = "ConstracTunnDraw";
                tsbConstrcutTunnlElement.Text = "施工巷道绘制";
                Items.Add(tsbConstrcutTunnlElement);
                tsbConstrcutTunnlElement.Click += new System.EventHandler(tsbContractTunnDaw_Click);

                //钻孔绘制
                ToolStripButton tsbDrillElement = new ToolStripButton();
                tsbDrillElement.Name = "DrillDraw";
                tsbDrillElement.Text = "钻孔绘制";
                Items.Add(tsbDrillElement);
                tsbDrillElement.Click += new System.EventHandler(tsbDrillDaw_Click);

                //绘制设计巷道
                ToolStripButton tsbDesignTunnElement = new System.Windows.Forms.ToolStripButton();
                tsbDesignTunnElement.Name = "DtunnlDraw";
                tsbDesignTunnElement.Text = "设计巷道绘制";
                Items.Add(tsbDesignTunnElement);
                tsbDesignTunnElement.Click += new System.EventHandler(tsbDtunDraw_Click);

                //绘制构造断层
                ToolStripButton tsbDCElement = new System.Windows.Forms.ToolStripButton();
                tsbDCElement.Name = "DCDraw";
                tsbDCElement.Text = "断层绘制";
                Items.Add(tsbDCElement);
                tsbDCElement.Click += new System.EventHandler(tsbDCDraw_Click);

                //绘制煤层面
                ToolStripButton tsbCoalFaceDraw = new System.Windows.Forms.ToolStripButton();
                tsbCoalFaceDraw.Name = "CoalFaceDraw";
                tsbCoalFaceDraw.Text = "煤层面绘制";
                Items.Add(tsbCoalFaceDraw);
                tsbCoalFaceDraw.Click += new System.EventHandler(tsbCoalFaceDraw_Click);

                //选择图元
                ToolStripButton tsbSelectElement = new System.Windows.Forms.ToolStripButton();
                tsbSelectElement.Name = "SelectDrawing";
                tsbSelectElement.Text = "选择图元";
                Items.Add(tsbSelectElement);
                tsbSelectElement.Click += new System.EventHandler(tsbSelectElement_Click);

                //捕捉
                ToolStripButton tsbSnap = new ToolStripButton();
                tsbSnap.Name = "Snap";
                tsbSnap.Text = "捕捉";
                Items.Add(tsbSnap);
                tsbSnap.Click += new System.EventHandler(tsbSnap_Click);

                //同层巷道交汇点处理
                ToolStripButton tsbInsectTunnel = new ToolStripButton();
                tsbInsectTunnel.Name = "ProcInsectTun";
                tsbInsectTunnel.Text = "同层巷道交汇处理";
                Items.Add(tsbInsectTunnel);
                tsbInsectTunnel.Click += new EventHandler(tsbInsectTunProc_Click);
                #endregion

            }
        }

        #region 工具栏非绘图操作  ************************************************************************************
        /// <summary>
        /// Calls DrawGouZao with no try/catch and without updating m_Button, so its exceptions
        /// propagate out of the click event.
        /// </summary>
        private void tsbDCDraw_Click(object sender, EventArgs e)
        {
            m_CustomToolDrawing.DrawGouZao();
        }

        //重复操作
        private void tsbCommitEdit_Click(object sender, System.EventArgs e)
        {
            // No try/catch, so exceptions from CommitEdit propagate; m_Button is not updated.
            m_CustomToolDrawing.CommitEdit();
        }

        //回退操作
        private void tsbRollBackEdit_Click(object sender, System.EventArgs e)
        {
            // No try/catch, so exceptions from RollBackEdit propagate; m_Button is not updated.
            m_CustomToolDrawing.RollBackEdit();
        }

        private void tsbSnap_Click(object sender, EventArgs e)
        {
            try
            {
                // The sender is recorded before Snap runs, so m_Button changes even if Snap
                // throws; that exception is swallowed.
                this.m_Button = sender;
                this.m_CustomToolDrawing.Snap();
            }
            catch 
            { 
            }
        }

        private void tsbInsectTunProc_Click(object sender, EventArgs e)
        {
            // No try/catch here, so exceptions from ProcInsectTun propagate out of the click
            // event.
            m_Button = sender;
            m_CustomToolDrawing.ProcInsectTun();
        }

        //平移
        private void tsbPan_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Exceptions from Pan are swallowed, so a failure shows no message.
                m_Button = sender;
                m_CustomToolDrawing.Pan();
            }
            catch { }
        }

        //全图
        private void tsbFullExt_Click(object sender, System.EventArgs e)
        {
            // Exceptions from FullExt are swallowed.
            try
            {
                m_Button = sender;
                m_CustomToolDrawing.FullExt();
            }
            catch { }
        }

        //缩小
        private void tsbZoomOut_Click(object sender, System.EventArgs e)
        {
            // Exceptions from ZoomOut are swallowed.
            try
            {
                m_Button = sender;
                m_CustomToolDrawing.ZoomOut();
            }
            catch { }
        }

        //放大
        private void tsbZoomIn_Click(object sender, System.EventArgs e)
        {
            // Exceptions from ZoomIn are swallowed.
            try
            {
                m_Button = sender;
                m_CustomToolDrawing.ZoomIn();
            }
            catch { }
        }

        //绘制切剖线
        private void tsbCutLineElement_Click(object sender, System.EventArgs e)
        {
            // Records the sender and starts cut-line drawing; exceptions are swallowed.
            try
            {
                m_Button = sender;
                m_CustomToolDrawing.DrawCutLine();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// 该工具栏下的【选择】按钮，可直接点击
        /// </summary>
        private void tsbSelectElement_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectElement runs before m_Button is set, unlike the other handlers, so if it
                // throws the previous button stays recorded.
                m_CustomToolDrawing.SelectElement();

                m_Button = sender;
            }
            catch { }
        }
        private void tsbCoalFaceDraw_Click(object sender, EventArgs e)
        {
            // Only records the sender; no coal-face drawing call is made here.
            m_Button = sender;
        }

        /// <summary>
        /// 保存相关的操作，通过m_CustomToolDrawing调取绘制的自定义类库实现
        /// </summary>
        private void tsbSave_Click(object sender, System.EventArgs e)
        {
            // Save errors are not caught here and propagate out of the click event.
            m_Button = sender;
            m_CustomToolDrawing.SaveDrawing();
        }


        #region 编辑图工具栏相关的操作 ************************************************************************************

        /// <summary>
        /// 绘制设计巷道
        /// </summary>
        private void tsbDtunDraw_Click(object sender, EventArgs e)
        {
            // Starts design roadway drawing with no try/catch, so its exceptions propagate.
            m_Button = sender;
            m_CustomToolDrawing.DrawDesignTunnl();
        }

        /// <summary>
        /// 绘制钻孔
        /// </summary>
        private void tsbDrillDaw_Click(object sender, EventArgs e)
        {
            // Only records the sender; no drill drawing is started here.
            m_Button = sender;
        }

        /// <summary>
        /// 绘制施工巷道
        /// </summary>
        private void tsbContractTunnDaw_Click(object sender, EventArgs e)
        {
            // Starts construction roadway drawing with no try/catch, so its exceptions propagate.
            m_Button = sender;
            m_CustomToolDrawing.DrawConstactTunnl();
        }
        #endregion

       
    }
}
