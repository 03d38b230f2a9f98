/*
 * Builds a multi-sheet bore report on FlexCell grids, one tab per sheet, lets the user fill it in,
 * and stores it in SQL Server; the public methods save, print, preview and export it. The editing
 * constructor loads one cycle and group's drills. It then restores the newest draft, or splits the
 * bores over sheet templates and fills bore rows, sketch and column area. Sorted lists keyed by
 * sheet index tie each grid to its bore count, type, editable cells and locked ranges, and must
 * stay in step. GridSave writes a draft, the general record with sheet blobs, per-depth values,
 * then the cycle manager. The other constructor only shows stored sheets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using System.Diagnostics;
using System.Data.SqlClient;
using FlexCell;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZipName = IXVOTEC.MSRP.ZipName;
using SystemConfig = IXVOTEC.MSRP.SystemConfig;
namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 采煤工作面钻孔报告表录入控件
    /// </summary>
    public class CtlCoalReportManage : UserControl
    {
        #region 私有属性

        private static string CSheetPath = "D:\\MSRP\\MSRP2007\\Bin\\Debug\\";
        /// <summary>
        /// Base title of a sheet. AllotBoreAndCreateGrid uses it alone for the single OHead sheet,
        /// and otherwise appends "表" and the sheet's upper-case number. LoadWorkFaceInfoToSheet
        /// prefixes the work face name and writes the result into cell (1,1), which GridExport
        /// later offers as the file name.
        /// </summary>
        private static string CSheetCapation = "工作面防突措施孔终孔报告单";
        /// <summary>
        /// Template names that LoadInputSheetTemplet passes to
        /// OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB, one per sheet type: head, foot, mid and
        /// the OHead layout used when the whole report fits on one sheet.
        /// </summary>
        private static string CHeadSheetTempletName = "采煤面防突报告单-H.xml";
        private static string CFootSheetTempletName = "采煤面防突报告单-F.xml";
        private static string CMidSheetTempletName = "采煤面防突报告单-M.xml";
        private static string COHeadSheetTempletName = "采煤面防突报告单-O.xml";

        /// <summary>
        /// Bore rows each sheet type can hold. Up to 9 bores use one OHead sheet. Above that, head
        /// sheets take 13 each, optional mid sheets take 23 and the closing foot sheet takes 19.
        /// LoadWorkFaceInfoToSheet locks rows only when a sheet holds fewer than its maximum.
        /// </summary>
        private static int COHeadMaxBoreCount = 9;
        private static int CHeadMaxBoreCount = 13;
        private static int CFootMaxBoreCount = 19;
        private static int CMidMaxBoreCount = 23;

        /// <summary>
        /// First bore row on head and OHead sheets. Every bore takes two rows, so bore j on a sheet
        /// sits at 20 + 2j and 21 + 2j. Mid and foot sheets use the same pattern from row 4
        /// (CFootTopDepthValueRowIdx).
        /// </summary>
        private static int CHeadTopDepthValueRowIdx = 20;
        private static int CFootTopDepthValueRowIdx = 4;
        private static int CFootBottomDepthValueRowIdx = 42;
        /// <summary>
        /// LoadInputSheetTemplet writes the comma list of index names into this column, two rows
        /// above the first bore row, which is row 18 on head sheets and row 2 on the others.
        /// </summary>
        private static int CGuiNameColIdx = 8;
        private static int CStartBoreColIdx = 2;
        /// <summary>
        /// On a bore's first row the values sit in columns 8, 10, … 24 and on its second row in
        /// columns 9, 11, … 25. Column 26, the end index, holds the bore's remark text and is the
        /// only column whose click ActiveSheetGrid_Click acts on.
        /// </summary>
        private static int CStartDepthColIdx = 8;
        private static int CEndDepthColIdx = 26;
        /// <summary>
        /// Rows 12 to 14 form the per-column area that LoadBoreInfoToLevelArea locks past its last
        /// filled column. GatherAvgLooseAndCoalThickFromUI reads rows 13 and 14 of the same
        /// columns.
        /// </summary>
        private static int CTopSuttportRowIdx = 12;
        private static int CBottomSupportRowIdx = 15;
        /// <summary>
        /// The column loop in GatherAvgLooseAndCoalThickFromUI runs from 5 while below 59 in steps
        /// of 2. That is 5, 7, … 57, so (59 - 5) / 2 = 27 columns per sheet.
        /// </summary>
        private static int CStartSuppportColIdx = 5;
        private static int CEndSuttportColIdx = 59;

        /// <summary>
        /// Columns per sheet in the column area. AllotBoreAndCreateGrid also divides by it,
        /// rounding up, to get the head sheet count: 30 bores give (30 + 26) / 27 = 2 head sheets.
        /// </summary>
        private static int CSuttportCountPerSheet = 27;
        private static int CStartCircleMaCLength = 6;
        private static int CStartCircleWiClength = 6;
        private static int CStartCircleMaRLength = 2;
        private static int CStartCircleWiRLength = 3;

        private const string CK1GuiEnName = "K1";
        private const string CSGuiEnName = "S";
        private const string CH2GuiEnName = "Δh2";
        /// <summary>
        /// Key under which LoadBoreSketchMap registers the sketch image in each head grid's image
        /// collection. The image is added only when the key is not yet present, so reloading reuses
        /// the stored image.
        /// </summary>
        private const string CBoreSketchKey = "BoreSketch";
        private const string CSaveDescriptToGuiData = "从打钻过程描述项中提取";
        private const string CSaveK1SToGuiData = "从突出预测表单提取";

        /// <summary>
        /// ProcessGridPrintCtrl paints editable cells and locked ranges white before a grid is
        /// serialized or saved. Afterwards it repaints them yellow and gray. LoadInputSheetTemplet
        /// takes every template cell whose background is not white as an input cell, so the white
        /// color doubles as the template marker.
        /// </summary>
        private static System.Drawing.Color CPrintInputRangeColor = System.Drawing.Color.White;
        private static System.Drawing.Color CNoInputRangeColor = System.Drawing.Color.Gray;
        private static System.Drawing.Color CEditInputRangeColor = System.Drawing.Color.Yellow;
        /// <summary>
        /// Start value for finding a sheet's earliest bore date. Any real bore date before the year
        /// 2100 replaces it, so a head sheet with no bores would show 2100/1/1.
        /// </summary>
        private static DateTime CMinTime = new DateTime(2100, 1, 1);
        /// <summary>
        /// Written to the SaveMode column of each draft record by SaveDraftSheetToDB.
        /// </summary>
        private static int CDraftSheetType = 4;


        /// <summary>
        /// Written as OperatorID in the general record and the index value rows. The login kept in
        /// m_UserBaseInfo goes into the draft's OperatorID and the GaugerName fields.
        /// </summary>
        private string m_UserLoginID = string.Empty;
        //当前登录用户信息
        private UserBaseInfo m_UserBaseInfo;
        //打钻使用类型
        private EnumBoreUseType m_BoreUseType;
        //完成打钻时间
        private DateTime m_BoreFinishDate = DateTime.Now;
        //当前工作循环编号
        private int m_LatestWorkLogID;
        //当前采掘面的钻孔组编号
        private int m_BoreGroupID;

        //工作面信息
        private WorkFaceBase m_CurWorkFaceInfo = null;

        /// <summary>
        /// Drills of the current group keyed by BoreID, so their position order is ascending
        /// BoreID. AllotBoreAndCreateGrid, LoadWorkFaceInfoToSheet and CheckAndUpdateBoreInfo hand
        /// out bores to sheets in this position order.
        /// </summary>
        private SortedList<int, IDrill> m_AllBoreInfoList = new SortedList<int, IDrill>();
        /// <summary>
        /// Cache of bore description objects per BoreID, filled lazily by ActiveSheetGrid_Click and
        /// refreshed on each later click of the same bore.
        /// </summary>
        private SortedList<int, IWorkFaceBoreDescriptInfo> m_BoreDescriptList = new SortedList<int, IWorkFaceBoreDescriptInfo>();

        /// <summary>
        /// Sheet index to (bore count on that sheet, grid). Loops read it by position with
        /// Values[i], while m_SheetInfoList[i] and the edit lists are read by key i. The code is
        /// only consistent while the keys run 0, 1, 2 … with no gaps, in the same order as the
        /// tabs.
        /// </summary>
        private SortedList<int, KeyValuePair<int, Grid>> m_SheetBoreAllotList =
            new SortedList<int, KeyValuePair<int, Grid>>();
        //表单编号--表单标题信息
        private SortedList<int, KeyValuePair<EnumOutburstSheetType, string>> m_SheetInfoList =
            new SortedList<int, KeyValuePair<EnumOutburstSheetType, string>>();
        //分配的钻孔号的索引--显示的表单索引
        private SortedList<int, int> m_BoreSheetAllotList = new SortedList<int, int>();
        //表单编号--允许输入的单元格
        private SortedList<int, List<Cell>> m_SheetEditCellList = new SortedList<int, List<Cell>>();
        //表单编号--不能输入的单元格
        private SortedList<int, List<Range>> m_SheetNoEditRangeList = new SortedList<int, List<Range>>();

        /// <summary>
        /// m_IsEditing gates GridSave. It becomes true only after a full sheet build or draft load.
        /// m_IsUpdated is set on load and cleared after a successful save.
        /// </summary>
        private bool m_IsEditing = false;
        private bool m_IsUpdated = false;

        private bool m_pGuiIsK1 = true;

        /// <summary>
        /// m_FVCInfo supplies the drill list, bore use type and sketch image. m_FVCManage collects
        /// thicknesses, lengths and distances during saving, and FunSaveManage persists it last.
        /// </summary>
        private FVCInfo m_FVCInfo = null;
        private FVCManager m_FVCManage = null;
        
        /// <summary>
        /// Kept as a field so the next export dialog starts with the previous file name and filter
        /// choice.
        /// </summary>
        private SaveFileDialog saveDlg = new SaveFileDialog();

        //工作面指标集合
        private SortedList<string, IGuiBase> m_CurUsedGuiInfoList = null;

        #endregion

        /// <summary>
        /// Builds only the child controls. No data is loaded and every list stays empty, so
        /// GridSave returns true without saving.
        /// </summary>
        protected CtlCoalReportManage()
        {
            InitializeComponent();
        }

        #region 新建\编辑\查看钻孔预报表初始化函数

        /// <summary>
        /// Editing entry point. It resolves the user, work face and index list, opens the cycle
        /// manager, and takes the drill list of the given group. Each check that fails shows a
        /// message and returns. Only when all pass are the drills copied and the sheets built.
        /// </summary>
        public CtlCoalReportManage(string strWorkFaceCode, int pCircleID, int pGroupID, string UserLoginID)
        {
            //得到输入者的用户信息
            m_UserBaseInfo = new UserBaseInfo(UserLoginID);
            m_UserLoginID = UserLoginID;


            m_CurWorkFaceInfo = new WorkFaceBase(strWorkFaceCode);
            if (m_CurWorkFaceInfo == null) return;
            // Keys are the upper-cased English index names, so positions follow their sort order.
            // Position 0 is used as the main index and position 1 as the secondary one; for "K1"
            // and "S", K1 comes first.
            m_CurUsedGuiInfoList = FunGetGuiList(m_CurWorkFaceInfo);
            if (m_CurUsedGuiInfoList == null || m_CurUsedGuiInfoList.Count < 1)
            {
                MessageBox.Show("还没有为工作面指定指标,不能录入表单");
                return;
            }
            m_LatestWorkLogID = pCircleID;
            m_BoreGroupID = pGroupID;

            // A negative OperLogID means the manager found no record for this cycle.
            m_FVCManage = new FVCManager(pCircleID, m_CurWorkFaceInfo);
            if (m_FVCManage.OperLogID < 0)
            {
                MessageBox.Show("没有找到循环记录");
                return;
            }

            // The FVCInfo for the group supplies both the use type stored with every record and
            // the drill list checked below.
            m_FVCInfo = (FVCInfo)m_FVCManage.GetFVCInfoByOperID(pGroupID);
            m_BoreUseType = m_FVCInfo.BoreUseType;
            SortedList<int, IDrill> lstDrill = m_FVCInfo.DrillList;
            if (lstDrill == null || lstDrill.Count < 1)
            {
                MessageBox.Show("请先创建钻孔信息再进行表单的录入工作", "错误提示",MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Re-keys the drills by BoreID. A duplicate BoreID would make Add throw out of the
            // constructor.
            m_AllBoreInfoList.Clear();
            for (int i = 0; i < lstDrill.Count; i++)
            {
                IDrill CurAddDrillInfo = lstDrill.Values[i];
                m_AllBoreInfoList.Add(CurAddDrillInfo.BoreID, CurAddDrillInfo);
            }

            InitializeComponent();

            //如果不存在表单则装入一个备用的模板表单
            FunLoadSheetToUI();
            
        }

        /// <summary>
        /// Viewing entry point. It looks up the general record for face, cycle and group and
        /// rebuilds its stored sheets. No drills, indexes or edit lists are loaded, and m_IsEditing
        /// stays false, so GridSave does nothing for this instance.
        /// </summary>
        public CtlCoalReportManage(string strWorkFaceCode, int pCircleID, int pGroupID,int IsEdit)
        {
            InitializeComponent();

            int pSheetID;
            if (IsEdit == 0)
                m_IsEditing = false;
            else m_IsEditing = false;

            // -1 means no record or a query error; FunViewSheet is then skipped and the tab
            // control stays empty.
            pSheetID = FunGetGeneralRID(strWorkFaceCode, pCircleID, pGroupID);
            if (pSheetID < 0) return;

            if (!FunViewSheet(pSheetID)) return;
        }

        /// <summary>
        /// Builds the index list from the work face's common indexes. When two indexes share a name
        /// in any letter case, the first one wins. Any exception returns null, which the editing
        /// constructor treats like an empty list.
        /// </summary>
        private SortedList<string, IGuiBase> FunGetGuiList(WorkFaceBase pWorkFace)
        {
            try
            {
                SortedList<string, IGuiBase> pCurUsedGuiInfoList = new SortedList<string, IGuiBase>();
                List<IGuiBase> m_CurAllGuiInfo = pWorkFace.GetAllCommonGuiInfo(true);
                foreach (IGuiBase c in m_CurAllGuiInfo)
                {
                    if (!pCurUsedGuiInfoList.ContainsKey(c.GuiEnName.ToUpper()))
                        pCurUsedGuiInfoList.Add(c.GuiEnName.ToUpper(), c);
                }
                return pCurUsedGuiInfoList;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the RID of the general report row for face, cycle and group. It gives 0 when the
        /// RID column is NULL and -1 when there is no row or any error. The face code is bound as a
        /// parameter, with null sent as an empty string.
        /// </summary>
        private int FunGetGeneralRID(string strWorkFaceCode, int pCircleID, int pGroupID)
        {
            try
            {
                string strLayerName = ZipName.ZipClassName.GetLayerFullName(ZipName.EnumLayerName.e_UIOrderGeneralReport);
                string strSql = "Select RID From " + strLayerName + " Where FaceID=@FaceID And "
                    + "OperationLogID=" + pCircleID + " And GroupID=" + pGroupID;
                using (SqlConnection conn = new SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    cmd.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = (object)strWorkFaceCode ?? string.Empty;
                    SqlDataReader rd = cmd.ExecuteReader();
                    if (rd.Read())
                    {
                        // Only the first matching row is read. With several rows for the same key,
                        // the first row the server returns wins.
                        return rd.IsDBNull(0) ? 0 : rd.GetInt32(0);
                    }
                    else
                        return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Adds one tab and grid per stored sheet row, in SheetNum order, and fills each grid from
        /// its blob. These grids get no click handler and no entries in the edit lists. A NULL blob
        /// leaves a 1×1 grid, which the print and export methods refuse because of their Rows &gt;
        /// 1 check.
        /// </summary>
        private bool FunViewSheet(int nGeneralRID)
        {
            try
            {
                string strLayerName = ZipName.ZipClassName.GetLayerFullName(ZipName.EnumLayerName.e_SaftyFVCReportSheet);
                using (SqlConnection conn = new SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    string strSql = "SELECT SourceSheet,SheetNum FROM " + strLayerName + " WHERE GeneralRID=" +
                        nGeneralRID + " ORDER BY SheetNum";
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    SqlDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        byte[] SourceSheet = new byte[] { };
                        SourceSheet = rd.IsDBNull(0) ? SourceSheet : (byte[])rd[0];
                        int nSheetNum = rd.GetInt32(1);

                        // SheetNum indexes the upper-case number table directly, so sheet 0 takes
                        // the table's first entry.
                        string strSheetFixTitle = "表单" + OIMSOutburstSheetUtil.CUpperSheetPostfixNum[nSheetNum];
                        TabPage pTab = new TabPage(strSheetFixTitle);
                        tabCtrlMain.TabPages.Add(pTab);
                        Grid pGrid = new Grid();
                        pGrid.Rows = 1;
                        pGrid.Cols = 1;
                        pGrid.Dock = DockStyle.Fill;
                        pTab.Controls.Add(pGrid);

                        if (SourceSheet.Length > 0)
                            OIMSOutburstSheetUtil.LoadFlexFileFromBlod(pGrid, SourceSheet);
                    }
                }
                // True as soon as the query runs, even when it returned no rows.
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 录入表单函数

        /// <summary>
        /// Order matters. Allotment creates the grids and bore counts. The template loads grid
        /// content and the editable cell lists. The work face step fills the rows and removes
        /// locked cells from those lists. The sketch and column area go in last. A saved report
        /// sheet, not a draft row, decides whether the draft path is tried first.
        /// </summary>
        private void FunLoadSheetToUI()
        {
            //检查该打钻循环是否已经创建表单保存了中途录入的草稿
            if (LoadCheckExitsSheet())
            {
                //先尝试加载草稿信息，如果加载失败就根据提示确定是创建新表单还是退出
                if (!LoadDraftSheetFromDB())
                {
                    // Answering Yes falls through to a fresh build. AllotBoreAndCreateGrid clears
                    // the tabs and the grid list, and the later steps clear or replace the other
                    // lists a partial draft load may have filled.
                    if (DialogResult.No == MessageBox.Show("加载上次录入的表单出错\n是：重新录入" +
                        "表单 否：退出管理数据库管理员", "错误提示", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Error))
                        return;
                }
                else return;
            }

            //分配钻孔号和表单表头
            m_SheetInfoList =
                AllotBoreAndCreateGrid(m_AllBoreInfoList.Count);

            //加载表单中输入项提示
            if (!LoadInputSheetTemplet()) return;

            //加载工作面信息和钻孔表头到界面
            m_BoreSheetAllotList = LoadWorkFaceInfoToSheet(m_CurWorkFaceInfo);

            // With no bore placed on any sheet the build stops here, and m_IsEditing stays false
            // so GridSave skips saving.
            if (m_BoreSheetAllotList.Count == 0) return;


            //加载钻孔草图
            LoadBoreSketchMap();

            //加载钻孔基本信息到界面
            LoadBoreInfoToLevelArea();

            m_IsEditing = true;
            m_IsUpdated = true;

        }

        /// <summary>
        /// Runs the save chain in order and stops at the first step that reports false. Each step
        /// commits on its own connection, so a later failure leaves earlier steps' rows in place.
        /// </summary>
        private bool FunSave()
        {
            //验证UI数据的有效性
            bool CValidateInput = ValidateUIData(true);
            if (!CValidateInput) return false;

            //保存草稿表
            SaveDraftSheetToDB();

            //保存表单指标数值及编辑变量
            bool CSaveSheetValue = SaveSheetGuiInfoToDB();
            if (!CSaveSheetValue) return false;

            bool CSaveManage = FunSaveManage();
            if (!CSaveManage) return false;
            
            return true;
        }

        /// <summary>
        /// Persists the thicknesses, lengths and distances collected during saving. Any exception,
        /// including a null manager, returns false.
        /// </summary>
        private bool FunSaveManage()
        {
            try
            {
                m_FVCManage.SaveFVCManager();
                return true;
            }
            catch
            {
                return false;
            }

        }
        #endregion

        #region 辅助数据库

        /// <summary>
        /// Finds the draft with the highest SerialNum for the current cycle, face and group, then
        /// delegates to the overload that rebuilds its sheets. A query error returns false without
        /// a message.
        /// </summary>
        private bool LoadDraftSheetFromDB()
        {
            string strSheetLayerName = ZipName.ZipClassName.GetLayerFullName(ZipName.EnumLayerName.e_DraftSaftyFVC);

            String strSql = "SELECT Top 1 RID FROM " + strSheetLayerName + " WHERE OperationLogID=" +
                m_LatestWorkLogID.ToString() + " AND FaceID=@FaceID" +
                " AND GroupID=" + m_BoreGroupID.ToString() +
                " ORDER BY SerialNum DESC";

            int nRID = -1;
            try
            {
                using (SqlConnection conn = new SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    conn.Open();

                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    cmd.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
                    SqlDataReader rd = cmd.ExecuteReader();
                    if (rd.Read())
                    {
                        nRID = Convert.ToInt32(rd[0]);
                    }
                }
            }
            catch
            {
                return false;
            }
            // With no draft row nRID stays -1, and the load is reported as failed.
            if (nRID == -1) return false;
            return LoadDraftSheetFromDB(nRID);
        }

        /// <summary>
        /// Rebuilds every draft sheet of one draft record, in SheetNum order. For each row it adds
        /// a tab and a grid, loads the blob, and restores the sheet title, bore count,
        /// bore-to-sheet map and editable and locked lists. Any failure shows the message and
        /// returns false.
        /// </summary>
        private bool LoadDraftSheetFromDB(int DraftSheetRID)
        {
            try
            {
                string strSheetLayerName = ZipName.ZipClassName.GetLayerFullName(ZipName.EnumLayerName.e_DraftSaftyFVCSheet);

                string sqlSheet = "SELECT SheetType,SheetNum,CurBoreCount,CurBoreIDList,SourceSheet,InputCellList,NoInputRange" +
                " FROM " + strSheetLayerName + " WHERE DraftRID=" + DraftSheetRID.ToString() + " ORDER BY SheetNum ASC";

                using (SqlConnection conn = new SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    SqlCommand cmd = new SqlCommand(sqlSheet, conn);
                    conn.Open();

                    SqlDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        // Columns are read by position in the order of the SELECT list.
                        // CurBoreIDList uses GetString, so a NULL there throws into the catch.
                        EnumOutburstSheetType SheetType = (EnumOutburstSheetType)rd.GetInt32(0);
                        int SheetNum = rd.GetInt32(1);
                        int CurBoreCount = rd.GetInt32(2);
                        string CurBoreIDList = rd.GetString(3);

                        byte[] SourceSheet = new byte[] { };
                        if (!rd.IsDBNull(4))
                            SourceSheet = (byte[])rd.GetValue(4);

                        string InputCellList = rd.IsDBNull(5) ? "" : rd.GetString(5);
                        string NoInputRange = rd.IsDBNull(6) ? "" : rd.GetString(6);

                        //表单表头
                        string strSheetFixTitle = "表单" + OIMSOutburstSheetUtil.CUpperSheetPostfixNum[SheetNum];
                        //表单标题
                        string strSheetCapation = m_CurWorkFaceInfo.WorkFaceName + "工作面防突措施孔终孔报告单(" + OIMSOutburstSheetUtil.CUpperSheetPostfixNum[SheetNum] + ")";
                        TabPage pTab = new TabPage(strSheetFixTitle);
                        tabCtrlMain.TabPages.Add(pTab);
                        Grid pGrid = new Grid();
                        // Draft grids get the same click handler as new grids but select by cell,
                        // whereas FunNewGrid selects freely.
                        pGrid.Click += new Grid.ClickEventHandler(ActiveSheetGrid_Click);
                        pGrid.Dock = DockStyle.Fill;
                        pGrid.Rows = 2;
                        pGrid.Cols = 2;
                        pGrid.SelectionMode = SelectionModeEnum.ByCell;
                        pTab.Controls.Add(pGrid);
                        OIMSOutburstSheetUtil.LoadFlexFileFromBlod(pGrid, SourceSheet);

                        //装入表单加载列表
                        m_SheetInfoList.Add(SheetNum, new KeyValuePair<EnumOutburstSheetType, string>
                            (SheetType, strSheetCapation));
                        //装入表单行列列表
                        m_SheetBoreAllotList.Add(SheetNum,
                            new KeyValuePair<int, Grid>(CurBoreCount, pGrid));
                        //装入表单孔分配列表
                        string[] CBoreArray = CurBoreIDList.Split(',');
                        // Split always yields at least one element. An empty list yields one empty
                        // string that TryParse rejects, so a sheet without bores adds nothing. The
                        // stored values are BoreIDs, and a repeated BoreID makes Add throw into
                        // the catch.
                        if (CBoreArray.Length > 0)
                        {
                            for (int i = 0; i < CBoreArray.Length; i++)
                            {
                                int nCurBoreIdx = 0;
                                if (int.TryParse(CBoreArray[i], out nCurBoreIdx))
                                    m_BoreSheetAllotList.Add(nCurBoreIdx, SheetNum);
                            }
                        }
                        //装入单个表单允许输入项
                        List<Cell> SheetCellList =
                            OIMSOutburstSheetUtil.ConvertStringToCellList(pGrid, InputCellList);
                        // Only non-empty lists are stored, which is why ProcessGridPrintCtrl and
                        // the save methods test ContainsKey before use.
                        if (SheetCellList != null && SheetCellList.Count > 0)
                            m_SheetEditCellList.Add(SheetNum, SheetCellList);
                        //装入单个表单非输入项
                        List<Range> SheetRangeList =
                           OIMSOutburstSheetUtil.ConvertStringToRangeList(pGrid, NoInputRange);
                        if (SheetRangeList != null && SheetRangeList.Count > 0)
                            m_SheetNoEditRangeList.Add(SheetNum, SheetRangeList);

                    }
                }

                m_IsEditing = true;
                m_IsUpdated = true;

                // The blobs were saved with white backgrounds. This pass repaints editable cells
                // yellow and locked ranges gray. It addresses sheets 0 to count - 1, so it relies
                // on SheetNum values starting at 0 without gaps.
                for (int i = 0; i < m_SheetBoreAllotList.Count; i++)
                {
                    //打印该表单
                    ProcessGridPrintCtrl(i, false);
                }

                //检查并更新钻孔基本信息
                CheckAndUpdateBoreInfo();
                return true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// True when a final report sheet exists for the general record of this cycle, face and
        /// group. The subquery must match at most one general row. Otherwise, or on any other
        /// error, the method returns false.
        /// </summary>
        private bool LoadCheckExitsSheet()
        {
            try
            {
                bool CResult = false;
                //读取数据库表单信息
                using (SqlConnection conn = new
                    SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    string strForecastGeneralLayerName = ZipName.ZipClassName.GetLayerFullName
                        (ZipName.EnumLayerName.e_UIOrderGeneralReport);
                    string strSheetLayerName = ZipName.ZipClassName.GetLayerFullName
                        (ZipName.EnumLayerName.e_SaftyFVCReportSheet);

                    string sqlCmdStr = "SELECT SheetRID FROM " + strSheetLayerName + " WHERE (GeneralRID =" +
                        "(SELECT RID From " + strForecastGeneralLayerName + " WHERE OperationLogID =@WorkLogID " +
                        "AND FaceID=@FaceID AND GroupID=@GroupID))";
                    SqlCommand cmd = new SqlCommand(sqlCmdStr, conn);
                    cmd.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
                    cmd.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
                    cmd.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;

                    conn.Open();
                    object CRecCount = cmd.ExecuteScalar();

                    // ExecuteScalar gives the first column of the first row and null when there is
                    // no row.
                    if (CRecCount != null && !string.IsNullOrEmpty(CRecCount.ToString())) CResult = true;
                    conn.Close();
                }
                return CResult;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the whole editing state as a new draft in one transaction. It writes a header row,
        /// then one row per sheet holding the grid blob, that sheet's BoreIDs and its editable and
        /// locked lists as strings. It returns the draft name, or an empty string on any failure.
        /// </summary>
        private string SaveDraftSheetToDB()
        {
            try
            {
                string CDraftSheetLayerName = ZipName.ZipClassName.GetLayerFullName
                    (ZipName.EnumLayerName.e_DraftSaftyFVC);
                string strSheetLayerName = ZipName.ZipClassName.GetLayerFullName
                    (ZipName.EnumLayerName.e_DraftSaftyFVCSheet);

                SqlConnection conn = new SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                conn.Open();
                SqlTransaction CurTransaction = conn.BeginTransaction();

                try
                {
                    //获取本循环本钻孔组（或工作面）的表单草图序号
                    int CSerialNum = 1;
                    // The next serial is the highest for this face, cycle, use type and group plus
                    // 1. With serials 1 and 2 stored the new draft gets 3. With none, ISNULL turns
                    // the missing maximum into 0 and the draft gets 1.
                    string strCmdStr = "SELECT ISNULL(MAX(SerialNum),0)+1 FROM " + CDraftSheetLayerName +
                        " WHERE FaceID=@FaceID AND OperationLogID=@WorkLogID AND BoreUseType=@BoreUseType" +
                        " AND GroupID=@GroupID";
                    SqlCommand CurCmd = new SqlCommand(strCmdStr, conn,CurTransaction);
                    CurCmd.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
                    CurCmd.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
                    CurCmd.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)m_BoreUseType;
                    CurCmd.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
                    object ExistsBook = CurCmd.ExecuteScalar();
                    if (ExistsBook != null && !string.IsNullOrEmpty(ExistsBook.ToString()))
                        CSerialNum = (int)ExistsBook;

                    //创建草稿表
                    string DraftName = m_CurWorkFaceInfo.WorkFaceName + "-" + CSerialNum.ToString();

                    // Joins all BoreIDs with commas and drops the leading comma: 3, 5 and 9 become
                    // ",3,5,9" and then "3,5,9". With no bores the string stays empty.
                    string strBoreIDList = string.Empty;
                    foreach (int CBoreID in m_AllBoreInfoList.Keys)
                        strBoreIDList += "," + CBoreID.ToString();
                    if (strBoreIDList.Length > 0)
                        strBoreIDList = strBoreIDList.Substring(1);

                    // The insert and the read-back run as one batch inside the transaction. The
                    // new RID is taken as the largest RID in the whole table.
                    strCmdStr = "INSERT INTO " + CDraftSheetLayerName +
                    "(DraftName,FaceID,OperationLogID,BoreUseType,BoreCount,BoreIDList,GroupID,SerialNum,SheetCount,SaveMode,OperatorID,RcdTime)" +
                    " VALUES(@DraftName,@FaceID,@WorkLogID,@BoreUseType,@BoreCount,@BoreIDList,@GroupID,@SerialNum,@SheetCount,@SaveMode,@OperatorID,GETDATE());" +
                    "SELECT MAX(RID) FROM " + CDraftSheetLayerName;
                    CurCmd.Parameters.Clear();
                    CurCmd.CommandText = strCmdStr;
                    CurCmd.Parameters.Add("@DraftName", SqlDbType.VarChar).Value = DraftName;
                    CurCmd.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
                    CurCmd.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
                    CurCmd.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)m_BoreUseType;
                    CurCmd.Parameters.Add("@BoreCount",SqlDbType.Int).Value=m_AllBoreInfoList.Count;
                    CurCmd.Parameters.Add("@BoreIDList", SqlDbType.VarChar).Value = strBoreIDList;
                    CurCmd.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
                    CurCmd.Parameters.Add("@SerialNum", SqlDbType.Int).Value = CSerialNum;
                    CurCmd.Parameters.Add("@SheetCount", SqlDbType.Int).Value = m_SheetBoreAllotList.Count;
                    CurCmd.Parameters.Add("@SaveMode", SqlDbType.Int).Value = CDraftSheetType;
                    CurCmd.Parameters.Add("@OperatorID", SqlDbType.VarChar).Value = m_UserBaseInfo.LoginID;

                    object ExistsDraftRID = CurCmd.ExecuteScalar();
                    if (ExistsDraftRID == null || string.IsNullOrEmpty(ExistsDraftRID.ToString()))
                    {
                        // No RID came back, so nothing of this draft is kept.
                        CurTransaction.Rollback(); conn.Close();
                        return string.Empty;
                    }
                    int DraftRID = (int)ExistsDraftRID;

                    //创建草稿的每一个具体表
                    strCmdStr = "INSERT INTO " + strSheetLayerName +
                        "(DraftRID,FaceID,SheetType,SheetNum,CurBoreCount,CurBoreIDList,SourceSheet,InputCellList,NoInputRange,RcdTime)" +
                        " VALUES(@DraftRID,@FaceID,@SheetType,@SheetNum,@CurBoreCount,@CurBoreIDList,@SourceSheet,@InputCellList,@NoInputRange,GETDATE())";
                    CurCmd.CommandText = strCmdStr;
                    CurCmd.Parameters.Clear();
                    CurCmd.Parameters.Add("@DraftRID", SqlDbType.Int).Value = DraftRID;
                    CurCmd.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
                    // These parameters are declared once without values and filled per sheet
                    // inside the loop.
                    CurCmd.Parameters.Add("@SheetType", SqlDbType.Int);
                    CurCmd.Parameters.Add("@SheetNum", SqlDbType.Int);
                    CurCmd.Parameters.Add("@CurBoreCount", SqlDbType.Int);
                    CurCmd.Parameters.Add("@CurBoreIDList", SqlDbType.VarChar);
                    CurCmd.Parameters.Add("@SourceSheet", SqlDbType.Image);
                    CurCmd.Parameters.Add("@InputCellList", SqlDbType.VarChar);
                    CurCmd.Parameters.Add("@NoInputRange", SqlDbType.VarChar);
                    // The sheet's position i is stored as SheetNum, which LoadDraftSheetFromDB
                    // later uses as the key and as the index into the title table.
                    for (int i = 0; i < m_SheetBoreAllotList.Count; i++)
                    {
                        EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;
                        Grid CurGrid = m_SheetBoreAllotList.Values[i].Value;
                        int CurCount = m_SheetBoreAllotList.Values[i].Key;

                        string strCurBoreIDList = string.Empty;
                        // Collects the BoreIDs assigned to sheet i from the BoreID-to-sheet map,
                        // in ascending BoreID order.
                        for (int j = 0; j < m_BoreSheetAllotList.Count; j++)
                        {
                            int nCurSheetIdx = m_BoreSheetAllotList.Values[j];
                            if (nCurSheetIdx == i)
                                strCurBoreIDList += "," + m_BoreSheetAllotList.Keys[j].ToString();
                        }
                        if (strCurBoreIDList.Length > 0)
                            strCurBoreIDList = strCurBoreIDList.Substring(1);

                        byte[] CurSheetBlob = null;

                        //保证导出前输入的文字不被改变
                        ProcessGridPrintCtrl(i, true);

                        if (!OIMSOutburstSheetUtil.SaveFlexFileToBlod(CurGrid, out CurSheetBlob))
                        {
                            CurTransaction.Rollback(); conn.Close();
                            ProcessGridPrintCtrl(i, false);
                            MessageBox.Show("将当前预测表单保存为草图失败", "错误提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return "";
                        }
                        ProcessGridPrintCtrl(i, false);

                        string CEditCellListStr = string.Empty;
                        string CNoEditRangeListStr = string.Empty;
                        // The edit and lock lists are stored as strings so the draft load can
                        // rebuild them against the reloaded grid.
                        if (m_SheetEditCellList.ContainsKey(i))
                        {
                            List<Cell> CurEditCellList = m_SheetEditCellList[i];
                            CEditCellListStr =
                                OIMSOutburstSheetUtil.ConvertCellListToString(CurEditCellList);
                        }

                        //检查单个表单的有效输入项没有输入项
                        if (m_SheetNoEditRangeList.ContainsKey(i))
                        {
                            List<Range> CurNoEditRangeList = m_SheetNoEditRangeList[i];
                            CNoEditRangeListStr =
                                OIMSOutburstSheetUtil.ConvertRangeListToString(CurNoEditRangeList);
                        }

                        CurCmd.Parameters["@SheetType"].Value = (int)CSheetType;
                        CurCmd.Parameters["@SheetNum"].Value = i;
                        CurCmd.Parameters["@CurBoreCount"].Value = CurCount;
                        CurCmd.Parameters["@CurBoreIDList"].Value = strCurBoreIDList;
                        CurCmd.Parameters["@SourceSheet"].Value = CurSheetBlob;
                        CurCmd.Parameters["@InputCellList"].Value = CEditCellListStr;
                        CurCmd.Parameters["@NoInputRange"].Value = CNoEditRangeListStr;

                        // A sheet row that was not inserted rolls back the header and all earlier
                        // sheets of this draft.
                        if (CurCmd.ExecuteNonQuery() == 0)
                        {
                            CurTransaction.Rollback(); conn.Close();
                            return string.Empty;
                        }
                    }
                    CurTransaction.Commit();
                    conn.Close();
                    return DraftName;
                }
                finally
                { conn.Dispose(); }
            }
            catch (Exception)
            { return ""; }
        }

        /// <summary>
        /// 保存指标编辑值到数据库表中，同时保存表单
        /// </summary>
        private bool SaveSheetGuiInfoToDB()
        {
            // Reads the bore finish date from sheet 0 and collects the per-depth values and
            // remarks from all sheets. It then averages the two thickness rows, writes the general
            // record with the sheets, and writes the index values under the new record. Each
            // failing step shows a message and returns false.
            try
            {
                //保存钻孔预报钻孔包含的钻孔个数等基本公共信息
                int CurSheetIdx = 0;
                Grid CurBaseSheet = m_SheetBoreAllotList.Values[CurSheetIdx].Value;

                // These are the year, month and day cells that LoadWorkFaceInfoToSheet fills from
                // the earliest bore date. A value DateTime rejects, such as month 13, throws into
                // the catch below.
                Cell CurDateCell = CurBaseSheet.Cell(2, 40);
                int CDateYear = CurDateCell.IntegerValue;
                CurDateCell = CurBaseSheet.Cell(2, 46);
                int CDateMonth = CurDateCell.IntegerValue;
                CurDateCell = CurBaseSheet.Cell(2, 50);
                int CDateDay = CurDateCell.IntegerValue;
                m_BoreFinishDate = new DateTime(CDateYear, CDateMonth, CDateDay);

                SortedList<int, SortedList<int, double>> CFirstDepthValueList;
                SortedList<int, SortedList<int, double>> CSecDepthValueList;
                SortedList<int, string> CRemarkValueList;

                bool CGatherK1AndSResult = GatherBoreK1AndSFromUI(out CFirstDepthValueList,
                    out CSecDepthValueList, out CRemarkValueList);
                if (!CGatherK1AndSResult)
                {
                    MessageBox.Show("保存采煤面突出预测表单失败", "错误提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Both averages go onto the manager here. FunSaveManage persists them after this
                // method returns true.
                double dblAvgLooseThick = 0, dblAvgCoalThick = 0;
                GatherAvgLooseAndCoalThickFromUI(out dblAvgLooseThick, out dblAvgCoalThick);
                m_FVCManage.CoalThick = dblAvgCoalThick;
                m_FVCManage.SoftCoalThick = dblAvgLooseThick;
                
                //保存表单主表（关联几何是在这个过程中实现的）
                int NewGeneralRID = -1, DeleteGeneralRID = -1;//-1表示没有对应的记录
                // DeleteGeneralRID is the RID of an existing general row for this cycle, face and
                // group, or -1. NewGeneralRID is the RID read back after the insert or update.
                bool CSaveGeneralResult = SaveForecastGeneralInfo(dblAvgCoalThick, m_UserBaseInfo.LoginID,
                   CRemarkValueList, out NewGeneralRID, out DeleteGeneralRID);
                if (!CSaveGeneralResult)
                {
                    MessageBox.Show("保存采煤面突出预测表单失败", "错误提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //保存指标信息
                bool CSaveGuiValue =
                    SaveForecastGuiValues(NewGeneralRID, DeleteGeneralRID, CFirstDepthValueList,
                   CSecDepthValueList, CRemarkValueList, dblAvgLooseThick, dblAvgCoalThick, m_BoreFinishDate, m_UserBaseInfo.LoginID);
                if (!CSaveGuiValue)
                {
                    MessageBox.Show("从采煤面预测表提取预警数据失败", "错误提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // After a full save the control stays in editing mode, so a later GridSave saves
                // again.
                m_IsUpdated = false;
                m_IsEditing = true;
                return true;
            }
            catch (Exception ex)
            {
                string ExportMessage = "在保存采煤面突出预测表单过程中发生错误:" + ex.Message +
                    ",请重试或与开发商联系";
                MessageBox.Show(ExportMessage, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// In one transaction it first deletes the old index rows under DeleteGeneralRID from three
        /// tables. It then inserts one row per bore and depth into the bore depth table, main index
        /// values first and secondary values second, all under NewGeneralRID. After each index it
        /// saves an alert setting built from that index's extreme values.
        /// </summary>
        private bool SaveForecastGuiValues(int NewGeneralRID, int DeleteGeneralRID,
            SortedList<int, SortedList<int, double>> FirstDepthValueList, 
            SortedList<int, SortedList<int, double>> SecDepthValueList,
            SortedList<int, string> RemarkValueList, double dblAvgLooseThick,
            double dblAvgCoalThick, DateTime BoreFinishDate, string GaugerName)
        {
            try
            {
                string CurForecastGuiLayerName = ZipName.ZipClassName.GetLayerFullName
                    (ZipName.EnumLayerName.e_UIGuiData);
                string CurBoreGuiLayerName = ZipName.ZipClassName.GetLayerFullName
                    (ZipName.EnumLayerName.e_UIBoreGuiData);
                string CurBoreDepthGuiLayerName = ZipName.ZipClassName.GetLayerFullName
                    (ZipName.EnumLayerName.e_UIBorePointGuiData);

                string CDeleteHGuiCmdStr = "DELETE FROM " + CurForecastGuiLayerName + " WHERE GeneralRID=@DeleteGeneralRID";
                string CDeleteCGuiCmdStr = "DELETE FROM " + CurBoreGuiLayerName + " WHERE GeneralRID=@DeleteGeneralRID";
                string CDeleteZGuiCmdStr = "DELETE FROM " + CurBoreDepthGuiLayerName + " WHERE GeneralRID=@DeleteGeneralRID";

                string strInsertHGuiCmdStr = "INSERT INTO " + CurForecastGuiLayerName +
                    "(GeneralRID,FaceID,GuiID,OperationLogID,GuiDate,GuiSrcValue,GaugerName,OperatorID,RcdTime,Remark)" +
                    " VALUES(@NewGeneralRID,@FaceID,@GuiID,@OperationLogID,@GuiDate,@GuiSrcValue,@GaugerName,@OperatorID,GETDATE(),@Remark)";
                string strInsertCGuiCmdStr = "INSERT INTO " + CurBoreGuiLayerName +
                   "(GeneralRID,BoreID,GuiID,OperationLogID,GuiDate,GuiSrcValue,GaugerName,OperatorID,RcdTime,Remark)" +
                   " VALUES(@NewGeneralRID,@BoreID,@GuiID,@OperationLogID,@GuiDate,@GuiSrcValue,@GaugerName,@OperatorID,GETDATE(),@Remark)";
                string strInsertZGuiCmdStr = "INSERT INTO " + CurBoreDepthGuiLayerName +
                   "(GeneralRID,BoreID,Depth,GuiID,OperationLogID,GuiDate,GuiSrcValue,GaugerName,OperatorID,RcdTime,Remark)" +
                   " VALUES(@NewGeneralRID,@BoreID,@Depth,@GuiID,@OperationLogID,@GuiDate,@GuiSrcValue,@GaugerName,@OperatorID,GETDATE(),@Remark)";

                using (SqlConnection conn = new
                 SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    conn.Open();
                    SqlTransaction CurTransaction = conn.BeginTransaction();
                    try
                    {
                        // One command is reused for every statement. @DeleteGeneralRID stays bound
                        // while the text changes for the three deletes, and the parameters are
                        // cleared before the inserts.
                        SqlCommand CmdDelete = new SqlCommand(CDeleteHGuiCmdStr, conn, CurTransaction);
                        if (DeleteGeneralRID != -1)
                        {
                            CmdDelete.Parameters.Add("@DeleteGeneralRID", SqlDbType.Int).Value = DeleteGeneralRID;
                            CmdDelete.ExecuteNonQuery();

                            CmdDelete.CommandText = CDeleteCGuiCmdStr;
                            CmdDelete.ExecuteNonQuery();
                            CmdDelete.CommandText = CDeleteZGuiCmdStr;
                            CmdDelete.ExecuteNonQuery();
                        }
                        CmdDelete.Parameters.Clear();

                        CmdDelete.CommandText = strInsertZGuiCmdStr;
                        CmdDelete.Parameters.Add("@NewGeneralRID", SqlDbType.Int).Value = NewGeneralRID;
                        CmdDelete.Parameters.Add("@BoreID", SqlDbType.Int);
                        CmdDelete.Parameters.Add("@Depth", SqlDbType.Int);
                        CmdDelete.Parameters.Add("@GuiID", SqlDbType.Int);
                        CmdDelete.Parameters.Add("@OperationLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
                        // Every value row carries the finish date read from sheet 0, not the date
                        // of its own bore.
                        CmdDelete.Parameters.Add("@GuiDate", SqlDbType.SmallDateTime).Value = BoreFinishDate;
                        CmdDelete.Parameters.Add("@GuiSrcValue", SqlDbType.Float);
                        CmdDelete.Parameters.Add("@GaugerName", SqlDbType.VarChar).Value = GaugerName;
                        CmdDelete.Parameters.Add("@OperatorID", SqlDbType.VarChar).Value = m_UserLoginID;
                        CmdDelete.Parameters.Add("@Remark", SqlDbType.VarChar);

                        //用于计算指标预警的中间变量
                        double MinGuiZ = 0, MaxGuiZ = 1000;//为了计算小时的情况比较大的值的最小值就是正常的最大值
                        double MinGuiH = 0, MaxGuiH = 1000;

                        //保存主指标
                        try
                        {
                            // The main index is position 0 of the index list sorted by upper-cased
                            // name.
                            IGuiBase CurMainGui = m_CurUsedGuiInfoList.Values[0];
                            CmdDelete.Parameters["@GuiID"].Value = CurMainGui.GuiID;

                            //指标分配当前打钻孔组对应的表单表
                            foreach (KeyValuePair<int, SortedList<int, double>> CurBorePair in FirstDepthValueList)
                            {
                                int CurBoreID = CurBorePair.Key;
                                SortedList<int, double> CurDepthPair = CurBorePair.Value;

                                CmdDelete.Parameters["@BoreID"].Value = CurBoreID;
                                //分配钻孔的每一个孔深指标
                                foreach (KeyValuePair<int, double> CurPair in CurDepthPair)
                                {
                                    // Depth keys come from GatherBoreK1AndSFromUI: 2, 4 … 18 from
                                    // the first row of each bore.
                                    CmdDelete.Parameters["@Depth"].Value = CurPair.Key;
                                    double CurGuiValue = CurPair.Value;
                                    CmdDelete.Parameters["@GuiSrcValue"].Value = CurGuiValue;
                                    CmdDelete.Parameters["@Remark"].Value = "";
                                    if (MinGuiZ < CurGuiValue)
                                        MinGuiZ = CurGuiValue;
                                    if (MaxGuiZ > CurGuiValue)
                                        MaxGuiZ = CurGuiValue;
                                    CmdDelete.ExecuteNonQuery();
                                }
                            }

                            // The alert setting is written only when a cycle manager exists. It
                            // uses the main index and the extremes collected above.
                            if (m_FVCManage != null)
                            {
                            //保存预测方案预警信息
                        OIMSWorkFaceAlertInfo CurAlertInfo = new OIMSWorkFaceAlertInfo(
                                                    (IWorkFace)m_CurWorkFaceInfo, (int)m_FVCManage.OperLogID);
                                CurAlertInfo.FunSetGuiAlertPara(CurMainGui, MinGuiZ, MaxGuiZ, BoreFinishDate);
                                CurAlertInfo.Save();
                            }
                        }
                        catch
                        {
                            // Rethrows so the outer catch rolls back every delete and insert of
                            // this call.
                            throw;
                        }
                        //保存次指标
                        try
                        {
                            // With fewer than two indexes this line throws. The catch then skips
                            // the secondary index, and the commit still runs.
                            IGuiBase CurSecGui = m_CurUsedGuiInfoList.Values[1];
                            CmdDelete.Parameters["@GuiID"].Value = CurSecGui.GuiID;

                            //指标分配当前打钻孔组对应的表单表
                            foreach (KeyValuePair<int, SortedList<int, double>> CurPair in SecDepthValueList)
                            {
                                int CurBoreID = CurPair.Key;
                                SortedList<int, double> CurDepthPair = CurPair.Value;

                                CmdDelete.Parameters["@BoreID"].Value = CurBoreID;
                                //分配钻孔的每一个孔深指标
                                foreach (KeyValuePair<int, double> CurPairDepth in CurDepthPair)
                                {
                                    double CurGuiValue = CurPairDepth.Value;
                                    CmdDelete.Parameters["@Depth"].Value = CurPairDepth.Key;
                                    CmdDelete.Parameters["@GuiSrcValue"].Value = CurPairDepth.Value;
                                    CmdDelete.Parameters["@Remark"].Value = "";
                                    if (MinGuiH < CurGuiValue)
                                        MinGuiH = CurGuiValue;
                                    if (MaxGuiH > CurGuiValue)
                                        MaxGuiH = CurGuiValue;
                                    CmdDelete.ExecuteNonQuery();
                                }
                            }
                            if (m_FVCManage != null)
                            {
                                //保存预测方案预警信息
                                OIMSWorkFaceAlertInfo CurAlertInfo = new OIMSWorkFaceAlertInfo(
                                                            (IWorkFace)m_CurWorkFaceInfo, (int)m_FVCManage.OperLogID);
                                CurAlertInfo.FunSetGuiAlertPara(CurSecGui, MinGuiH, MaxGuiH, BoreFinishDate);
                                CurAlertInfo.Save();
                            }

                        }
                        catch
                        {
                            // With two or more indexes any error here propagates to the outer
                            // catch, which rolls back the main index rows as well.
                            if (m_CurUsedGuiInfoList.Count > 1) throw;
                        }

                        // Both index blocks commit together, and only after all their inserts
                        // succeeded.
                        CurTransaction.Commit();
                        conn.Close();
                    }
                    catch (Exception)
                    {
                        // After a rollback the method returns false, so the caller shows its
                        // error message for this step.
                        CurTransaction.Rollback(); conn.Close();
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes or updates the general record for cycle, face and group, reads its RID back, and
        /// replaces all its sheet rows with fresh grid blobs. It also copies lengths and distances
        /// from fixed cells onto the cycle manager. It returns false on any failure.
        /// </summary>
        private bool SaveForecastGeneralInfo(double dblAvgCoalThick,
            string GaugerName, SortedList<int, string> RemarkList, out int NewGeneralRID, 
            out int DeleteGeneralRID)
        {
            NewGeneralRID = -1; DeleteGeneralRID = -1;
            string Measures = "";
            try
            {
                //获取距离基准点的距离
                Grid CurGrid = m_SheetBoreAllotList.Values[0].Value;
                // The distance comes from cell (2, 15) of sheet 0, and the two lengths from cells
                // (2, 6) and (3, 6) of the same sheet.
                Cell CurCell = CurGrid.Cell(2, CBottomSupportRowIdx);
                double dblDistance = CurCell.DoubleValue;
                //获取工作面的支掩推移长度
                CurCell = CurGrid.Cell(2, 6);
                m_FVCManage.MTunLength = CurCell.DoubleValue;
                CurCell = CurGrid.Cell(3, 6);
                m_FVCManage.WTunLength = CurCell.DoubleValue;

                // Always 1 here; it is written into both the insert and the update.
                int HasTable = 1;
                //获取曝光采取的措施值
                try
                {
                    // Builds one entry per bore with a non-blank remark. Bore number 3 with remark
                    // "abc" gives "3号钻孔abc;", and blank remarks are skipped. The list is keyed by
                    // BoreNum. An error stops the loop but keeps what was built so far.
                    for (int i = 0; i < RemarkList.Count; i++)
                    {
                        string CurMesage = RemarkList.Values[i];
                        string BoreName = RemarkList.Keys[i].ToString();
                        if (CurMesage.Trim() != "")
                            Measures += BoreName + "号钻孔" + CurMesage + ";";
                    }
                }
                catch
                {
                }

                //开始提交数据
                using (SqlConnection conn = new
                    SqlConnection(SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    conn.Open();
                    SqlTransaction CurTransaction = conn.BeginTransaction();

                    try
                    {
                        bool HasRecord = false;
                        string g = ZipName.ZipClassName.GetLayerFullName(ZipName.EnumLayerName.e_UIOrderGeneralReport);
                        string strSheetLayerName = ZipName.ZipClassName.GetLayerFullName
                            (ZipName.EnumLayerName.e_SaftyFVCReportSheet);
                        string strCmdStr = "SELECT RID FROM " + g +
                   " WHERE OperationLogID=" + m_LatestWorkLogID.ToString() + " AND FaceID=@FaceID" +
                   " AND GroupID=" + m_BoreGroupID.ToString();
                        SqlCommand CmdInsert = new SqlCommand(strCmdStr, conn, CurTransaction);
                        CmdInsert.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
                        object CurRecordRID = CmdInsert.ExecuteScalar();
                        CmdInsert.Parameters.Clear();
                        if (CurRecordRID != null && !string.IsNullOrEmpty(CurRecordRID.ToString()))
                        {
                            HasRecord = true;
                            // The existing RID decides between update and insert. DeleteGeneralRID
                            // is also passed on so SaveForecastGuiValues removes the old index
                            // rows.
                            DeleteGeneralRID = (int)CurRecordRID;
                        }

                        if (HasRecord)
                        {
                            // The update also matches BoreUseType. The read-back filters on cycle,
                            // face and use type but not group, and takes the row with the latest
                            // RcdTime, which this statement has just set to GETDATE().
                            strCmdStr = "UPDATE " + g +
                            " SET BoreCount=@BoreCount,WorkFaceCoalThickness=@CoalThick,DistanceToRefPoint=@DistanceToRefPoint" +
                            ",GaugerName=@GaugerName,GaugerDate=@GaugerDate,OperatorID=@OperatorID,RcdTime=GETDATE(),HasTable=@HasTable,Measures=@Measures" +
                            " WHERE OperationLogID=@WorkLogID AND FaceID=@FaceID " +
                            " AND BoreUseType=@BoreUseType AND GroupID=@GroupID; SELECT TOP 1 RID FROM " + g +
                            " WHERE OperationLogID=@WorkLogID AND FaceID=@FaceID AND BoreUseType=@BoreUseType " +
                            " ORDER BY RcdTime DESC";
                        }
                        else
                        {
                            strCmdStr = "INSERT INTO " + g +
                            "(OperationLogID,FaceID,BoreUseType,BoreCount,GroupID,WorkFaceCoalThickness,DistanceToRefPoint,GaugerName,GaugerDate,OperatorID,RcdTime,HasTable,Measures) " +
                            " VALUES(@WorkLogID,@FaceID,@BoreUseType,@BoreCount,@GroupID,@CoalThick,@DistanceToRefPoint,@GaugerName,@GaugerDate,@OperatorID,GETDATE(),@HasTable,@Measures); " +
                            "SELECT TOP 1 RID FROM " + g + " WHERE OperationLogID=@WorkLogID AND FaceID=@FaceID" +
                            " AND BoreUseType=@BoreUseType " +
                            " ORDER BY RcdTime DESC";
                        }
                        CmdInsert.CommandText = strCmdStr;
                        CmdInsert.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
                        CmdInsert.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
                        CmdInsert.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)m_BoreUseType;
                        CmdInsert.Parameters.Add("@BoreCount", SqlDbType.Int).Value = m_AllBoreInfoList.Count;
                        CmdInsert.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
                        CmdInsert.Parameters.Add("@CoalThick", SqlDbType.Float).Value = dblAvgCoalThick;
                        CmdInsert.Parameters.Add("@DistanceToRefPoint", SqlDbType.Float).Value = dblDistance;
                        CmdInsert.Parameters.Add("@GaugerName", SqlDbType.VarChar).Value = GaugerName;
                        CmdInsert.Parameters.Add("@GaugerDate", SqlDbType.SmallDateTime).Value = m_BoreFinishDate;
                        CmdInsert.Parameters.Add("@OperatorID", SqlDbType.VarChar).Value = m_UserLoginID;
                        CmdInsert.Parameters.Add("@HasTable", SqlDbType.Int).Value = HasTable;
                        CmdInsert.Parameters.Add("@Measures", SqlDbType.VarChar).Value = Measures;
                        object ExistsRecord = CmdInsert.ExecuteScalar();
                        // The unboxing cast throws when no row came back. The outer catch then
                        // returns false without an explicit rollback.
                        NewGeneralRID = (int)ExistsRecord;

                        // Old sheet rows are removed only when the record existed before. A new
                        // record has no sheets yet.
                        if (DeleteGeneralRID != -1)
                        {
                            strCmdStr = "DELETE FROM " + strSheetLayerName + " WHERE GeneralRID=" + DeleteGeneralRID.ToString();
                            CmdInsert.CommandText = strCmdStr;
                            CmdInsert.Parameters.Clear();
                            CmdInsert.ExecuteNonQuery();
                        }
                        strCmdStr = "INSERT INTO " + strSheetLayerName +
                            "(GeneralRID,SheetType,SheetNum,CurBoreCount,CurBoreIDList,SourceSheet,RcdTime)" +
                            " VALUES(@GeneralRID,@SheetType,@SheetNum,@CurBoreCount,@CurBoreIDList,@SourceSheet,GETDATE())";
                        CmdInsert.CommandText = strCmdStr;
                        CmdInsert.Parameters.Clear();
                        CmdInsert.Parameters.Add("@GeneralRID", SqlDbType.Int).Value = NewGeneralRID;
                        CmdInsert.Parameters.Add("@SheetType", SqlDbType.Int);
                        CmdInsert.Parameters.Add("@SheetNum", SqlDbType.Int);
                        CmdInsert.Parameters.Add("@CurBoreCount", SqlDbType.Int);
                        CmdInsert.Parameters.Add("@CurBoreIDList", SqlDbType.VarChar);
                        CmdInsert.Parameters.Add("@SourceSheet", SqlDbType.Image);
                        for (int i = 0; i < m_SheetBoreAllotList.Count; i++)
                        {
                            EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;
                            Grid CurSheet = m_SheetBoreAllotList.Values[i].Value;
                            // Only OHead and foot sheets carry the two distance cells, at row 44
                            // or 48 and columns 44 and 54. When several sheets match, the last one
                            // in order wins.
                            switch (CSheetType)
                            {
                                case EnumOutburstSheetType.OHeadSheet:
                                    CurCell = CurSheet.Cell(44, 44);
                                    m_FVCManage.PermitDis = CurCell.DoubleValue;
                                    CurCell = CurSheet.Cell(44, 54);
                                    m_FVCManage.LimitDis = CurCell.DoubleValue;
                            break;
                                case EnumOutburstSheetType.FootSheet :
                                    CurCell = CurSheet.Cell(48, 44);
                                    m_FVCManage.PermitDis = CurCell.DoubleValue;
                                    CurCell = CurSheet.Cell(48, 54);
                                    m_FVCManage.LimitDis = CurCell.DoubleValue;
                                    break;
                            }
                            int CurCount = m_SheetBoreAllotList.Values[i].Key;
                            string strCurBoreIDList = string.Empty;
                            for (int j = 0; j < m_BoreSheetAllotList.Count; j++)
                            {
                                int nCurSheetIdx = m_BoreSheetAllotList.Values[j];
                                if (nCurSheetIdx == i)
                                {
                                    int nReportIdx = m_BoreSheetAllotList.Keys[j];
                                    strCurBoreIDList += "," + nReportIdx.ToString();
                                }
                            }
                            if (strCurBoreIDList.Length > 0)
                                strCurBoreIDList = strCurBoreIDList.Substring(1);

                            byte[] CurSheetBlob = new byte[] { };
                            // The blob is taken with white backgrounds, and the colors are
                            // restored right after, whether the save succeeded or not.
                            ProcessGridPrintCtrl(i, true);
                            if (!OIMSOutburstSheetUtil.SaveFlexFileToBlod(CurSheet, out CurSheetBlob))
                            {
                                ProcessGridPrintCtrl(i, false);
                                CurTransaction.Rollback(); conn.Close();
                                return false;
                            }
                            ProcessGridPrintCtrl(i, false);

                            CmdInsert.Parameters["@SheetType"].Value = (int)CSheetType;
                            CmdInsert.Parameters["@SheetNum"].Value = i;
                            CmdInsert.Parameters["@CurBoreCount"].Value = CurCount;
                            CmdInsert.Parameters["@CurBoreIDList"].Value = strCurBoreIDList;
                            CmdInsert.Parameters["@SourceSheet"].Value = CurSheetBlob;
                            
                            if (CmdInsert.ExecuteNonQuery() == 0)
                            {
                                CurTransaction.Rollback(); conn.Close();
                                return false;
                            }
                        }
                        CurTransaction.Commit();
                        conn.Close();
                    }
                    finally
                    {
                        // The connection is closed and disposed on both the commit and the
                        // rollback paths.
                        conn.Dispose();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rewrites the six bore cells of every bore row from the current drill data and then
        /// reloads the sketch. Bores are numbered across sheets with a running offset: with 13
        /// bores on sheet 0, bore j = 2 on sheet 1 is position 15 in the BoreID-ordered drill list.
        /// </summary>
        private bool CheckAndUpdateBoreInfo()
        {
            try
            {
                int BoreCountBefore = 0;
                for (int i = 0; i < m_SheetInfoList.Count; i++)
                {
                    EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;
                    Grid CurSheet = m_SheetBoreAllotList.Values[i].Value;
                    int BoreCount = m_SheetBoreAllotList.Values[i].Key;

                    for (int j = 0; j < m_SheetBoreAllotList.Values[i].Key; j++)
                    {
                        IDrill CurBoreInfo = null;

                        int CurBoreIdx = BoreCountBefore + j;
                        if (m_AllBoreInfoList.Count < CurBoreIdx)
                            throw new Exception("钻孔在表单中分配错误");
                        CurBoreInfo = m_AllBoreInfoList.Values[CurBoreIdx];

                        int CurRow = 0;
                        if (CSheetType == EnumOutburstSheetType.HeadSheet ||
                            (CSheetType == EnumOutburstSheetType.OHeadSheet))
                            CurRow = CHeadTopDepthValueRowIdx + 2 * (j);
                        else
                            CurRow = CFootTopDepthValueRowIdx + 2 * (j);

                        Cell CurCell = CurSheet.Cell(CurRow, 2);
                        CurCell.Text = CurBoreInfo.BoreName;
                        CurCell = CurSheet.Cell(CurRow, 3);
                        CurCell.Text = CurBoreInfo.BoreDepth.ToString();
                        CurCell = CurSheet.Cell(CurRow, 4);
                        CurCell.Text = CurBoreInfo.BoreR.ToString();
                        CurCell = CurSheet.Cell(CurRow, 5);
                        CurCell.Text = CurBoreInfo.BoreQJ.ToString();
                        CurCell = CurSheet.Cell(CurRow, 6);
                        // Bore dates are shown as month/day without the year; 7 March becomes
                        // "3/7".
                        string BoreDate = CurBoreInfo.BoreDate.Month.ToString() + "/" +
                            CurBoreInfo.BoreDate.Day.ToString();
                        CurCell.Text = BoreDate;
                        CurCell = CurSheet.Cell(CurRow, 7);
                        // A class of two or more characters is cut to its first character, so "AB"
                        // becomes "A". Shorter values are shown as they are.
                        if (CurBoreInfo.Class.Length >= 2)
                            CurCell.Text = CurBoreInfo.Class.Substring(0, 1);
                        else
                            CurCell.Text = CurBoreInfo.Class;
                    }
                    BoreCountBefore += BoreCount;
                }
                return LoadBoreSketchMap();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Switches one sheet between print colors and screen colors. True paints editable cells
        /// and locked ranges white. False paints them yellow and gray. Callers wrap every
        /// serialization in a true and false pair. Sheets without entries in the two lists are left
        /// unchanged.
        /// </summary>
        private void ProcessGridPrintCtrl(int SheetGridIdx, bool WillPrintPreview)
        {
            //2、打印前需要钻孔的输入变成白色，打印完再变成灰度色
            if (WillPrintPreview)
            {
                //如果是用户可输入的范围也需要将其颜色置为白色
                if (m_SheetEditCellList.ContainsKey(SheetGridIdx))
                {
                    List<Cell> CurEditList = m_SheetEditCellList[SheetGridIdx];
                    foreach (Cell c in CurEditList)
                    {
                        c.BackColor = CPrintInputRangeColor;
                    }
                }

                if (m_SheetNoEditRangeList.ContainsKey(SheetGridIdx))
                {
                    List<Range> CNoEditRangeList = m_SheetNoEditRangeList[SheetGridIdx];
                    foreach (Range c in CNoEditRangeList)
                    {
                        c.BackColor = CPrintInputRangeColor;
                    }
                }
            }
            else
            {
                if (m_SheetEditCellList.ContainsKey(SheetGridIdx))
                {
                    List<Cell> CurEditList = m_SheetEditCellList[SheetGridIdx];
                    foreach (Cell c in CurEditList)
                    {
                        c.BackColor = CEditInputRangeColor;
                    }
                }

                if (m_SheetNoEditRangeList.ContainsKey(SheetGridIdx))
                {
                    List<Range> CNoEditRangeList = m_SheetNoEditRangeList[SheetGridIdx];
                    foreach (Range c in CNoEditRangeList)
                    {
                        c.BackColor = CNoInputRangeColor;
                    }
                }
            }
        }

        /// <summary>
        /// 根据钻孔个数将钻孔号分配到表单,每个表保存钻孔个数和对应在钻孔列表中的序号
        /// </summary>
        /// <param name="BoreCount">钻孔个数</param>
        /// <returns>表单列表</returns>
        private SortedList<int, KeyValuePair<EnumOutburstSheetType, string>> AllotBoreAndCreateGrid(int BoreCount)
        {
            // Splits BoreCount bores into sheets, creates one tab and grid for each, and returns
            // each sheet's type and title. Up to 9 bores give a single OHead sheet. Otherwise
            // ceil(BoreCount / 27) head sheets take up to 13 each, mid sheets may follow, and a
            // foot sheet takes the rest. With 30 bores: 13, 13, then a foot sheet with 4.
            SortedList<int, KeyValuePair<EnumOutburstSheetType, string>> CResult = new SortedList
               <int, KeyValuePair<EnumOutburstSheetType, string>>();
            try
            {
                if (m_SheetBoreAllotList.Count > 0)
                {
                    m_SheetBoreAllotList.Clear();
                }
                // Starts from an empty tab control, so tabs left from an earlier build or a failed
                // draft load disappear.
                tabCtrlMain.TabPages.Clear();
                string strSheetFixTitle = "";
                Grid pGrid = null;
                int nSumBoreCount = 0;

                if (BoreCount <= COHeadMaxBoreCount)
                {
                    strSheetFixTitle = CSheetCapation;
                    EnumOutburstSheetType CSheetType = EnumOutburstSheetType.OHeadSheet;
                    CResult.Add(0, new KeyValuePair<EnumOutburstSheetType, string>(CSheetType, strSheetFixTitle));
                    pGrid = FunNewGrid(strSheetFixTitle);
                    m_SheetBoreAllotList.Add(0, new KeyValuePair<int, Grid>(BoreCount, pGrid));
                }
                else
                {
                    int CurHeadSheetCount = 0;
                    CurHeadSheetCount = (BoreCount + CSuttportCountPerSheet - 1) / CSuttportCountPerSheet;

                    for (int i = 0; i < CurHeadSheetCount; i++)
                    {
                        EnumOutburstSheetType CSheetType = EnumOutburstSheetType.HeadSheet;
                        strSheetFixTitle = CSheetCapation + "表"+OIMSOutburstSheetUtil.
                            CUpperSheetPostfixNum[i];
                        CResult.Add(i, new KeyValuePair<EnumOutburstSheetType, string>(CSheetType, strSheetFixTitle));
                        pGrid = FunNewGrid(strSheetFixTitle);
                        int CurBoreCount = 0;
                        // Each head sheet takes 13 bores while more remain beyond it, else the
                        // remainder. With 10 bores the single head sheet takes all 10, and the
                        // foot sheet below gets 0.
                        if (BoreCount - (i + 1) * CHeadMaxBoreCount > 0)
                            CurBoreCount = CHeadMaxBoreCount;
                        else
                            CurBoreCount = BoreCount - i* CHeadMaxBoreCount;
                        m_SheetBoreAllotList.Add(i, new KeyValuePair<int, Grid>(CurBoreCount,
                            pGrid));
                        nSumBoreCount += CurBoreCount;
                    }
                    //中间表数目的计算应该以桩柱数目为准,扣除掉中心成果的表头再进行计算
                    int CurCount = BoreCount - CurHeadSheetCount * CHeadMaxBoreCount - CFootMaxBoreCount;
                    int CurBoreIdx = BoreCount - CurHeadSheetCount * CHeadMaxBoreCount;
                    int CurMidSheetCount = 0;
                    int CurMidIdx = 0;
                    if (CurCount > 0)
                    {
                        // Mid sheets are needed only when more than 19 bores remain after the head
                        // sheets. With 60 bores 21 remain; 21 % 23 = 21 > 19, so (21 + 23) / 23 =
                        // 1 mid sheet.
                        if (CurBoreIdx % CMidMaxBoreCount > CFootMaxBoreCount)
                            CurMidSheetCount = (CurBoreIdx + CMidMaxBoreCount) / CMidMaxBoreCount;
                        else
                            CurMidSheetCount = CurBoreIdx / CMidMaxBoreCount;

                        for (CurMidIdx = 0; CurMidIdx < CurMidSheetCount; CurMidIdx++)
                        {
                            strSheetFixTitle = CSheetCapation + "表" + OIMSOutburstSheetUtil.
                                CUpperSheetPostfixNum[CurHeadSheetCount + CurMidIdx];
                            EnumOutburstSheetType CSheetType = EnumOutburstSheetType.MidSheet;
                            CResult.Add(CurHeadSheetCount + CurMidIdx, new KeyValuePair<EnumOutburstSheetType, string>
                                (CSheetType, strSheetFixTitle));

                            int CurMidBore = 0;
                            if (CurMidIdx + 1 < CurMidSheetCount)
                                CurMidBore = CMidMaxBoreCount;
                            else
                            {
                                // The last mid sheet gets the bores still unassigned less the
                                // foot sheet's 19. With 60 bores, 21 - 19 = 2. With 81 bores, 42 - 19 = 23.
                                CurMidBore = BoreCount - nSumBoreCount - CFootMaxBoreCount;
                            }
                            pGrid = FunNewGrid(strSheetFixTitle);
                            m_SheetBoreAllotList.Add(CurHeadSheetCount + CurMidIdx,
                                new KeyValuePair<int, Grid>(CurMidBore, pGrid));
                            nSumBoreCount += CurMidBore;
                        }
                    }
                    // After the mid loop CurMidIdx equals the mid sheet count, or 0 when there are
                    // none, so the foot sheet always takes the next index.
                    strSheetFixTitle = CSheetCapation + "表" + OIMSOutburstSheetUtil.
                        CUpperSheetPostfixNum[CurHeadSheetCount + CurMidIdx];

                    EnumOutburstSheetType CurFootSheetType = EnumOutburstSheetType.FootSheet;
                    CResult.Add(CurHeadSheetCount + CurMidIdx, new KeyValuePair<EnumOutburstSheetType, string>
                        (CurFootSheetType, strSheetFixTitle));
                    pGrid = FunNewGrid(strSheetFixTitle);
                    // The foot sheet gets every bore not yet assigned, never fewer than 0.
                    if (BoreCount - nSumBoreCount < 0) nSumBoreCount = 0;
                    else nSumBoreCount = BoreCount - nSumBoreCount;
                    m_SheetBoreAllotList.Add(CurHeadSheetCount + CurMidIdx,
                        new KeyValuePair<int, Grid>(nSumBoreCount, pGrid));
                }
                return CResult;
            }
            catch
            {
                // On an exception the sheets added so far are returned, and the grid list keeps
                // the same partial content.
                return CResult;
            }
        }

        /// <summary>
        /// Adds a tab with a 2×2 placeholder grid that the template load later replaces, and
        /// attaches the click handler. Tabs are added in sheet order, so the tab index equals the
        /// sheet index.
        /// </summary>
        private Grid FunNewGrid(string strSheetFixTitle)
        {
            TabPage pTab = new TabPage(strSheetFixTitle);
            tabCtrlMain.TabPages.Add(pTab);
            Grid pGrid = new Grid();
            pGrid.Click += new Grid.ClickEventHandler(ActiveSheetGrid_Click);
            pGrid.Dock = DockStyle.Fill;
            pGrid.Rows = 2;
            pGrid.Cols = 2;
            pGrid.SelectionMode = SelectionModeEnum.Free;
            pTab.Controls.Add(pGrid);
            return pGrid;
        }

        /// <summary>
        /// Maps a grid row to a BoreID. Both rows of a bore give the same position by integer
        /// division: on a head sheet rows 24 and 25 both give (24 - 20) / 2 = 2. An unknown sheet
        /// key or any error returns -1.
        /// </summary>
        private int GetBoreIDFromUIGrid(int CurSheetIdx, int FullRowIdx)
        {
            try
            {
                EnumOutburstSheetType CurSheetType = m_SheetInfoList[CurSheetIdx].Key;

                int CurTopRow = 0;
                if (CurSheetType == EnumOutburstSheetType.HeadSheet ||
                    (CurSheetType == EnumOutburstSheetType.OHeadSheet))
                    CurTopRow = CHeadTopDepthValueRowIdx;
                else CurTopRow = CFootTopDepthValueRowIdx;

                int CurRowIdx = (FullRowIdx - CurTopRow) / 2;
                // The offset is the sum of the bore counts on the earlier sheets. The result
                // indexes the BoreIDs in ascending order. With 13 bores on sheet 0, sheet 1,
                // position 2 gives the 16th smallest BoreID. Past the end, the method returns -1.
                int CurBoreIdx = CurRowIdx;
                for (int k = 0; k < CurSheetIdx; k++)
                    CurBoreIdx += m_SheetBoreAllotList.Values[k].Key;
                if (CurBoreIdx < m_BoreSheetAllotList.Count)
                {
                    return m_BoreSheetAllotList.Keys[CurBoreIdx];
                }
                else return -1;
            }
            catch (Exception)
            { return -1; }
        }

        /// <summary>
        /// Loads the template matching each sheet's type into its grid. It writes the first two
        /// index names two rows above the first bore row, then rebuilds the editable cell list of
        /// every sheet from the cells the template does not paint white. A failing template stops
        /// the loop and returns false.
        /// </summary>
        private bool LoadInputSheetTemplet()
        {
            try
            {
                bool CSheetTempLetResult = false;
                int StartRow = 0;
                string guiname = "";
                for (int i = 0; i < m_CurUsedGuiInfoList.Count; i++)
                {
                    // At most two index names are listed. With "K1" and "S" the text is ",K1,S",
                    // leading comma included, in the names' original case.
                    if (i > 1) break;
                    IGuiBase g = m_CurUsedGuiInfoList.Values[i];
                    guiname += "," + g.GuiEnName;
                }
                for (int i = 0; i < m_SheetInfoList.Count; i++)
                {
                    EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;
                    Grid pGrid = m_SheetBoreAllotList.Values[i].Value;

                    switch (CSheetType)
                    {
                        case EnumOutburstSheetType.FootSheet:
                            CSheetTempLetResult = OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(pGrid, CFootSheetTempletName);
                            StartRow = CFootTopDepthValueRowIdx;
                            break;
                        case EnumOutburstSheetType.HeadSheet:
                            CSheetTempLetResult =
                                OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(pGrid, CHeadSheetTempletName);
                            StartRow = CHeadTopDepthValueRowIdx;
                            break;
                        case EnumOutburstSheetType.MidSheet:
                            CSheetTempLetResult =
                                OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(pGrid, CMidSheetTempletName);
                            StartRow = CFootTopDepthValueRowIdx;
                            break;
                        case EnumOutburstSheetType.OHeadSheet:
                            CSheetTempLetResult =
                                OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(pGrid, COHeadSheetTempletName);
                            StartRow = CHeadTopDepthValueRowIdx;
                            break;
                        default:
                            break;
                    }

                    if (!CSheetTempLetResult) throw new Exception("从采煤工作面突出预测表单" +
                            "模板加载到用户界面失败,请与开发商联系");

                    // Two rows above the first bore row: 18 on head and OHead sheets, 2 on mid and
                    // foot sheets.
                    StartRow -= 2;
                    if (StartRow > 0)
                    {
                        Cell ds = pGrid.Cell(StartRow, CGuiNameColIdx);
                        ds.Text = guiname;
                    }
                }

                m_SheetEditCellList.Clear();
                for (int i = 0; i < m_SheetBoreAllotList.Count; i++)
                {
                    Grid pGrid = m_SheetBoreAllotList.Values[i].Value;
                    List<Cell> CurValidInputCellList = new List<Cell>();
                    // Row 0 and column 0 are skipped, so only cells from (1, 1) on can become
                    // input cells.
                    for (int j = 1; j < pGrid.Rows; j++)
                    {
                        for (int k = 1; k < pGrid.Cols; k++)
                        {
                            Cell c = pGrid.Cell(j, k);
                            if (c.BackColor != System.Drawing.Color.White)
                                CurValidInputCellList.Add(c);
                        }
                    }
                    m_SheetEditCellList.Add(i, CurValidInputCellList);
                    // The grid's own background is set white, while non-white template cells keep
                    // their color until ProcessGridPrintCtrl repaints them.
                    pGrid.BackColor = CPrintInputRangeColor;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fills each sheet's bore rows, title and, on head sheets, the earliest bore date. It then
        /// grays and locks the rows below the last bore and drops those cells from the editable
        /// list. It returns BoreID to sheet index, which becomes m_BoreSheetAllotList. Errors show
        /// a message and return what was built so far.
        /// </summary>
        private SortedList<int, int> LoadWorkFaceInfoToSheet(WorkFaceBase CurWorkFaceBaseInfo)
        {
            SortedList<int, int> CResult = new SortedList<int, int>();
            try
            {
                m_BoreSheetAllotList.Clear();
                m_SheetNoEditRangeList.Clear();

                int boreidx = 0;
                for (int i = 0; i < m_SheetInfoList.Count; i++)
                {
                    EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;
                    Grid CurSheet = m_SheetBoreAllotList.Values[i].Value;
                    Cell CurCell = null;
                    DateTime BoreDate = CMinTime;
                    int CurBoreCount = m_SheetBoreAllotList.Values[i].Key;
                    for (int j = 0; j < m_SheetBoreAllotList.Values[i].Key; j++)
                    {
                        IDrill CurBoreInfo = null;

                        int CurBoreIdx = boreidx + j;
                        if (m_AllBoreInfoList.Count < CurBoreIdx)
                            throw new Exception("钻孔在表单中分配错误");
                        CurBoreInfo = m_AllBoreInfoList.Values[CurBoreIdx];

                        // BoreDate restarts for every sheet, so each head sheet shows the earliest
                        // date among its own bores only.
                        if (CurBoreInfo.BoreDate < BoreDate)
                            BoreDate = CurBoreInfo.BoreDate;
                        CResult.Add(CurBoreInfo.BoreID, i);

                        int CurRow = 0;
                        if (CSheetType == EnumOutburstSheetType.HeadSheet ||
                            (CSheetType == EnumOutburstSheetType.OHeadSheet))
                            CurRow = CHeadTopDepthValueRowIdx + 2 * (j);
                        else
                            CurRow = CFootTopDepthValueRowIdx + 2 * (j);

                        CurCell = CurSheet.Cell(CurRow, 2);
                        CurCell.Text = CurBoreInfo.BoreName;
                        CurCell = CurSheet.Cell(CurRow, 3);
                        CurCell.Text = CurBoreInfo.BoreDepth.ToString();
                        CurCell = CurSheet.Cell(CurRow, 4);
                        CurCell.Text = CurBoreInfo.BoreR.ToString();
                        CurCell = CurSheet.Cell(CurRow, 5);
                        CurCell.Text = CurBoreInfo.BoreQJ.ToString();
                        CurCell = CurSheet.Cell(CurRow, 6);
                        string sd = CurBoreInfo.BoreDate.Month.ToString() + "/" +
                            CurBoreInfo.BoreDate.Day.ToString();
                        CurCell.Text = sd;
                        CurCell = CurSheet.Cell(CurRow, 7);
                        if (CurBoreInfo.Class.Length >= 2)
                            CurCell.Text = CurBoreInfo.Class.Substring(0, 1);
                        else
                            CurCell.Text = CurBoreInfo.Class;
                    }
                    boreidx += CurBoreCount;
                    if (CSheetType == EnumOutburstSheetType.OHeadSheet ||
                        CSheetType == EnumOutburstSheetType.HeadSheet)
                    {
                        // Title is the work face name followed by the sheet title and is locked.
                        // GridExport offers this text as the export file name.
                        string strSheetCapation = CurWorkFaceBaseInfo.WorkFaceName +
                            m_SheetInfoList[i].Value;
                        CurCell = CurSheet.Cell(1, 1);
                        CurCell.Text = strSheetCapation;
                        CurCell.Locked = true;
                        CurCell = CurSheet.Cell(2, 40);
                        CurCell.Text = BoreDate.Year.ToString();
                        CurCell = CurSheet.Cell(2, 46);
                        CurCell.Text = BoreDate.Month.ToString();
                        CurCell = CurSheet.Cell(2, 50);
                        CurCell.Text = BoreDate.Day.ToString();
                    }
                    else
                    {
                        string strSheetCapation = CurWorkFaceBaseInfo.WorkFaceName +
                            m_SheetInfoList[i].Value;
                        CurCell = CurSheet.Cell(1, 1);
                        CurCell.Text = strSheetCapation;
                        CurCell.Locked = true;
                    }
                }

                //将表单不需要输入的范围弄灰白并给予锁定
                for (int i = 0; i < m_SheetInfoList.Count; i++)
                {
                    EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;
                    Grid CurSheet = m_SheetBoreAllotList.Values[i].Value;
                    int CBoreCount = m_SheetBoreAllotList.Values[i].Key;

                    Range CurRange = null;

                    // The locked block runs from the first unused bore row to a fixed last row for
                    // each type: 45 on head, 37 on OHead, 49 on mid and 41 on foot sheets. A head
                    // sheet with 4 bores locks rows 28 to 45, from column 2 to the last column.
                    if (CSheetType == EnumOutburstSheetType.HeadSheet)
                    {
                        if (CBoreCount == CHeadMaxBoreCount)
                        { CurRange = null; }
                        else
                        {
                            CurRange = CurSheet.Range(CHeadTopDepthValueRowIdx + 2 * CBoreCount,
                                2, 45, CurSheet.Cols - 1);
                            CurRange.BackColor = CNoInputRangeColor;
                            CurRange.Locked = true;
                        }
                    }
                    else if (CSheetType == EnumOutburstSheetType.OHeadSheet)
                    {
                        // 9 is the OHead capacity, the same value as COHeadMaxBoreCount.
                        if (CBoreCount == 9)
                        { CurRange = null; }
                        else
                        {
                            CurRange = CurSheet.Range(CHeadTopDepthValueRowIdx + 2 * CBoreCount,
                                2, 37, CurSheet.Cols - 1);
                            CurRange.BackColor = CNoInputRangeColor;
                            CurRange.Locked = true;
                        }
                    }
                    else if (CSheetType == EnumOutburstSheetType.MidSheet)
                    {
                        if (CBoreCount == CMidMaxBoreCount)
                        { CurRange = null; }
                        else
                        {
                            CurRange = CurSheet.Range(CFootTopDepthValueRowIdx + 2 * CBoreCount,
                                2, 49, CurSheet.Cols - 1);
                            CurRange.BackColor = CNoInputRangeColor;
                            CurRange.Locked = true;
                        }
                    }
                    else
                    {
                        if (CBoreCount == CFootMaxBoreCount)
                        { CurRange = null; }
                        else
                        {
                            CurRange = CurSheet.Range(CFootTopDepthValueRowIdx + 2 * CBoreCount,
                                2, 41, CurSheet.Cols - 1);
                            CurRange.BackColor = CNoInputRangeColor;
                            CurRange.Locked = true;
                        }
                    }

                    if (CurRange != null)
                    {
                        List<Range> CurNoInputRange = new List<Range>();
                        CurNoInputRange.Add(CurRange);
                        m_SheetNoEditRangeList.Add(i, CurNoInputRange);

                        // LoadInputSheetTemplet created a list for every sheet, so this lookup has
                        // an entry when that method ran first.
                        List<Cell> CurValidInputCellList = m_SheetEditCellList[i];

                        foreach (Cell c in CurValidInputCellList)
                        {
                            foreach (Range r in CurNoInputRange)
                            {
                                // Cells inside the locked block are marked "-1" in Tag. The next
                                // loop keeps only cells whose Tag text is empty, so marked cells
                                // leave the editable list.
                                if (c.Row >= r.FirstRow && c.Row <= r.LastRow &&
                                    c.Col >= r.FirstCol && c.Col <= r.LastCol)
                                    c.Tag = "-1";
                            }
                        }
                        //移除操作使得列表中的tag值为-1的单元格消失了，新列表中目前只有可
                        //修改的单元格信息
                        List<Cell> CNewCellList = new List<Cell>();
                        foreach (Cell c in CurValidInputCellList)
                        {
                            if (string.IsNullOrEmpty(c.Tag.ToString()))
                                CNewCellList.Add(c);
                        }
                        m_SheetEditCellList[i] = CNewCellList;
                    }
                }
                return CResult;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("加载采煤工作面突出预测表单模板发生错误:\n" + Ex.Message,
                    Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return CResult;
            }
        }

        /// <summary>
        /// Takes the sketch image from m_FVCInfo, scales it with OIMSAPI.ZoomToImage, and centers
        /// it in cell (4, 3) of every head and OHead sheet. A null image or any other error returns
        /// false.
        /// </summary>
        private bool LoadBoreSketchMap()
        {
            try
            {
                System.Drawing.Image pImage = m_FVCInfo.FunGetImage(EnumDrawingViewType.edvtBoreHoleSketchMap);

                //将该图片的大小依据实际尺寸进行缩放
                pImage = OIMSAPI.ZoomToImage(pImage.Height, pImage.Width, pImage);

                for (int i = 0; i < m_SheetInfoList.Count; i++)
                {
                    EnumOutburstSheetType CSheetType =
                        m_SheetInfoList[i].Key;
                    Grid pUIGridResult = m_SheetBoreAllotList.Values[i].Value;

                    //仅仅打印当前表的图片
                    if (CSheetType == EnumOutburstSheetType.HeadSheet || CSheetType == EnumOutburstSheetType.OHeadSheet)
                    {
                        Cell CurCell = pUIGridResult.Cell(4, 3);
                        CurCell.SetFocus();
                        FlexCell.Image CRightImage = pUIGridResult.Images.Item(CBoreSketchKey);
                        if (CRightImage == null)
                        {
                            pUIGridResult.Images.Add(pImage, CBoreSketchKey);
                        }
                        CurCell.Alignment = FlexCell.AlignmentEnum.ImageAlignCenter;
                        CurCell.SetImage(CBoreSketchKey);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the bores into the per-column area in their layout order. Bore i goes to sheet i
        /// / 27, column 5 + 2 × (i % 27): name in row 15, WZ3 in row 16, and spacing in row 17, or
        /// WZ4 for the root bore. Columns after the last bore are then locked.
        /// </summary>
        private bool LoadBoreInfoToLevelArea()
        {
            try
            {
                //加载钻孔信息
                bool CIsDesc = false;
                ArrayList CRightOrderBoreNumArray = Drill.GetOrderBoreNumArray(m_BoreUseType,
                    m_LatestWorkLogID, m_CurWorkFaceInfo.WorkFaceCode, m_BoreGroupID, ref CIsDesc);

                Grid pGrid = null;
                // Without a layout order, rows 12–14, columns 5–58 of the first head sheet are
                // locked and the method returns false. It returns right after that first head
                // sheet.
                if (CRightOrderBoreNumArray == null || CRightOrderBoreNumArray.Count == 0)
                {
                    for (int i = 0; i < m_SheetBoreAllotList.Count; i++)
                    {
                        EnumOutburstSheetType CSheetType =
                         m_SheetInfoList[i].Key;
                        pGrid = m_SheetBoreAllotList.Values[i].Value;

                        if (CSheetType == EnumOutburstSheetType.HeadSheet)
                        {
                            Range r = pGrid.Range(CTopSuttportRowIdx, 5, 14, 58);
                            r.BackColor = CNoInputRangeColor;
                            r.Locked = true;
                            if (!m_SheetNoEditRangeList.ContainsKey(i))
                            {
                                List<Range> ListRang = new List<Range>();
                                ListRang.Add(r);
                                m_SheetNoEditRangeList.Add(i, ListRang);
                            }
                            else
                            {
                                this.m_SheetNoEditRangeList[i].Add(r);
                            }
                            return false;
                        }
                    }
                }

                //将位置排序
                int CRootBoreNum = -1;
                // The root bore is the first layout number when the order is descending and the
                // last one otherwise. Only it shows WZ4 instead of its spacing.
                if (CIsDesc)
                    CRootBoreNum = (int)CRightOrderBoreNumArray[0];
                else
                    CRootBoreNum =
                        (int)CRightOrderBoreNumArray[CRightOrderBoreNumArray.Count - 1];


                SortedList<int, int> CBoreNumListDic = new SortedList<int, int>();

                ArrayList m_CurRightOrderBoreEntityList = new ArrayList();
                foreach (IDrill CurBoreInfo in m_AllBoreInfoList.Values)
                {
                    // Maps each bore number in the layout order to its BoreID. The first drill
                    // with a given number wins.
                    int CurOrderBoreIdx = CRightOrderBoreNumArray.IndexOf(CurBoreInfo.BoreNum);
                    if (CurOrderBoreIdx != -1)
                    {
                        if (!CBoreNumListDic.ContainsKey(CurBoreInfo.BoreNum))
                            CBoreNumListDic.Add(CurBoreInfo.BoreNum, CurBoreInfo.BoreID);
                    }
                }

                //按照正确的布置顺序将钻孔实体加载到集合中
                for (int i = 0; i < CRightOrderBoreNumArray.Count; i++)
                {
                    int CurBoreNum = (int)CRightOrderBoreNumArray[i];
                    // A layout number with no matching drill makes this lookup throw, and the
                    // method returns false.
                    int CurBoreID = CBoreNumListDic[CurBoreNum];
                    IDrill CurBoreEntity = m_AllBoreInfoList[CurBoreID];
                    m_CurRightOrderBoreEntityList.Add(CurBoreEntity);
                }

                Cell CurCell = null;
                int nCurBoreCount = 0;
                //分配钻孔
                for (int i = 0; i < m_CurRightOrderBoreEntityList.Count; i++)
                {
                    Drill CurBottomBoreInfo =
                        (Drill)m_CurRightOrderBoreEntityList[i];

                    // Bore i = 30 lands on sheet 1 at column 5 + 2 × 3 = 11. The sheet is chosen
                    // by position, whatever that sheet's type is.
                    int CurSheetIdx = i / 27;
                    pGrid = m_SheetBoreAllotList.Values[CurSheetIdx].Value;
                    int StartRow = 15, StartCol = 5 + i % 27 * 2;
                    CurCell = pGrid.Cell(StartRow, StartCol);
                    CurCell.Text = CurBottomBoreInfo.BoreName;
                    StartRow++;
                    CurCell = pGrid.Cell(StartRow, StartCol);
                    CurCell.Text = CurBottomBoreInfo.BoreWZ3.ToString();
                    StartRow++;
                    CurCell = pGrid.Cell(StartRow, StartCol);

                    if (CRootBoreNum == CurBottomBoreInfo.BoreNum)
                        CurCell.Text = CurBottomBoreInfo.BoreWZ4.ToString();
                    else
                        CurCell.Text = CurBottomBoreInfo.BoreSpace.ToString();
                }

                // With 30 bores the last sheet is 1 and 3 columns are used, so rows 12–14, columns
                // 11–58 are locked. When the count is a multiple of 27 the remainder is 0 and
                // nothing is locked.
                int CSheetCount = m_CurRightOrderBoreEntityList.Count / 27;
                int LastSheetBorStart = m_CurRightOrderBoreEntityList.Count % 27;
                pGrid = m_SheetBoreAllotList.Values[CSheetCount].Value;
                Range CurNoInputRange = null;
                if (LastSheetBorStart > 0)
                {
                    int StartRow = 12, EndRow = 14, StartCol = 5 + LastSheetBorStart * 2, EndCol = 58;
                    CurNoInputRange = pGrid.Range(StartRow, StartCol, EndRow, EndCol);
                }
                if (CurNoInputRange != null)
                {
                    CurNoInputRange.BackColor = CNoInputRangeColor;
                    CurNoInputRange.Locked = true;
                    if (!m_SheetNoEditRangeList.ContainsKey(CSheetCount))
                    {
                        List<Range> CurList = new List<Range>();
                        CurList.Add(CurNoInputRange);
                        m_SheetNoEditRangeList.Add(CSheetCount, CurList);
                    }
                    else m_SheetNoEditRangeList[CSheetCount].Add(CurNoInputRange);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool ValidateUIData(bool ShowError)
        {
            return true;
        }

        private bool CalcMaxK1AndS(out double MaxK1, out double MaxS)
        {
            MaxS = 0; MaxK1 = 0;
            return false;
        }

        private bool CalcMaxK1AndS(int CurBoreIdx, out double MaxK1, out double MaxS)
        {
            MaxS = 0; MaxK1 = 0;
            return false;
        }

        /// <summary>
        /// Averages rows 13 and 14 of the per-column area over all sheets. Only values above
        /// 0.00001 count. The walk stops after as many columns as there are drills. For row 13
        /// values 1.2, 0 and 1.8 the first average is (1.2 + 1.8) / 2 = 1.5. With no positive value
        /// an average stays 0.
        /// </summary>
        private bool GatherAvgLooseAndCoalThickFromUI(out double AvgLooseThick,
            out double AvgCoalThick)
        {
            AvgLooseThick = 0; AvgCoalThick = 0;
            try
            {
                int DateValidCount = 0; int CoalValidCount = 0; int GatherBoreIdx = 0;
                for (int i = 0; i < m_SheetBoreAllotList.Count; i++)
                {
                    EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;
                    Grid CurUIGridResult = m_SheetBoreAllotList.Values[i].Value;

                    int CurTopRow = 13;
                    for (int j = CStartSuppportColIdx; j < CEndSuttportColIdx; j += 2)
                    {
                        if (GatherBoreIdx >= m_AllBoreInfoList.Count) break;
                        GatherBoreIdx++;
                        Cell CurCell = null; double dblCurData = 0;

                        CurCell = CurUIGridResult.Cell(CurTopRow, j);
                        
                        dblCurData = CurCell.DoubleValue;
                        if (dblCurData > 0.00001)
                        {
                            DateValidCount++;
                            AvgLooseThick += dblCurData;
                        }

                        CurCell = CurUIGridResult.Cell(CurTopRow + 1, j);
                        
                        dblCurData = CurCell.DoubleValue;
                        if (dblCurData > 0.00001)
                        {
                            
                            CoalValidCount++;
                            AvgCoalThick += dblCurData;
                        }
                    }
                }

                if (DateValidCount > 0)
                    AvgLooseThick = AvgLooseThick / (double)DateValidCount;
                if (CoalValidCount > 0)
                    AvgCoalThick = AvgCoalThick / (double)CoalValidCount;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads, for every bore row pair, the first-row and second-row values keyed by depth, plus
        /// the remark in column 26. Values and lists are keyed by BoreID, remarks by BoreNum.
        /// Values within 0.00001 of zero are dropped. Any error, such as an unknown BoreID or a
        /// repeated BoreNum, returns false with whatever the lists hold.
        /// </summary>
        private bool GatherBoreK1AndSFromUI(out SortedList<int, SortedList<int, double>>
            FirstDepthValueList, out SortedList<int, SortedList<int, double>> SecDepthValueList,
            out SortedList<int, string> RemarkValueList)
        {
            FirstDepthValueList = new SortedList<int, SortedList<int, double>>();
            SecDepthValueList = new SortedList<int, SortedList<int, double>>();
            RemarkValueList = new SortedList<int, string>();

            try
            {
                Cell e;
                for (int i = 0; i < m_SheetBoreAllotList.Count; i++)
                {
                    EnumOutburstSheetType CSheetType = m_SheetInfoList[i].Key;

                    Grid CurUIGridResult = m_SheetBoreAllotList.Values[i].Value;

                    int CurBoreCountPerPage = m_SheetBoreAllotList.Values[i].Key;

                    int CurTopRow = 0;
                    if (CSheetType == EnumOutburstSheetType.HeadSheet ||
                       (CSheetType == EnumOutburstSheetType.OHeadSheet))
                        CurTopRow = CHeadTopDepthValueRowIdx;
                    else
                        CurTopRow = CFootTopDepthValueRowIdx;

                    for (int j = 0; j < CurBoreCountPerPage; j++)
                    {
                        int CurBoreRom = CurTopRow + j * 2;
                        int CurBoreID = GetBoreIDFromUIGrid(i, CurBoreRom);
                        IDrill CurBoreInfo = m_AllBoreInfoList[CurBoreID];
                        SortedList<int, double> CurDepthList = new SortedList<int, double>();
                        for (int nCurCol = CStartDepthColIdx; nCurCol < CEndDepthColIdx; nCurCol += 2)
                        {
                            e = CurUIGridResult.Cell(CurBoreRom, nCurCol);
                            // First-row depths are column - 8 + 2, so columns 8, 10 … 24 give
                            // depths 2, 4 … 18. They are not limited by the bore's depth.
                            int CurDepthIdx = nCurCol - CStartDepthColIdx + 2;
                            double dblCurData = e.DoubleValue;
                            if (Math.Abs(dblCurData) > 0.00001)
                                CurDepthList.Add(CurDepthIdx, dblCurData);
                        }
                        FirstDepthValueList.Add(CurBoreInfo.BoreID, CurDepthList);
                        e = CurUIGridResult.Cell(CurBoreRom, CEndDepthColIdx);
                        RemarkValueList.Add(CurBoreInfo.BoreNum, e.Text);

                        CurBoreRom++;
                        CurDepthList = new SortedList<int, double>();
                        for (int nCurCol = CStartDepthColIdx + 1; nCurCol < CEndDepthColIdx; nCurCol += 2)
                        {
                            e = CurUIGridResult.Cell(CurBoreRom, nCurCol);
                            // Second-row depths are column - 8, so columns 9, 11 … 25 give 1, 3 …
                            // 17. Only depths below the bore depth are kept, plus one that lies
                            // within 1 m past it.
                            int CurDepthIdx = nCurCol - CStartDepthColIdx;

                            if (CurDepthIdx < CurBoreInfo.BoreDepth)
                            {
                                double dblCurData = e.DoubleValue;
                                if (Math.Abs(dblCurData) > 0.00001)
                                    CurDepthList.Add(CurDepthIdx, dblCurData);
                            }
                            //同一个孔深指标计算钻孔终深正负1米
                            else if (CurDepthIdx >= CurBoreInfo.BoreDepth &&
                                CurDepthIdx <= CurBoreInfo.BoreDepth + 1)
                            {
                                // A depth in [BoreDepth, BoreDepth + 1] is stored at the bore
                                // depth rounded half up. For BoreDepth 10, the value at depth 11
                                // is stored at 10. For 8.5, depth 9 is stored at 9. An existing
                                // key is not overwritten.
                                CurDepthIdx = (int)Math.Truncate(CurBoreInfo.BoreDepth + 0.5);

                                double dblCurData = e.DoubleValue;
                                if (Math.Abs(dblCurData) > 0.00001)
                                {
                                    if (!CurDepthList.ContainsKey(CurDepthIdx))
                                        CurDepthList.Add(CurDepthIdx, dblCurData);
                                }
                            }
                        }
                        SecDepthValueList.Add(CurBoreInfo.BoreID, CurDepthList);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reacts only to a click in the remark column within the bore rows of the selected tab. It
        /// makes sure that bore has a description object in m_BoreDescriptList, creating it for the
        /// first click or refreshing its two stored values later. The tab index is used as the
        /// sheet index, and any error is ignored.
        /// </summary>
        private void ActiveSheetGrid_Click(object Sender, EventArgs e)
        {
            try
            {
                Grid CurGrid = null;
                int CurSheetGridIdx = tabCtrlMain.SelectedIndex;
                CurGrid = m_SheetBoreAllotList.Values[CurSheetGridIdx].Value;
               EnumOutburstSheetType CurSheetType = m_SheetInfoList[CurSheetGridIdx].Key;

                int CurTopRow = 0, CurLastCol = 0;
                if (CurSheetType == EnumOutburstSheetType.HeadSheet)
                    CurTopRow = CHeadTopDepthValueRowIdx;
                else
                    CurTopRow = CFootTopDepthValueRowIdx;
                int CurBoreCountPerPage = m_SheetBoreAllotList.Values[CurSheetGridIdx].Key;

                CurLastCol = CEndDepthColIdx;
                Cell CurCell = CurGrid.ActiveCell;
                bool IsBoreCell = false;

                //选择的是孔深信息系列的单元格列，包括终孔备注列
                if ((CurCell.Row >= CurTopRow + 0 && CurCell.Row < CurTopRow +
                    2 * CurBoreCountPerPage)
                    && CurCell.Col == CurLastCol)
                    IsBoreCell = true;
                if (!IsBoreCell) return;

                int CurBoreID = (int)GetBoreIDFromUIGrid(CurSheetGridIdx, CurCell.Row);
                int CurBoreIdx = m_AllBoreInfoList.Keys.IndexOf(CurBoreID);
                double CurMaxK1 = 0, CurMaxS = 0;
                CalcMaxK1AndS(CurBoreIdx, out CurMaxK1, out CurMaxS);

                IWorkFaceBoreDescriptInfo CurDescriptInfo = null;
                if (!m_BoreDescriptList.ContainsKey(CurBoreID))
                {
                    SortedList<int, IDrill> CDrillList = new SortedList<int, IDrill>();
                    CDrillList.Add(CurBoreID, m_AllBoreInfoList[CurBoreID]);
                    CurDescriptInfo = new OIMSCoalFaceBoreDescriptInfo(m_CurWorkFaceInfo,
                        CDrillList,m_BoreUseType, DateTime.Now, CurMaxK1, CurMaxS);
                    m_BoreDescriptList.Add(CurBoreID, CurDescriptInfo);
                }
                else
                {
                    CurDescriptInfo = m_BoreDescriptList[CurBoreID];
                    CurDescriptInfo.CalcMaxK1 = CurMaxK1;
                    CurDescriptInfo.CalcMaxS = CurMaxS;
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 保存草图表单
        /// </summary>
        public bool GridSave()
        {
            // Without m_IsEditing it reports success without saving anything.
            bool CSaveResult = true;
            if (m_IsEditing)
                CSaveResult = FunSave();
            return CSaveResult;
        }


        /// <summary>
        /// 设置页面打印方向
        /// </summary>
        /// <returns>设置成功返回真</returns>
        public bool GridPrintSet()
        {
            // Opens the page setup of the selected tab's grid. It only does so when the tab holds
            // exactly one control, that control is a Grid, and the grid has more than one row,
            // which excludes empty placeholders.
            try
            {
                TabPage CurPage = this.tabCtrlMain.SelectedTab;
                if (CurPage.Controls.Count == 0 || CurPage.Controls.Count > 1) return false;///防止有些表上是没有表格的或有多个页面控件,控件
                Control curControl = CurPage.Controls[0];
                Grid CurGrid = curControl as Grid;
                if (CurGrid == null || CurGrid.Rows <= 1) return false;///防止有些表上是没有表格的

                CurGrid.ShowPageSetupDialog();
                return true;
            }
            catch (Exception)
            { return false; }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <returns>打印成功返回真</returns>
        public bool GridPrint()
        {
            // Prints the selected tab's grid under the same one-grid, more-than-one-row rule as
            // GridPrintSet. The colors are printed as they appear on screen.
            try
            {
                TabPage CurPage = this.tabCtrlMain.SelectedTab;
                if (CurPage.Controls.Count == 0 || CurPage.Controls.Count > 1) return false;///防止有些表上是没有表格的或有多个页面控件,控件
                Control curControl = CurPage.Controls[0];
                Grid CurGrid = curControl as Grid;
                if (CurGrid == null || CurGrid.Rows <= 1) return false;///防止有些表上是没有表格的

                CurGrid.Print();
                return true;
            }
            catch (Exception)
            { return false; }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        /// <returns>打印预览成功返回真</returns>
        public bool GridPreview()
        {
            // Shows the print preview of the selected tab's grid, with the same checks as
            // GridPrint.
            try
            {
                TabPage CurPage = this.tabCtrlMain.SelectedTab;
                if (CurPage.Controls.Count == 0 || CurPage.Controls.Count > 1) return false;///防止有些表上是没有表格的或有多个页面控件,控件
                Control curControl = CurPage.Controls[0];
                Grid CurGrid = curControl as Grid;
                if (CurGrid == null || CurGrid.Rows <= 1) return false;///防止有些表上是没有表格的

                CurGrid.PrintPreview();
                return true;
            }
            catch (Exception)
            { return false; }
        }

        /// <summary>
        /// 导出表单
        /// </summary>
        /// <returns>导出成功返回真</returns>
        public bool GridExport()
        {
            // Exports the selected tab's grid after the same checks, proposing cell (1, 1) as the
            // file name. A cancelled dialog returns false.
            try
            {
                TabPage CurPage = this.tabCtrlMain.SelectedTab;
                if (CurPage.Controls.Count == 0 || CurPage.Controls.Count > 1) return false;///防止有些表上是没有表格的或有多个页面控件,控件
                Control curControl = CurPage.Controls[0];
                Grid CurGrid = curControl as Grid;
                if (CurGrid == null || CurGrid.Rows <= 1) return false;///防止有些表上是没有表格的

                Cell Cel = CurGrid.Cell(1, 1);
                string strReportName = Cel.Text;
                saveDlg.FileName = strReportName;
                saveDlg.Title = "导出工作面突出预测表单";
                saveDlg.Filter = "Excel文件(*.xls)|*.xls|Adobe PDF文件(*.pdf)|*.pdf|HTML文件(*.htm)|*.htm";
                if (saveDlg.ShowDialog() != DialogResult.OK) return false;

                // FilterIndex is 1-based in the order of the filter string: 1 Excel, 2 PDF, 3
                // HTML.
                switch (saveDlg.FilterIndex)
                {
                    case 1: CurGrid.ExportToExcel(saveDlg.FileName, false, false); break;
                    case 2: CurGrid.ExportToPDF(saveDlg.FileName); break;
                    case 3: CurGrid.ExportToHTML(saveDlg.FileName); break;
                    default: break;
                }

                return true;
            }
            catch (Exception)
            { return false; }
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null here and only
            // the base disposal runs.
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
            this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
            this.tabCtrlMain = new System.Windows.Forms.TabControl();
            this.toolStripContainer2.ContentPanel.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer2
            // 
            this.toolStripContainer2.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer2.ContentPanel
            // 
            this.toolStripContainer2.ContentPanel.Controls.Add(this.tabCtrlMain);
            this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(655, 428);
            this.toolStripContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer2.LeftToolStripPanelVisible = false;
            this.toolStripContainer2.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer2.Name = "toolStripContainer2";
            this.toolStripContainer2.RightToolStripPanelVisible = false;
            this.toolStripContainer2.Size = new System.Drawing.Size(655, 428);
            this.toolStripContainer2.TabIndex = 1;
            this.toolStripContainer2.Text = "toolStripContainer2";
            this.toolStripContainer2.TopToolStripPanelVisible = false;
            // 
            // tabCtrlMain
            // 
            this.tabCtrlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlMain.Location = new System.Drawing.Point(0, 0);
            this.tabCtrlMain.Name = "tabCtrlMain";
            this.tabCtrlMain.SelectedIndex = 0;
            this.tabCtrlMain.Size = new System.Drawing.Size(655, 428);
            this.tabCtrlMain.TabIndex = 1;
            // 
            // CtlCoalReportManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer2);
            this.Name = "CtlCoalReportManage";
            this.Size = new System.Drawing.Size(655, 428);
            this.toolStripContainer2.ContentPanel.ResumeLayout(false);
            this.toolStripContainer2.ResumeLayout(false);
            this.toolStripContainer2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components = null;
        private ToolStripContainer toolStripContainer2;
        private TabControl tabCtrlMain;

        #endregion
    }
}
