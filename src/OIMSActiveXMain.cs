/*
 * Hosts a Windows Forms user control as an ActiveX object and turns calls from a script or COM
 * host into child screens shown one at a time inside a content panel. The host usually calls
 * InitParameter with a work-face code first, because most loaders read WorkFaceCode from
 * m_SelectWorkFace. The host also sets the cycle, group, bore-type and user values through
 * properties or FunSetFVCPara, and then picks a screen through LoadInput or a direct loader. Save,
 * print, export and preview commands go to whichever child AddControlToUI last installed, chosen
 * by its runtime type. Drawing commands work only while m_DrawingEditor is set by a face or
 * drawing editor. IObjectSafety answers the host's interface-option queries.
 */
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.GuiAnalysis;
using IXVOTEC.OIMS.ActiveXControl;
using IXVOTEC.OIMS.MetadataLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// AutoDual exposes the public members to COM clients through both dispatch and vtable calls.
    /// The Guid attribute gives the class its CLSID, and the ProgId is the name a host uses to
    /// create the control.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("CC125A3E-A7BE-4fc4-8B23-5164FCB21D5A"), ProgId("OIMSActiveXControl.OIMSActiveX")]
    public class OIMSActiveXMain : UserControl, IObjectSafety
    {
        /// <summary>
        /// Each interface ID is kept in braced, upper-case form so it matches
        /// riid.ToString("B").ToUpper() in the two switch statements. A lower-case or unbraced
        /// constant would never match and would fall to E_NOINTERFACE.
        /// </summary>
        private const string _IID_IDispatch = "{00020400-0000-0000-C000-000000000046}";
        private const string _IID_IDispatchEx = "{A6EF9860-C720-11D0-9337-00A0C90DCAA9}";
        private const string _IID_IPersistPropertyBag = "{37D84F60-42CB-11CE-8135-00AA004BB851}";
        private const string _IID_IPersistStorage = "{0000010A-0000-0000-C000-000000000046}";
        private const string _IID_IPersistStream = "{00000109-0000-0000-C000-000000000046}";
        /// <summary>
        /// Both flags start true and nothing in this class assigns them again, so the option
        /// methods' results depend only on the interface ID and the bits the caller passes.
        /// </summary>
        private bool _fSafeForInitializing = true;
        private bool _fSafeForScripting = true;
        private const int S_OK = 0;
        /// <summary>
        /// These are the standard E_FAIL (0x80004005) and E_NOINTERFACE (0x80004002) HRESULTs
        /// written as signed 32-bit integers.
        /// </summary>
        private const int E_FAIL = -2147467259;
        private const int E_NOINTERFACE = -2147467262;
        /// <summary>
        /// The two values are separate bits, so OR-ing them as GetInterfaceSafetyOptions does gives
        /// 3.
        /// </summary>
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 1;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 2;
        private IContainer components = null;
        /// <summary>
        /// Starts at -1 and is passed unchanged to the loaders by LoadInput, so a host that never
        /// sets CirLogID sends -1 into the child controls. m_GroupID behaves the same way.
        /// </summary>
        private int m_CirLogID = -1;
        /// <summary>
        /// Filled from the pBoreType property or FunSetFVCPara. Until then it holds the enum's zero
        /// value.
        /// </summary>
        private IXVOTEC.OIMS.MetadataLib.EnumBoreUseType m_BoreType;
        private IXVOTEC.OIMS.Base.IMessageChannel m_MessageChannel;
        private IXVOTEC.OIMS.Base.IOIMSMain m_OIMSMain;
        /// <summary>
        /// Holds the last loader built by On_DrawingImageCreating. The ViewLoader property exposes
        /// it to the host.
        /// </summary>
        private OIMSViewLoader m_PubViewLoader;
        /// <summary>
        /// Holds the child most recently installed by AddControlToUI. The report and save commands
        /// test its type to decide which method to call.
        /// </summary>
        private Control m_CurrentControl;
        /// <summary>
        /// Set only by NewDugFace, NewCoalFaceFun, ModiWorkFace and ModifyDrawing. Every other
        /// screen loader sets it to null, and then each drawing-tool method does nothing.
        /// </summary>
        private IDrawingEditor m_DrawingEditor;
        private int m_GroupID = -1;
        /// <summary>
        /// Set by InitParameter(string) and replaced in ModiWorkFace. While it is null, any loader
        /// that reads WorkFaceCode throws, and most of them catch that and show the message in a
        /// box.
        /// </summary>
        private IXVOTEC.OIMS.Base.IWorkFace m_SelectWorkFace;
        private string m_UserID = "";
        private ToolStripButton tsbAddNewDugFace;
        private ToolStripContainer stcOIMSMain;
        private ToolStrip tsmain;

        static OIMSActiveXMain()
        {
            // The static constructor runs once, before the first instance is created, so the
            // configuration is loaded before any instance's InitControl builds an OIMSMain.
            MSRPBaseConfig.InitOIMSConfig("app.config", true);
        }

        public OIMSActiveXMain()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent. InitControl creates the main object and the message
            // channel that later loaders hand to their children.
            this.InitControl();

            // The toolbar and its single button are built but hidden. Hosts reach the same action
            // through NewWorkFace or NewWorkFaceString instead.
            this.tsmain.Visible = false;
        }
        /// <summary>
        /// Lets a host rerun InitControl. This creates a new OIMSMain, but an existing channel is
        /// kept along with its handler.
        /// </summary>
        public void SetInitParamter()
        {
            this.InitControl();
        }

        /// <summary>
        /// Creates a new OIMSMain on every call, but creates and subscribes a message channel only
        /// when none is held. A channel that the host has assigned through the MessageChannel
        /// property is therefore kept, and this class's image handler is not attached to it.
        /// </summary>
        private void InitControl()
        {
            this.m_OIMSMain = new OIMSMain();
            if (this.m_MessageChannel == null)  
            {
                //如果参数Message没有被初始化 
                this.m_MessageChannel = new MessageChannel();
                //消息传递机制中图像创建的event事件与下述程序之间的耦合 
                this.m_MessageChannel.On_DrawingImageCreating +=
                    new EVENT_DrawingImageCreat(this.On_DrawingImageCreating);
            }
        }

        /// <summary>
        /// Makes pControl the only content of the panel and records it in m_CurrentControl, which
        /// is what the report commands dispatch on.
        /// </summary>
        private void AddControlToUI(ref Control pControl)
        {

            pControl.Dock = DockStyle.Fill;
            // Each disposed child is removed from its parent's collection, so the count drops
            // until the loop ends. The old screen is released before the new one is added.
            while (this.stcOIMSMain.ContentPanel.Controls.Count > 0)
            {
                this.stcOIMSMain.ContentPanel.Controls[0].Dispose();
            }
            // Recreates the channel if the host has cleared it through the MessageChannel
            // property, so the two input controls below never receive null.
            if (this.m_MessageChannel == null)
            {
                this.InitControl();
            }
            // Only the two drill-input types get the channel here. The FVC input loaders also pass
            // it through FunAddMessage, and the other screens receive none.
            if (pControl is CtlFVCDrillInput)
            {
                ((CtlFVCDrillInput)pControl).MessageChannel = this.m_MessageChannel;
            }
            if (pControl is CtlMeaDrillInput)
            {
                ((CtlMeaDrillInput)pControl).MessageChannel = this.m_MessageChannel;
            }
            this.stcOIMSMain.ContentPanel.Controls.Add(pControl);
            this.m_CurrentControl = pControl;
        }

        /// <summary>
        /// Every recognised interface returns S_OK. For example, IDispatch gives S_OK, supported 3
        /// and enabled 1, while IPersistStream gives S_OK, supported 3 and enabled 2.
        /// </summary>
        public int GetInterfaceSafetyOptions(ref System.Guid riid, ref int pdwSupportedOptions, ref int pdwEnabledOptions)
        {
            int num = E_FAIL;
            string str = riid.ToString("B").ToUpper();
            // Filled before the switch, so a caller that asks about an unknown interface still
            // gets 3 back, along with E_NOINTERFACE.
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            switch (str)
            {
                case _IID_IDispatch:
                case _IID_IDispatchEx:
                    num = S_OK;
                    // Cleared first so that each case reports exactly one bit, or none if that
                    // case's flag were false.
                    pdwEnabledOptions = 0;
                    if (this._fSafeForScripting)
                    {
                        pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER;
                    }
                    break;

                case _IID_IPersistStorage:
                case _IID_IPersistStream:
                case _IID_IPersistPropertyBag:
                    num = S_OK;
                    pdwEnabledOptions = 0;
                    if (this._fSafeForInitializing)
                    {
                        pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_DATA;
                    }
                    break;

                default:
                    num = E_NOINTERFACE;
                    break;
            }
            return num;
        }

        /// <summary>
        /// Nothing is stored. The call only accepts or refuses the requested bits. For IDispatch,
        /// mask 3 with enabled 1 gives 1, which matches and returns S_OK. Mask 3 with enabled 3
        /// gives 3, which does not match and returns E_FAIL.
        /// </summary>
        public int SetInterfaceSafetyOptions(ref System.Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            int num = E_FAIL;
            string str = riid.ToString("B").ToUpper();
            switch (str)
            {
                case _IID_IDispatch:
                case _IID_IDispatchEx:
                    // The masked request must equal the caller bit exactly. A request of 0, or a
                    // request for both bits, returns E_FAIL.
                    if (((dwEnabledOptions & dwOptionSetMask) == INTERFACESAFE_FOR_UNTRUSTED_CALLER) && this._fSafeForScripting)
                    {
                        num = S_OK;
                    }
                    break;

                case _IID_IPersistStorage:
                case _IID_IPersistStream:
                case _IID_IPersistPropertyBag:
                    // The persistence interfaces accept only the data bit on its own, mirroring
                    // the dispatch case.
                    if (((dwEnabledOptions & dwOptionSetMask) == INTERFACESAFE_FOR_UNTRUSTED_DATA) && this._fSafeForInitializing)
                    {
                        num = S_OK;
                    }
                    break;

                default:
                    num = E_NOINTERFACE;
                    break;
            }
            return num;
        }

        /// <summary>
        /// Handles the channel's image-creating event. It builds a 380 by 280 view loader for the
        /// operation's drawing, loads the drill display that matches the operation's type, and
        /// keeps the loader for the host to read through ViewLoader.
        /// </summary>
        private void On_DrawingImageCreating(IXVOTEC.OIMS.Base.IOperBase pOperBase, IXVOTEC.OIMS.Base.IViewBase pView)
        {
            try
            {
                // With no drawing ID, the handler shows a warning and builds nothing, so
                // m_PubViewLoader keeps whatever it held before.
                if ((pView.DrawingID == null) || (pView.DrawingID == ""))
                {
                    MessageBox.Show("没有获取到关联图件号,请对录入进行保存后再查看！", "防突管理系统", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    OIMSViewLoader targetObject = new OIMSViewLoader();
                    targetObject.Width = 380;
                    targetObject.Height = 280;
                    targetObject.InitParameter(pOperBase.OIMSDrawing, pView);
                    // An FVCInfo loads the borehole display. An FVCMeaInfo loads one of two
                    // measure displays, and any other measure type gets an initialised loader with
                    // nothing loaded into it.
                    if (pOperBase is FVCInfo)
                    {
                        FVCInfo pInfo = (FVCInfo)pOperBase;
                        targetObject.LoadFVCDrillInput(ref pInfo);   //钻孔图显示
                    }
                    else if (pOperBase is FVCMeaInfo)
                    {
                        FVCMeaInfo pMeaInfo = (FVCMeaInfo)pOperBase;
                        if (pMeaInfo.MeasureType == EnumBoreMeaType.One_HangBang)
                        {
                            targetObject.LoadHangBangDrill(ref pMeaInfo);
                        }
                        else if (pMeaInfo.MeasureType == EnumBoreMeaType.One_QianPuKong)
                        {
                            targetObject.LoadCaoqianDrillLine(ref pMeaInfo);
                        }
                    }
                    // This is reached only if every step above succeeded. Because the empty catch
                    // swallows errors, a failure partway leaves the previous loader in place with
                    // no message.
                    this.m_PubViewLoader = targetObject;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the designer component container when one exists, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a ToolStripContainer that fills the control, with a top panel holding a single
        /// image button whose Click runs NewDugFace. Layout is suspended while the parts are set up
        /// and resumed at the end, so the arrangement is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OIMSActiveXMain));
            this.stcOIMSMain = new ToolStripContainer();
            this.tsmain = new ToolStrip();
            this.tsbAddNewDugFace = new ToolStripButton();
            this.stcOIMSMain.TopToolStripPanel.SuspendLayout();
            this.stcOIMSMain.SuspendLayout();
            this.tsmain.SuspendLayout();
            this.SuspendLayout();

            this.stcOIMSMain.ContentPanel.BorderStyle = BorderStyle.FixedSingle;
            this.stcOIMSMain.ContentPanel.Size = new System.Drawing.Size(937, 566);
            this.stcOIMSMain.Dock = DockStyle.Fill;
            this.stcOIMSMain.Location = new System.Drawing.Point(0, 0);
            this.stcOIMSMain.Name = "stcOIMSMain";
            this.stcOIMSMain.Size = new System.Drawing.Size(937, 591);
            this.stcOIMSMain.TabIndex = 0;
            this.stcOIMSMain.Text = "toolStripContainer1";
            this.stcOIMSMain.TopToolStripPanel.Controls.Add(this.tsmain);

            this.tsmain.Dock = DockStyle.None;
            this.tsmain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsbAddNewDugFace});
            this.tsmain.Location = new Point(3, 0);
            this.tsmain.Name = "tsmain";
            this.tsmain.Size = new Size(33, 25);
            this.tsmain.TabIndex = 0;
            
            this.tsbAddNewDugFace.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAddNewDugFace.Image = ((Image)(resources.GetObject("tsbAddNewDugFace.Image")));

            this.tsbAddNewDugFace.ImageTransparentColor = Color.Magenta;
            this.tsbAddNewDugFace.Name = "tsbAddNewDugFace";
            this.tsbAddNewDugFace.Size = new Size(23, 22);

            this.tsbAddNewDugFace.Text = "toolStripButton1";
            this.tsbAddNewDugFace.Click += new EventHandler(this.tsbAddNewDugFace_Click); 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Controls.Add(this.stcOIMSMain);
            this.Name = "OIMSActiveXMain";
            this.Size = new System.Drawing.Size(937, 591); 

            this.stcOIMSMain.TopToolStripPanel.ResumeLayout(false);
            this.stcOIMSMain.TopToolStripPanel.PerformLayout();
            this.stcOIMSMain.ResumeLayout(false);
            this.stcOIMSMain.PerformLayout();
            this.tsmain.ResumeLayout(false);
            this.tsmain.PerformLayout();
            this.ResumeLayout(false);  
        }

        /// <summary>
        /// This wrapper and the one below forward to the same implementations, so both names give
        /// identical results.
        /// </summary>
        public int IObjectSafety_GetInterfaceSafetyOptions(ref System.Guid riid, ref int pdwSupportedOptions, ref int pdwEnabledOptions)
        {
            return this.GetInterfaceSafetyOptions(ref riid, ref pdwSupportedOptions, ref pdwEnabledOptions);
        }

        public int IObjectSafety_SetInterfaceSafetyOptions(ref System.Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return this.SetInterfaceSafetyOptions(ref riid, dwOptionSetMask, dwEnabledOptions);
        }

        /// <summary>
        /// Read by LoadInput in cases 1, 2, 10, 11, 12 and 100, and passed to the drill-input and
        /// report constructors.
        /// </summary>
        [ComVisible(true)]
        public int CirLogID
        {
            get
            {
                return this.m_CirLogID;
            }
            set
            {
                this.m_CirLogID = value;
            }
        }

        /// <summary>
        /// Read by LoadInput in cases 2, 10, 11, 12 and 100 as the group number.
        /// </summary>
        [ComVisible(true)]
        public int GroupID
        {
            get
            {
                return this.m_GroupID;
            }
            set
            {
                this.m_GroupID = value;
            }
        }

        /// <summary>
        /// Passed to the drill inputs as UserInfo and to the report managers as the login ID.
        /// </summary>
        [ComVisible(true)]
        public string UserID
        {
            get
            {
                return this.m_UserID;
            }
            set
            {
                this.m_UserID = value;
                // The setter also writes the value into the shared OIMSMain.OIMSInstance, so every
                // user of that instance sees the new login. FunSetFVCPara sets m_UserID without
                // this step.
                IXVOTEC.OIMS.Base.OIMSMain.OIMSInstance.LoginUserID = this.m_UserID;
            }
        }

        /// <summary>
        /// Any integer is cast to the enum without a range check. The getter converts it back, so
        /// the host reads the same number it wrote.
        /// </summary>
        [ComVisible(true)]
        public int pBoreType
        {
            get
            {
                return Convert.ToInt32(this.m_BoreType);
            }
            set
            {
                this.m_BoreType = (IXVOTEC.OIMS.MetadataLib.EnumBoreUseType)value;
            }
        }

        /// <summary>
        /// Replacing the channel does not subscribe On_DrawingImageCreating to the new one.
        /// Children that are already loaded keep the channel they were given earlier.
        /// </summary>
        [ComVisible(true)]
        public IXVOTEC.OIMS.Base.IMessageChannel MessageChannel
        {
            get
            {
                return this.m_MessageChannel;
            }
            set
            {
                this.m_MessageChannel = value;
            }
        }

        /// <summary>
        /// Exposes the loader built by On_DrawingImageCreating. A value the host assigns here is
        /// overwritten by the next image event.
        /// </summary>
        [ComVisible(true)]
        public OIMSViewLoader ViewLoader
        {
            get
            {
                return this.m_PubViewLoader;
            }
            set
            {
                this.m_PubViewLoader = value;
            }
        }

        /// <summary>
        /// Acts as a write-only trigger: the getter always returns an empty string. Any other
        /// assigned value, null included since null != "" holds, opens a new dug-face editor.
        /// </summary>
        public string NewWorkFaceString
        {
            get
            {
                return "";
            }
            set
            {
                if (value != "")
                {
                    this.NewDugFace();
                }
            }
        }

        /// <summary>
        /// Handler for the hidden toolbar button, wired in InitializeComponent.
        /// </summary>
        private void tsbAddNewDugFace_Click(object sender, EventArgs e)
        {
            this.NewDugFace();
        }

        private void tsbWorkFaceGuiRelation_Click(object sender, EventArgs e)
        {
            this.GuiRelation();
        }

        private void tsbAddNewCoalFace_Click(object sender, EventArgs e)
        {
            this.NewCoalFaceFun();
        }

        private void tsbModiWorkFace_Click(object sender, EventArgs e)
        {
            this.ModiWorkFace();
        }

        /// <summary>
        /// Codes 0 and 1 both open a new dug-face editor, 2 opens a coal-face editor, and 10 edits
        /// the selected face. Any other value does nothing. NewDugFace swallows its own errors, so
        /// only failures from codes 2 and 10 reach this message box.
        /// </summary>
        public void NewWorkFace(int pFaceTypeNum)
        {
            try
            {
                switch (pFaceTypeNum)
                {
                    case 0:
                        this.NewDugFace();
                        break;

                    case 1:
                        this.NewDugFace();
                        break;

                    case 2:
                        this.NewCoalFaceFun();
                        break;

                    case 10:
                        this.ModiWorkFace();
                        break;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Casts the host's integer to the view-type enum without checking it, then passes it to
        /// ModifyFaceEditView.
        /// </summary>
        public void ModifyFaceImage(int pImageType)
        {
            IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType ViewType = (IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType)pImageType;
            this.ModifyFaceEditView(ViewType);
        }

        /// <summary>
        /// Reloads the selected face from its code as a dug-face object or a coal-base object,
        /// depending on WorkFaceType, and that new object replaces m_SelectWorkFace. The editor is
        /// then opened on it. Errors go back to the caller.
        /// </summary>
        public void ModiWorkFace()
        {
            try
            {
                CtlDugFaceEditor targetObject = new CtlDugFaceEditor();
                if (this.m_SelectWorkFace.WorkFaceType == EnumWorkFaceType.DugFace) 
                    this.m_SelectWorkFace = new OIMSDugFaceInfo(this.m_SelectWorkFace.WorkFaceCode);
                else
                    //添加采掘面信息读取
                    this.m_SelectWorkFace = new OIMSCoalBaseInfo(this.m_SelectWorkFace.WorkFaceCode);

                targetObject.InitParameter(this.m_SelectWorkFace);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                // The editor is kept as the drawing editor, so the drawing-tool methods below act
                // on it. The cast throws if the editor does not implement IDrawingEditor.
                this.m_DrawingEditor = (IDrawingEditor)pControl;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Opens an empty editor for a new dug face. Any exception is swallowed, so a failure
        /// leaves the previous screen or an empty panel with no message.
        /// </summary>
        public void NewDugFace()
        {
            try
            {
                CtlDugFaceEditor targetObject = new CtlDugFaceEditor();

                targetObject.InitParameter(EnumWorkFaceType.DugFace);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = (IDrawingEditor)pControl;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as NewDugFace but for the coal-face type. With no try block here, exceptions
        /// propagate to the caller, such as NewWorkFace.
        /// </summary>
        public void NewCoalFaceFun()
        {
            CtlDugFaceEditor targetObject = new CtlDugFaceEditor();
            ///工作面类型改为采掘面
            targetObject.InitParameter(EnumWorkFaceType.CoalFace); 
            Control pControl = targetObject;
            this.AddControlToUI(ref pControl);
            this.m_DrawingEditor = (IDrawingEditor)pControl;
        }

        /// <summary>
        /// Acts only when the current child is the face editor. For any other child it returns
        /// without a message. A false return from Save and a thrown exception show different
        /// messages.
        /// </summary>
        public void SaveWorkFaceInfo()
        {
            try
            {
                if (this.m_CurrentControl is CtlDugFaceEditor)
                {
                    if (((CtlDugFaceEditor)this.m_CurrentControl).Save() == false)
                    {
                        MessageBox.Show("报表保存失败，请联系管理员");
                        return;
                    }
                    MessageBox.Show("工作面保存成功", "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    
                }
            }
            catch
            {
                MessageBox.Show("保存信息失败", "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Opens the work-face relation view for the selected face and clears m_DrawingEditor, so
        /// drawing commands are ignored while it is shown.
        /// </summary>
        public void GuiRelation()
        {
            CtlWorkFaceGuiRelation targetObject = new CtlWorkFaceGuiRelation();
            targetObject.InitParameter(this.m_SelectWorkFace);
            Control pControl = targetObject;
            this.AddControlToUI(ref pControl);
            this.m_DrawingEditor = null;
        }

        /// <summary>
        /// Opens the given drawing for the selected face in the drawing editor and keeps that
        /// editor as m_DrawingEditor.
        /// </summary>
        public void ModifyDrawing(IXVOTEC.OIMS.Base.IOIMSDrawing pDrawing)
        {
            CtlDrawingEditor targetObject = new CtlDrawingEditor();
            targetObject.InitParameter(this.m_SelectWorkFace, pDrawing);
            Control pControl = targetObject;
            this.AddControlToUI(ref pControl);
            this.m_DrawingEditor = (IDrawingEditor)pControl;
        }

        /// <summary>
        /// Stores the selected face as a WorkFaceBase built from the code and reruns InitControl.
        /// Most loaders below read the face's code, so this call comes before them.
        /// </summary>
        public void InitParameter(string strWorkFace)
        {
            this.m_SelectWorkFace = new WorkFaceBase(strWorkFace);
            this.InitControl();
        }

        public void InitParameter()
        {
        }

        /// <summary>
        /// Chooses a screen from the stored host parameters. Codes 10 and 11 both open the dug
        /// report manager. Code 100 opens the coal report view with pIsEdit set to 0. Unlisted
        /// codes do nothing.
        /// </summary>
        public void LoadInput(int pType)
        {    
            //旧版是钻孔图加载入口
            switch (pType)
            {
                case 0:
                    this.LoadDrillInput(this.m_BoreType);
                    break;

                case 1:
                    //万能钻孔加载
                    this.LoadDrillInput(this.m_BoreType, this.m_CirLogID);  
                    break;

                case 2:
                    this.LoadDrillInput(this.m_CirLogID, this.m_GroupID);
                    break;

                case 10:
                    this.LoadDugReportManage(this.m_CirLogID, this.m_GroupID, this.m_UserID);
                    break;

                case 11:
                    this.LoadDugReportManage(this.m_CirLogID, this.m_GroupID, this.m_UserID);
                    break;

                case 12:
                    this.LoadCoalReportManage(this.m_CirLogID, this.m_GroupID, this.m_UserID);
                    break;
               case 100:
                    this.LoadReportView(this.m_CirLogID,this.m_GroupID,0);
                    break;
            }
        }

        /// <summary>
        /// This overload and the one with a cycle ID build the FVC input from the face code and
        /// bore type. They set the user, pass the channel, install the control and clear
        /// m_DrawingEditor.
        /// </summary>
        public void LoadDrillInput(IXVOTEC.OIMS.MetadataLib.EnumBoreUseType pBoreType)
        {
            try
            {
                CtlFVCDrillInput targetObject = new CtlFVCDrillInput(this.m_SelectWorkFace.WorkFaceCode, pBoreType);
                targetObject.UserInfo = this.m_UserID;
                targetObject.FunAddMessage(this.m_MessageChannel);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        public void LoadDrillInput(IXVOTEC.OIMS.MetadataLib.EnumBoreUseType pBoreType, int pCircleLogID)
        {
            try
            {
                CtlFVCDrillInput targetObject = new CtlFVCDrillInput(this.m_SelectWorkFace.WorkFaceCode, pBoreType, pCircleLogID);
                targetObject.UserInfo = this.m_UserID;
                targetObject.FunAddMessage(this.m_MessageChannel);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        public void LoadDrillInput(int pCircleLogID, int pBoreGroup)
        {
            try
            {
                // This overload installs the control before calling FunAddMessage and does not set
                // UserInfo. AddControlToUI has already assigned the channel through the
                // MessageChannel property.
                CtlFVCDrillInput targetObject = new CtlFVCDrillInput(this.m_SelectWorkFace.WorkFaceCode, pCircleLogID, pBoreGroup);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                targetObject.FunAddMessage(this.m_MessageChannel);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        public void LoadDugReportManage(int pCircleID, int pGroupID, string UserLogID)
        {
            try
            {
                // The dug report manager takes the face code, cycle, group and login ID, so
                // InitParameter must have selected a face first.
                CtlDugReportManage targetObject = new CtlDugReportManage(this.m_SelectWorkFace.WorkFaceCode, pCircleID, pGroupID, UserLogID);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        public void LoadCoalReportManage(int pCircleID, int pGroupID, string UserLoginID)
        {
            try
            {
                // The same as the dug report load but for coal faces, sharing the report-command
                // dispatch below.
                CtlCoalReportManage targetObject = new CtlCoalReportManage(this.m_SelectWorkFace.WorkFaceCode, pCircleID, pGroupID, UserLoginID);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        //查看层，无忘记钻孔
        public void LoadReportView(int pCircleID, int pGroupID, int pIsEdit)
        {
            // Uses the coal report manager constructor that takes an int edit flag instead of a
            // user ID. LoadInput always passes 0 here.
            try
            {
                CtlCoalReportManage targetObject = new CtlCoalReportManage(this.m_SelectWorkFace.WorkFaceCode, pCircleID, pGroupID, pIsEdit);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Sets all four host parameters in one call. Unlike the UserID property, this does not
        /// update OIMSInstance.LoginUserID.
        /// </summary>
        public void FunSetFVCPara(int pBoreType, int pCircleID, int pGroupID, string pUserID)
        {
            this.m_BoreType = (IXVOTEC.OIMS.MetadataLib.EnumBoreUseType)pBoreType;
            this.m_CirLogID = pCircleID;
            this.m_GroupID = pGroupID;
            this.m_UserID = pUserID;
        }

        /// <summary>
        /// Calls the save method that matches the current child's type. A false return shows a
        /// failure and stops. If the child is none of the four types, no save is attempted and the
        /// success message still appears.
        /// </summary>
        public void SaveFVCReport()
        {
            try
            {
                if (this.m_CurrentControl is CtlCoalReportManage)
                {
                    if (!((CtlCoalReportManage)this.m_CurrentControl).GridSave())
                    {
                        MessageBox.Show("报表保存失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlFVCDrillInput)
                {
                    if (!((CtlFVCDrillInput)this.m_CurrentControl).GridSave())
                    {
                        MessageBox.Show("报表保存失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlDugReportManage)
                {
                    if (!((CtlDugReportManage)this.m_CurrentControl).GridSave())
                    {
                        MessageBox.Show("报表保存失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlMeaDrillInput)
                {
                    if (!((CtlMeaDrillInput)this.m_CurrentControl).Save())
                    {
                        MessageBox.Show("报表保存失败，请联系管理员");
                        return;
                    }
                }
                MessageBox.Show("保存成功");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Uses the same type dispatch as SaveFVCReport with the print methods. A child of another
        /// type goes straight to the success message.
        /// </summary>
        public void PrintFVCReport()
        {
            try
            {
                if (this.m_CurrentControl is CtlCoalReportManage)
                {
                    if (!((CtlCoalReportManage)this.m_CurrentControl).GridPrint())
                    {
                        MessageBox.Show("报表打印失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlFVCDrillInput)
                {
                    if (!((CtlFVCDrillInput)this.m_CurrentControl).GridPrint())
                    {
                        MessageBox.Show("报表打印失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlDugReportManage)
                {
                    if (!((CtlDugReportManage)this.m_CurrentControl).GridPrint())
                    {
                        MessageBox.Show("报表打印失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlMeaDrillInput)
                {
                    if (!((CtlMeaDrillInput)this.m_CurrentControl).Print())
                    {
                        MessageBox.Show("报表打印失败，请联系管理员");
                        return;
                    }
                }
                MessageBox.Show("打印成功");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Uses the same type dispatch with the print-setup methods. The measure input has its own
        /// failure text.
        /// </summary>
        public void PrintSetFVCReport()
        {
            try
            {
                if (this.m_CurrentControl is CtlCoalReportManage)
                {
                    if (!((CtlCoalReportManage)this.m_CurrentControl).GridPrintSet())
                    {
                        MessageBox.Show("报表打印设置失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlFVCDrillInput)
                {
                    if (!((CtlFVCDrillInput)this.m_CurrentControl).GridPrintSet())
                    {
                        MessageBox.Show("报表打印设置失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlDugReportManage)
                {
                    if (!((CtlDugReportManage)this.m_CurrentControl).GridPrintSet())
                    {
                        MessageBox.Show("报表打印设置失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlMeaDrillInput)
                {
                    if (!((CtlMeaDrillInput)this.m_CurrentControl).PrintSet())
                    {
                        MessageBox.Show("措施钻孔打印设置失败，请联系管理员");
                        return;
                    }
                }
                MessageBox.Show("打印设置成功");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Uses the same type dispatch with the export methods. A false return shows a failure and
        /// returns early.
        /// </summary>
        public void ExportFVCReport()
        {
            try
            {
                if (this.m_CurrentControl is CtlCoalReportManage)
                {
                    if (!((CtlCoalReportManage)this.m_CurrentControl).GridExport())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlFVCDrillInput)
                {
                    if (!((CtlFVCDrillInput)this.m_CurrentControl).GridExport())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlDugReportManage)
                {
                    if (!((CtlDugReportManage)this.m_CurrentControl).GridExport())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                        return;
                    }
                }
                else if (this.m_CurrentControl is CtlMeaDrillInput)
                {
                    if (!((CtlMeaDrillInput)this.m_CurrentControl).Export())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                        return;
                    }
                }
                MessageBox.Show("报表输出成功");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Unlike the other report commands, preview shows a message only on failure and has no
        /// success message.
        /// </summary>
        public void PreViewFVCReport()
        {
            try
            {
                if (this.m_CurrentControl is CtlCoalReportManage)
                {
                    if (!((CtlCoalReportManage)this.m_CurrentControl).GridPreview())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                    }
                }
                else if (this.m_CurrentControl is CtlFVCDrillInput)
                {
                    if (!((CtlFVCDrillInput)this.m_CurrentControl).GridPreview())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                    }
                }
                else if (this.m_CurrentControl is CtlDugReportManage)
                {
                    if (!((CtlDugReportManage)this.m_CurrentControl).GridPreview())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                    }
                }
                else if (this.m_CurrentControl is CtlMeaDrillInput)
                {
                    if (!((CtlMeaDrillInput)this.m_CurrentControl).PreView())
                    {
                        MessageBox.Show("报表输出失败，请联系管理员");
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Acts only when the measure input is current. For any other child the call does nothing.
        /// </summary>
        public void DeleteFVCReport()
        {
            try
            {
                if (this.m_CurrentControl is CtlMeaDrillInput)
                {
                    if (!((CtlMeaDrillInput)this.m_CurrentControl).Delete())
                    {
                        MessageBox.Show("删除操作失败，请联系管理员");
                    }
                    else
                    {
                        MessageBox.Show("成功删除");
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Casts both integers to their enums and installs an empty measure input. It then gives
        /// the input the channel and starts a new measure for the selected face and the given
        /// cycle.
        /// </summary>
        public void FunAddNewMea(int pCircleLogID, int pBoreType, int pMeaBoreType)
        {
            try
            {
                IXVOTEC.OIMS.MetadataLib.EnumBoreUseType pUseType = (IXVOTEC.OIMS.MetadataLib.EnumBoreUseType)pBoreType;
                IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType pMeaType = (IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType)pMeaBoreType;
                CtlMeaDrillInput targetObject = new CtlMeaDrillInput();
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
                targetObject.MessageChannel = this.m_MessageChannel;
                targetObject.FunNewMeasure(this.m_SelectWorkFace.WorkFaceCode, pCircleLogID, pUseType, pMeaType);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Installs a measure input and opens an existing measure group for the selected face. The
        /// channel is set before FunOpenMeasure, as in FunAddNewMea.
        /// </summary>
        public void FunModifyMea(int pMeaBoreType, int MeaGroupID)
        {
            try
            {
                IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType pMeaType = (IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType)pMeaBoreType;
                CtlMeaDrillInput targetObject = new CtlMeaDrillInput();
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
                targetObject.MessageChannel = this.m_MessageChannel;
                targetObject.FunOpenMeasure(this.m_SelectWorkFace.WorkFaceCode, pMeaType, MeaGroupID);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Deletes a measure group straight from the given face code, without m_SelectWorkFace and
        /// without changing the screen shown.
        /// </summary>
        public void FunDeleteMea(string strWorkFaceCode, int pMeaBoreType, int MeaGroupID)
        {
            try
            {
                FVCMeaInfo info = new FVCMeaInfo(new WorkFaceBase(strWorkFaceCode), (IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType)pMeaBoreType, MeaGroupID);
                info.Delete();
                MessageBox.Show("删除成功");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Checks Controls[0], which is the only child because AddControlToUI empties the panel
        /// first. Nothing happens unless that child is the face editor.
        /// </summary>
        public void IsLoadFaceEditToolStrip(bool isLoadWorkFaceEdit)
        {
            if (this.stcOIMSMain.ContentPanel.Controls.Count > 0)
            {
                if (this.stcOIMSMain.ContentPanel.Controls[0] is CtlDugFaceEditor)
                {
                    ((CtlDugFaceEditor)this.stcOIMSMain.ContentPanel.Controls[0]).IsLoadToolStrip = isLoadWorkFaceEdit;
                }
            }
        }

        /// <summary>
        /// Sends the face editor back to its main view. The call does nothing for an empty panel or
        /// another child type.
        /// </summary>
        public void ReturnToFaceEditMain()
        {
            if (this.stcOIMSMain.ContentPanel.Controls.Count > 0)
            {
                if (this.stcOIMSMain.ContentPanel.Controls[0] is CtlDugFaceEditor)
                {
                    ((CtlDugFaceEditor)this.stcOIMSMain.ContentPanel.Controls[0]).ReturnToMainView();
                }
            }
        }

        /// <summary>
        /// Shows a message when the panel is empty. When the child is not the face editor, the call
        /// does nothing.
        /// </summary>
        public void ModifyFaceEditView(IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType ViewType)
        {
            try
            {
                if (this.stcOIMSMain.ContentPanel.Controls.Count > 0)
                {
                    if (this.stcOIMSMain.ContentPanel.Controls[0] is CtlDugFaceEditor)
                    {
                        ((CtlDugFaceEditor)this.stcOIMSMain.ContentPanel.Controls[0]).ModifyView(ViewType);
                    }
                }
                else
                {   MessageBox.Show("个数为0");  }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "cuo le");
            }
        }

        public void FunStopWorkFace()
        {
        }

        //设置工作面状态
        public void SetWorkFaceState(EnumWorkFaceState pState)
        {
            // Writes the state through a WorkFaceBase cast and saves it, then sets State on the
            // same selected object. The cast throws if the face is not a WorkFaceBase, and nothing
            // here catches that.
            if (this.m_SelectWorkFace != null)
            {
                WorkFaceBase pWorkFace = (WorkFaceBase)this.m_SelectWorkFace;
                pWorkFace.State = pState;
                pWorkFace.Save();
                this.m_SelectWorkFace.State = pState;
            }
            else
            {
                MessageBox.Show("请先选择工作面");
            }
        }

        //设置地图初始化参数
        public void SetMapInitParameter()
        {
            // Forwards to the face editor's own SetMapInitParameter. The call does nothing for
            // other children or an empty panel.
            if (this.stcOIMSMain.ContentPanel.Controls.Count > 0)
            {
                if (this.stcOIMSMain.ContentPanel.Controls[0] is CtlDugFaceEditor)
                {
                    ((CtlDugFaceEditor)this.stcOIMSMain.ContentPanel.Controls[0]).SetMapInitParameter();
                }
            }
        }

        #region 绘图控制调用方法

        /// <summary>
        /// 设置编辑工具条是否显示
        /// </summary>
        public void SetDrawControlStripShow(bool IsShowOnUI)
        {
            // Shows or hides the drawing-edit toolbar. This and each drawing command below do
            // nothing while m_DrawingEditor is null.
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.IsLoadDrawingEditToolStrip = IsShowOnUI;
            }
        }

        /// <summary>
        /// 保存视图
        /// </summary>
        public void UploadView()
        {
            // Saves the view through the drawing-edit tool.
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolDrawingEdit.SaveView();
            }
        }

        /// <summary>
        /// Puts the element tool into selection mode.
        /// </summary>
        public void SelectEle()
        {
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.SelectElement();
            }
        }

        /// <summary>
        /// 绘制设计巷道
        /// </summary>
        public void DrawDesignTunnl()
        {
            // Starts drawing a design tunnel with the element tool.
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.DrawDesignTunnl();
            }
        }

        /// <summary>
        /// 绘制构造巷道
        /// </summary>
        public void DrawConstractTunnl()
        {
            // Starts drawing a construct tunnel with the element tool.
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.DrawConstactTunnl();
            }
        }

        /// <summary>
        /// 绘制构造线
        /// </summary>
        public void DrawConstractLine()
        {
            // Unlike its neighbours, it swallows any exception from the element tool.
            try
            {
                if (this.m_DrawingEditor != null)
                {
                    this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.DrawGouZao();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 保存地图
        /// </summary>
        public void SaveMap()
        {
            // Saves the drawing elements first, then the view. The success message also appears
            // when m_DrawingEditor is null and nothing was saved. Any exception shows the failure
            // text instead.
            try
            {
                if (this.m_DrawingEditor != null)
                {
                    this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.SaveDrawing();
                    this.m_DrawingEditor.ViewEditor.CsToolDrawingEdit.SaveView();
                }
                MessageBox.Show("保存图形成功", "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {
                MessageBox.Show("保存图形失败,请检查网络连接或联系管理员", "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 放大
        /// </summary>
        public void ZoomIn()
        {
            // Zooms in. ZoomOut, Pan and FullExt below forward in the same way to the element
            // tool.
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.ZoomIn();
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        public void ZoomOut()
        {
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.ZoomOut();
            }
        }

        /// <summary>
        /// 漫游
        /// </summary>
        public void Pan()
        {
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.Pan();
            }
        }

        public void FullExt()
        {
            if (this.m_DrawingEditor != null)
            {
                this.m_DrawingEditor.ViewEditor.CsToolEleDrawing.FullExt();
            }
        }

        /// <summary>
        /// Rotates the map by the given angle. The call is ignored when no drawing editor is
        /// active.
        /// </summary>
        public void SetPlatAngle(double Angle)
        {
            if (this.m_DrawingEditor != null)
                m_DrawingEditor.ViewEditor.FunRotateMap(Angle);
        }

        /// <summary>
        /// Returns the editor's current rotation, or 0 when no drawing editor is active.
        /// </summary>
        public double GetPlatAngle()
        {
            if (this.m_DrawingEditor != null)
                return m_DrawingEditor.ViewEditor.RotateAngle;
            return 0;
        }

        public void FunViewGuiSpline()
        { 
            try
            {
                // Opens the analysis view for the selected face's code and clears m_DrawingEditor.
                CtlGuiAnalysis targetObject = new CtlGuiAnalysis();
                targetObject.InitParameter(this.m_SelectWorkFace.WorkFaceCode);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }
        public void FunShow3D()
        {
        }

        //计划参数-->用途管理

        public void FunUseManage()
        {
            try
            {
                // Opens the use-management screen. This screen does not read m_SelectWorkFace, so
                // it loads before any face is selected.
                CtlUseManageInfo targetObject = new CtlUseManageInfo();
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        #endregion 绘图控制调用方法

        #region 读取钻孔图方法设置
        

        //查看钻孔图
        public void FunShowFVCImage(int pCirLogID, int pGroupID)
        {
            try
            {
                CtlDrawingEditor targetObject = new CtlDrawingEditor();
                // FVCInfo takes the group before the cycle, the reverse of this method's parameter
                // order. m_DrawingEditor is cleared even though a drawing editor is shown, so the
                // drawing-tool commands are ignored here.
                FVCInfo pFVCInfo = new FVCInfo(pGroupID, pCirLogID, this.m_SelectWorkFace);
                targetObject.InitParameter(this.m_SelectWorkFace, pFVCInfo.OIMSDrawing);
                targetObject.ProFVCInfo = pFVCInfo;
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        public void FunShowMeaImage(int pMeaTypeID, int pMeaGroupID)
        {
            try
            {
                CtlDrawingEditor targetObject = new CtlDrawingEditor();
                // Builds the measure data from the selected face, the cast measure type and the
                // group, then shows its drawing the same way FunShowFVCImage does.
                FVCMeaInfo pMeaFVCInfo = new FVCMeaInfo(this.m_SelectWorkFace, (IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType)pMeaTypeID, pMeaGroupID);
                targetObject.InitParameter(this.m_SelectWorkFace, pMeaFVCInfo.OIMSDrawing);
                targetObject.ProFVCMeaInfo = pMeaFVCInfo;
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        //打开 带衬垫图片

        public void FunViewDaYangImage()
        {
            // Opens the image view for the selected face. Any failure is swallowed without a
            // message, and FunViewImageDaYang has the same body.
            try
            {
                CtlDaYangImage targetObject = new CtlDaYangImage();
                targetObject.InitParameter(this.m_SelectWorkFace);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch
            {
            }
        }

        //得到钻孔参数控件
        public void FunGetFVCInfo(IXVOTEC.OIMS.Base.FVCInfo pFVCInfo)
        {
            // Shows the bore-parameter control for the given data with its flag set to true.
            // Errors are swallowed.
            try
            {
                CtlBorePare targetObject = new CtlBorePare(this.m_SelectWorkFace, pFVCInfo, true);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch
            {
            }
        }

        public void FunViewBoreImage(int pCirLogID, int pGroupID)
        {
            try
            {
                // As in FunShowFVCImage, the group comes before the cycle. The bore image shows
                // this data, and failures leave no message.
                IXVOTEC.OIMS.Base.FVCInfo pFVCInfo = new IXVOTEC.OIMS.Base.FVCInfo(pGroupID, pCirLogID, this.m_SelectWorkFace);
                CtlBoreImage targetObject = new CtlBoreImage(this.m_SelectWorkFace, pFVCInfo);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch
            {
            }
        }

        public void FunViewMeaBoreImage(int pMeaTypeID, int pMeaGroupID)
        {
            try
            {
                // Builds measure data from the selected face, type and group, then shows it in the
                // bore image control. Errors are swallowed.
                IXVOTEC.OIMS.Base.FVCMeaInfo pFVCMeaInfo = new IXVOTEC.OIMS.Base.FVCMeaInfo(this.m_SelectWorkFace, (IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType)pMeaTypeID, pMeaGroupID);
                CtlBoreImage targetObject = new CtlBoreImage(this.m_SelectWorkFace, pFVCMeaInfo);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch
            {
            }
        }

        public void FunViewImageDaYang()
        {
            try
            {
                // Same steps as FunViewDaYangImage: the image view for the selected face, with any
                // exception swallowed.
                CtlDaYangImage targetObject = new CtlDaYangImage();
                targetObject.InitParameter(this.m_SelectWorkFace);
                Control pControl = targetObject;
                this.AddControlToUI(ref pControl);
                this.m_DrawingEditor = null;
            }
            catch
            {
            }
        }
        #endregion 读入方法设置
    }
}
