/*
 * A WinForms user control where the user enters a measure's basic parameters in a property grid
 * and then adds a drill-input child control built from them. FunNewMeasure or FunOpenMeasure must
 * be called first: each clears the previous child, builds the workface and the FVCMeaInfo, binds
 * it to the grid and applies the drill-site and position rules. BtInputDrill_Click checks the
 * drill-site fields, places a CtlFVCDrillInput above the parameter button, locks the grid and
 * hides it; later clicks only copy a few edited fields into the child. Save, Print, Export,
 * PrintSet and PreView all work through that child and return false until it exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using XtremePropertyGrid;

namespace IXVOTEC.OIMS.Drawing
{
    public partial class CtlMeaDrillInput : UserControl
    {
        /// <summary>
        /// Created by the first successful BtInputDrill_Click; null means no drill data has been
        /// entered, which Save and the print and export methods check.
        /// </summary>
        private CtlFVCDrillInput m_FVCDrillInput = null;
        private FVCMeaInfo m_FVCMeaInfo = null;
        private WorkFaceBase m_WorkFace = null;

        /// <summary>
        /// Switches BtInputDrill_Click between creating the child and only copying edited fields
        /// into it; reset by both FunNewMeasure and FunOpenMeasure.
        /// </summary>
        private bool m_HasDrill = false;
        /// <summary>
        /// Cycle record written by Save; only FunNewMeasure sets it, and only for FVCBore measures.
        /// </summary>
        private FVCManager m_FVCManagerInfo = null;

        public CtlMeaDrillInput()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Starts a new measure from scratch; the pBoreType argument is always overwritten below,
        /// so only pMeaBoreType decides the bore use type.
        /// </summary>
        public void FunNewMeasure(string strWorkFaceCode, int pCircleLogID, EnumBoreUseType pBoreType, EnumBoreMeaType pMeaBoreType)
        {
            // Drops the child from a previous measure so the new one starts with only the grid.
            if (m_FVCDrillInput != null)
            {
                tbpContent.Controls.Remove(m_FVCDrillInput);
                m_FVCDrillInput = null;
            }
            m_HasDrill = false;
            m_FVCManagerInfo = null;

            // YuFang and FangDian measures become FVCBore; every other measure type becomes
            // FDCBore.
            if (pMeaBoreType == EnumBoreMeaType.FVC_BoreType_YuFang || pMeaBoreType == EnumBoreMeaType.FVC_BoreType_FangDian)
                pBoreType = EnumBoreUseType.FVCBore;
            else
                pBoreType = EnumBoreUseType.FDCBore;
            m_WorkFace = new WorkFaceBase(strWorkFaceCode);
            if (pBoreType == EnumBoreUseType.FVCBore)
            {
                // A negative ID means no cycle was given: a manager is built from the workface and
                // its OperLogID replaces the ID, so the measure info refers to that cycle.
                if (pCircleLogID < 0)
                {                   
                    m_FVCManagerInfo = new FVCManager(m_WorkFace, true);
                    pCircleLogID = m_FVCManagerInfo.OperLogID;
                }
                else
                {
                    m_FVCManagerInfo = new FVCManager(pCircleLogID, m_WorkFace);
                }
            }
            // For FDCBore measures m_FVCManagerInfo stays null, so Save writes no cycle record.
            m_FVCMeaInfo = new FVCMeaInfo(m_WorkFace, pMeaBoreType, pBoreType, pCircleLogID);
            // The channel is copied only if it is already set; setting MessageChannel later does
            // not reach this measure info.
            if (m_MessageChannel != null)
            {
                m_FVCMeaInfo.MessageChannel = m_MessageChannel;
            }

            // SetObject takes a ref object parameter, so the measure info is first assigned to a
            // local of type object.
            object obj = m_FVCMeaInfo;
            this.ProGridBaseInfo.SetObject(ref obj);
            // Runs after SetObject because it edits the ProItemCol entries of the bound object.
            SetMeaProGrid(ref ProGridBaseInfo);
        }

        public void FunOpenMeasure(string strWorkFaceCode, EnumBoreMeaType pMeaBoreType, int MeaGroupID)
        {
            if (m_FVCDrillInput != null)
            {
                tbpContent.Controls.Remove(m_FVCDrillInput);
                m_FVCDrillInput = null;
            }
            m_HasDrill = false;
            m_FVCManagerInfo = null;

            m_WorkFace = new WorkFaceBase(strWorkFaceCode);           
         
            // Opening an existing measure group loads it by MeaGroupID; no cycle record is created
            // or loaded here, so Save writes none.
            m_FVCMeaInfo = new FVCMeaInfo(m_WorkFace, pMeaBoreType, MeaGroupID);
            if (m_MessageChannel != null)
            {
                m_FVCMeaInfo.MessageChannel = m_MessageChannel;
            }

            object obj = m_FVCMeaInfo;
            this.ProGridBaseInfo.SetObject(ref obj);
            SetMeaProGrid(ref ProGridBaseInfo);

            // An opened measure has its drill-site, position and effect-radius items locked at
            // once.
            FunSetGridReadOnly();
        }

        /// <summary>
        /// 设置配置
        /// </summary>
        /// <param name="pGrid"></param>
        private void SetMeaProGrid(ref OIMSPropertyGrid pGrid)
        {
            // Each rule checks for its key first, because the grid only holds items the bound
            // object exposes. If both rules below match, the second runs last and HasBoreFy ends
            // as 1.
            if (pGrid.ProItemCol.ContainsKey("HasBoreFy"))
            {
                //3、估算高瓦斯区格式化 有无抽采钻场
                if (m_FVCMeaInfo.BoreUseType == EnumBoreUseType.FVCBore
                    || (m_WorkFace.WorkFaceType == EnumWorkFaceType.Mining
                    && m_FVCMeaInfo.MeaPosition ==  EnumMeaPosition.FM_SeamCer))
                {
                    pGrid.ProItemCol["HasBoreFy"].Value = 0;
                    FunSetBoreFyReadOnly();
                }
                //4、区域钻孔格式化  区域钻孔
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.DriveFace
                    && m_FVCMeaInfo.MeasureType == EnumBoreMeaType.FVC_BoreType_ChuanCeng)
                {
                    pGrid.ProItemCol["HasBoreFy"].Value = 1;
                    pGrid.ProItemCol["HasBoreFy"].ReadOnly = true;
                }
            }
            //措施地点
            if (pGrid.ProItemCol.ContainsKey("MeaPosition"))
            {
                // Cleared on every call so options from an earlier measure do not pile up.
                pGrid.ProItemCol["MeaPosition"].Constraints.Clear();
                // Choices: TaiJiao or underroof array gives only 底板巷; a mining face with FVCBore
                // gives only 切眼; a mining face otherwise offers three positions with no value set;
                // any other face gives only 施工巷.
                if (m_FVCMeaInfo.MeasureType == EnumBoreMeaType.FVC_BoreType_TaiJiao
                    || m_FVCMeaInfo.MeasureType == EnumBoreMeaType.FDC_UNDERROOF_BOREARRAY)
                {
                    pGrid.ProItemCol["MeaPosition"].Constraints.Add("底板巷", EnumMeaPosition.FM_UnderRoof);
                    pGrid.ProItemCol["MeaPosition"].Value = EnumMeaPosition.FM_UnderRoof;
                }
                else
                {
                    if (m_WorkFace.WorkFaceType == EnumWorkFaceType.Mining)   //如果是采煤面
                    {
                        if (m_FVCMeaInfo.BoreUseType == EnumBoreUseType.FVCBore)  //如果是区域钻孔
                        {
                            pGrid.ProItemCol["MeaPosition"].Constraints.Add("切眼", EnumMeaPosition.FM_SeamCer);
                            pGrid.ProItemCol["MeaPosition"].Value = EnumMeaPosition.FM_SeamCer;
                        }
                        else
                        {
                            pGrid.ProItemCol["MeaPosition"].Constraints.Add("机巷", EnumMeaPosition.FM_Machine);
                            pGrid.ProItemCol["MeaPosition"].Constraints.Add("风巷", EnumMeaPosition.FM_Wind);
                            pGrid.ProItemCol["MeaPosition"].Constraints.Add("切眼", EnumMeaPosition.FM_SeamCer);
                        }
                    }
                    else
                    {
                        //掘进面为施工巷
                        pGrid.ProItemCol["MeaPosition"].Constraints.Add("施工巷", EnumMeaPosition.FM_DriveWay);
                        pGrid.ProItemCol["MeaPosition"].Value = EnumMeaPosition.FM_DriveWay;
                    }
                }
            }
        }

        /// <summary>
        /// 显示瓦斯抽采钻孔设计界面
        /// </summary>
        private void BtInputDrill_Click(object sender, EventArgs e)
        {
            // The first click validates and builds the child; later clicks only push edited fields
            // into it.
            if (m_HasDrill == false)
            {
                string strError = "";
                //数据检查
                if (ProGridBaseInfo.ProItemCol.ContainsKey("HasBoreFy"))
                {
                    //取得基本数据
                    bool HasBoreFy = Convert.ToBoolean(ProGridBaseInfo.ProItemCol["HasBoreFy"].Value);
                    // Defaults of empty and zero mean a missing key counts as empty or zero and
                    // can trip the checks below.
                    string strBoreFyCode = "";
                    double dCutDis = 0;
                    double dQieYDis = 0;
                    double dKaiKDis = 0;
                    double dHeight = 0;
                    double dWidth = 0;
                    double dDepth = 0;
                    bool isLast = false;
                    
                    // Drill-site checks run only when the site flag is true; otherwise strError
                    // stays empty and the child is built.
                    if (HasBoreFy)
                    {
                        // An exception from any read or conversion skips the remaining reads and
                        // checks; strError keeps only what was added before it.
                        try
                        {
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFyName"))
                                strBoreFyCode = ProGridBaseInfo.ProItemCol["BoreFyName"].Value.ToString();
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFyCutDis"))
                                dCutDis = Convert.ToDouble(ProGridBaseInfo.ProItemCol["BoreFyCutDis"].Value);
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFyQieYDis"))
                                dQieYDis = Convert.ToDouble(ProGridBaseInfo.ProItemCol["BoreFyQieYDis"].Value);
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFySpace"))
                                dKaiKDis = Convert.ToDouble(ProGridBaseInfo.ProItemCol["BoreFySpace"].Value);
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFyWidth"))
                                dWidth = Convert.ToDouble(ProGridBaseInfo.ProItemCol["BoreFyWidth"].Value);
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFyHeight"))
                                dHeight = Convert.ToDouble(ProGridBaseInfo.ProItemCol["BoreFyHeight"].Value);
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFyDepth"))
                                dDepth = Convert.ToDouble(ProGridBaseInfo.ProItemCol["BoreFyDepth"].Value);
                            if (ProGridBaseInfo.ProItemCol.ContainsKey("BoreFyIsLast"))
                                isLast = Convert.ToBoolean(ProGridBaseInfo.ProItemCol["BoreFyIsLast"].Value);
                            if (HasBoreFy && strBoreFyCode == "")
                            {
                                strError += "钻场名字不能为空;";
                            }
                            // Example: cut 0, QieY 0 and spacing 5 passes; all three zero fails.
                            if (dCutDis == 0 && dQieYDis == 0 && dKaiKDis == 0)
                            {
                                strError += "切眼距离、开口距离和钻场间距不能全部为0;";
                            }
                            // For the last drill site height, width and depth may stay zero.
                            if (!isLast)
                            {
                                if (dHeight == 0 || dWidth == 0 || dDepth == 0)
                                {
                                    strError += "请输入完整的钻场高、宽、深数据;";
                                }
                            }
                        }
                        catch { }
                    }
                }
                // All messages are shown together, separated by semicolons, and no child is
                // created.
                if (strError != "")
                {
                    MessageBox.Show(strError, "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                m_FVCDrillInput = new CtlFVCDrillInput();
                m_FVCDrillInput.MessageChannel = m_MessageChannel;
                m_FVCDrillInput.Dock = DockStyle.Fill;
                m_FVCDrillInput.Margin = new Padding(0);
                m_FVCDrillInput.Name = "pCtrlDrillInput";
                // Row 0 of tbpContent is the 100% row, so the child fills the space above the
                // parameter button in the 27-pixel row 1.
                tbpContent.Controls.Add(m_FVCDrillInput, 0, 0);
                // Read back from the grid so the child receives the user's edits, not the object
                // as first bound.
                m_FVCMeaInfo = (FVCMeaInfo)ProGridBaseInfo.GetObject();
                m_FVCDrillInput.FunSetMeaPare(m_WorkFace, m_FVCMeaInfo);
                // After the child exists, the drill-site, position and effect-radius items can no
                // longer change.
                FunSetGridReadOnly();
                m_HasDrill = true;
            }
            else
            {
                FunModifyMeaBaseInfo();
            }
            // Both branches hide Panel2 (the grid and this button) so Panel1 with the child fills
            // the control; btnParaModify swaps back.
            spcContent.Panel2Collapsed = true;
        }

        /// <summary>
        /// Only LimitDis, CoalThickness and ReMark are carried from the grid into the child's
        /// measure info; other grid edits made after the child was created do not reach it.
        /// </summary>
        private void FunModifyMeaBaseInfo()
        {
            if (m_FVCDrillInput == null)
                return;
            m_FVCMeaInfo = (FVCMeaInfo)ProGridBaseInfo.GetObject();
            FVCMeaInfo pInfo = m_FVCDrillInput.ProGetFVCMeaInfo;
            pInfo.LimitDis = m_FVCMeaInfo.LimitDis;
            pInfo.CoalThickness = m_FVCMeaInfo.CoalThickness;
            pInfo.ReMark = m_FVCMeaInfo.ReMark;
            // The edited copy is assigned back through the child's property.
            m_FVCDrillInput.ProGetFVCMeaInfo = pInfo;
        }

        /// <summary>
        /// 不允许修改钻场坐标
        /// </summary>
        private void FunSetGridReadOnly()
        {
            //设置不允许修改钻场坐标            
            try
            {
                FunSetBoreFyReadOnly();
                // A missing key throws and the catch skips the rest; FunSetBoreFyReadOnly has its
                // own catch, so its failure does not stop these two lines.
                ProGridBaseInfo.ProItemCol["MeaPosition"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["EffectRadius"].ReadOnly = true;
            }
            catch { }
        }

        private void FunSetBoreFyReadOnly()
        {
            try
            {
                // The first missing key throws, and every later item in this list stays editable.
                ProGridBaseInfo.ProItemCol["BoreFyHeight"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFyWidth"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFyDepth"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFySpace"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFyQieYDis"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFyCutDis"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFyIsLeft"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFyName"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["BoreFyIsLast"].ReadOnly = true;
                ProGridBaseInfo.ProItemCol["HasBoreFy"].ReadOnly = true;
            }
            catch { }
        }

       
        /// <summary>
        /// 保存钻孔信息和措施基本信息
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            try
            {
                if (m_FVCDrillInput == null)
                {
                    MessageBox.Show("还没有录入钻孔信息,不能进行保存", "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Order matters: grid fields go into the child, the child saves, then the cycle
                // record is filled from the child's measure info.
                FunModifyMeaBaseInfo();
                m_FVCDrillInput.GridSave();

                // Non-null only for a new FVCBore measure, so opened and FDCBore measures write no
                // cycle record.
                if (m_FVCManagerInfo != null)
                {
                    m_FVCMeaInfo = m_FVCDrillInput.ProGetFVCMeaInfo;
                    m_FVCManagerInfo.OperTime = m_FVCMeaInfo.GaugerDate;
                    m_FVCManagerInfo.PermitDis = m_FVCMeaInfo.PerDis;
                    m_FVCManagerInfo.LimitDis = m_FVCMeaInfo.LimitDis;
                    m_FVCManagerInfo.CoalThick = m_FVCMeaInfo.CoalThickness;
                    m_FVCManagerInfo.SaveFVCManager();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the child or the manager is shown to the user and reported as
                // false instead of being thrown.
                MessageBox.Show(ex.Message, "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// 删除该措施
        /// </summary>
        public bool Delete()
        {
            try
            {
                // The child is removed before the measure info deletes itself; m_FVCMeaInfo itself
                // stays referenced.
                if (m_FVCDrillInput != null)
                {
                    tbpContent.Controls.Remove(m_FVCDrillInput);
                    m_FVCDrillInput = null;
                }

                if (m_FVCMeaInfo != null)
                    m_FVCMeaInfo.Delete();
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// 打印
        /// </summary>
        public bool Print()
        {
            // Each output method below forwards to the matching child method and returns false
            // when no child exists.
            if (m_FVCDrillInput != null)
                return m_FVCDrillInput.GridPrint();
            return false;
        }
        /// <summary>
        /// 导出
        /// </summary>
        public bool Export()
        {
            if (m_FVCDrillInput != null)
                return m_FVCDrillInput.GridExport( );
            return false;
        }
        /// <summary>
        /// 打印设置
        /// </summary>
        public bool PrintSet()
        {
            if (m_FVCDrillInput != null)
                return m_FVCDrillInput.GridPrintSet();
            return false;
        }
        /// <summary>
        /// 打印预览
        /// </summary>
        public bool PreView()
        {
            if (m_FVCDrillInput != null)
                return m_FVCDrillInput.GridPreview();
            return false;
        }

        /// <summary>
        /// Swaps which half of the split container is shown, Panel1 with the child or Panel2 with
        /// the grid; does nothing before the child exists.
        /// </summary>
        private void btnParaModify_Click(object sender, EventArgs e)
        {
            if (m_FVCDrillInput != null)
            {
                if (spcContent.Panel2Collapsed)
                {
                    spcContent.Panel2Collapsed = false;
                    spcContent.Panel1Collapsed = true;
                }
                else
                {
                    spcContent.Panel2Collapsed = true;
                    spcContent.Panel1Collapsed = false;
                }
            }
        }
        /// <summary>
        /// Must be set before FunNewMeasure, FunOpenMeasure or the first drill click for the
        /// objects they create to receive it.
        /// </summary>
        public IMessageChannel MessageChannel
        {
            get { return m_MessageChannel; }
            set { m_MessageChannel = value; }
        }

        private IMessageChannel m_MessageChannel = null;
    }
}
