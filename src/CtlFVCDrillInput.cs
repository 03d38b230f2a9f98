/*
 * Hosts a FlexCell grid for entering, checking and saving the parameters of one bore group. It
 * uses one of three sheet layouts: the coal-face sheet, the ChuanCeng sheet, or the dug-face sheet
 * for every other face type. A constructor or FunSetMeaPare sets the face, use type, group and the
 * list of saved bores. AddSheetToUI then loads the template, writes the saved bores from row 4
 * down and numbers any unsaved rows. ValidateOneBoreRow turns one grid row into a Drill marked
 * Add, Modify or NotUpdate, and the row-leave handler, Add Bore and SaveBoreInfo queue that result
 * in m_UpdateBoreInfoList under its bore number. SaveUpdatedBoreInfo writes the queue and redraws
 * the sheet, after which Save stores whichever group record the control holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FlexCell;
using System.Data.SqlClient;

using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;


namespace IXVOTEC.OIMS.Drawing
{	
    /// <summary>
    /// 测量钻孔输入
    /// </summary>
    public partial class CtlFVCDrillInput : UserControl
    {
        //掘进工作面钻孔参数表路径和名称
        private const string CSheetPath = @"D:\MSRP\MSRP2007\Bin\Debug\";
        /// <summary>
        /// AddSheetToUI picks the template name: the ChuanCeng name when m_IsChuanCengBore is set,
        /// the coal-face name when the layout type is CoalFace, and this dug-face name for every
        /// other face type. LoadInputSheetTemplet passes the name unchanged to
        /// OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB.
        /// </summary>
        private const string CDugFaceSheetName = "掘进面钻孔参数表.xml";
        private const string CCoalFaceSheetName = "采煤面钻孔参数表.xml";
        private const string CFaceChuanCengName = "工作面穿层抽放钻孔参数表.xml";

        //初始化控件时定义的常量
        private const string CSheetInputDateFormat = "yy/MM/dd";
        /// <summary>
        /// Saved bore dates are written into the date column as yy/MM/dd and read back by
        /// DateTime.TryParse. This four-digit-year format is used for the record-time column, for
        /// the date put on unsaved rows and in the warning about an earlier group's date.
        /// </summary>
        private const string CSheetDisplayDateForamt = "yyyy-MM-dd";

        //钻孔数据开始的行
        private const int CStartBoreRowIdx = 4;
        //掘进面开始的列和结束的列
        private const int CDugFaceStartNoInputColIdx = 11;
        //采掘面开始的列和结束的列
        private const int CCoalFaceStartNoInputColIdx = 11;
        //穿层钻孔开始的列和结束的列
        private const int CChuanCengStartNoInputColIdx = 13; 

        //掘进面班次<钻孔名称<倾角<孔深<孔径<钻孔倾斜角<与中线夹角<距离中心距离<距离底板距离<距后视点距离( 
        //掘进面班次<钻孔名称<倾角<孔深<孔径<钻孔倾斜角<与中线夹角<距离中心距离<距离底板距离<距后视点距离(左帮/右帮）

        //掘进表格中内容所在的列
        private const int CWorkDateColIdx = 1; //施工日期的开始位置
        /// <summary>
        /// Columns 1 to 6 (date, class, name, radius, depth, inclination) are in the same places on
        /// all three layouts; only the columns from 7 on differ. InitSheetBaseInfo turns the class
        /// column into a drop-down, and validation rejects any class text that is not in that list.
        /// </summary>
        private const int CWorkClassColIdx = 2; //施工班次的开始位置
        private const int CBoreNameColIdx = 3; //钻孔名称的开始位置

        /// <summary>
        /// ValidateOneBoreRow reads columns 3 to 6 by literal number rather than through these
        /// constants, so moving any of these columns means changing both places.
        /// </summary>
        private const int CBoreRColIdx = 4; //孔径
        private const int CBoreDepthColIdx = 5; //孔深
        private const int CBoreObliquityColIdx = 6; //倾角的倾角
        /// <summary>
        /// These are columns 7 to 10 of the dug layout. The ChuanCeng layout keeps the same
        /// meanings at 7 to 10, and the code that loads and copies ChuanCeng rows writes them
        /// through these dug constants.
        /// </summary>
        private const int CDugIncludedAngleColIdx = 7; //与中线夹角
        private const int CDugDistToCenterColIdx = 8; //距离中心距离
        private const int CDugDistToFloorColIdx = 9; //距离底板距离
        /// <summary>
        /// Column 10 is the last typed column of the dug layout. Columns 11 to 14 after it hold the
        /// use-type label, bore number, group number and record time, and all of them are locked.
        /// </summary>
        private const int CDugDistToViewPoint = 10; //距离后视点 距左帮/右帮/ 米

        //采煤面表格中内容所在的列
        private const int CCoalDistToFloorColIdx = 7; //与底板距离
        /// <summary>
        /// On the coal layout, columns 8, 9 and 10 are three alternative ways to place a hole:
        /// spacing from the previous hole, distance from MTunn, or distance from WTunn. Validation
        /// allows at most one of them per row. On the first data row it requires exactly one of the
        /// two tunnel distances.
        /// </summary>
        private const int CCoalDistSpaceColIdx = 8; //孔间距
        private const int CCoalDistToMTunnColIdx = 9; //距离胶带巷距离
        private const int CCoalDistToWTunnColIdx = 10; //距离材料巷距离

        //穿层钻孔表格中内容所在的列
        private const int CChuanCengIncludedAngleColIdx = 7; //与中线夹角
        /// <summary>
        /// The ChuanCeng layout adds two typed columns, 11 and 12. Its last input column is
        /// therefore 12, and its locked type, number, group and record-time columns move to 13 to
        /// 16.
        /// </summary>
        private const int CChuanCengDistToCenterColIdx = 8; //距离中心距离
        private const int CChuanCengDistToFloorColIdx = 9; //距离底板距离
        private const int CChuanCengDistToViewColIdx = 10; //距离后视点距离（距开口
        private const int CChuanCengDistDDiBanColIdx = 11;//打穿顶底板长度(米
        private const int CChuanCengDistCoalColIdx = 12;//见煤钻孔长度(米


        //当前打钻孔的用途类型（预测，效检，抽放，排放）
        private EnumBoreUseType m_CurBoreUseType = 0;
        //上组钻孔的最迟施工日期
        private DateTime m_LastLatelyWorkDate ;
        //当前工作面的工作面类型（掘进、采煤、机电）
        private EnumWorkFaceType m_NowWorkFaceType = EnumWorkFaceType.MTunnel;

        //消息通道
        private IMessageChannel m_MessageChannel = null;
        /// <summary>
        /// 进行信息跟踪
        /// </summary>
        public IMessageChannel MessageChannel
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

        //操作员
        private string m_UserLoginID = string.Empty;
              
        //初始化设置打钻孔的工作面
        private WorkFaceBase m_CurWorkFaceInfo=null;
        //上次检测的地点
        private int m_LatelyWorkLogID = -1;
        //是否是新建的本次打孔
        private bool m_IsNewCircle = false;
        //新建的钻孔组的组ID
        private int m_BoreGroupID = 0;
        //当前打的钻孔属于的操作ID号
        private int m_CircleLogID = 0; 

        //所有的钻孔信息列表
        private SortedList<int, IDrill> m_ExistsBoreInfoList = new SortedList<int, IDrill>();
        /// <summary>
        /// 存储需要更新状态的钻孔列表(为ValidatOBoreRow函数赋值)
        /// </summary>
        private SortedList<int, KeyValuePair<EnumBoreUpdateType, Drill>> m_UpdateBoreInfoList = new SortedList<int, KeyValuePair<EnumBoreUpdateType, Drill>>();
  
        //当前作业班次列表
        private SortedList<int, string> m_WorkClassNameList = null;
        //当前工作面的用户列表
        private SortedList<string, UserBaseInfo> m_UserInfoList = new SortedList<string, UserBaseInfo>();

        //单行验证返回的错误信息
        private string m_strErrorMsg = "";
        /// <summary>
        /// The constructors fill m_FVCInfo and FunSetMeaPare fills m_FVCMeaInfo. Save,
        /// FunAddMessage and FunGetImage use m_FVCMeaInfo whenever it is non-null and fall back to
        /// m_FVCInfo otherwise. Only the m_FVCInfo path also saves m_FVCManageer.
        /// </summary>
        private FVCInfo m_FVCInfo = null;
        private FVCMeaInfo m_FVCMeaInfo = null;
        private FVCManager m_FVCManageer = null;

        /// <summary>
        /// Only FunSetMeaPare sets this flag, from the measure type. The constructors leave it
        /// false, so they never open the ChuanCeng layout.
        /// </summary>
        private bool m_IsChuanCengBore = false;
        /// <summary>
        /// These three flags record that validation has already derived, at least once, the
        /// distance to centre, the included angle or the viewpoint distance. Nothing in this
        /// control clears them. Once a flag is set, its column is recomputed on every later
        /// validated row where the other two values are non-zero, and the typed value is
        /// overwritten.
        /// </summary>
        private bool m_DisMiddle = false;
        private bool m_DisMiddleAngle = false;
        private bool m_DisView = false;

        /// <summary>
        /// 钻孔的测量信息
        /// </summary>
        public FVCMeaInfo ProGetFVCMeaInfo
        {
            // When no FVCMeaInfo has been set, a fresh empty one is returned without being stored,
            // so changes made to it do not reach this control.
            get
            {
                if (m_FVCMeaInfo == null)
                    return new FVCMeaInfo();

                return m_FVCMeaInfo;
            }
            set
            {
                m_FVCMeaInfo = value;
            }
        }
        /// <summary>
        /// 提供操作员信息
        /// </summary>
        public string UserInfo
        {
            get
            {
                return this.m_UserLoginID;
            }
            set
            {
                this.m_UserLoginID = value;
            }
        }

        /// <summary>
        /// Leaves the grid as the designer built it; FunSetMeaPare has to be called afterwards to
        /// load a sheet.
        /// </summary>
        public CtlFVCDrillInput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 新钻孔测量状态(远程打钻使用)
        /// </summary>
        /// <param name="strWorkFaceCode"></param>
        /// <param name="pBoreType"></param>
        public CtlFVCDrillInput(string strWorkFaceCode, EnumBoreUseType pBoreType)
        {
            // Starts a new circle. The manager is built from the face alone, its OperLogID becomes
            // the circle log ID, and a new FVCInfo supplies the group ID and the bore list that
            // AddSheetToUI shows.
            InitializeComponent();
            this.m_CurWorkFaceInfo = new WorkFaceBase(strWorkFaceCode);
            this.m_CurBoreUseType = pBoreType;
            this.m_IsNewCircle = true;
            if (this.m_CurWorkFaceInfo == null)
                return;

            this.m_NowWorkFaceType = m_CurWorkFaceInfo.WorkFaceType;
            // Any exception from the manager or from loading the sheet is swallowed here. The
            // control keeps whatever fields were set before the failure and may show no sheet.
            try
            {
                this.m_FVCManageer = new FVCManager(this.m_CurWorkFaceInfo, true);
                this.m_CircleLogID = m_FVCManageer.OperLogID;
                this.m_FVCInfo=(FVCInfo)m_FVCManageer.CreateNewFVCInfo(this.m_CurBoreUseType);
                this.m_BoreGroupID = this.m_FVCInfo.GroupID;
                m_ExistsBoreInfoList = m_FVCInfo.DrillList; 
                AddSheetToUI();
            }
            catch (Exception )
            {
                return;
            }
        }

        /// <summary>
        /// 新钻孔测量状态
        /// </summary>
        /// <param name="strWorkFaceCode"></param>
        /// <param name="pBoreType"></param>
        /// <param name="pCircleLogID"></param>
        public CtlFVCDrillInput(string strWorkFaceCode, EnumBoreUseType pBoreType,int pCircleLogID)
        {
            // Adds a new group to an existing circle. Unlike the constructor above, the circle log
            // ID comes from the caller, m_IsNewCircle stays false, and nothing here catches
            // exceptions, so a failure reaches the caller.
            InitializeComponent();
            this.m_CurWorkFaceInfo = new WorkFaceBase(strWorkFaceCode);
            if (this.m_CurWorkFaceInfo == null)
                return;

            this.m_NowWorkFaceType = m_CurWorkFaceInfo.WorkFaceType;
            this.m_CurBoreUseType = pBoreType;
            this.m_CircleLogID = pCircleLogID;            
            this.m_IsNewCircle = false;
            this.m_FVCManageer = new FVCManager(pCircleLogID, this.m_CurWorkFaceInfo);
            this.m_FVCInfo=(FVCInfo) m_FVCManageer.CreateNewFVCInfo(this.m_CurBoreUseType);
            this.m_ExistsBoreInfoList = m_FVCInfo.DrillList;
            this.m_BoreGroupID = m_FVCInfo.GroupID;
            AddSheetToUI();           
        }

        public CtlFVCDrillInput(string strWorkFaceCode, int pCircleLogID,int pBoreGroup)
        {
            // Reopens a saved group for editing. The record is fetched by pBoreGroup, and its use
            // type and operator ID replace the defaults, so a later save keeps the stored operator
            // unless UserInfo is set first.
            InitializeComponent();
            this.m_CurWorkFaceInfo = new WorkFaceBase(strWorkFaceCode);
            if (this.m_CurWorkFaceInfo == null)
                return;

            this.m_NowWorkFaceType = m_CurWorkFaceInfo.WorkFaceType;
            this.m_CircleLogID = pCircleLogID;
            this.m_BoreGroupID = pBoreGroup;
            this.m_FVCManageer = new FVCManager(pCircleLogID, this.m_CurWorkFaceInfo);
            m_FVCInfo = (FVCInfo)m_FVCManageer.GetFVCInfoByOperID(pBoreGroup);
            m_CurBoreUseType = m_FVCInfo.BoreUseType;
            this.m_ExistsBoreInfoList = m_FVCInfo.DrillList ;
            this.m_UserLoginID=m_FVCInfo.UseLogID;
            AddSheetToUI();

        }

        /// <summary>
        /// 设置参数(修改测量信息时使用)
        /// </summary>
        /// <param name="pWorkFace"></param>
        /// <param name="pFVCMeaInfo"></param>
        public void FunSetMeaPare(WorkFaceBase pWorkFace, FVCMeaInfo pFVCMeaInfo)
        {
            // Loads the control from an existing measure record. It calls AddSheetToUI, which
            // reloads the template and rewrites every row, so any sheet shown before is replaced.
            this.m_CurWorkFaceInfo = pWorkFace;
            this.m_FVCMeaInfo = pFVCMeaInfo;
            this.m_CurBoreUseType = m_FVCMeaInfo.BoreUseType;

            // The layout type can differ from the face's own type. PaiFang always uses the face
            // type. Otherwise HasBoreFy forces MTunnel, which gives the dug layout; without
            // HasBoreFy, a WorkFace position uses the face type and any other position gives the
            // coal layout. For example, a non-PaiFang record measured at MTunnel without HasBoreFy
            // opens the coal-face sheet.
            if (m_CurBoreUseType == EnumBoreUseType.PaiFang)
                m_NowWorkFaceType = m_CurWorkFaceInfo.WorkFaceType;
            else
            { 
                if (m_FVCMeaInfo.HasBoreFy )
                    this.m_NowWorkFaceType = EnumWorkFaceType.MTunnel;
                else
                {
                    if (m_FVCMeaInfo.MeaPosition == EnumMeaPosition.WorkFace)
                        m_NowWorkFaceType = m_CurWorkFaceInfo.WorkFaceType;
                    else
                        m_NowWorkFaceType = EnumWorkFaceType.CoalFace;
                }
            }

            // This flag must be settled before AddSheetToUI runs, because it decides the template,
            // the positions of the locked columns and the validation branch.
            if (m_FVCMeaInfo.MeasureType == EnumBoreMeaType.ChuanCengDocF||m_FVCMeaInfo.MeasureType==EnumBoreMeaType.ChuanCengDoc)
            {
                m_IsChuanCengBore = true;
            }
            else
                m_IsChuanCengBore = false;
            

            m_CircleLogID = m_FVCMeaInfo.CirLogID;           
            m_ExistsBoreInfoList = m_FVCMeaInfo.DrillList;
            m_BoreGroupID = m_FVCMeaInfo.GroupID;
            // The header edits below must come after this call, because loading the template
            // rewrites the caption row.
            AddSheetToUI();

            // Row 2 holds the column captions. With HasBoreFy away from the work face, column 8
            // becomes a distance from the left or right side, chosen by BoreFyIsLeft.
            if (m_FVCMeaInfo.HasBoreFy && m_FVCMeaInfo.MeaPosition != EnumMeaPosition.WorkFace)//如果有叉开孔，且是在顺槽打的则
            {
                Cell Cel;
                Cel = InputGrid.Cell(2, 8);
                if (m_FVCMeaInfo.BoreFyIsLeft)
                    Cel.Text = "距左帮(m)";
                else
                    Cel.Text = "距右帮(m)";
            }            
            // Without HasBoreFy, a record measured in either tunnel gets new captions for columns
            // 9 and 10: distance from the opening and distance from the cut.
            if (!(m_FVCMeaInfo.HasBoreFy) && (m_FVCMeaInfo.MeaPosition == EnumMeaPosition.MTunnel || m_FVCMeaInfo.MeaPosition == EnumMeaPosition.WTunnel))
            {
                Cell Cel1;
                Cel1 = InputGrid.Cell(2, 9);
                Cel1.Text = "距开口(m)";
                Cel1 = InputGrid.Cell(2, 10);
                Cel1.Text = "距切眼(m)";
            }
            // On the ChuanCeng layout without HasBoreFy, column 8 also becomes a distance from the
            // opening. For a tunnel position this runs after the block above, so columns 8, 9 and
            // 10 all change.
            if (m_IsChuanCengBore && !m_FVCMeaInfo.HasBoreFy)  //穿层钻孔只有在工作面参数不同
            {
                Cell Cel;
                Cel = InputGrid.Cell(2, 8);
                Cel.Text = "距开口(m)";
            }
            // The operator ID comes from the record, so a later Save writes it back unchanged
            // unless UserInfo is set in between.
            m_UserLoginID = m_FVCMeaInfo.UseLogID;        
        }
               
        /// <summary>
        /// 消息传递
        /// </summary>
        /// <param name="pMess"></param>
        public void FunAddMessage(IMessageChannel pMess)
        {
            // The channel goes to whichever record is loaded. With the parameterless constructor
            // and no FunSetMeaPare call, m_FVCInfo is null and this line throws, so the call must
            // follow a load.
            if (m_FVCMeaInfo == null)
            {
                m_FVCInfo.MessageChannel = pMess;
            }
            else m_FVCMeaInfo.MessageChannel = pMess; ;
            this.m_MessageChannel = pMess;
        }

        #region 方法

        /// <summary>
        /// 添加来自服务端的钻孔数据到UI界面
        /// </summary>
        private void AddSheetToUI()
        {
            // Rebuilds the sheet from scratch. It picks the template and loads it, which cuts the
            // grid to its 4 header rows, then fills the title and class list and grows the grid to
            // one row per saved bore. It then formats those rows, writes the bore values, and lets
            // UpdateInputSheetStatus decide on an entry row and number the unsaved rows.
            try
            {
                string SheetName = string.Empty;
                if (m_IsChuanCengBore)
                    SheetName = CFaceChuanCengName;
                else if (this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace)
                    SheetName = CCoalFaceSheetName;
                else
                    SheetName = CDugFaceSheetName;

                LoadInputSheetTemplet(SheetName);
                InitSheetBaseInfo();
                // After a successful template load Rows is 4, so this test just asks whether any
                // saved bore exists. Example: with 3 saved bores on a dug sheet, NewAddedRow is 4
                // and Rows becomes 7. Rows 4 to 6 get yellow columns 1 to 10 and locked dark-grey
                // columns from 11 to the last column.
                if (m_ExistsBoreInfoList.Count > this.InputGrid.Rows - CStartBoreRowIdx )
                {
                    int NewAddedRow = this.InputGrid.Rows;
                    this.InputGrid.Rows = CStartBoreRowIdx + m_ExistsBoreInfoList.Count; //必须加上起始的4行否则会对行的个数做出减去4个的判断从而做出多余的行的操作

                    int DataColLastIdx;
                    if (m_IsChuanCengBore)
                        DataColLastIdx = CChuanCengDistCoalColIdx;
                    else
                        DataColLastIdx = ( this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace ? CCoalDistToWTunnColIdx : CDugDistToViewPoint);

                    this.InputGrid.Rows = m_ExistsBoreInfoList.Count + CStartBoreRowIdx;
                    Range DataRange;
                    DataRange = this.InputGrid.Range(NewAddedRow, CWorkDateColIdx, this.InputGrid.Rows - 1, DataColLastIdx);
                    DataRange.BackColor = Color.Yellow;
                    DataRange = this.InputGrid.Range(NewAddedRow, DataColLastIdx + 1, this.InputGrid.Rows - 1, this.InputGrid.Cols - 1);
                    // Locking the columns after the typed data protects the type label, bore
                    // number, group and record time. Validation and deletion read the bore number
                    // back from those cells.
                    DataRange.Locked = true;
                    DataRange.BackColor = Color.DarkGray;

                    DataRange = this.InputGrid.Range(NewAddedRow, CWorkDateColIdx, this.InputGrid.Rows - 1, this.InputGrid.Cols - 1);
                    DataRange.set_Borders(EdgeEnum.Outside, LineStyleEnum.Thin);
                    DataRange.set_Borders(EdgeEnum.Inside, LineStyleEnum.Thin);
                    DataRange.Alignment = AlignmentEnum.CenterCenter;

                }
                else
                {
                    // With no saved bores this leaves only the 4 header rows.
                    // UpdateInputSheetStatus detects that case and appends the first entry row.
                    this.InputGrid.Rows = CStartBoreRowIdx + m_ExistsBoreInfoList.Count;
                }

                // Values are written before UpdateInputSheetStatus runs, because its
                // blank-last-row test and its numbering, which starts after the saved rows, depend
                // on them.
                LoadExistBoreInfoToSheet(m_ExistsBoreInfoList);
                UpdateInputSheetStatus();
            }
            catch (Exception se)
            {
                // Failures are dropped without a message, so a load error shows up only as an
                // incomplete sheet.
                return;
            }
        }
       
        /// <summary>
        /// 保存当前工作面的钻孔信息录入页面信息
        /// </summary>
        /// <returns></returns>
        private bool Save()
        {
            // Rows are checked and bore changes written first. The group record is saved only when
            // that fully succeeds, so an invalid row leaves the record untouched.
            bool history = SaveBoreInfo();
            if (history == false)
                return false;
            else
            {
                if (this.m_FVCMeaInfo == null)
                {
                    this.m_FVCInfo.UseLogID = this.m_UserLoginID;
                    this.m_FVCInfo.Save();
                    this.m_FVCInfo.SaveImage();
                    // OperTime only ever moves earlier. If the earliest bore date set by
                    // SaveUpdatedBoreInfo comes before it, the manager takes that date.
                    if (this.m_FVCManageer.OperTime > m_FVCInfo.GaugerDate)
                        this.m_FVCManageer.OperTime = m_FVCInfo.GaugerDate;
                    m_FVCManageer.SaveFVCManager();
                }
                else
                {
                    // In the measure-record path the manager is neither updated nor saved.
                    this.m_FVCMeaInfo.UseLogID = m_UserLoginID;
                    this.m_FVCMeaInfo.Save();
                    this.m_FVCMeaInfo.SaveImage();
                }

                return true;
            }
        }
        /// <summary>
        /// 保存钻孔测量信息
        /// </summary>
        /// <returns></returns>
        private bool SaveBoreInfo()
        {
            // Checks every row, queues what changed, decides what to do with the last row, then
            // hands the queue to SaveUpdatedBoreInfo. It returns false on the first invalid row,
            // when writing fails, or on an exception.
            try
            {
                #region 遍历每行过滤出正确的数据并且提交到数据库
                Drill TmpBore =null;
                EnumBoreUpdateType UpdateType;
                // The loop stops before the last row, which may be the blank entry row and is
                // handled separately below.
                for (int RowCnt = CStartBoreRowIdx; RowCnt < InputGrid.Rows - 1; RowCnt++)
                {
                    //如果钻孔为修改的则UpdateType的状态为Modify
                    //如果验证到的钻孔有错则返回空值  
                    TmpBore = ValidateOneBoreRow(RowCnt, true, out UpdateType);//验证所有正常则为钻孔类的数据，如果其中有错则提示出来并返回null


                    // A failing row returns false at once, with its message already shown. Rows
                    // before it stay queued in m_UpdateBoreInfoList, and rows after it are not
                    // examined.
                    if (TmpBore == null)
                        return false;//在出现异常后直接结束整个方法
                    else
                    {
                        // The queue keeps one entry per bore number. A number not yet queued is
                        // added unless the row is unchanged. A queued number is replaced only by a
                        // Modify result, so an earlier Add entry stays when the same row validates
                        // as Add again.
                        if (!(m_UpdateBoreInfoList.ContainsKey(TmpBore.BoreNum) || UpdateType == EnumBoreUpdateType.NotUpdate))
                        {//如果列表中存在BoreNum项或状态为Notupdate即没有变化则不做任何操作
                            m_UpdateBoreInfoList.Add(TmpBore.BoreNum, new KeyValuePair<EnumBoreUpdateType, Drill>(UpdateType, TmpBore));
                        }
                        else
                        {
                            if (UpdateType == EnumBoreUpdateType.Modify)
                            {
                                m_UpdateBoreInfoList[TmpBore.BoreNum] = new KeyValuePair<EnumBoreUpdateType, IXVOTEC.OIMS.Base.Drill>(UpdateType, TmpBore);
                            }
                        }
                    }
                }
                #endregion
                #region 判断最后一行是否为空行
                //检查最后一行是否为空行,如果是空行则删除这行,否则对这行进行处理
                bool LastRowIsBlank = true;
                // The blank test covers columns 1 to 10 on every layout.
                int MaxColIdx;
                if (m_NowWorkFaceType == EnumWorkFaceType.CoalFace)
                    MaxColIdx = CCoalFaceStartNoInputColIdx - 1;
                else
                    MaxColIdx = CDugFaceStartNoInputColIdx - 1;

                for (int TmpCol = 1; TmpCol <= MaxColIdx; TmpCol++)
                {
                    Cell CurCell = InputGrid.Cell(InputGrid.Rows - 1, TmpCol);
                    if (!string.IsNullOrEmpty(CurCell.Text))
                    {
                        LastRowIsBlank = false;
                        break;
                    }
                }
                #endregion

                #region 最后一行正确验证并保存最后一行的值
                // A blank last row is dropped before saving rather than validated, since an empty
                // row would fail the required-field checks. Anything typed in it makes it a real
                // row that must pass validation.
                if (LastRowIsBlank)
                    InputGrid.Rows = InputGrid.Rows - 1;
                else
                {
                    TmpBore = ValidateOneBoreRow(InputGrid.Rows - 1, true, out UpdateType);

                    if (TmpBore != null)
                    {
                        if (!(m_UpdateBoreInfoList.ContainsKey(TmpBore.BoreNum) || UpdateType == EnumBoreUpdateType.NotUpdate))
                        {
                            m_UpdateBoreInfoList.Add(TmpBore.BoreNum, new KeyValuePair<EnumBoreUpdateType, IXVOTEC.OIMS.Base.Drill>(UpdateType, TmpBore));
                        }
                        else
                        {
                            if (UpdateType == EnumBoreUpdateType.Modify)
                            {
                                m_UpdateBoreInfoList[TmpBore.BoreNum] = new KeyValuePair<EnumBoreUpdateType, IXVOTEC.OIMS.Base.Drill>(UpdateType, TmpBore);
                            }
                        }
                    }
                    else return false;
                }
                #endregion

                // SaveUpdatedBoreInfo writes the queue and refreshes the sheet; if it fails, the
                // whole save fails.
                if (!SaveUpdatedBoreInfo())//将列表中修改信息保存到数据库中
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                // The message is only stored in m_strErrorMsg and is not shown.
                m_strErrorMsg = "在保存突出预测效检钻孔过程中发生错误";
                return false;
            }
        }

        /// <summary>
        /// 加载当前工作面钻孔的录入模板
        /// </summary>
        /// <param name="WorkFaceBoreSheetName"></param>
        /// <returns></returns>
        private bool LoadInputSheetTemplet(string WorkFaceBoreSheetName)
        {
            // Loads the named template into the grid and keeps only its 4 header rows. On failure
            // the error is shown in a message box and false is returned, but AddSheetToUI
            // continues either way.
            try
            {
                OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(this.InputGrid, WorkFaceBoreSheetName);
                InputGrid.Rows =4;
                return true;
            }
            catch(Exception ce)
            {
                MessageBox.Show(ce.Message);
                return false;
            }
        }
        /// <summary>
        /// 初始化模板中需要显示的基本信息
        /// </summary>
        private void InitSheetBaseInfo()
        {
            try
            {
                // Without a face, neither the title nor the class list is set up.
                if (m_CurWorkFaceInfo == null)
                    return;
                string XlsBoreNeiRong = string.Empty;
                // The title in cell (1,1) joins the face name with a label for the use type; an
                // unrecognised use type leaves it empty. GridExport later offers this text as the
                // export file name.
                if (this.m_CurBoreUseType == EnumBoreUseType.YuCe)
                    XlsBoreNeiRong = m_CurWorkFaceInfo.WorkFaceName + "突出预测施工钻孔参数表";
                else if (this.m_CurBoreUseType == EnumBoreUseType.XiaoJian)
                    XlsBoreNeiRong = m_CurWorkFaceInfo.WorkFaceName + "突出效检施工钻孔参数表";
                else if (this.m_CurBoreUseType == EnumBoreUseType.ChouFang)
                    XlsBoreNeiRong = m_CurWorkFaceInfo.WorkFaceName + "防突抽放钻孔施工参数表";
                else if (this.m_CurBoreUseType == EnumBoreUseType.PaiFang)
                    XlsBoreNeiRong = m_CurWorkFaceInfo.WorkFaceName + "防突排放钻孔施工参数表";
                
                Cell CurAssignCell;
                CurAssignCell = this.InputGrid.Cell(1, 1);
                CurAssignCell.Text = XlsBoreNeiRong;

                //初始化施工班次下拉列表
                this.m_WorkClassNameList = OIMSAPI.GetWorkClassNameList(this.m_NowWorkFaceType);

                // Column 2 becomes a drop-down, and its items are the only class values
                // ValidateOneBoreRow accepts.
                Column TmpCol = this.InputGrid.Column(CWorkClassColIdx);
                TmpCol.CellType = CellTypeEnum.ComboBox; //该列变成下拉列表模式
                FlexCell.ComboBox TmpBox = this.InputGrid.ComboBox(CWorkClassColIdx);
                TmpBox.Items.Clear();
                // Each class name is added once even if several keys share it. The list is looked
                // up by the layout type, not the face's own type.
                foreach (string ClassName in this.m_WorkClassNameList.Values)
                {
                    if (!TmpBox.Items.Contains(ClassName)) //list里面是否含有班次名称
                        TmpBox.Items.Add(ClassName);
                }                
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        /// <summary>
        /// 加载已经存在的钻孔信息到UI界面上
        /// </summary>
        /// <param name="ExistsBoreInfoList"></param>
        private void LoadExistBoreInfoToSheet(SortedList<int, IDrill> ExistsBoreInfoList)
        {
            // Writes the saved bores into rows 4 upward in the list's key order, with one branch
            // per layout. It only sets cell text, so the grid must already have at least 4 plus
            // the bore count rows.
            try
            {
                Cell CurCell = null;

                #region 穿层钻孔表格

                if (this.m_IsChuanCengBore)
                {
                    for (int CnI = 0; CnI < ExistsBoreInfoList.Count; CnI++)
                    {
                        Drill TmpBoreInfo = (Drill)ExistsBoreInfoList.Values[CnI];
                        int RowIdx = CStartBoreRowIdx + CnI;

                        CurCell = this.InputGrid.Cell(RowIdx, CWorkDateColIdx);
                        // ValidateOneBoreRow parses this text back with DateTime.TryParse and
                        // compares the result with the stored date to detect a change.
                        CurCell.Text = TmpBoreInfo.BoreDate.ToString(CSheetInputDateFormat);
                        CurCell = this.InputGrid.Cell(RowIdx, CWorkClassColIdx);
                        CurCell.Text = TmpBoreInfo.Class;
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreNameColIdx);
                        CurCell.Text = TmpBoreInfo.BoreName;
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreRColIdx);
                        CurCell.Text = TmpBoreInfo.BoreR.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreDepthColIdx);
                        CurCell.Text = TmpBoreInfo.BoreDepth.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreObliquityColIdx);
                        CurCell.Text = TmpBoreInfo.BoreQJ.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugIncludedAngleColIdx);
                        CurCell.Text = TmpBoreInfo.BoreJJ.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugDistToCenterColIdx);
                        CurCell.Text = TmpBoreInfo.BoreWZ1.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugDistToFloorColIdx);
                        CurCell.Text = TmpBoreInfo.BoreWZ3.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugDistToViewPoint);
                        CurCell.Text = TmpBoreInfo.ViewPoint.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CChuanCengDistDDiBanColIdx);
                        CurCell.Text = TmpBoreInfo.BoreWZ2.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CChuanCengDistCoalColIdx);
                        CurCell.Text = TmpBoreInfo.BoreWZ4.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CChuanCengStartNoInputColIdx);
                        // The use-type label comes from each bore's own UseType; values outside
                        // the four known types get 未知.
                        if (TmpBoreInfo.UseType == EnumBoreUseType.YuCe)
                            CurCell.Text = "预测";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.XiaoJian)
                            CurCell.Text = "效检";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.ChouFang)
                            CurCell.Text = "抽放";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.PaiFang)
                            CurCell.Text = "排放";
                        else
                            CurCell.Text = "未知";

                        // Column 14 holds the bore number that ValidateOneBoreRow and the menu
                        // handlers read back, column 15 the current group ID and column 16 the
                        // record time. A saved row is recognised as existing only through that
                        // bore number.
                        CurCell = this.InputGrid.Cell(RowIdx, 14);
                        CurCell.Text = TmpBoreInfo.BoreNum.ToString();
                        CurCell = this.InputGrid.Cell(RowIdx, 15);
                        CurCell.Text = this.m_BoreGroupID.ToString();
                        CurCell = this.InputGrid.Cell(RowIdx, 16);
                        CurCell.Text = TmpBoreInfo.RcdTime.ToString(CSheetDisplayDateForamt);
                    }
                }
                #endregion

                else if (this.m_NowWorkFaceType != EnumWorkFaceType.CoalFace) //掘进的面
                {
                    for (int CnI = 0; CnI < ExistsBoreInfoList.Count; CnI++)
                    {
                        Drill TmpBoreInfo = (Drill)ExistsBoreInfoList.Values[CnI];
                        int RowIdx = CStartBoreRowIdx + CnI;

                        CurCell = this.InputGrid.Cell(RowIdx, CWorkDateColIdx);
                        CurCell.Text = TmpBoreInfo.BoreDate.ToString(CSheetInputDateFormat);
                        CurCell = this.InputGrid.Cell(RowIdx, CWorkClassColIdx);
                        CurCell.Text = TmpBoreInfo.Class;
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreNameColIdx);
                        CurCell.Text = TmpBoreInfo.BoreName;
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreRColIdx);
                        CurCell.Text = TmpBoreInfo.BoreR.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreDepthColIdx);
                        CurCell.Text = TmpBoreInfo.BoreDepth.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreObliquityColIdx);
                        CurCell.Text = TmpBoreInfo.BoreQJ.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugIncludedAngleColIdx);
                        CurCell.Text = TmpBoreInfo.BoreJJ.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugDistToCenterColIdx);
                        CurCell.Text = TmpBoreInfo.BoreWZ1.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugDistToFloorColIdx);
                        CurCell.Text = TmpBoreInfo.BoreWZ3.ToString("0.00");
                        CurCell =this.InputGrid.Cell(RowIdx,CDugDistToViewPoint);
                        CurCell.Text = TmpBoreInfo.ViewPoint.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CDugFaceStartNoInputColIdx);
                        if (TmpBoreInfo.UseType == EnumBoreUseType.YuCe)
                            CurCell.Text = "预测";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.XiaoJian)
                            CurCell.Text = "效检";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.ChouFang)
                            CurCell.Text = "抽放";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.PaiFang)
                            CurCell.Text = "排放";
                        else
                            CurCell.Text = "未知";

                        // On the dug sheet the same three locked values are in columns 12 to 14.
                        CurCell = this.InputGrid.Cell(RowIdx, 12);
                        CurCell.Text = TmpBoreInfo.BoreNum.ToString();
                        CurCell = this.InputGrid.Cell(RowIdx, 13);
                        CurCell.Text = this.m_BoreGroupID.ToString();
                        CurCell = this.InputGrid.Cell(RowIdx, 14);
                        CurCell.Text = TmpBoreInfo.RcdTime.ToString(CSheetDisplayDateForamt);
                    }
                }
                else //采煤面钻孔
                {
                    for (int CnI = 0; CnI < ExistsBoreInfoList.Count; CnI++)
                    {
                        Drill TmpBoreInfo = (Drill)ExistsBoreInfoList.Values[CnI];
                        int RowIdx = CStartBoreRowIdx + CnI;

                        CurCell = this.InputGrid.Cell(RowIdx, CWorkDateColIdx);
                        CurCell.Text = TmpBoreInfo.BoreDate.ToString(CSheetInputDateFormat);
                        CurCell = this.InputGrid.Cell(RowIdx, CWorkClassColIdx);
                        CurCell.Text = TmpBoreInfo.Class;
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreNameColIdx);
                        CurCell.Text = TmpBoreInfo.BoreName;
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreRColIdx);
                        CurCell.Text = TmpBoreInfo.BoreR.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreDepthColIdx);
                        CurCell.Text = TmpBoreInfo.BoreDepth.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CBoreObliquityColIdx);
                        CurCell.Text = TmpBoreInfo.BoreQJ.ToString("0.00");
                        CurCell = this.InputGrid.Cell(RowIdx, CCoalDistToFloorColIdx);
                        CurCell.Text = TmpBoreInfo.BoreWZ3.ToString("0.00");
						// A zero spacing or tunnel distance is left blank rather than shown as
						// 0.00. A shown 0.00 would parse as a filled cell in ValidateOneBoreRow
						// and count as a chosen positioning mode, so a row that also has a tunnel
						// distance would break the one-mode rule.
						if (Math.Abs(TmpBoreInfo.BoreSpace)>0.00001)
						{
							CurCell =this.InputGrid.Cell(RowIdx,CCoalDistSpaceColIdx);
							CurCell.Text = TmpBoreInfo.BoreSpace.ToString("0.00");
						}
						// CoalBoreDirection 0 puts BoreWZ4 in the MTunn column and any other value
						// puts it in the WTunn column, matching boreWZ 0 and 1 in validation.
						if (TmpBoreInfo.CoalBoreDirection==0)
						{
							if (Math.Abs(TmpBoreInfo.BoreWZ4)>0.00001)
							{
								CurCell = this.InputGrid.Cell(RowIdx, CCoalDistToMTunnColIdx);
								CurCell.Text = TmpBoreInfo.BoreWZ4.ToString("0.00");
							}
						}
						else
						{
							if (Math.Abs(TmpBoreInfo.BoreWZ4)>0.00001)
							{
								CurCell = this.InputGrid.Cell(RowIdx, CCoalDistToWTunnColIdx);
								CurCell.Text = TmpBoreInfo.BoreWZ4.ToString("0.00");
							}
						}
						
                        // Column 11 plus offsets 2 to 4 from CCoalDistToWTunnColIdx (columns 12 to
                        // 14) give the same locked layout as the dug sheet.
                        CurCell = this.InputGrid.Cell(RowIdx, 11);
                        if (TmpBoreInfo.UseType == EnumBoreUseType.YuCe)
                            CurCell.Text = "预测";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.XiaoJian)
                            CurCell.Text = "效检";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.ChouFang)
                            CurCell.Text = "抽放";
                        else if (TmpBoreInfo.UseType == EnumBoreUseType.PaiFang)
                            CurCell.Text = "排放";
                        else
                            CurCell.Text = "未知";
                        CurCell = this.InputGrid.Cell(RowIdx, CCoalDistToWTunnColIdx+2);
                        CurCell.Text = TmpBoreInfo.BoreNum.ToString();
                        CurCell = this.InputGrid.Cell(RowIdx, CCoalDistToWTunnColIdx+3);
                        CurCell.Text = this.m_BoreGroupID.ToString();
                        CurCell = this.InputGrid.Cell(RowIdx, CCoalDistToWTunnColIdx+4);
                        CurCell.Text = TmpBoreInfo.RcdTime.ToString(CSheetDisplayDateForamt);
                    }
                }
            }
            catch (Exception ce)
            {
                // An exception ends the fill silently; rows already written keep their new text
                // and later rows keep their old text.
                return;
            }

        }
        /// <summary>
        /// 更新显示UI界面上的内容
        /// </summary>
        private void UpdateInputSheetStatus()
        {
            // Appends and formats an entry row when needed, then labels and numbers every row
            // below the saved bores. It runs after each load and save and after a row is deleted.
            try
            {
                // DataColLastIdx is the last typed column: 12 on the ChuanCeng sheet and 10 on
                // both other sheets. The four locked columns follow it.
                int DataColLastIdx;
                if (m_IsChuanCengBore)
                    DataColLastIdx = CChuanCengDistCoalColIdx;
                else
                    DataColLastIdx = (this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace ? CDugFaceStartNoInputColIdx - 1 : CDugFaceStartNoInputColIdx - 1);


                #region 将未填写的最后一行去掉
                //把未填写的空白行去掉,且显示相应的文字
                bool LastRowIsBlank = true;
                int MaxCol;
                if (m_IsChuanCengBore)
                    MaxCol = CChuanCengDistCoalColIdx;
                else
                    MaxCol = this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace ? CCoalDistToWTunnColIdx : CDugDistToViewPoint;

                // A cell counts as filled only when its trimmed text is non-empty, so a row with
                // only spaces is blank.
                for (int TmpCol = 1; TmpCol <= MaxCol; TmpCol++)
                {
                    Cell CurCell = InputGrid.Cell(InputGrid.Rows - 1, TmpCol);
                    if (!((CurCell.Text == null) || (CurCell.Text.Trim() ==null )|| (CurCell.Text.Trim() == string.Empty)))
                    {
                        LastRowIsBlank = false;
                        break;
                    }
                }

                // A new entry row is appended when the last row is blank, or when the sheet has
                // only its 4 header rows (a new group), so the first bore can be typed in.
                if (LastRowIsBlank || InputGrid.Rows == CStartBoreRowIdx)
                {
                    // The new row gets green-yellow typed columns and locked dark-grey trailing
                    // columns, with thin borders and centred text.
                    InputGrid.Rows = InputGrid.Rows + 1;
                    //设置新增加行的背景色和保护
                    int NewAddedRow = InputGrid.Rows - 1; //找出最后加入的新列
                    Range TmpData = InputGrid.Range(NewAddedRow, CWorkDateColIdx, InputGrid.Rows - 1, DataColLastIdx);
                    TmpData.BackColor = Color.GreenYellow;
                    TmpData = InputGrid.Range(NewAddedRow, DataColLastIdx + 1, InputGrid.Rows - 1, InputGrid.Cols - 1);
                    TmpData.Locked = true;
                    TmpData.BackColor = Color.DarkGray;
                    TmpData = InputGrid.Range(InputGrid.Rows - 1, CWorkDateColIdx, InputGrid.Rows - 1, InputGrid.Cols - 1);
                    TmpData.set_Borders(EdgeEnum.Outside, LineStyleEnum.Thin);
                    TmpData.set_Borders(EdgeEnum.Inside, LineStyleEnum.Thin);
                    TmpData.Alignment = AlignmentEnum.CenterCenter;
                }
                #endregion

                #region 添加未填写行的数据
                // With no existing holes, numbering starts at 1, as in the overload that adds a
                // row. Otherwise it starts at the highest existing number plus 1. For example,
                // existing numbers 1, 2 and 5 give new rows 6, 7 and so on.
                int MaxFvcNum = 1;

                if (m_ExistsBoreInfoList.Count > 0 )
                {
                    System.Collections.Generic.IEnumerator<IDrill> it = m_ExistsBoreInfoList.Values.GetEnumerator();
                    while (it.MoveNext())
                    {
                        IDrill BoreInfo = it.Current;
                        if (BoreInfo.BoreNum > MaxFvcNum)
                            MaxFvcNum = BoreInfo.BoreNum;
                    }
                    MaxFvcNum = MaxFvcNum + 1;
                }



                // Every row after the saved bores is relabelled on each call, so unsaved rows are
                // renumbered in order. Example: saved numbers 1 and 2 in rows 4 and 5, plus
                // unsaved rows 6 and 7, give those rows 3 and 4.
                for (int RowIdx = CStartBoreRowIdx + m_ExistsBoreInfoList.Count; RowIdx < InputGrid.Rows; RowIdx++)
                {
                    Cell CurCell;

                    //添加钻孔类型
                    CurCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 1);
                    // There is no fallback label here, so an unknown use type leaves the cell's
                    // previous text.
                    if (this.m_CurBoreUseType == EnumBoreUseType.YuCe)
                        CurCell.Text = "预测";
                    else if (m_CurBoreUseType == EnumBoreUseType.XiaoJian)
                        CurCell.Text = "效检";
                    else if (this.m_CurBoreUseType == EnumBoreUseType.ChouFang)
                        CurCell.Text = "抽放";
                    else if (this.m_CurBoreUseType == EnumBoreUseType.PaiFang)
                        CurCell.Text = "排放";

                    //添加钻孔编号
                    CurCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 2);
                    // Unsaved rows take their bore number from this column when validated, so
                    // renumbering changes the key they are queued and saved under.
                    CurCell.Text = MaxFvcNum.ToString();

                    //添加钻孔组编号
                    MaxFvcNum++;
                    CurCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 3);
                    CurCell.Text = m_BoreGroupID.ToString();

                    CurCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 4);
                    // Unsaved rows show today's date until they are saved; after that,
                    // LoadExistBoreInfoToSheet writes the bore's RcdTime here.
                    CurCell.Text = DateTime.Now.ToString(CSheetDisplayDateForamt);
                }
                #endregion
            }
            catch (Exception se)
            {
                // Exceptions are dropped silently.
                return;
            }
        }
        /// <summary>
        /// 更新显示UI界面上的内容
        /// </summary>
        private void UpdateInputSheetStatus(bool IsBlank)
        {
            // Used by Add Bore. With IsBlank false it behaves exactly like the parameterless
            // overload. With true it appends a row after a filled last row, the reverse of the
            // parameterless test, so a row is added behind the one just validated.
            try
            {
                if (!IsBlank)
                {
                    UpdateInputSheetStatus();
                    return;
                }

                int DataColLastIdx;
                if (m_IsChuanCengBore)
                    DataColLastIdx = CChuanCengDistCoalColIdx;
                else
                    DataColLastIdx = (this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace ? CDugFaceStartNoInputColIdx - 1 : CDugFaceStartNoInputColIdx - 1);


                #region 在已填写的最后一行后追加新行
                bool LastRowIsBlank = true;
                int MaxCol;
                if (m_IsChuanCengBore)
                    MaxCol = CChuanCengDistCoalColIdx;
                else
                    MaxCol = this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace ? CCoalDistToWTunnColIdx : CDugDistToViewPoint;

                for (int TmpCol = 1; TmpCol <= MaxCol; TmpCol++)
                {
                    Cell CurCell = InputGrid.Cell(InputGrid.Rows - 1, TmpCol);
                    if (!((CurCell.Text == null) || (CurCell.Text.Trim() == null) || (CurCell.Text.Trim() == string.Empty)))
                    {
                        LastRowIsBlank = false;
                        break;
                    }
                }

                // Example: with one entry row at 4 filled in and no saved bores, Rows goes from 5
                // to 6, and the loop below numbers row 4 as 1 and row 5 as 2.
                if (!LastRowIsBlank || InputGrid.Rows == CStartBoreRowIdx)
                {
                    InputGrid.Rows = InputGrid.Rows + 1;
                    //设置新增加行的背景色和保护
                    int NewAddedRow = InputGrid.Rows - 1; //找出最后加入的新行
                    Range TmpData = InputGrid.Range(NewAddedRow, CWorkDateColIdx, InputGrid.Rows - 1, DataColLastIdx);
                    TmpData.BackColor = Color.GreenYellow;
                    TmpData = InputGrid.Range(NewAddedRow, DataColLastIdx + 1, InputGrid.Rows - 1, InputGrid.Cols - 1);
                    // Here the trailing columns are locked but not coloured dark grey as in the
                    // parameterless overload.
                    TmpData.Locked = true;
                    TmpData = InputGrid.Range(InputGrid.Rows - 1, CWorkDateColIdx, InputGrid.Rows - 1, InputGrid.Cols - 1);
                    TmpData.set_Borders(EdgeEnum.Outside, LineStyleEnum.Thin);
                    TmpData.set_Borders(EdgeEnum.Inside, LineStyleEnum.Thin);
                    TmpData.Alignment = AlignmentEnum.CenterCenter;
                }
                #endregion

                #region 添加未填写行的数据
                int MaxFvcNum = 1;

                if (m_ExistsBoreInfoList.Count > 0)
                {
                    System.Collections.Generic.IEnumerator<IDrill> it = m_ExistsBoreInfoList.Values.GetEnumerator();
                    while (it.MoveNext())
                    {
                        IDrill BoreInfo = it.Current;
                        if (BoreInfo.BoreNum > MaxFvcNum)
                            MaxFvcNum = BoreInfo.BoreNum;
                    }
                    MaxFvcNum = MaxFvcNum + 1;
                }

                for (int RowIdx = CStartBoreRowIdx + m_ExistsBoreInfoList.Count; RowIdx < InputGrid.Rows; RowIdx++)
                {
                    Cell TmpCell;
                    //添加钻孔类型
                    TmpCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 1);

                    if (this.m_CurBoreUseType == EnumBoreUseType.YuCe)
                        TmpCell.Text = "预测";
                    else if (m_CurBoreUseType == EnumBoreUseType.XiaoJian)
                        TmpCell.Text = "效检";
                    else if (this.m_CurBoreUseType == EnumBoreUseType.ChouFang)
                        TmpCell.Text = "抽放";
                    else if (this.m_CurBoreUseType == EnumBoreUseType.PaiFang)
                        TmpCell.Text = "排放";
     
                    //添加钻孔编号
                    TmpCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 2);
                    TmpCell.Text = MaxFvcNum.ToString();
                    //添加钻孔组编号
                    MaxFvcNum++;
                    TmpCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 3);
                    TmpCell.Text = m_BoreGroupID.ToString();
                    TmpCell = this.InputGrid.Cell(RowIdx, DataColLastIdx + 4);
                    TmpCell.Text = DateTime.Now.ToString(CSheetDisplayDateForamt);
                }
                #endregion
            }
            catch (Exception se)
            {
                return;
            }
        }
        /// <summary>
        /// 校验并转换一行钻孔数据里面的格式,保存成为一个字典类型
        /// </summary>
        /// <param name="CurSheetRowIdx">当前行的行序号</param>
        /// <param name="IsShowErrorMsg">如果格式不正确是否显示错误信息</param>
        /// <param name="UpdateType"></param>
        /// <returns></returns>
        private Drill ValidateOneBoreRow(int CurSheetRowIdx, bool IsShowErrorMsg, out EnumBoreUpdateType UpdateType)
        {
            // Returns a Drill for a valid row, or null after showing the collected messages. The
            // out value is Add for a bore number not in m_ExistsBoreInfoList; for a saved bore it
            // is NotUpdate, or Modify when any value differs.
            UpdateType = EnumBoreUpdateType.Add;//定义更新状态为添加
            Drill TmpBore=null;
            string msg = string.Empty;//如果钻孔数据有错提示的信息
            try
            {
                #region 声明相关变量
                //声明相关变量
                int boreID = 0; //钻孔ID号,先设置为0
                DateTime boreDate = DateTime.Now;//钻孔施工日期
                string boreClass = string.Empty;//施工班次
                string boreName = string.Empty;//钻孔名称
                double boreR = 0f;//孔径
                double boreDepth = 0f;//孔深
                double boreQJ = 0f;//倾角
                double boreJJ = 0f;//与中线夹角
                double boreZXJL = 0f;//距中线的距离
                double boreToDiBanDis = 0f;//打穿顶底板钻孔长度
                double boreJDJL = 0f;//距底板的距离
                double booreToCoal = 0f;//见煤钻孔长度
                double boreToMTunn = 0f;//距机巷的距离
                double boreToWTunn = 0f;//距风巷的距离
                double boreHSD = 0f;//距后视点的距离
                double boreSpace = 0f;//孔间距
                int boreWZ = 0;
                bool YiJianWeiZhi = false;//是否使用孔间距进行定位
                bool SJianJu = false;//是否是一组钻孔中的第一个孔

                Cell CurCell=null;
                FlexCell.ComboBox CurClassCombobx;

                #endregion
               

                // The bore number is read from the locked number column: 14 on the ChuanCeng sheet
                // and 12 on both others. It decides whether the row is new or saved.
                if (m_IsChuanCengBore)
                {
                    CurCell = this.InputGrid.Cell(CurSheetRowIdx, 14);
                    boreID = CurCell.IntegerValue;
                }
                else
                {
                    if (this.m_NowWorkFaceType != EnumWorkFaceType.CoalFace)
                    {
                        CurCell = this.InputGrid.Cell(CurSheetRowIdx, CDugFaceStartNoInputColIdx + 1);
                        boreID = CurCell.IntegerValue;
                    }
                    else
                    {
                        CurCell = this.InputGrid.Cell(CurSheetRowIdx, CCoalFaceStartNoInputColIdx + 1);
                        boreID = CurCell.IntegerValue;
                    }
                }
                //定义一个用来转换日期的字符串
                CurCell = this.InputGrid.Cell(CurSheetRowIdx, CWorkDateColIdx);
                // Each field is checked and its message appended, so one message box can list
                // several problems.
                if (string.IsNullOrEmpty(CurCell.Text))
                    msg = msg + "施工日期不能为空,";
                else if (!DateTime.TryParse(CurCell.Text, out boreDate)) /*如果字符串（CurCell.Text）不能转换成日期则msg的值为施工日期有误*/
                    msg = msg + "施工日期输入格式错误,";
                else
                    boreDate = Convert.ToDateTime(CurCell.Text);//获得施工日期


                //施工班次禁止为空
                CurCell = this.InputGrid.Cell(CurSheetRowIdx,CWorkClassColIdx);
                // The class must be one of the drop-down items set in InitSheetBaseInfo; typed
                // text outside that list is rejected.
                CurClassCombobx = this.InputGrid.ComboBox(CWorkClassColIdx);
                if (string.IsNullOrEmpty(CurCell.Text))
                    msg = msg + "施工班次不能为空,";
                else if (!CurClassCombobx.Items.Contains(CurCell.Text))
                    msg = msg + "施工班次输入错误,";
                else
                    boreClass = CurCell.Text;
                //钻孔名称禁止为空
                CurCell = this.InputGrid.Cell(CurSheetRowIdx, 3);
                if (string.IsNullOrEmpty(CurCell.Text))
                    msg = msg + "钻孔孔号不能为空,";
                else
                    boreName = CurCell.Text;
                //孔径如果不为空的话必须为数字
                CurCell = this.InputGrid.Cell(CurSheetRowIdx, 4);
                // An error arises only when the cell has text and its DoubleValue is below
                // 0.00001. Examples: an empty cell is accepted, 42 gives 42, and 0 or -1 is
                // rejected.
                if (!(string.IsNullOrEmpty(CurCell.Text) || !(CurCell.DoubleValue < 0.00001)))
                    msg = msg + "如果孔径已经则必须输入有效数字,";
                else
                    boreR = CurCell.DoubleValue;

                //孔深如果不为空的话必须为数字
                CurCell = this.InputGrid.Cell(CurSheetRowIdx, 5);
                if (!(string.IsNullOrEmpty(CurCell.Text) || !(CurCell.DoubleValue < 0.00001)))
                    msg = msg + "如果孔深已经则必须输入有效数字,";
                else
                    boreDepth = CurCell.DoubleValue;
                //倾角如果不为空的话则必须为数字
                CurCell = this.InputGrid.Cell(CurSheetRowIdx, 6);
                // The inclination may be zero or negative; an empty cell leaves it at 0.
                if (!(string.IsNullOrEmpty(CurCell.Text) || double.TryParse(CurCell.Text,out boreQJ)))
                    msg = msg + "如果倾角已知则必须输入有效数字";


                #region
                // The ChuanCeng branch reads angle, centre distance and viewpoint distance from
                // columns 7, 8 and 10. It requires numeric values for the floor distance in column
                // 9 and for the two ChuanCeng lengths in columns 11 and 12.
                if (m_IsChuanCengBore)
                {
                    //距离中线里程必须为数字
                    CurCell = InputGrid.Cell(CurSheetRowIdx, CChuanCengDistToCenterColIdx);
                    // An empty optional cell leaves its value at 0, and the derivations below
                    // treat 0 as not entered, so a typed 0 behaves like an empty cell.
                    if (!(string.IsNullOrEmpty(CurCell.Text) || double.TryParse(CurCell.Text, out boreZXJL)))
                        msg = msg + "与中线距离必须为有效数字,";

                    //与中线夹角如果不为空的话必须为数字
                    CurCell = this.InputGrid.Cell(CurSheetRowIdx, CChuanCengIncludedAngleColIdx);
                    if (!(string.IsNullOrEmpty(CurCell.Text) || double.TryParse(CurCell.Text, out boreJJ)))
                        msg = msg + "与中线夹角必须输入有效数字,";

                    CurCell = this.InputGrid.Cell(CurSheetRowIdx, CChuanCengDistToViewColIdx);
                    if (!(string.IsNullOrEmpty(CurCell.Text) || double.TryParse(CurCell.Text, out boreHSD)))
                        msg = msg + "与后视点距离必须为有效数字,";
                    
                    //避免钻孔与底板距离为空的情况
                    CurCell = InputGrid.Cell(CurSheetRowIdx, CChuanCengDistToFloorColIdx);
                    if (string.IsNullOrEmpty(CurCell.Text))
                        msg = msg + "与底板距离不能为空,";
                    else if (!double.TryParse(CurCell.Text, out boreJDJL))
                        msg = msg + "与底板距离必须为有效数字,";

                    CurCell = InputGrid.Cell(CurSheetRowIdx, CChuanCengDistDDiBanColIdx);
                    if (string.IsNullOrEmpty(CurCell.Text))
                        msg = msg + "打穿顶底板的钻孔长度不能为空";
                    else if (!double.TryParse(CurCell.Text, out boreToDiBanDis))
                        msg = msg + "打穿顶底板的钻孔长度必须为有效数字";

                    CurCell = InputGrid.Cell(CurSheetRowIdx, CChuanCengDistCoalColIdx);
                    if (string.IsNullOrEmpty(CurCell.Text))
                        msg = msg + "见煤钻孔长度不能为空";
                    else if (!double.TryParse(CurCell.Text, out booreToCoal))
                        msg = msg + "见煤钻孔长度必须为有效数字";


                    if (boreJJ == 0 && boreHSD == 0 && boreHSD == 0)
                        msg = msg + "中线夹角、中线距离和后视点必须输入其中两个,不能全部为空";
                    else
                    {
                        // The three derivations run in this order, and each can fill a value the
                        // next one tests. This first one turns centre distance and viewpoint
                        // distance into an angle in degrees with a factor of 180 / 3.14 and writes
                        // it back to the cell. Example: distance 3 and viewpoint 4 give Atan2(3,
                        // 4) = 0.6435, times 180 / 3.14 = 36.89.
                        if (boreZXJL != 0 && boreHSD != 0 && (boreJJ == 0 || m_DisMiddleAngle))
                        {
                            boreJJ = Math.Atan2(boreZXJL, boreHSD) * 180 / 3.14; //计算与中线夹角
                            CurCell = InputGrid.Cell(CurSheetRowIdx, CChuanCengIncludedAngleColIdx);
                            CurCell.Text = boreJJ.ToString("0.##");
                            m_DisMiddleAngle = true;
                        }
                        // Derives the viewpoint distance from the angle and the centre distance.
                        // Example: angle 45 and distance 2 give 2 / tan(45 * 3.14 / 180) = 2 /
                        // 0.9992 = 2.0016, shown as 2.
                        if (boreJJ != 0 && boreZXJL != 0 && (boreHSD == 0 || m_DisView))
                        {
                            boreHSD = boreZXJL / Math.Tan(boreJJ * 3.14 / 180);
                            CurCell = InputGrid.Cell(CurSheetRowIdx, CChuanCengDistToViewColIdx);
                            CurCell.Text = boreHSD.ToString("0.##");
                            m_DisView = true;
                        }
                        // Derives the centre distance from the angle and the viewpoint distance.
                        // When the first derivation filled the angle, this step is skipped unless
                        // m_DisMiddle is already set, because the typed centre distance is
                        // non-zero.
                        if (boreJJ != 0 && boreHSD != 0 && (boreZXJL == 0 || m_DisMiddle))
                        {
                            boreZXJL = boreHSD * Math.Tan(boreJJ * 3.14 / 180);
                            CurCell = InputGrid.Cell(CurSheetRowIdx, CChuanCengDistToCenterColIdx);
                            CurCell.Text = boreZXJL.ToString("0.##");
                            m_DisMiddle = true;
                        }
                    }
                }
                #endregion
                else
                {
                    // The dug branch runs the same checks and the same three derivations on the
                    // dug columns 7 to 10, without the two ChuanCeng length columns.
                    if (this.m_NowWorkFaceType != EnumWorkFaceType.CoalFace)
                    {
                        //距离中线里程必须为数字
                        CurCell = InputGrid.Cell(CurSheetRowIdx, CDugDistToCenterColIdx);
                        if (!(string.IsNullOrEmpty(CurCell.Text) || double.TryParse(CurCell.Text, out boreZXJL)))
                            msg = msg + "与中线距离必须为有效数字,";

                        //与中线夹角如果不为空的话必须为数字
                        CurCell = this.InputGrid.Cell(CurSheetRowIdx, CDugIncludedAngleColIdx);
                        if (!(string.IsNullOrEmpty(CurCell.Text) || double.TryParse(CurCell.Text, out boreJJ)))
                            msg = msg + "与中线夹角必须输入有效数字,";

                        CurCell = this.InputGrid.Cell(CurSheetRowIdx, CDugDistToViewPoint);
                        if (!(string.IsNullOrEmpty(CurCell.Text) || double.TryParse(CurCell.Text, out boreHSD)))
                            msg = msg + "与后视点距离必须为有效数字,";

                        //避免钻孔与底板距离为空的情况
                        CurCell = InputGrid.Cell(CurSheetRowIdx, CDugDistToFloorColIdx);
                        if (string.IsNullOrEmpty(CurCell.Text))
                            msg = msg + "与底板距离不能为空,";
                        else if (!double.TryParse(CurCell.Text, out boreJDJL))
                            msg = msg + "与底板距离必须为有效数字,";

                        if (boreJJ == 0 && boreHSD == 0 && boreHSD == 0)
                            msg = msg + "中线夹角、中线距离和后视点必须输入其中两个,不能全部为空";
                        else
                        {
                            if (boreZXJL != 0 && boreHSD != 0 && (boreJJ == 0 || m_DisMiddleAngle))
                            {
                                boreJJ = Math.Atan2(boreZXJL, boreHSD) * 180 / 3.14; //计算与中线夹角
                                CurCell = InputGrid.Cell(CurSheetRowIdx, CDugIncludedAngleColIdx);
                                CurCell.Text = boreJJ.ToString("0.##");
                                m_DisMiddleAngle = true;
                            }
                            if (boreJJ != 0 && boreZXJL != 0 && (boreHSD == 0 || m_DisView))
                            {
                                boreHSD = boreZXJL / Math.Tan(boreJJ * 3.14 / 180);
                                CurCell = InputGrid.Cell(CurSheetRowIdx, CDugDistToViewPoint);
                                CurCell.Text = boreHSD.ToString("0.##");
                                m_DisView = true;
                            }
                            if (boreJJ != 0 && boreHSD != 0 && (boreZXJL == 0 || m_DisMiddle))
                            {
                                boreZXJL = boreHSD * Math.Tan(boreJJ * 3.14 / 180);
                                CurCell = InputGrid.Cell(CurSheetRowIdx, CDugDistToCenterColIdx);
                                CurCell.Text = boreZXJL.ToString("0.##");
                                m_DisMiddle = true;
                            }
                        }
                    }
                    else
                    {
                        //避免钻孔与底板距离为空的情况
                        CurCell = InputGrid.Cell(CurSheetRowIdx, CCoalDistToFloorColIdx);
                        if (string.IsNullOrEmpty(CurCell.Text))
                            msg = msg + "与底板距离不能为空,";
                        else if (!double.TryParse(CurCell.Text, out boreJDJL))
                            msg = msg + "与底板距离必须为有效数字,";

                        // Coal rows require a floor distance and are placed along the face either
                        // by spacing or by a distance from one tunnel.
                        bool DistToMainTun = false;
                        bool DistToViceTun = false;
                        // Only grid row 4, the first data row, is treated as the first hole of the
                        // group.
                        if (CurSheetRowIdx == CStartBoreRowIdx) //是第一个数
                            SJianJu = true;

                        //孔间距必须为数字
                        CurCell = InputGrid.Cell(CurSheetRowIdx, CCoalDistSpaceColIdx);
                        // A filled numeric cell marks its positioning mode as chosen, filled
                        // non-numeric text adds an error, and an empty cell chooses nothing.
                        if (!string.IsNullOrEmpty(CurCell.Text) && double.TryParse(CurCell.Text, out boreSpace))
                            YiJianWeiZhi = true;
                        else if (!string.IsNullOrEmpty(CurCell.Text))
                            msg = msg + "孔间距必须为有效数字,";

                        CurCell = InputGrid.Cell(CurSheetRowIdx, CCoalDistToMTunnColIdx);
                        if (!string.IsNullOrEmpty(CurCell.Text) && double.TryParse(CurCell.Text, out boreToMTunn))
                            DistToMainTun = true;
                        else if (!string.IsNullOrEmpty(CurCell.Text))
                            msg = msg + "钻孔与机巷距离必须为数字,";

                        
                        CurCell = InputGrid.Cell(CurSheetRowIdx, CCoalDistToWTunnColIdx);
                        if (!string.IsNullOrEmpty(CurCell.Text) && double.TryParse(CurCell.Text, out boreToWTunn))
                            DistToViceTun = true;
                        else if (!string.IsNullOrEmpty(CurCell.Text))
                            msg = msg + "钻孔与风巷距离必须为数字,";

                        // The first hole must be placed by exactly one tunnel distance and no
                        // spacing. MTunn alone gives boreWZ 0 and WTunn alone gives 1; both,
                        // neither, or a spacing give an error.
                        if (SJianJu == true)
                        {
                            if (!(DistToMainTun || DistToViceTun))
                                msg = msg + "一组钻孔中第一个孔必须输入到机巷距离或到风巷距离,不能使用孔间距进行定位,";
                            else
                            {
                                if (YiJianWeiZhi == true)
                                    msg = msg + "一组钻孔中第一个孔必须输入到机巷距离或到风巷距离,不能使用孔间距进行定位,";
                                else
                                {
                                    if (DistToMainTun && !DistToViceTun)
                                    {
                                        boreWZ = 0;//从机巷开始打
                                    }
                                    else
                                    {
                                        if (DistToViceTun && !DistToMainTun)
                                            boreWZ = 1;//从风巷开始打
                                        else
                                            msg = msg + "一组钻孔中第一个孔必须输入到机巷距离或到风巷距离,不能使用孔间距进行定位,";
                                    }
                                }
                            }
                        }
                        else
                        {//其他钻孔必须为间距或风机起始距离
                            // Later holes may use at most one mode. Example: spacing 1.5 alone
                            // gives a count of 1 and passes, while spacing plus a tunnel distance
                            // gives 2 and is rejected. With no mode chosen the row still passes,
                            // with boreWZ 0 and a zero MTunn distance.
                            int ChangHe = Convert.ToInt32(DistToMainTun) + Convert.ToInt32(DistToViceTun) + Convert.ToInt32(YiJianWeiZhi);
                            if (ChangHe > 1)
                                msg = msg + "一组钻孔中非第一个孔只能选择以下三种方式之一:到机巷距离,到风巷距离,孔间距,";
                            else if (DistToViceTun)
                                boreWZ = 1;//从风巷开始打
                        }
                    }
                }
                #region 如果没有新加错误格式数据
                if (msg == string.Empty)//如果没有错误数据则执行下面的语句
                {
                    // A bore number missing from the saved list produces a new Drill tied to this
                    // face, circle, operator and group, with RcdTime set to now.
                    if (!(m_ExistsBoreInfoList.ContainsKey(boreID)))//如果不存在当前孔的id
                    {
                        UpdateType = EnumBoreUpdateType.Add;//添加一个相应的标识
                        TmpBore = new Drill();//新建一个钻孔
                        TmpBore.WorkFaceCode = m_CurWorkFaceInfo.WorkFaceCode;//钻孔工作面的编号
                        TmpBore.UseType = m_CurBoreUseType;//钻孔类型动态赋值
                        TmpBore.OperationLogID = m_CircleLogID;//操作Id
                        TmpBore.OperatorID = m_UserLoginID;//操作人
                        TmpBore.GroupNum = this.m_BoreGroupID;//钻孔组编号为当前编号
                        TmpBore.BoreName = boreName;//钻孔名称为原始名称
                        // BoreNum comes from the locked number column, so the number shown there
                        // becomes this bore's key in the queue and later in the saved list.
                        TmpBore.BoreNum = boreID;//钻孔编号为施工编号
                        TmpBore.Class = boreClass;//施工班次
                        TmpBore.BoreDate = boreDate;//施工日期
                        TmpBore.BoreR = boreR;//孔径
                        TmpBore.BoreDepth = boreDepth;//孔深
                        TmpBore.BoreQJ = boreQJ;//倾角
                        TmpBore.RcdTime = DateTime.Now;
                        if (m_IsChuanCengBore)
                        {
                            TmpBore.BoreJJ = boreJJ;
                            // BoreJJDirection is 0 for a zero or positive angle and 1 for a
                            // negative one.
                            TmpBore.BoreJJDirection = (TmpBore.BoreJJ >= 0 ? 0 : 1);
                            TmpBore.ViewPoint = boreHSD;
                            TmpBore.BoreWZ1 = boreZXJL;
                            TmpBore.BoreWZ3 = boreJDJL;
                            TmpBore.BoreWZ2 = boreToDiBanDis;
                            TmpBore.BoreWZ4 = booreToCoal;
                        }
                        else
                        {
                            if (this.m_NowWorkFaceType != EnumWorkFaceType.CoalFace)
                            {
                                TmpBore.BoreJJ = boreJJ;//与中线夹角
                                TmpBore.BoreJJDirection = (TmpBore.BoreJJ >= 0 ? 0 : 1);//水平为0
                                TmpBore.ViewPoint = boreHSD;//后视点
                                TmpBore.BoreWZ1 = boreZXJL;//距中线的距离
                                TmpBore.BoreWZ3 = boreJDJL;//距底板的距离
                            }
                            else
                            {
                                TmpBore.BoreWZ3 = boreJDJL;
                                // A new coal bore stores either the spacing, or one tunnel
                                // distance in BoreWZ4 together with its direction, never both.
                                if (YiJianWeiZhi)
                                    TmpBore.BoreSpace = boreSpace;
                                else
                                {
                                    if (boreWZ == 0)
                                    {
                                        TmpBore.BoreWZ4 = boreToMTunn;
                                        TmpBore.CoalBoreDirection = boreWZ;
                                    }
                                    else
                                    {
                                        TmpBore.BoreWZ4 = boreToWTunn;
                                        TmpBore.CoalBoreDirection = boreWZ;
                                    }
                                }
                            }
                        }
                    }
                    #region 已存在钻孔
                    else
                    {
                        // A saved bore is edited in place: the Drill taken from
                        // m_ExistsBoreInfoList is the same object, so its fields change at once,
                        // even if the later database write fails. Doubles count as changed when
                        // they differ by 0.00001 or more.
                        UpdateType = EnumBoreUpdateType.NotUpdate;
                        TmpBore = (Drill)m_ExistsBoreInfoList[boreID];
                        //修改施工日期
                        if (!(TmpBore.BoreDate == boreDate))
                        {
                            UpdateType = EnumBoreUpdateType.Modify;
                            TmpBore.BoreDate = boreDate;
                        }
                        //修改钻孔名称(区别开来的是初始施工时钻孔名称)
                        if (!(TmpBore.BoreName == boreName))
                        {
                            UpdateType = EnumBoreUpdateType.Modify;
                            TmpBore.BoreName = boreName;
                        }
                        //修改钻孔施工班次
                        if (!(TmpBore.Class == boreClass))
                        {
                            UpdateType = EnumBoreUpdateType.Modify;
                            TmpBore.Class = boreClass;
                        }
                        //修改钻孔钻孔直径
                        if (!(Math.Abs(TmpBore.BoreR - boreR) < 0.00001))
                        {
                            UpdateType = EnumBoreUpdateType.Modify;
                            TmpBore.BoreR = boreR;
                        }
                        //修改钻孔钻孔深度
                        if (!(Math.Abs(TmpBore.BoreDepth - boreDepth) < 0.00001))
                        {
                            UpdateType = EnumBoreUpdateType.Modify;
                            TmpBore.BoreDepth = boreDepth;
                        }
                        //修改钻孔钻孔倾角
                        if (!(Math.Abs(TmpBore.BoreQJ - boreQJ) < 0.00001))
                        {
                            UpdateType = EnumBoreUpdateType.Modify;
                            TmpBore.BoreQJ = boreQJ;
                        }
                        //修改钻孔与中线夹角
                        if (this.m_IsChuanCengBore)
                        {
                            if (!(Math.Abs(TmpBore.BoreJJ - boreJJ) < 0.00001))
                            {
                                UpdateType = EnumBoreUpdateType.Modify;
                                TmpBore.BoreJJDirection = (boreJJ >= 0 ? 0 : 1);
                                TmpBore.BoreJJ = boreJJ;
                            }
                            if (!(Math.Abs(TmpBore.ViewPoint - boreHSD) < 0.00001))
                            {
                                UpdateType = EnumBoreUpdateType.Modify;
                                TmpBore.ViewPoint = boreHSD;
                            }
                            if (!(Math.Abs(TmpBore.BoreWZ1 - boreZXJL) < 0.00001))
                            {
                                UpdateType = EnumBoreUpdateType.Modify;
                                TmpBore.BoreWZ1 = boreZXJL;
                            }
                            if (!(Math.Abs(TmpBore.BoreWZ3 - boreJDJL) < 0.00001))
                            {
                                UpdateType = EnumBoreUpdateType.Modify;
                                TmpBore.BoreWZ3 = boreJDJL;
                            }
                            if (!(Math.Abs(TmpBore.BoreWZ2 - boreToDiBanDis) < 0.00001))
                            {
                                UpdateType = EnumBoreUpdateType.Modify;
                                TmpBore.BoreWZ2 = boreToDiBanDis;
                            }
                            if (!(Math.Abs(TmpBore.BoreWZ4 - booreToCoal) < 0.00001))
                            {
                                UpdateType = EnumBoreUpdateType.Modify;
                                TmpBore.BoreWZ4 = booreToCoal;
                            }
                        }
                        else
                        {
                            if (this.m_NowWorkFaceType != EnumWorkFaceType.CoalFace)
                            {
                                if (!(Math.Abs(TmpBore.BoreJJ - boreJJ) < 0.00001))
                                {
                                    UpdateType = EnumBoreUpdateType.Modify;
                                    TmpBore.BoreJJDirection = (boreJJ >= 0 ? 0 : 1);
                                    TmpBore.BoreJJ = boreJJ;
                                }
                                //修改钻孔后视点
                                if (!(Math.Abs(TmpBore.ViewPoint - boreHSD) < 0.00001))
                                {
                                    UpdateType = EnumBoreUpdateType.Modify;
                                    TmpBore.ViewPoint = boreHSD;
                                }
                                //修改钻孔中心位置
                                if (!(Math.Abs(TmpBore.BoreWZ1 - boreZXJL) < 0.00001))
                                {
                                    UpdateType = EnumBoreUpdateType.Modify;
                                    TmpBore.BoreWZ1 = boreZXJL;
                                }
                                //修改钻孔距离底板位置
                                if (!(Math.Abs(TmpBore.BoreWZ3 - boreJDJL) < 0.00001))
                                {
                                    UpdateType = EnumBoreUpdateType.Modify;
                                    TmpBore.BoreWZ3 = boreJDJL;
                                }
                            }
                            else
                            {
                                if (!(Math.Abs(TmpBore.BoreWZ3 - boreJDJL) < 0.00001))
                                {
                                    UpdateType = EnumBoreUpdateType.Modify;
                                    TmpBore.BoreWZ3 = boreJDJL;
                                }

                                // When a saved coal bore uses spacing, BoreWZ4 is zeroed, but only
                                // if the spacing value itself changed.
                                if (YiJianWeiZhi)
                                {
                                    if (!(Math.Abs(TmpBore.BoreSpace - boreSpace) < 0.00001))
                                    {
                                        UpdateType = EnumBoreUpdateType.Modify;
                                        TmpBore.BoreSpace = boreSpace;
                                        TmpBore.BoreWZ4 = 0;
                                    }
                                }
                                else
                                {
                                    if (boreWZ == 0)
                                    {
                                        if (!(Math.Abs(TmpBore.BoreWZ4 - boreToMTunn) < 0.00001))
                                        {
                                            UpdateType = EnumBoreUpdateType.Modify;
                                            TmpBore.BoreWZ4 = boreToMTunn;
                                            TmpBore.CoalBoreDirection = boreWZ;
                                        }
                                    }
                                    else
                                    {
                                        if (!(Math.Abs(TmpBore.BoreWZ4 - boreToWTunn) < 0.00001))
                                        {
                                            UpdateType = EnumBoreUpdateType.Modify;
                                            TmpBore.BoreWZ4 = boreToWTunn;
                                            TmpBore.CoalBoreDirection = boreWZ;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    return TmpBore;
                }
                #endregion

                else
                {
                    #region 是否显示有错的数据信息
                    // The shown message drops its last character, the comma most messages end
                    // with. Both branches return null, so callers treat null as invalid whether or
                    // not a message was shown.
                    if (IsShowErrorMsg)
                    {
                        MessageBox.Show(msg.Substring(0,msg.Length-1), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    return null;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // On an exception the method returns whatever TmpBore held, which is null if no
                // Drill had been chosen yet.
                return TmpBore;
            }
        }
        /// <summary>
        /// 在UI界面保存刚更新过的钻孔信息到数据库
        /// </summary>
        /// <returns></returns>
        private bool SaveUpdatedBoreInfo()
        {
            // Writes the queued bores, records the earliest bore date on the group record, moves
            // new bores into m_ExistsBoreInfoList, empties the queue and redraws the rows. Any
            // exception returns false before the queue is cleared.
            try
            {
                // With nothing queued, the sheet is still refreshed so the numbering and the entry
                // row stay current.
                if (m_UpdateBoreInfoList.Count == 0)
                {
                    //即使没有检测到需要更新的钻孔信息合法性也要实时更新当前页面上的刷新情况
                    UpdateInputSheetStatus(); //每次对钻孔信息进行修改后都需要对Sheet进行更新
                    return true;
                }
                Drill CurBoreInfo = null;
                CurBoreInfo = m_UpdateBoreInfoList.Values[0].Value; //取第一个待更新的钻孔
                // The earliest date starts from the first queued bore and drops to any earlier
                // one. Example: queued bores dated days 10, 8 and 12 of one month give day 8.
                DateTime EarliestBoreDate = CurBoreInfo.BoreDate;//最早施工日期
                foreach (int TmpBoreKey in m_UpdateBoreInfoList.Keys)
                {
                    //KeyValuePair类型可以直接进行赋值，这样不会影响Dict中的项
                    EnumBoreUpdateType UpdateType = m_UpdateBoreInfoList[TmpBoreKey].Key; //检查类型
                    CurBoreInfo = m_UpdateBoreInfoList[TmpBoreKey].Value;
                    if (CurBoreInfo.BoreDate < EarliestBoreDate)
                        EarliestBoreDate = CurBoreInfo.BoreDate;//更改时间

                    // Add and Modify both call SaveToDB; NotUpdate results are never queued.
                    if (UpdateType == EnumBoreUpdateType.Add)
                        CurBoreInfo.SaveToDB();     //如果检测类型为添加的类型则直接进行保存                         
                    else if (UpdateType == EnumBoreUpdateType.Modify)
                    {
                        CurBoreInfo.SaveToDB();  //如果检验数据类型为修改的则进行修改
                    }
                }

                // GaugerDate becomes the earliest date among the bores just written, not among all
                // bores of the group. Save then uses it to adjust the manager's OperTime.
                if (m_FVCInfo != null)
                    m_FVCInfo.GaugerDate = EarliestBoreDate;
                if (m_FVCMeaInfo != null)
                    m_FVCMeaInfo.GaugerDate = EarliestBoreDate;
                //此步骤主要是将新加入的数据放入字典中，因为添加项时字典已经存在，所以新添加项时需要对字典进行更改，主要是记录添加项；
                foreach (int TmpBoreKey in m_UpdateBoreInfoList.Keys)
                {
                    // New bores join the saved list under their bore number only after all writes
                    // succeed, so they then show as saved rows and can no longer be deleted. A
                    // number already in the saved list makes Add throw, and the method returns
                    // false after the writes have been made.
                    EnumBoreUpdateType UpdateType = m_UpdateBoreInfoList[TmpBoreKey].Key; //检查类型
                    CurBoreInfo = m_UpdateBoreInfoList[TmpBoreKey].Value;
                    if (UpdateType == EnumBoreUpdateType.Add)
                        this.m_ExistsBoreInfoList.Add(CurBoreInfo.BoreNum, CurBoreInfo);
                }
                // The queue is cleared before the rows are rewritten, so the next edits start from
                // an empty queue.
                m_UpdateBoreInfoList.Clear();
                this.LoadExistBoreInfoToSheet(this.m_ExistsBoreInfoList);

                //根据显示添加行可用编辑
                this.UpdateInputSheetStatus();
                return true;
            }
            catch (Exception erro)
            {
                return false;
            }
        }

        /// <summary>
        /// 获得当前工作面对应的钻孔的列表
        /// </summary>
        /// <param name="CurWorkFaceInfo"></param>
        private SortedList<int, IDrill> GetExistsBoreInfoList(WorkFaceBase CurWorkFaceInfo,int LatelyWorkLogID, int BoreGroupNum,out DateTime LastLatelyWorkDate)
        {
            // Builds the saved-bore list for one face, operation log and group, keyed by bore
            // number. It also reports the day of the latest bore recorded on this face before the
            // group; that date defaults to today, and any exception returns the list as built so
            // far.
            SortedList<int, IDrill> ExistsBoreInfoList = new SortedList<int, IDrill>();
            LastLatelyWorkDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            

            try
            {
                using (SqlConnection SdeConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    int LastBoreID = 0;
                    string BoreSdeLayName = ZipClassName.GetLayerFullName(EnumLayerName.钻孔信息层);
                    // All values are passed as parameters; only the table name, taken from the
                    // layer-name lookup, is concatenated into the SQL text.
                    string StrSql = "SELECT BoreID,BoreNum FROM " + BoreSdeLayName + " WHERE FaceID=@FaceID"
                        + " AND OperationLogID=@OperationLogID AND GroupNum=@GroupNum ORDER BY BoreNum ASC";
                    int TmpBoreID;
                    int TmpBoreNum;

                    SqlCommand TmpCom = new SqlCommand(StrSql, SdeConn);
                    TmpCom.Parameters.AddWithValue("@FaceID", (object)CurWorkFaceInfo.WorkFaceCode ?? string.Empty);
                    TmpCom.Parameters.AddWithValue("@OperationLogID", LatelyWorkLogID);
                    TmpCom.Parameters.AddWithValue("@GroupNum", BoreGroupNum);
                    SdeConn.Open();
                    SqlDataReader TmpReader = TmpCom.ExecuteReader();
                    while (TmpReader.Read())
                    {
                        TmpBoreID = TmpReader.GetInt32(0);
                        TmpBoreNum = TmpReader.GetInt32(1);
                        // LastBoreID ends as the smallest BoreID in the group and is used below to
                        // find bores made before it.
                        if (LastBoreID == 0)
                            LastBoreID = TmpBoreID;
                        else if (LastBoreID > TmpBoreID)
                            LastBoreID = TmpBoreID;

                        // Each row becomes a Drill built from its BoreID. When two rows share a
                        // bore number, the first one read is kept.
                        Drill TmpBore = new Drill(TmpBoreID);

                        if (!(ExistsBoreInfoList.ContainsKey(TmpBoreNum)))
                            ExistsBoreInfoList.Add(TmpBoreNum, TmpBore);
                    }
                    TmpReader.Close();

                    // The latest earlier bore on the face is the one with the highest BoreID below
                    // the group's smallest. Its date, cut to the day, becomes the out date; a null
                    // or empty result keeps today.
                    StrSql = "SELECT TOP 1 BoreDate FROM " + BoreSdeLayName + " WHERE FaceID=@FaceID AND BoreID<@BoreID"
                    + " ORDER BY BoreID DESC";
                    TmpCom.CommandText = StrSql;
                    TmpCom.Parameters.Clear();
                    TmpCom.Parameters.AddWithValue("@FaceID", (object)CurWorkFaceInfo.WorkFaceCode ?? string.Empty);
                    TmpCom.Parameters.AddWithValue("@BoreID", LastBoreID);
                    object ObjBoreDate = TmpCom.ExecuteScalar();
                    if (!((ObjBoreDate == null) || (string.IsNullOrEmpty(ObjBoreDate.ToString()))))
                    {
                        DateTime TmpDate = Convert.ToDateTime(ObjBoreDate);
                        LastLatelyWorkDate = new DateTime(TmpDate.Year, TmpDate.Month, TmpDate.Day);
                    }
                    SdeConn.Close();
                }

                return ExistsBoreInfoList;
            }
            catch (Exception ce)
            {
                return ExistsBoreInfoList;
            }
        }

        /// <summary>
        /// Prefills the row above nCurRowIdx from a validated bore so the next hole can be entered
        /// by changing only what differs. Called with InputGrid.Rows, it writes into the last row.
        /// </summary>
        private void FunCopyLastText(int nCurRowIdx, Drill CurBoreInfo)
        {
           Cell CurCell=null;
           nCurRowIdx = nCurRowIdx - 1;
           string Bname;
           int iBname;
           if (m_IsChuanCengBore)
           {
               CurCell = InputGrid.Cell(nCurRowIdx, CWorkDateColIdx);
               CurCell.Text = CurBoreInfo.BoreDate.ToString(CSheetInputDateFormat);
               CurCell = InputGrid.Cell(nCurRowIdx, CWorkClassColIdx);
               CurCell.Text = CurBoreInfo.Class;
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreNameColIdx);
               Bname = CurBoreInfo.BoreName;
                try
               {
                   // A purely numeric bore name is incremented, for example 7 becomes 8; any other
                   // name leaves the cell empty.
                   iBname = Convert.ToInt32(Bname);
                   CurCell.Text = (iBname + 1).ToString();
               }
               catch
               {
                   CurCell.Text = "";
               }
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreRColIdx);
               CurCell.Text = CurBoreInfo.BoreR.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreDepthColIdx);
               CurCell.Text = CurBoreInfo.BoreDepth.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreObliquityColIdx);
               CurCell.Text = CurBoreInfo.BoreQJ.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugIncludedAngleColIdx);
               CurCell.Text = CurBoreInfo.BoreJJ.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugDistToCenterColIdx);
               CurCell.Text = CurBoreInfo.BoreWZ1.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugDistToFloorColIdx);
               CurCell.Text = CurBoreInfo.BoreWZ3.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugDistToViewPoint);
               CurCell.Text = CurBoreInfo.ViewPoint.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CChuanCengDistDDiBanColIdx);
               CurCell.Text = CurBoreInfo.BoreWZ2.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CChuanCengDistCoalColIdx);
               CurCell.Text = CurBoreInfo.BoreWZ4.ToString("0.00");
           }
           else if (this.m_NowWorkFaceType != EnumWorkFaceType.CoalFace)
           {
               CurCell = InputGrid.Cell(nCurRowIdx, CWorkDateColIdx);
               CurCell.Text = CurBoreInfo.BoreDate.ToString(CSheetInputDateFormat);
               CurCell = InputGrid.Cell(nCurRowIdx, CWorkClassColIdx);
               CurCell.Text = CurBoreInfo.Class;
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreNameColIdx);
               Bname = CurBoreInfo.BoreName;
               try
               {
                   iBname = Convert.ToInt32(Bname);
                   CurCell.Text = (iBname + 1).ToString();
               }
               catch
               {
                   CurCell.Text = "";
               }
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreRColIdx);
               CurCell.Text = CurBoreInfo.BoreR.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreDepthColIdx);
               CurCell.Text = CurBoreInfo.BoreDepth.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreObliquityColIdx);
               CurCell.Text = CurBoreInfo.BoreQJ.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugIncludedAngleColIdx);
               CurCell.Text = CurBoreInfo.BoreJJ.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugDistToCenterColIdx);
               CurCell.Text = CurBoreInfo.BoreWZ1.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugDistToFloorColIdx);
               CurCell.Text = CurBoreInfo.BoreWZ3.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CDugDistToViewPoint);
               CurCell.Text = CurBoreInfo.ViewPoint.ToString("0.00");
           }
           else
           {
               // Coal rows copy only up to the floor distance in column 7. The three positioning
               // columns stay empty, so a mode is chosen again for each hole.
               CurCell = InputGrid.Cell(nCurRowIdx, CWorkDateColIdx);
               CurCell.Text = CurBoreInfo.BoreDate.ToString(CSheetInputDateFormat);
               CurCell = InputGrid.Cell(nCurRowIdx, CWorkClassColIdx);
               CurCell.Text = CurBoreInfo.Class;
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreNameColIdx);
               Bname = CurBoreInfo.BoreName;
               try
               {
                   iBname = Convert.ToInt32(Bname);
                   CurCell.Text = (iBname + 1).ToString();
               }
               catch
               {
                   CurCell.Text = "";
               }
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreRColIdx);
               CurCell.Text = CurBoreInfo.BoreR.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreDepthColIdx);
               CurCell.Text = CurBoreInfo.BoreDepth.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CBoreObliquityColIdx);
               CurCell.Text = CurBoreInfo.BoreQJ.ToString("0.00");
               CurCell = InputGrid.Cell(nCurRowIdx, CCoalDistToFloorColIdx);
               CurCell.Text = CurBoreInfo.BoreWZ3.ToString("0.00");
           }
        }

        #endregion

        #region UI界面事件

        /// <summary>
        /// 验证离开当前单元格事件
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void InputGrid_LeaveCell(object Sender, FlexCell.Grid.LeaveCellEventArgs e)
        {
            // On leaving the date cell of a data row, an unparseable date, or one earlier than
            // m_LastLatelyWorkDate, is refused through e.Cancel, which keeps the focus in the
            // cell.
            Cell CurCell;
            DateTime CurBoreDate,tmp;
            if (this.m_CurWorkFaceInfo == null)
                return;
            if (e.Col == CWorkDateColIdx && e.Row >= CStartBoreRowIdx)
            {
                CurCell = this.InputGrid.Cell(e.Row, e.Col);
                if (!string.IsNullOrEmpty(CurCell.Text))
                {                    
                    if (!DateTime.TryParse(CurCell.Text.ToString(), out CurBoreDate)) //不能转化为日期
                    {
                        MessageBox.Show("施工日期输入错误,输入格式为:年年-月月-日日", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }
                    // The time part is dropped, so a date on the same day as m_LastLatelyWorkDate
                    // passes.
                    tmp = new DateTime(CurBoreDate.Year, CurBoreDate.Month, CurBoreDate.Day);
                    if (tmp < m_LastLatelyWorkDate)
                    {
                        MessageBox.Show("本组钻孔最早施工日期不能小于上组钻孔的最迟施工日期\"" + m_LastLatelyWorkDate.ToString(CSheetDisplayDateForamt) + "\"", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // Leaving the last input column of the entry row (12 on the cross-measure sheet, 10 on
            // the others) works like choosing Add Bore, so typing across the row creates the next
            // row.
            if (e.Row == this.InputGrid.Rows - 1)
            {
                int DataColLastIdx;
                if (m_IsChuanCengBore)
                    DataColLastIdx = CChuanCengStartNoInputColIdx - 1;
                else if (this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace)
                    DataColLastIdx = CCoalFaceStartNoInputColIdx - 1;
                else
                    DataColLastIdx = CDugFaceStartNoInputColIdx - 1;
                if (e.Col == DataColLastIdx)
                    ctmAddBore_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// 离开行事件
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void InputGrid_LeaveRow(object Sender, FlexCell.Grid.LeaveRowEventArgs e)
        {
            //如果行不是正确的修改过的行则返回；
            if ((e.Row < CStartBoreRowIdx) || (e.Row == this.InputGrid.Rows - 1))
                return;

            // Header rows and the last row return early; the last row is the entry row, which Add
            // Bore or Save validates. Any other row must validate before the focus can leave it,
            // and its result is queued by the same rule as in SaveBoreInfo.
            EnumBoreUpdateType CurUpdateType;
            Drill CurBore = ValidateOneBoreRow(this.InputGrid.ActiveCell.Row, true,out CurUpdateType);
            if (CurBore == null)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                if (!(m_UpdateBoreInfoList.ContainsKey(CurBore.BoreNum) || CurUpdateType == EnumBoreUpdateType.NotUpdate))
                    m_UpdateBoreInfoList.Add(CurBore.BoreNum, new KeyValuePair<EnumBoreUpdateType, Drill>(CurUpdateType, CurBore));
                else
                {
                    if (CurUpdateType == EnumBoreUpdateType.Modify)
                    {
                        m_UpdateBoreInfoList[CurBore.BoreNum] = new KeyValuePair<EnumBoreUpdateType, IXVOTEC.OIMS.Base.Drill>(CurUpdateType, CurBore);
                    }
                }
            }
        }
        #endregion

        #region 工具栏事件

        /// <summary>
        /// 右键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctStripBore_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Enables the menu items by row position. With only header rows nothing is offered,
            // the last row offers only Add Bore, and any other row offers Delete Bore only when
            // its bore number is not among the saved bores.
            if (this.InputGrid.Rows == CStartBoreRowIdx)
            {
                this.ctmAddBore.Enabled = false;
                this.ctmDeleteBore.Enabled = false;
            }
            else if (this.InputGrid.ActiveCell.Row == this.InputGrid.Rows - 1)
            {
                this.ctmAddBore.Enabled = true;
                this.ctmDeleteBore.Enabled = false;
            }
            else
            {
                this.ctmAddBore.Enabled = false;
                int CurRowIdx = this.InputGrid.ActiveCell.Row;
                int BoreIDColIdx = 0;
                // The bore number is read from column 14 on the ChuanCeng sheet and column 12
                // otherwise, the same columns ValidateOneBoreRow uses.
                if (m_IsChuanCengBore)
                    BoreIDColIdx = CChuanCengDistCoalColIdx+2;
                else
                    if (this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace)
                        BoreIDColIdx = CDugFaceStartNoInputColIdx + 1;
                    else
                        BoreIDColIdx = CDugFaceStartNoInputColIdx + 1;
                Cell BoreIDCell = this.InputGrid.Cell(CurRowIdx, BoreIDColIdx);
                int CurBoreID = BoreIDCell.IntegerValue;
                if (m_ExistsBoreInfoList.ContainsKey(CurBoreID))
                    this.ctmDeleteBore.Enabled = false;
                else
                    this.ctmDeleteBore.Enabled = true;
            }
        }

        /// <summary>
        /// 添加钻孔
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmAddBore_Click(object sender, EventArgs e)
        {
            // Validates the current row and, if it passes, queues it, appends a new numbered row
            // and copies the row's values into it. An invalid row shows its messages and adds
            // nothing.
            EnumBoreUpdateType CurUpdateType;
            Drill CurBore = ValidateOneBoreRow(this.InputGrid.ActiveCell.Row, true,out CurUpdateType);
            if (CurBore == null)
                return;
            else
            {
                if (!(m_UpdateBoreInfoList.ContainsKey(CurBore.BoreNum) || CurUpdateType == EnumBoreUpdateType.NotUpdate))
                    m_UpdateBoreInfoList.Add(CurBore.BoreNum, new KeyValuePair<EnumBoreUpdateType, Drill>(CurUpdateType, CurBore));
                else
                {
                    if (CurUpdateType == EnumBoreUpdateType.Modify)
                    {
                        m_UpdateBoreInfoList[CurBore.BoreNum] = new KeyValuePair<EnumBoreUpdateType, IXVOTEC.OIMS.Base.Drill>(CurUpdateType, CurBore);
                    }
                }
            }

            // The row must be appended before FunCopyLastText, which writes into Rows minus 1;
            // otherwise the copy would overwrite the row just validated.
            UpdateInputSheetStatus(true);
            FunCopyLastText(InputGrid.Rows, CurBore);
        }
        /// <summary>
        /// 删除钻孔
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmDeleteBore_Click(object sender, EventArgs e)
        {
            // Removes an unsaved row. Saved bores are refused with a warning. An unsaved row is
            // deleted from the grid only when its bore number is in the queue.
            int CurRowIdx = InputGrid.ActiveCell.Row;
            int BoreIDColIdx =0;

            if(m_IsChuanCengBore)
                BoreIDColIdx = CChuanCengDistCoalColIdx + 2;
            else
                if (this.m_NowWorkFaceType == EnumWorkFaceType.CoalFace)
                    BoreIDColIdx = CDugFaceStartNoInputColIdx + 1;
                else
                    BoreIDColIdx = CDugFaceStartNoInputColIdx + 1;
            Cell BoreIDCell = InputGrid.Cell(CurRowIdx, BoreIDColIdx);
            int CurBoreID = BoreIDCell.IntegerValue;
            if (m_ExistsBoreInfoList.ContainsKey(CurBoreID))
            {
                MessageBox.Show("你所选择的钻孔不能删除,只能删除还没有保存的钻孔", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                if (m_UpdateBoreInfoList.ContainsKey(CurBoreID))
                {
                    this.m_UpdateBoreInfoList.Remove(CurBoreID);
                    this.InputGrid.Row(CurRowIdx).Delete();

                }
                // The remaining unsaved rows are numbered again in order, starting from the
                // highest saved number plus 1.
                UpdateInputSheetStatus();
            }
        }
        #endregion

        #region 窗体操作方法
        /// <summary>
        /// 返回当前界面输入图形
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image FunGetImage(EnumDrawingViewType pType)
        {
            // Draws the bore image from the measure record when one is set, otherwise from the
            // group record; one of the two must be loaded.
            if (m_FVCMeaInfo == null)
                return m_FVCInfo.FunDrawingDrill(pType);
            else return m_FVCMeaInfo.FunGetDrillImage(pType);
        }
        /// <summary>
        /// Public entry point for Save. False means a row was invalid or writing the bores failed;
        /// exceptions from saving the record itself are not caught here.
        /// </summary>
        public bool GridSave()
        {
            return Save();
        }
        /// <summary>
        /// These print wrappers turn any exception from the grid into false.
        /// </summary>
        public bool GridPrintSet()
        {
            try
            {
                InputGrid.ShowPageSetupDialog();
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool GridPrint()
        {
            try
            {
                InputGrid.Print();
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool GridPreview()
        {
            try
            {
                InputGrid.PrintPreview();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Offers Excel or PDF, with the sheet title as the default file name. Filter index 1
        /// exports to Excel and any other index to PDF; cancelling or any exception returns false.
        /// </summary>
        public bool GridExport()
        {
            try
            {
                Cell TmpCell = InputGrid.Cell(1, 1);
                string FileName = TmpCell.Text;
                SaveFileDialog TmpDlg = new SaveFileDialog();
                TmpDlg.CheckFileExists = false;
                TmpDlg.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                TmpDlg.Filter = "Excel文件(*.xls)|*.xls|Adobe PDF文件(*.pdf)|*.pdf"; 
                TmpDlg.FilterIndex = 1;
                TmpDlg.FileName = FileName;
                TmpDlg.Title = "导出" + this.Text;

                if (TmpDlg.ShowDialog() != DialogResult.OK)
                    return false;
                if (TmpDlg.FilterIndex == 1)
                {
                    InputGrid.ExportToExcel(TmpDlg.FileName, false, false);
                }
                else
                    InputGrid.ExportToPDF(TmpDlg.FileName);
                return true;
            }
            catch (Exception ce)
            {
                return false;
            }
        }
        #endregion
    }
}
