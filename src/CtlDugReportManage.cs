/*
 * Loads, fills, checks and stores one tunnelling-face prediction sheet that is kept in a FlexCell
 * grid, for one work face, one cycle record and one bore group. The constructor gathers the face,
 * its indicator list, the cycle record and its drills. FunLoadSheetToUI then either restores the
 * newest stored draft or loads the template and writes bore data into fixed cells, where bore i
 * takes rows 4+2i and 5+2i. GridSave runs the save chain: validate, store a numbered draft, upsert
 * the general row and sheet bytes, write per-depth values with alert ranges, then save the cycle
 * manager. m_EditCellList and m_InvalidInputRange hold the input layout; ProcessGridPrintCtrl
 * turns them white around every print, export or serialisation and back to edit colours
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FlexCell;
using AxXtremePropertyGrid;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
namespace IXVOTEC.OIMS.Drawing
{
	/// <summary>
	/// CtlDugReportManage 的摘要说明。
	/// </summary>
	public class CtlDugReportManage:System.Windows.Forms.UserControl 
	{
		//常量定义
		private static Color CPrintInputRangeColor = Color.White;		//输入区域的输入状态色
		/// <summary>
		/// Gray marks the block of unused bore rows when there are fewer bores than the template
		/// holds. Yellow marks each editable cell while editing. ProcessGridPrintCtrl swaps both to
		/// the white above before output.
		/// </summary>
		private static Color CNoInputRangeColor = Color.Gray;			//输入区域的非输入状态色
		private static Color CEditInputRangeColor = Color.Yellow;		//输入区域的编辑状态色

		//掘进表单相关类型
		private static int CDraftSheetType = 4;					//掘进预测表单的草稿类型枚举

		private const string CSheetPath = @"D:\MSRP\MSRP2007\Bin\Debug\";	//保存掘进预测表单的共享目录
		/// <summary>
		/// This is passed as a name to OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB, so the
		/// template is fetched by name through that call rather than opened as a local file.
		/// </summary>
		private const string CInputSheetTempletName = "掘进面防突报告单.xml";	//掘进面突出预测表单模板的名称
		/// <summary>
		/// The template holds at most 13 bores. Each bore takes two rows, so bore 0 uses rows 4 and
		/// 5 and bore 12 uses rows 28 and 29.
		/// </summary>
		private const int CMaxBoreCount = 13;								//使用证明表单模板定义的最大孔数
		/// <summary>
		/// This is the first value row of bore 0. Bore i's two value rows are
		/// CTopDepthValueRowIdx+2i and the row after it, the same pair that LoadWorkFaceInfoToSheet
		/// fills with the bore data.
		/// </summary>
		private const int CTopDepthValueRowIdx = 4;							//在使用证明表单模板中定义的位置
		/// <summary>
		/// Value cells run from this column to the last grid column. GatherBoreK1AndSFromUI derives
		/// each depth from the column index, so moving this column shifts every stored depth.
		/// </summary>
		private const int CStartDepthColIdx = 7;							//在使用证明表单模板中定义的位置
		private const string CK1GuiEnName = "K1";
		private const string CSGuiEnName = "S";
		private const string CHGuiEnName = "Δh2";
		/// <summary>
		/// These keys name the sketch images in InputGrid.Images. The left sketch is shown in cell
		/// (24,3) and the right one in cell (24,11); the double-click handler tests those same
		/// coordinates.
		/// </summary>
		private const string CLeftBoreSketchKey = "LeftBoreSketch";
		private const string CRightBoreSketchKey = "RightBoreSketch";
		private const string CSaveDescriptToGuiData = "从打钻过程描述项中提取";
		/// <summary>
		/// Every value row that SaveForecastGuiValues inserts carries this text in its Remark
		/// column.
		/// </summary>
		private const string CSaveK1SToGuiData = "从突出预测表单提取";

		private System.Windows.Forms.ToolStripContainer tscMain;
		private FlexCell.Grid InputGrid;
		/// <summary>
		/// This is the starting value for the earliest-date search in LoadWorkFaceInfoToSheet. Any
		/// real bore date lies before it, so the first bore replaces it at once.
		/// </summary>
		private DateTime CMinTime = new DateTime(2100, 1, 1);

		private string m_UserLoginID = string.Empty;					//用户登录ID
		private IXVOTEC.OIMS.MetadataLib.UserBaseInfo m_UserBaseInfo = null;	//统一认证平台下的信息

		//工作面的相关信息
		private WorkFaceBase m_CurWorkFaceInfo = null;			//当前的工作面信息
		/// <summary>
		/// The constructor replaces this list with m_FVCInfo.DrillList. Values[i] decides which
		/// pair of sheet rows bore i takes, so the list order is the row order on the sheet.
		/// </summary>
		private SortedList<int,IDrill> m_AllBoreInfoList = new SortedList<int, IDrill>();		//当前工作面在最近一次循环中施工的钻孔信息列表,按照放孔(若同时放多个,则按由小到大的顺序)排序
		private EnumBoreUseType m_BoreUseType;							//钻孔用途
		private int m_LatestWorkLogID;									//最新的工作日志编号
		private int m_BoreGroupID;										//施工的钻孔组
		/// <summary>
		/// SaveSheetGuiInfoToDB rebuilds this from the year, month and day cells in row 3 at every
		/// save. It is then stored as GaugerDate and as each value's GuiDate.
		/// </summary>
		private DateTime m_BoreFinishDate = DateTime.Now;				//当前掘进面预测表单对应的终孔时间
		private FVCInfo m_FVCInfo = null;                               //基于FVCInfo对象的钻孔操作记录信息
		/// <summary>
		/// Column 12 is also the month cell in row 3, which both the date load and the date save
		/// use. Changing CStartTunLenthC moves both cells.
		/// </summary>
		private const int CStartTunLenthR = 2;							  //标记掘进进尺（D32）所在的行
		private const int CStartTunLenthC = 12;							  //标记掘进进尺（D32）所在的列


		//表单的类对象、标志位
		private OIMSDugFaceBoreDescriptInfo m_BoreDescriptInfo = null;			//钻孔描述信息
		/// <summary>
		/// It starts as every white cell of the template. LoadWorkFaceInfoToSheet trims it when
		/// there are unused bore rows, and a draft load replaces it. It is stored with each draft
		/// as a string.
		/// </summary>
		private List<Cell> m_EditCellList = new List<Cell>();				//允许输入的单元格列表
		/// <summary>
		/// This stays null when all 13 bore slots are used. It is stored with each draft and
		/// restored from it.
		/// </summary>
		private Range m_InvalidInputRange = null;							//不允许输入的一个范围
		private bool m_IsEditing = false;									//当前是否处于编辑状态
		private bool m_IsUpdated = false;									//最新创建或加载了表单，其内容是否被修改
		string m_strBoreDiscripInfo="";										//钻孔验证打钻过程信息，存放了K1*,S*等信息
		private bool m_IsNew=false;
		/// <summary>
		/// The keys are the upper-cased GuiEnName of each indicator. Values[0] and Values[1] are
		/// read as the first and second indicator, so which indicator comes first follows the
		/// sorted key order.
		/// </summary>
		private SortedList<string,IGuiBase> m_CurUsedGuiInfoList=null;//当前指标情况 string第一个字母代表在界面中的放孔顺序
		private FVCManager m_FVCManage;                                    //基于FVCManage对象的钻孔操作记录信息
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// 构造函数
		/// </summary>
		private CtlDugReportManage()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Each failed check below returns before InitializeComponent, so on any of them the
		/// control has no grid and loads no sheet.
		/// </summary>
		public CtlDugReportManage(string strWorkFaceCode,int pCircleID,int pGroupID,string UserLoginID)
		{	

			m_LatestWorkLogID=pCircleID;
			m_UserLoginID = UserLoginID;
			// The group id picks the cycle record from the manager. Every draft and sheet query
			// also filters on GroupID.
			m_BoreGroupID=pGroupID;            //此循环包含的所有钻孔组信息                     

			//获取工作面信息
			m_CurWorkFaceInfo = new WorkFaceBase(strWorkFaceCode);

			//获取工作面指标
			m_CurUsedGuiInfoList=FunGetGuiList(m_CurWorkFaceInfo);				
			// FunGetGuiList returns null when reading the indicators throws, and this check
			// handles that case along with an empty list.
			if (m_CurUsedGuiInfoList==null||m_CurUsedGuiInfoList.Count<1)
			{
				MessageBox.Show("还没有为工作面指定指标,不能录入表单");
				return;
			}	
			//获取用户信息
			m_UserBaseInfo=new UserBaseInfo(UserLoginID);			
			
			//初始化日志管理类
			m_FVCManage = new FVCManager(pCircleID, m_CurWorkFaceInfo);
			// A negative OperLogID means the manager found no cycle record for pCircleID.
			if (m_FVCManage.OperLogID < 0)
			{
				MessageBox.Show("没有找到循环记录");
				return;
			}
			// The drills and the bore use type both come from this record. PerDis and LimitDis
			// from it are applied again in FunSaveManage.
			m_FVCInfo = (FVCInfo)m_FVCManage.GetFVCInfoByOperID(pGroupID);
			m_AllBoreInfoList = m_FVCInfo.DrillList;
			m_BoreUseType =  m_FVCInfo.BoreUseType;
			if (m_AllBoreInfoList==null||m_AllBoreInfoList.Count<1)
			{
				MessageBox.Show("请先创建钻孔信息再进行表单的录入工作","错误提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			// The grid exists only from here on. Everything after this line may touch InputGrid.
			InitializeComponent();		

			// Loading needs m_CurWorkFaceInfo, m_AllBoreInfoList, m_FVCInfo and
			// m_CurUsedGuiInfoList, all of which are set above.
			FunLoadSheetToUI();

		}
		/// <summary>
		/// If a sheet already exists for this cycle, face and group, the newest draft is restored.
		/// If that fails, Yes starts a fresh template and No leaves the grid as it is. With no
		/// existing sheet, the template is loaded and filled.
		/// </summary>
		private void FunLoadSheetToUI()
		{
			// The draft is only tried when a saved sheet row exists. A draft stored by a save
			// whose later steps failed is therefore not offered.
			if (this.LoadCheckExitsSheet())
			{
				if (LoadDraftSheetFromDB())
					return;

				if (DialogResult.No == MessageBox.Show("加载上次录入的表单出错\n是：重新录入表单 否：退出管理数据库管理员", "错误提示", MessageBoxButtons.YesNo, MessageBoxIcon.Error))
					return;
			}

			if (!LoadInputSheetTemplet())
				return;

			if (!LoadWorkFaceInfoToSheet(m_CurWorkFaceInfo))
				return;

			// Both flags are set on this fresh load, as they are after a draft load.
			m_IsEditing = true;
			m_IsUpdated = true;

			InitUIControl(m_IsEditing, true);
			// The template arrives with white input cells; this colours them for editing.
			ProcessGridPrintCtrl(false);

			// This writes the bore rows and indicator codes a second time, adds the codes in
			// column 6, and places the two sketch images.
			CheckAndUpdateBoreInfo();
		}

		/// <summary>
		/// 获取当前工作面使用指标的信息。
		/// </summary>
		private SortedList<string,IGuiBase> FunGetGuiList( WorkFaceBase pWorkFace)
		{
			try
			{
				//初始化
				SortedList<string,IGuiBase> pGuiInfoList=new SortedList<string,IGuiBase>();
				// When two indicators share an upper-cased name, only the first one returned is
				// kept. Any exception makes the method return null, which the constructor treats
				// as no indicators.
				List<IGuiBase> pTempGuiInfoList=pWorkFace.GetAllCommonGuiInfo(true);				
				foreach(IGuiBase guitemp in pTempGuiInfoList)
					if(!pGuiInfoList.ContainsKey(guitemp.GuiEnName.ToUpper()))	pGuiInfoList.Add(guitemp.GuiEnName.ToUpper(), guitemp);
				return pGuiInfoList;
			}
			catch
			{
				return null ;
			}
		}

		/// <summary>
		/// 保存突出预测表单
		/// </summary>
		/// <returns></returns>
		private bool FunSave()
		{		

			//数据校验			
			if (!ValidateUIData(true))
				return false;

			//备份草图
			if (SaveDraftSheetToDB() == string.Empty)
				return false;

			//存入预测表单通用信息
			if (!SaveSheetGuiInfoToDB())
				return false;

			//更新当前工作面指定指标的预警情况
			if (!FunSaveManage())
				return false;

			// Reached only when all four steps succeed in order. Each step commits on its own, so
			// a later failure does not undo the draft already stored.
			return true;
		}
		/// <summary>
		/// The date cells use row 3: year in column 9, month in column 12, day in column 14. An
		/// impossible date makes the DateTime constructor throw; the catch shows the message and
		/// returns false.
		/// </summary>
		private bool SaveSheetGuiInfoToDB()
		{
			try
			{
				//更新当前终孔时间
				Cell tempCell = InputGrid.Cell(3, 9);
				int Year = tempCell.IntegerValue;
				tempCell = InputGrid.Cell(3, CStartTunLenthC);
				int Month = tempCell.IntegerValue;
				tempCell = InputGrid.Cell(3, 14);
				int Day = tempCell.IntegerValue;
				m_BoreFinishDate = new DateTime(Year, Month, Day);

				//提取各指标值
				SortedList<int, SortedList<int, double>> _FirstDepthValueList = null;
				SortedList<int, SortedList<int, double>> _SecDepthValueList = null;

				// Only value cells that are not zero are gathered, so blank cells produce no
				// database rows.
				if (!GatherBoreK1AndSFromUI(out _FirstDepthValueList, out _SecDepthValueList))
				{
					MessageBox.Show("从输入界面提取指标值发生错误,请检查输入值是否为数字");
					return false;
				}

				//保存掘进面预测表单的通用信息
				int NewGeneralRID = -1, DeleteGeneralRID = -1;
				// The general RID written now and the one it replaced are both passed on, so the
				// value rows can be moved to the new RID.
				if (!SaveForecastGeneralInfo(out NewGeneralRID, out DeleteGeneralRID))
				{
					MessageBox.Show("保存掘进面突出预测表单失败");
					return false;
				}

				//存入各指标具体数据
				if (!SaveForecastGuiValues(NewGeneralRID, DeleteGeneralRID, _FirstDepthValueList, _SecDepthValueList, m_BoreFinishDate, m_UserBaseInfo.LoginName))
				{
					// This message is also shown when the value write fails on the database side,
					// not only when extraction fails.
					MessageBox.Show("从掘进面预测表提取预测指标数据失败");
					return false;
				}

				//设置UI状态
				m_IsUpdated = false;
				// Editing ends only after every database step has succeeded. On a failure the
				// sheet stays in edit state.
				m_IsEditing = false;
				InitUIControl(m_IsEditing, true);

				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// When m_FVCInfo is set, its distances overwrite the ones SaveForecastGeneralInfo read
		/// from cells (45,3) and (45,9). The manager is therefore saved with the record's values,
		/// while its DugLength still comes from the grid. Any exception turns into false.
		/// </summary>
		bool FunSaveManage()
		{
			try
			{
				//设定允许超前距离和限定超前距离
				if (m_FVCInfo != null)
				{
					m_FVCManage.PermitDis = m_FVCInfo.PerDis;
					m_FVCManage.LimitDis = m_FVCInfo.LimitDis;
				}

				m_FVCManage.SaveFVCManager();

				return true;
			}
			catch
			{
				return false;
			}

		}
       /// <summary>
       /// 检查当前循环是否已经录入了表单
       /// </summary>
       /// <returns></returns>
		private bool LoadCheckExitsSheet()
		{
			// Checks for a sheet row whose general row matches the cycle, face and group. Any
			// exception, including a failed connection, returns false, so the caller acts as if no
			// sheet existed.
			try
			{
				bool HasExitsSheet = false;
				SqlConnection Conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
				try
				{
					string general_table = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugGeneralInfo);
					string detail_table = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugSheet);

					string strQuery = "SELECT SheetRID FROM " + detail_table + " WHERE (GeneralRID =(SELECT RID From " + general_table + " WHERE OperationLogID =@WorkLogID AND FaceID=@FaceID AND GroupID=@GroupID))";
					
					SqlCommand UpdateCmd = new SqlCommand(strQuery, Conn);
					UpdateCmd.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
					UpdateCmd.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
					UpdateCmd.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
					Conn.Open(); 
					object objScalar = UpdateCmd.ExecuteScalar();
					// ExecuteScalar gives null when no row matches. A DBNull converts to an empty
					// string, so both cases count as no sheet.
					if (objScalar != null && !string.IsNullOrEmpty(objScalar.ToString()))
						HasExitsSheet = true;
					Conn.Close();
				}
				finally
				{
					if (Conn != null) Conn.Dispose();
				}

				return HasExitsSheet;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// 将掘进面防突预测表单的通用指标信息保存到数据库
		/// </summary>
		/// <returns></returns>
		private bool SaveForecastGeneralInfo(out int NewGeneralRID, out int DeleteGeneralRID)
		{
			// -1 in DeleteGeneralRID means no earlier general row existed. SaveForecastGuiValues
			// then deletes only rows whose GeneralRID is -1.
			NewGeneralRID = -1; DeleteGeneralRID = -1;
			try
			{
				//提取本循环信息
				Cell tempCell = InputGrid.Cell(2, 20);
				double StartDepth = tempCell.DoubleValue;
				tempCell = InputGrid.Cell(31, 3);
                string HoleWorker = tempCell.Text.Trim();//打钻工
				tempCell = InputGrid.Cell(45, 15);
				string Holecaptain = tempCell.Text.Trim();//孔长

                // Only the UPDATE branch below writes HasTable; the INSERT column list leaves it
                // out.
                int HasTable = 1;

				//本次掘进进尺
                tempCell = InputGrid.Cell(CStartTunLenthR, CStartTunLenthC);
				// The manager keeps these values in memory; they reach the database only when
				// FunSaveManage calls SaveFVCManager.
				m_FVCManage.DugLength = tempCell.DoubleValue;

                //允许超前距/限定超前距
                tempCell = InputGrid.Cell(45, 3);
                m_FVCManage.LimitDis = tempCell.DoubleValue;
                tempCell = InputGrid.Cell(45, 9);
                m_FVCManage.PermitDis = tempCell.DoubleValue;

				//保存掘进防突预测表单
				string strTempPath = AppDomain.CurrentDomain.BaseDirectory + "Temp";
				if (!Directory.Exists(strTempPath))
					Directory.CreateDirectory(strTempPath);
				// A tick-based name keeps one save from clashing with an earlier temp file. The
				// file is deleted as soon as its bytes are read.
				string strTempFileName = DateTime.Now.Ticks.ToString() + ".flx";
				if (File.Exists(strTempPath + "\\" + strTempFileName))
					File.Delete(strTempPath + "\\" + strTempFileName);

				// The sheet is written while its input cells are white, so the stored copy carries
				// no edit colours. The colours are restored right after the write.
				ProcessGridPrintCtrl(true);
				InputGrid.SaveFile(strTempPath + "\\" + strTempFileName);
				ProcessGridPrintCtrl(false);

				byte[] TempByteSrc = OIMSAPI.ConvertFileToByes(strTempPath + "\\" + strTempFileName);
				File.Delete(strTempPath + "\\" + strTempFileName);

				// The ids are joined with a comma in front of each and the first comma is cut off.
				// For BoreIDs 11 and 12: ",11,12" becomes "11,12".
				string BoreIDList = string.Empty;
				for (int i = 0; i < m_AllBoreInfoList.Count; i++)
				{
					int BoreID = m_AllBoreInfoList.Values[i].BoreID;
					BoreIDList += "," + BoreID.ToString();
				}
				if (BoreIDList.Length > 0)
					BoreIDList = BoreIDList.Substring(1);

				SqlConnection TempConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
				try
				{
					// The general row, the detail delete and the detail insert share one
					// transaction. An exception before Commit leaves it uncommitted until the
					// connection is disposed.
					TempConn.Open();
					SqlTransaction TempTranSql = TempConn.BeginTransaction();

					//强制删除已经存在的表单
					bool HasSheetInfo = false;
					string general_table = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugGeneralInfo);
					string detail_table = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugSheet);
					// Looks up an existing general row by cycle, face, use type and group. A row
					// found here is updated instead of duplicated.
					string strQuery = "SELECT RID FROM " + general_table + " WHERE OperationLogID=@WorkLogID" +
						" AND FaceID=@FaceID AND BoreUseType=@BoreUseType AND GroupID=@GroupID";
					SqlCommand CheckCommand = new SqlCommand(strQuery, TempConn, TempTranSql);
					CheckCommand.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
					CheckCommand.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
					CheckCommand.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)m_BoreUseType;
					CheckCommand.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
					object objScalar = CheckCommand.ExecuteScalar();
					if (objScalar != null && !string.IsNullOrEmpty(objScalar.ToString()))
					{
						HasSheetInfo = true;
						// This cast expects the RID column to come back as an int.
						DeleteGeneralRID = (int)objScalar;
					}
					if (!HasSheetInfo)
					{
						// After the insert, the RID is read back as the row with the newest
						// RcdTime for the cycle, face and use type, without a group filter. The
						// UPDATE branch reads its RID back the same way.
						strQuery = "INSERT INTO " + general_table + "(OperationLogID,FaceID,BoreUseType,BoreCount,GroupID,DistanceToRefPoint,Measures,GaugerName,GaugerDate,OperatorID,RcdTime)" +
							"  VALUES(@WorkLogID,@FaceID,@BoreUseType,@BoreCount,@GroupID,@DistanceToRefPoint,@Measures,@GaugerName,@GaugerDate,@OperatorID,GETDATE()); SELECT TOP 1 RID FROM " + general_table +
							" WHERE OperationLogID=@WorkLogID AND FaceID=@FaceID AND BoreUseType=@BoreUseType  ORDER BY RcdTime DESC";
					}
					else
					{
						strQuery = "UPDATE " + general_table + " SET BoreCount=@BoreCount,DistanceToRefPoint=@DistanceToRefPoint,Measures=@Measures,GaugerName=@GaugerName,GaugerDate=@GaugerDate,OperatorID=@OperatorID,RcdTime=GETDATE(),HasTable=@HasTable " +
							" WHERE OperationLogID=@WorkLogID AND FaceID=@FaceID AND BoreUseType=@BoreUseType AND GroupID=@GroupID; SELECT TOP 1 RID FROM " + general_table + " WHERE OperationLogID=@WorkLogID AND FaceID=@FaceID AND BoreUseType=@BoreUseType  ORDER BY RcdTime DESC";
					}
					CheckCommand.CommandText = strQuery;
					CheckCommand.Parameters.Clear();
					CheckCommand.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
					CheckCommand.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
					CheckCommand.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)m_BoreUseType;
					CheckCommand.Parameters.Add("@BoreCount", SqlDbType.Int).Value = m_AllBoreInfoList.Count;
					CheckCommand.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
					CheckCommand.Parameters.Add("@Measures", SqlDbType.VarChar).Value = HoleWorker;
					CheckCommand.Parameters.Add("@DistanceToRefPoint", SqlDbType.Float).Value = StartDepth;
					CheckCommand.Parameters.Add("@GaugerName", SqlDbType.VarChar).Value = Holecaptain;
					CheckCommand.Parameters.Add("@GaugerDate", SqlDbType.SmallDateTime).Value = m_BoreFinishDate;
					CheckCommand.Parameters.Add("@OperatorID", SqlDbType.VarChar).Value = m_UserLoginID;
					CheckCommand.Parameters.Add("@HasTable", SqlDbType.Int).Value = HasTable;
					objScalar = CheckCommand.ExecuteScalar();
					// For an update this is normally the same RID as DeleteGeneralRID, so the
					// delete below clears the old detail rows before the new one is inserted.
					NewGeneralRID = (int)objScalar;

					//如果用户录入表单是重新更新，则删除更新前的Detail
					if (DeleteGeneralRID != -1)
					{
						strQuery = "DELETE FROM " + detail_table + " WHERE GeneralRID=" + DeleteGeneralRID.ToString();
						CheckCommand.CommandText = strQuery;
						CheckCommand.Parameters.Clear();
						CheckCommand.ExecuteNonQuery();
					}

					// A single sheet row is stored with SheetType 1 and SheetNum 0, holding the
					// white-coloured grid bytes read above.
					strQuery = "INSERT INTO " + detail_table + "(GeneralRID,SheetType,SheetNum,CurBoreCount,CurBoreIDList,SourceSheet,RcdTime) VALUES(@GeneralRID,@SheetType,@SheetNum,@CurBoreCount,@CurBoreIDList,@SourceSheet,GETDATE())";
					CheckCommand.CommandText = strQuery;
					CheckCommand.Parameters.Clear();
					CheckCommand.Parameters.Add("@GeneralRID", SqlDbType.Int).Value = NewGeneralRID;
					CheckCommand.Parameters.Add("@SheetType", SqlDbType.Int).Value = 1;
					CheckCommand.Parameters.Add("@SheetNum", SqlDbType.Int).Value = 0;
					CheckCommand.Parameters.Add("@CurBoreCount", SqlDbType.Int).Value = m_AllBoreInfoList.Count;
					CheckCommand.Parameters.Add("@CurBoreIDList", SqlDbType.VarChar).Value = BoreIDList;
					CheckCommand.Parameters.Add("@SourceSheet", SqlDbType.Image).Value = TempByteSrc;
					// Zero rows inserted rolls back the whole save. The exception thrown here is
					// caught below, which returns false.
					if (CheckCommand.ExecuteNonQuery() == 0)
					{
						TempTranSql.Rollback();
						TempConn.Close();
						throw new Exception("保存当前预测表单失败");
					}

					TempTranSql.Commit();
					TempConn.Close();
				}
				finally
				{
					if (TempConn != null) TempConn.Dispose();
				}

				return true;
			}
			catch (Exception)
			{return false;
			}

		}

		/// <summary>
		/// Deletes the value rows of the old general RID, then inserts one row per bore and depth
		/// for each of the two indicators. One command is reused, with only BoreID, Depth and
		/// GuiSrcValue changing per row. Everything runs in one transaction; any failure rolls back
		/// and returns false.
		/// </summary>
		private bool SaveForecastGuiValues(int NewGeneralRID, int DeleteGeneralRID, SortedList<int, SortedList<int, double>> FirstDepthValueList, SortedList<int, SortedList<int, double>> SecDepthValueList, DateTime BoreFinishDate, string GaugerName)
		{
			try
			{
				// Value rows go to a third table, not to the general or sheet tables used by
				// SaveForecastGeneralInfo.
				string detail_table = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugRoadValue);

				string strQuery = "DELETE FROM " + detail_table + " WHERE GeneralRID=@DeleteGeneralRID";

				string SourceQuery = "INSERT INTO " + detail_table + "(GeneralRID,BoreID,Depth,GuiID,OperationLogID,GuiDate,GuiSrcValue,GaugerName,OperatorID,RcdTime,Remark) VALUES(@NewGeneralRID,@BoreID,@Depth,@GuiID,@OperationLogID,@GuiDate,@GuiSrcValue,@GaugerName,@OperatorID,GETDATE(),@Remark)";

				SqlConnection TempConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
				try
				{
					TempConn.Open();
					SqlTransaction TempTranSql = TempConn.BeginTransaction();
					try
					{
						//删除已经存在的表单
						SqlCommand CheckCommand = new SqlCommand(strQuery, TempConn, TempTranSql);
						CheckCommand.Parameters.Add("@DeleteGeneralRID", SqlDbType.Int).Value = DeleteGeneralRID;
						CheckCommand.ExecuteNonQuery();

						//更新到数据库
						CheckCommand.CommandText = SourceQuery;
						CheckCommand.Parameters.Clear();
						CheckCommand.Parameters.Add("@NewGeneralRID", SqlDbType.Int).Value = NewGeneralRID;
						// These three are added without values and set inside the loops before
						// each ExecuteNonQuery.
						CheckCommand.Parameters.Add("@BoreID", SqlDbType.Int);
						CheckCommand.Parameters.Add("@Depth", SqlDbType.Int);
						CheckCommand.Parameters.Add("@GuiID", SqlDbType.Int);
						CheckCommand.Parameters.Add("@OperationLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
						CheckCommand.Parameters.Add("@GuiDate", SqlDbType.SmallDateTime).Value = BoreFinishDate;
						CheckCommand.Parameters.Add("@GuiSrcValue", SqlDbType.Float);
						CheckCommand.Parameters.Add("@GaugerName", SqlDbType.VarChar).Value = GaugerName;
						CheckCommand.Parameters.Add("@OperatorID", SqlDbType.VarChar).Value = m_UserLoginID;
						CheckCommand.Parameters.Add("@Remark", SqlDbType.VarChar).Value = CSaveK1SToGuiData;

						// K1Low only ever rises to the largest value and K1Up only falls to the
						// smallest, and the same holds for S. Values 0.3 and 0.5 give K1Low 0.5
						// and K1Up 0.3. With no values they stay at 0 and 1000.
						double K1Low = 0, K1Up = 1000, SLow = 0, SUp = 1000;
						//先录入指标K1
						try
						{
							//更新指标ID
							IGuiBase GuiBaseInfo = m_CurUsedGuiInfoList.Values[0];
							// The first indicator in the sorted list is written from
							// FirstDepthValueList. An empty indicator list throws here, and the
							// whole write is rolled back.
							CheckCommand.Parameters["@GuiID"].Value = GuiBaseInfo.GuiID;

							//更新各钻孔的指标值
							foreach (KeyValuePair<int, SortedList<int, double>> _BoreDepth in FirstDepthValueList)
							{
								int BoreID = _BoreDepth.Key;

								CheckCommand.Parameters["@BoreID"].Value = BoreID;

								foreach (KeyValuePair<int, double> _depth_value in _BoreDepth.Value)
								{
									CheckCommand.Parameters["@Depth"].Value = _depth_value.Key;

									double tempValue=_depth_value.Value;
									CheckCommand.Parameters["@GuiSrcValue"].Value = tempValue;

									if (K1Low < tempValue)
										K1Low = tempValue;
									if (K1Up > tempValue)
										K1Up = tempValue;

									CheckCommand.ExecuteNonQuery();
								}
							}

							//录入指标完毕后得到当前指标的预警设定
							//同时更新当前工作面的打钻指标预警情况记录表
							if (m_FVCManage != null)
							{
								// An alert record is built for the face and cycle and saved with
								// this indicator's range and the finish date.
								IXVOTEC.OIMS.Base.OIMSWorkFaceAlertInfo WorkFaceGuiAlertObj = new IXVOTEC.OIMS.Base.OIMSWorkFaceAlertInfo(m_CurWorkFaceInfo, m_FVCManage.OperLogID);
								WorkFaceGuiAlertObj.FunSetGuiAlertPara(GuiBaseInfo, K1Low, K1Up, BoreFinishDate);
								WorkFaceGuiAlertObj.Save();
							}
						}
						catch
						{
							// Rethrowing here sends any failure of the first indicator to the
							// outer catch, which rolls back.
							throw;
						}

						//录入指标S
						try
						{
							// With only one indicator, Values[1] throws. The catch below swallows
							// that, so a face with a single indicator still commits its
							// first-indicator rows.
							IGuiBase GuiBaseInfo = m_CurUsedGuiInfoList.Values[1];
							CheckCommand.Parameters["@GuiID"].Value = GuiBaseInfo.GuiID;
							foreach (KeyValuePair<int, SortedList<int, double>> _BoreDepth in SecDepthValueList)
							{
								int BoreID = _BoreDepth.Key;
								CheckCommand.Parameters["@BoreID"].Value = BoreID;

								foreach (KeyValuePair<int, double> _depth_value in _BoreDepth.Value)
								{
									CheckCommand.Parameters["@Depth"].Value = _depth_value.Key;

									double tempValue=_depth_value.Value;
									CheckCommand.Parameters["@GuiSrcValue"].Value = tempValue;
									if (SLow < tempValue)
										SLow = tempValue;
									if (SUp > tempValue)
										SUp = tempValue;
									
									CheckCommand.ExecuteNonQuery();
								}
							}

							//录入指标完毕后得到当前指标的预警设定
							//同时更新当前工作面的打钻指标预警情况记录表
							if (m_FVCManage != null)
							{
								IXVOTEC.OIMS.Base.OIMSWorkFaceAlertInfo WorkFaceGuiAlertObj = new IXVOTEC.OIMS.Base.OIMSWorkFaceAlertInfo(m_CurWorkFaceInfo, m_FVCManage.OperLogID);
								WorkFaceGuiAlertObj.FunSetGuiAlertPara(GuiBaseInfo, SLow, SUp, BoreFinishDate);
								WorkFaceGuiAlertObj.Save();
							}
						}
						catch
						{
							// Errors in the second block are swallowed only when there are fewer
							// than two indicators. With two or more they roll back the
							// transaction.
							if (m_CurUsedGuiInfoList.Count > 1) throw;
						}

						TempTranSql.Commit();
						TempConn.Close();

						return true;
					}
					catch (Exception ex)
					{
						// Rolls back, closes and rethrows. The outermost catch turns the exception
						// into false.
						TempTranSql.Rollback();
						TempConn.Close();

						throw ex;
					}
				}
				finally
				{
					if (TempConn != null) TempConn.Dispose();
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 从数据库.里加载与工作面有关的草稿表单
		/// </summary>
		/// <returns></returns>
		private bool LoadDraftSheetFromDB()
		{
			// Finds the newest draft by SerialNum for this cycle, face and group. If none exists,
			// DraftSheetRID stays -1; the overload then finds no row and reports the failure.
			string strDraftRIDQuery = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDraftInfo);
			string strQuery = "SELECT Top 1 RID FROM " + strDraftRIDQuery + " WHERE OperationLogID=" + m_LatestWorkLogID.ToString() + " AND FaceID=@FaceID AND GroupID=" + m_BoreGroupID + " ORDER BY SerialNum DESC";


			int DraftSheetRID = -1;
			try
			{
				SqlConnection TempConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
				try
				{
					TempConn.Open();

					SqlCommand QueryCommand = new SqlCommand(strQuery, TempConn);
					QueryCommand.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
					SqlDataReader outputData = QueryCommand.ExecuteReader();
					if (outputData.Read())
					{
						DraftSheetRID = Convert.ToInt32(outputData[0]);
					}
				}
				finally
				{
					if (TempConn != null) TempConn.Dispose();
				}
			}
			catch
			{
				return false;
			}

			return LoadDraftSheetFromDB(DraftSheetRID);
		}

		/// <summary>
		/// 根据服务器上保存的指定表单的编号将其参数加载到语法元图的网格控件
		/// </summary>
		/// <param name="DraftSheetRID">表单编号</param>
		/// <returns></returns>
		private bool LoadDraftSheetFromDB(int DraftSheetRID)
		{
			try
			{
				string strDraftRIDQuery = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDraftSheet);
				SqlConnection TempConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
				try
				{
					// Rows are ordered by SheetNum, but only the first one is read.
					string strQuery = "SELECT SheetType,SheetNum,CurBoreCount,CurBoreIDList,SourceSheet,InputCellList,NoInputRange FROM " + strDraftRIDQuery + " WHERE DraftRID=" + DraftSheetRID.ToString() + " ORDER BY SheetNum ASC";

					SqlCommand QueryCommand = new SqlCommand(strQuery, TempConn);
					TempConn.Open();
					SqlDataReader outputData = QueryCommand.ExecuteReader();
					if (!outputData.Read())
						throw new Exception("根据编号从服务器加载突出预测表单草稿失败");

					EnumOutburstSheetType SheetType = (EnumOutburstSheetType)outputData.GetInt32(0);
					int SheetNum = outputData.GetInt32(1);
					int CurBoreCount = outputData.GetInt32(2);
					string BoreIDList = outputData.GetString(3);
					// A NULL SourceSheet gives an empty byte array, and the two text columns
					// become empty strings. All three go to the converters below.
					byte[] bytesSrc = new byte[0];
					if (!outputData.IsDBNull(4))
						bytesSrc = (byte[])outputData.GetValue(4);
					string strCellList = outputData.IsDBNull(5) ? "" : outputData.GetString(5);
					string strInvalidRange = outputData.IsDBNull(6) ? "" : outputData.GetString(6);

					// The grid content and the input layout are restored together, so the colours
					// ProcessGridPrintCtrl applies match the draft as it was stored.
					OIMSOutburstSheetUtil.LoadFlexFileFromBlod(InputGrid, bytesSrc);
					m_EditCellList = OIMSOutburstSheetUtil.ConvertStringToCellList(InputGrid, strCellList);
					m_InvalidInputRange = OIMSOutburstSheetUtil.ConvertStringToRange(InputGrid, strInvalidRange);

					// The same state and refresh as a fresh template load; CheckAndUpdateBoreInfo
					// rewrites the bore rows from the current drill list.
					m_IsEditing = true;
					m_IsUpdated = true;
					InitUIControl(m_IsEditing, true);
					ProcessGridPrintCtrl(false);
					CheckAndUpdateBoreInfo();

				}
				finally
				{
					if (TempConn != null) TempConn.Dispose();
				}

				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}


		private void InitUIControl(bool IsEdit, bool IsLoadSheet)
		{}

		/// <summary>
		/// 设定Grid控件是否处于打印预览状态
		/// </summary>
		/// <param name="WillPrintPreview"></param>
		private void ProcessGridPrintCtrl(bool WillPrintPreview)
		{
			// true paints the editable cells and the unused range white for output. false paints
			// the editable cells yellow and the unused range gray. Callers wrap each print, export
			// or serialisation between a true and a false call.
			if (WillPrintPreview)
			{
				foreach (Cell tempGuiInputCell in m_EditCellList)
				{
					tempGuiInputCell.BackColor = CPrintInputRangeColor;
				}

				if (m_InvalidInputRange != null) m_InvalidInputRange.BackColor = CPrintInputRangeColor;
			}
			else
			{
				foreach (Cell tempGuiInputCell in m_EditCellList)
				{
					tempGuiInputCell.BackColor = CEditInputRangeColor;
				}
				if (m_InvalidInputRange != null) m_InvalidInputRange.BackColor = CNoInputRangeColor;
			}
		}

		/// <summary>
		/// 加载掘进工作面突出预测表单的XML模板到网格控件
		/// </summary>
		private bool LoadInputSheetTemplet()
		{
			try
			{
				// Failures here surface as exceptions, because the catch below rethrows; this
				// method never returns false.
				if (!OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(InputGrid, CInputSheetTempletName))
					throw new Exception("从掘进工作面突出预测表单模板加载到用户界面失败,请与开发商联系");

				this.m_EditCellList.Clear();
				// Every cell that is white in the template, outside header row 0 and header column
				// 0, counts as editable. Template colours therefore define where input is allowed.
				int i = 1;
				for (; i < InputGrid.Rows; i ++)
				{
					for (int j = 1; j < InputGrid.Cols; j ++)
					{
						Cell _CellTemp = InputGrid.Cell(i, j);
						if (_CellTemp.BackColor== Color.White)
						{
							m_EditCellList.Add(_CellTemp);		
						}
					}
				}
				
				//隐藏行标题列
				InputGrid.Column(0).Visible = false;
				// The grid background is set to the print white, the same colour used for editable
				// cells in output.
				InputGrid.SelectionMode = SelectionModeEnum.Free;

				InputGrid.BackColor = CPrintInputRangeColor;

				return true;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 将工作面信息加载到输入表单
		/// </summary>
		/// <param name="CurWorkFaceBaseInfo"></param>
		/// <returns></returns>
		private bool LoadWorkFaceInfoToSheet(WorkFaceBase CurWorkFaceBaseInfo)
		{
			try
			{
				//加载工作面信息
				Cell tempCell = InputGrid.Cell(3, 2);
				tempCell.Text = CurWorkFaceBaseInfo.WorkFaceName;

				// The loop keeps the earliest BoreDate. The cell comment below calls it the
				// earliest bore's acceptance time.
				DateTime tempMaxTime = CMinTime;
				//填写已施工钻孔的信息
				for (int i = 0; i < CMaxBoreCount; i++)
				{
					// Slots past the real bores reach the else branch once, at the first unused
					// index.
					if (i < m_AllBoreInfoList.Count)
					{
						Drill _BoreGuiObj = (Drill)m_AllBoreInfoList.Values[i];
						if(_BoreGuiObj.BoreDate < tempMaxTime) tempMaxTime = _BoreGuiObj.BoreDate;
						//钻孔基本数据
						tempCell = InputGrid.Cell(4 + 2 * i, 2);
						// Name in column 2 of the first row, QJ value in column 3 of the second
						// row, R with "mm" and depth with "m" in column 5 of the two rows.
						tempCell.Text = _BoreGuiObj.BoreName;
						tempCell = InputGrid.Cell(4 + 2 * i + 1, 3);
						tempCell.Text = _BoreGuiObj.BoreQJ.ToString();

						tempCell = InputGrid.Cell(4 + 2 * i, 5);
						tempCell.Text = _BoreGuiObj.BoreR.ToString() + "mm";
						tempCell = InputGrid.Cell(4 + 2 * i + 1, 5);
						tempCell.Text = _BoreGuiObj.BoreDepth.ToString() + "m";
					}
					else
					{
						// The unused block runs from the first free bore row, column 2, to row 23
						// and the last column. With 3 bores, i is 3 and the block covers rows 10
						// through 23. It is unlocked to be painted white and then left locked.
						if (m_AllBoreInfoList.Count < CMaxBoreCount)
						{
							//当钻孔数小于定义的最大孔数,将对应行的范围内所有单元格的编辑状态移除
							Range tempInvalidInputRange = InputGrid.Range(4 + 2 * i, 2, 23, InputGrid.Cols - 1);
							tempInvalidInputRange.Locked = false;
							tempInvalidInputRange.BackColor = CPrintInputRangeColor;
							tempInvalidInputRange.Locked = true;

							m_InvalidInputRange = tempInvalidInputRange;
							//移出m_EditCellList中的无效用户输入范围
							foreach (Cell tmp in m_EditCellList)
							{
								// Cells in the block are tagged "-1". The list is then rebuilt
								// with only the cells whose Tag is empty, so untagged cells are
								// the only ones that stay.
								if (tmp.Row >= m_InvalidInputRange.FirstRow && tmp.Row <= m_InvalidInputRange.LastRow &&
									tmp.Col >= m_InvalidInputRange.FirstCol && tmp.Col <= m_InvalidInputRange.LastCol)
									tmp.Tag = "-1";
							}
							List<Cell> CurValidCellList = m_EditCellList;
							m_EditCellList = new List<Cell>();
							foreach (Cell tmp in CurValidCellList)
							{
								if (string.IsNullOrEmpty(tmp.Tag.ToString()))
									m_EditCellList.Add(tmp);
							}
						}
						else
							m_InvalidInputRange = null;

						// Only the first unused slot needs handling, because its block already
						// reaches row 23.
						break;
					}
				}

				//日期采用最早钻孔的验收时间
				tempCell = InputGrid.Cell(3, 9);
				tempCell.Text = tempMaxTime.Year.ToString();
				tempCell = InputGrid.Cell(3, CStartTunLenthC);
				tempCell.Text = tempMaxTime.Month.ToString();
				tempCell = InputGrid.Cell(3, 14);
				tempCell.Text = tempMaxTime.Day.ToString();

				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show("加载掘进工作面突出预测表单模板发生错误:\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return false;
			}
		}

		/// <summary>
		/// 将钻孔地质概况平面图和剖视图加载到输入表单
		/// </summary>
		/// <returns></returns>
		private  bool LoadBoreSketchMap()
		{
			// Each image is scaled to its own height and width. It is added only if its key is
			// missing, so an image already in the grid is kept. Any failure, including a null
			// image, returns false.
			try
			{
				System.Drawing.Image BmpMapLeftSrc = m_FVCInfo.FunGetImage(EnumDrawingViewType.ESplitView);
				BmpMapLeftSrc = OIMSAPI.ZoomToImage(BmpMapLeftSrc.Height, BmpMapLeftSrc.Width, BmpMapLeftSrc);
				FlexCell.Image tempImage = InputGrid.Images.Item(CLeftBoreSketchKey);
				if (tempImage == null)
				{
					InputGrid.Images.Add(BmpMapLeftSrc, CLeftBoreSketchKey);
				}
				// The split view goes to cell (24,3) and the front view to cell (24,11). Both
				// cells turn white after the image is set.
				Cell tempCell = InputGrid.Cell(24, 3);
				tempCell.Alignment = AlignmentEnum.CenterCenter;
				tempCell.SetImage(CLeftBoreSketchKey);
				tempCell.BackColor = Color.White;
				System.Drawing.Image BmpMapRightSrc = m_FVCInfo.FunGetImage(EnumDrawingViewType.EFrontView);
				BmpMapRightSrc = OIMSAPI.ZoomToImage(BmpMapRightSrc.Height, BmpMapRightSrc.Width, BmpMapRightSrc);
				tempImage = InputGrid.Images.Item(CRightBoreSketchKey);
				if (tempImage == null)
				{
					InputGrid.Images.Add(BmpMapRightSrc, CRightBoreSketchKey);
				}
				//显示水平钻孔剖面图的Cell对象
				tempCell = InputGrid.Cell(24, 11);
				tempCell.Alignment = AlignmentEnum.CenterCenter;
				tempCell.SetImage(CRightBoreSketchKey);
				tempCell.BackColor = Color.White;

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 双击Grid时，按单元格大小重新加载钻孔地质概况平面图或剖视图
		/// </summary>
		/// <param name="Height"></param>
		/// <param name="Width"></param>
		/// <param name="IsLeft"></param>
		private bool LoadBoreSketchMap(int Height, int Width, bool IsLeft)
		{
			// Rescales one sketch to the double-clicked cell's bounds. An existing image under the
			// key is removed and added again, so the new size replaces the old one.
			try
			{
				System.Drawing.Image BmpMapSrc;
				string strImagKey = "";
				int ColIdx=0;

				// Any failure while fetching the image returns false before the grid is touched.
				try{
				if (IsLeft)
				{
					BmpMapSrc = m_FVCInfo.FunGetImage(EnumDrawingViewType.ESplitView);
					strImagKey = CLeftBoreSketchKey;
					ColIdx=3;
				}
				else
				{
					BmpMapSrc = m_FVCInfo.FunGetImage(EnumDrawingViewType.EFrontView);
					strImagKey = CRightBoreSketchKey;
					ColIdx=11;
				}
				}
				catch
				{
					return false;
				}
				
				//处理大小适合窗口
				BmpMapSrc = OIMSAPI.ZoomToImage(Height, Width, BmpMapSrc);
				
				FlexCell.Image tempImage = InputGrid.Images.Item(strImagKey);
				if (tempImage == null)
				{
					InputGrid.Images.Add(BmpMapSrc, strImagKey);
				}
				else
				{
					InputGrid.Images.Remove(strImagKey);
					InputGrid.Images.Add(BmpMapSrc, strImagKey);
				}

				Cell tempCell = InputGrid.Cell(24,ColIdx);
				tempCell.Alignment = AlignmentEnum.CenterCenter;
				tempCell.SetImage(strImagKey);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 用钻孔信息更新当前采掘面防突预测表单的指标信息
		/// </summary>
		/// <returns></returns>
		private bool CheckAndUpdateBoreInfo()
		{
			// Fills each bore's two rows again, adds the first and second indicator codes in
			// column 6, and then places the sketches. The result is that of LoadBoreSketchMap.
			try
			{
				//更新指标单位和名称
				string GuiFirstCode = "";string GuiSecondCode = "";
				// With fewer than two indicators the exception is ignored, and the missing code
				// stays an empty string.
				try
				{
					GuiFirstCode = m_CurUsedGuiInfoList.Keys[0];
					GuiSecondCode = m_CurUsedGuiInfoList.Keys[1];
				}
				catch
				{
				}

				//更新打钻编号，深度，指标单位
				for (int i = 0; i < m_AllBoreInfoList.Count; i++)
				{
					// Only real bores are written. Rows of unused slots keep their template
					// content.
					Drill _BoreGuiObj = (Drill)m_AllBoreInfoList.Values[i];
					Cell tempCell = InputGrid.Cell(4 + 2 * i, 2);
					tempCell.Text = _BoreGuiObj.BoreName;
					tempCell = InputGrid.Cell(4 + 2 * i + 1, 3);
					tempCell.Text = _BoreGuiObj.BoreQJ.ToString() ;
					
					tempCell = InputGrid.Cell(4 + 2 * i, 5);
					tempCell.Text = _BoreGuiObj.BoreR.ToString()+"mm";
					tempCell = InputGrid.Cell(4 + 2 * i + 1, 5);
					tempCell.Text = _BoreGuiObj.BoreDepth.ToString() + "m";

					tempCell = InputGrid.Cell(4 + 2 * i, 6);
					tempCell.Text = GuiFirstCode;
					tempCell = InputGrid.Cell(4 + 2 * i + 1, 6);
					tempCell.Text = GuiSecondCode;
				}

				return LoadBoreSketchMap();
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 对UI的输入数据进行判断
		/// </summary>
		/// <param name="ShowError"></param>
		/// <returns></returns>
		private bool ValidateUIData(bool ShowError)
		{
			// Stops at the first invalid cell, moves the focus there and returns false. The error
			// text ends with the exception caught in this method.
			string ErrorStr = "";
			Cell tempCell;

			try
			{
				//检查终孔时间
				tempCell = InputGrid.Cell(3, 9);
				int Year = tempCell.IntegerValue;
				tempCell = InputGrid.Cell(3, CStartTunLenthC);
				int Month = tempCell.IntegerValue;
				tempCell = InputGrid.Cell(3, 14);
				int Day = tempCell.IntegerValue;
				DateTime BoreFinishDate;
				// The year must be the current one or the one before. If the current year is N,
				// N-1 and N pass, while N-2 fails even with a valid month and day.
				if (!DateTime.TryParse(Year.ToString() + "-" + Month.ToString() + "-" + Day.ToString(), out BoreFinishDate) || (Year > DateTime.Now.Year || Year < (DateTime.Now.Year - 1)))
				{
					InputGrid.Cell(3, 9).SetFocus();
					ErrorStr = "终孔时间输入错误,请重新输入";
					throw new Exception(ErrorStr);
				}

				//上循环进尺
				tempCell = InputGrid.Cell(CStartTunLenthR, CStartTunLenthC);
				// A cell whose IntegerValue is 0 but whose text is not empty counts as
				// non-numeric. An entered 0 is rejected the same way.
				if (tempCell.IntegerValue == 0 && !string.IsNullOrEmpty(tempCell.Text))
				{
					tempCell.SetFocus();
					ErrorStr += "输入的上循环进尺数字非法,请重新输入";
					throw new Exception(ErrorStr);
				}

				//本循环标记到碛头距离
				tempCell = InputGrid.Cell(2, 20);
				if (tempCell.IntegerValue == 0 && !string.IsNullOrEmpty(tempCell.Text))
				{
					tempCell.SetFocus();
					ErrorStr += "输入的本循环标记到碛头距离数字非法,请重新输入";
					throw new Exception(ErrorStr);
				}


				//防突指标验证
				for (int i = 0; i < m_AllBoreInfoList.Count; i++)
				{
					// Both rows of each real bore are checked in every column from 7 to the end,
					// with the same zero-but-not-empty test.
					int RowIdx = CTopDepthValueRowIdx + i * 2;
					for (int j = CStartDepthColIdx; j < InputGrid.Cols; j++)
					{
						tempCell = InputGrid.Cell(RowIdx, j);    
						if (tempCell.DoubleValue == 0 && !string.IsNullOrEmpty(tempCell.Text))
						{
							Drill temp = (Drill)m_AllBoreInfoList.Values[i];
							if (temp != null)
							{
								ErrorStr += temp.BoreNum.ToString() + "#孔输入的S指标值\"" + tempCell.Text + "\"数字非法,请重新输入";
							}
							else
								ErrorStr += "输入的S指标值数字非法,请重新输入";
							
							tempCell.SetFocus();
							throw new Exception(ErrorStr);
						}
						
						tempCell = InputGrid.Cell(RowIdx + 1, j);
						if (tempCell.DoubleValue == 0 && !string.IsNullOrEmpty(tempCell.Text))
						{
							Drill temp = (Drill)m_AllBoreInfoList.Values[i];
							if (temp != null)
							{
								ErrorStr += temp.BoreNum.ToString() + "#孔输入的K1指标值\"" + tempCell.Text + "\"数字非法,请重新输入";
							}
							else
								ErrorStr += "输入的K1指标值数字非法,请重新输入";
						
							tempCell.SetFocus();
							throw new Exception(ErrorStr);
						}
					}
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 从界面中采集钻孔验证的测试信息
		/// </summary>
		/// <param name="FirstDepthValueList"></param>
		/// <param name="SecDepthValueList"></param>
		/// <returns></returns>
		private bool GatherBoreK1AndSFromUI(out SortedList<int, SortedList<int, double>> FirstDepthValueList, out SortedList<int, SortedList<int, double>> SecDepthValueList)
		{
			// Returns, for each BoreID, a depth-to-value list for each of the two rows. Any
			// exception, such as a duplicate BoreID, returns false with whatever lists were built
			// so far.
			FirstDepthValueList = new SortedList<int, SortedList<int, double>>();
			SecDepthValueList = new SortedList<int, SortedList<int, double>>();
			try
			{
				Cell tempCell=null;
				for (int i = 0; i < m_AllBoreInfoList.Count; i++)
				{
					Drill _BoreObj = (Drill)m_AllBoreInfoList.Values[i];
					int RowIdx = CTopDepthValueRowIdx + i * 2;

					//每个钻孔K1的各深度下指标值
					SortedList<int, double> tempList = new SortedList<int, double>();
					for (int j = CStartDepthColIdx; j < InputGrid.Cols; j = j + 2)
					{
						tempCell = InputGrid.Cell(RowIdx, j);
						// The first row uses columns 7, 9, 11 and so on, mapped to depths 2, 4, 6.
						// Values within 0.00001 of zero are skipped as blanks.
						int Depth = j - 7 + 2;
						double tempValue=tempCell.DoubleValue;
						if (Math.Abs(tempValue)>0.00001)  
							tempList.Add(Depth, tempValue);
					}
					FirstDepthValueList.Add(_BoreObj.BoreID, tempList);

					//每个钻孔S的各深度下指标值
					RowIdx = RowIdx + 1;
					tempList = new SortedList<int, double>();
					for (int j = CStartDepthColIdx + 1; j < InputGrid.Cols; j = j + 2)
					{ 
                        
						tempCell = InputGrid.Cell(RowIdx, j); 
						// The second row uses columns 8, 10, 12 and so on, mapped to depths 1, 3,
						// 5.
						int Depth= j - 7;
						//防止深度定义值和测试中打钻过程的深度不一致,此处理方法不好
						if (Depth < _BoreObj.BoreDepth)
						{
							double tempValue=tempCell.DoubleValue;
							if (Math.Abs(tempValue)>0.00001) tempList.Add(Depth, tempValue);
							continue;
						}
						else if (Depth >= _BoreObj.BoreDepth && Depth <= _BoreObj.BoreDepth + 1)
						{
							// A depth between BoreDepth and BoreDepth+1 is stored at BoreDepth
							// rounded half up. With BoreDepth 8.5, column 16 (depth 9) is stored
							// at depth 9. With BoreDepth 8 it is stored at depth 8. Columns deeper
							// than that are dropped.
							Depth = (int)(Math.Truncate(_BoreObj.BoreDepth + 0.5));
							double tempValue=tempCell.DoubleValue;
							if (Math.Abs(tempValue)>0.00001)
							{
								if(!tempList.ContainsKey(Depth))
									tempList.Add(Depth, tempValue);
							}
							continue;
						}
					}
					SecDepthValueList.Add(_BoreObj.BoreID, tempList);
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void InputGrid_Click(object Sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 保存当前掘进面预测表单到草图
		/// </summary>
		private string SaveDraftSheetToDB()
		{
			// Each save adds a new draft instead of replacing one. The draft info row and its
			// sheet row are written in one transaction. Returns the draft name, or an empty string
			// on any failure.
			try
			{
				string strDraftInfoRIDQuery = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDraftInfo);
				string strDraftRIDQuery = ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDraftSheet);

				//以事物的方式插入单条表单记录到数据库
				SqlConnection TempConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
				try
				{
					TempConn.Open();
					SqlTransaction TempTranSql = TempConn.BeginTransaction();

					//查询当前已经存在的同类型草图数
					int MaxSerialNum = 1;
					// The serial number is the largest existing one plus one, or 1 when none
					// exist. With serials 1 and 2 already present the next is 3, giving a name
					// like "FaceName-3".
					string strMaxNumQuery = "SELECT ISNULL(MAX(SerialNum),0)+1 FROM " + strDraftInfoRIDQuery + " WHERE FaceID=@FaceID AND OperationLogID=@WorkLogID AND BoreUseType=@BoreUseType AND GroupID=@GroupID" ;
					SqlCommand CheckSame = new SqlCommand(strMaxNumQuery, TempConn, TempTranSql);
					CheckSame.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
					CheckSame.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
					CheckSame.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)m_BoreUseType;
					CheckSame.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
					object tempMaxNumObj = CheckSame.ExecuteScalar();
					if (tempMaxNumObj != null && !string.IsNullOrEmpty(tempMaxNumObj.ToString()))
						MaxSerialNum = (int)tempMaxNumObj;

					string draftname = m_CurWorkFaceInfo.WorkFaceName + "-" + MaxSerialNum.ToString();


					//更新表单草稿索引表
					string BoreIDList = string.Empty;
					// This list joins the keys of m_AllBoreInfoList. The CurBoreIDList below
					// instead joins each drill's BoreID.
					foreach (int tmp in m_AllBoreInfoList.Keys)
						BoreIDList += "," + tmp.ToString();
					if (BoreIDList.Length > 0)
						BoreIDList = BoreIDList.Substring(1);
					// The new RID is read back as MAX(RID) over the whole table, inside this
					// transaction.
					strMaxNumQuery = "INSERT INTO " + strDraftInfoRIDQuery + "(DraftName,FaceID,OperationLogID,BoreUseType,BoreCount,BoreIDList,GroupID,SerialNum,SheetCount,SaveMode,OperatorID,RcdTime) VALUES(@DraftName,@FaceID,@WorkLogID,@BoreUseType,@BoreCount,@BoreIDList,@GroupID,@SerialNum,@SheetCount,@SaveMode,@OperatorID,GETDATE());SELECT MAX(RID) FROM " + strDraftInfoRIDQuery;
					CheckSame.Parameters.Clear();
					CheckSame.CommandText = strMaxNumQuery;
					CheckSame.Parameters.Add("@DraftName", SqlDbType.VarChar).Value = draftname;
					CheckSame.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
					CheckSame.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = m_LatestWorkLogID;
					CheckSame.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)m_BoreUseType;
					CheckSame.Parameters.Add("@BoreCount", SqlDbType.Int).Value = m_AllBoreInfoList.Count;
					CheckSame.Parameters.Add("@BoreIDList", SqlDbType.VarChar).Value = BoreIDList;
					CheckSame.Parameters.Add("@GroupID", SqlDbType.Int).Value = m_BoreGroupID;
					CheckSame.Parameters.Add("@SerialNum", SqlDbType.Int).Value = MaxSerialNum;
					CheckSame.Parameters.Add("@SheetCount", SqlDbType.Int).Value = 1;
					CheckSame.Parameters.Add("@SaveMode", SqlDbType.Int).Value = CDraftSheetType;
					CheckSame.Parameters.Add("@OperatorID", SqlDbType.VarChar).Value = m_UserBaseInfo.LoginID; 
					tempMaxNumObj = CheckSame.ExecuteScalar();
					if (tempMaxNumObj == null || string.IsNullOrEmpty(tempMaxNumObj.ToString()))
					{
						TempTranSql.Rollback();
						TempConn.Close();

						return string.Empty;
					}

					// This RID links the sheet row to the info row. LoadDraftSheetFromDB later
					// looks the sheet up by it.
					int DraftInfoRID = (int)tempMaxNumObj;
					string tempSQL = "INSERT INTO " + strDraftRIDQuery + "(DraftRID,FaceID,SheetType,SheetNum,CurBoreCount,CurBoreIDList,SourceSheet,InputCellList,NoInputRange,RcdTime) VALUES(@DraftRID,@FaceID,@SheetType,@SheetNum,@CurBoreCount,@CurBoreIDList,@SourceSheet,@InputCellList,@NoInputRange,GETDATE())";
					CheckSame.CommandText = tempSQL;
					CheckSame.Parameters.Clear();
					CheckSame.Parameters.Add("@DraftRID", SqlDbType.Int).Value = DraftInfoRID;
					CheckSame.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = m_CurWorkFaceInfo.WorkFaceCode;
					CheckSame.Parameters.Add("@SheetType", SqlDbType.Int).Value = 1;
					CheckSame.Parameters.Add("@SheetNum", SqlDbType.Int).Value = 0;
					CheckSame.Parameters.Add("@CurBoreCount", SqlDbType.Int).Value = m_AllBoreInfoList.Count;
					CheckSame.Parameters.Add("@CurBoreIDList", SqlDbType.VarChar);
					CheckSame.Parameters.Add("@SourceSheet", SqlDbType.Image);
					CheckSame.Parameters.Add("@InputCellList", SqlDbType.VarChar);
					CheckSame.Parameters.Add("@NoInputRange", SqlDbType.VarChar);
					string tempBoreID = string.Empty;
					for (int i = 0; i < m_AllBoreInfoList.Count; i++)
					{
						int BoreID = m_AllBoreInfoList.Values[i].BoreID;
						tempBoreID += "," + BoreID.ToString();
					}
					if (tempBoreID.Length > 0)
						tempBoreID = tempBoreID.Substring(1);
					byte[] tempSheetBytes=null;
					// The grid is serialised white and recoloured on both the success path and the
					// failure path.
					ProcessGridPrintCtrl(true);
					if (!OIMSOutburstSheetUtil.SaveFlexFileToBlod(InputGrid, out tempSheetBytes))
					{
						TempTranSql.Rollback();
						TempConn.Close();
						ProcessGridPrintCtrl(false);

						MessageBox.Show("将当前预测表单保存为草图失败");
						return string.Empty;
					}
					ProcessGridPrintCtrl(false);
					// The input cells and the unused range are stored as strings. A draft load
					// turns them back into cells and a range of the restored grid.
					string strCellList = OIMSOutburstSheetUtil.ConvertCellListToString(m_EditCellList);
					string strIntlRange = OIMSOutburstSheetUtil.ConvertRangeToString(m_InvalidInputRange);

					CheckSame.Parameters["@CurBoreIDList"].Value = tempBoreID;
					CheckSame.Parameters["@SourceSheet"].Value = tempSheetBytes;
					CheckSame.Parameters["@InputCellList"].Value = strCellList;
					CheckSame.Parameters["@NoInputRange"].Value = strIntlRange;
					if (CheckSame.ExecuteNonQuery() == 0)
					{
						TempTranSql.Rollback();
						TempConn.Close();

						return string.Empty;
					}


					TempTranSql.Commit();
					TempConn.Close();

					// Reaching this line means the draft is committed, whether or not the later
					// save steps succeed.
					return draftname;
				}
				finally
				{
					if (TempConn != null) TempConn.Dispose();
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// 在当前Grid中创建新的采掘面防突报告单
		/// </summary>
		/// <param name="CurWorkFaceInfo"></param>
		/// <returns></returns>
		private bool FunCreateNewReport(WorkFaceBase CurWorkFaceInfo)
		{
			// Clears the bore list and the input layout, asks before an existing sheet is
			// overwritten, then loads and fills the template and the sketches. Any exception
			// leaves editing off.
			try
			{
				//初始化工作面信息
				this.m_CurWorkFaceInfo = CurWorkFaceInfo;
				m_AllBoreInfoList.Clear();
				//采集的钻孔验证信息
				m_BoreDescriptInfo = null;
				m_EditCellList.Clear();
				m_InvalidInputRange = null;


				//检查用户是否有对应同类型的表单
				string strTemp;
				if (LoadCheckExitsSheet())
				{

                    strTemp = "系统检查到\"" + m_CurWorkFaceInfo.WorkFaceName + "\"在本循环已经录入了突出预测表单,\n如果继续录入并保存,系统将会覆盖原来录入的突出预测表单.\n是否继续录入预测表单?";

					if (MessageBox.Show(strTemp, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return false;
				}

				if (!LoadInputSheetTemplet())
					return false;

				if (!LoadWorkFaceInfoToSheet(m_CurWorkFaceInfo))
					return false;

				LoadBoreSketchMap();
				
				m_IsEditing = true;
				m_IsUpdated = true;
				InitUIControl(m_IsEditing, true);

				return true;
			}
			catch(Exception)
			{
				m_IsEditing = false;
				InitUIControl(m_IsEditing, false);

				return false;
			}
		}

		#region=======工具栏代码======

		/// <summary>
		/// 保存至数据库
		/// </summary>
		/// <returns></returns>
		public bool GridSave()
		{
			// Runs the whole save chain. The result is false at the first step that fails.
			return FunSave();
		}
		/// <summary>
		/// 打印设置
		/// </summary>
		/// <returns></returns>
		public bool GridPrintSet()
		{
			try
			{
				InputGrid.ShowPageSetupDialog();

				return true;
			}
			catch (Exception)
			{

				return false;
			}
		}
		/// <summary>
		/// 直接打印
		/// </summary>
		/// <returns></returns>
		public bool GridPrint()
		{
			try
			{
				// If Print throws, the call that restores the edit colours is skipped, and the
				// cells stay white until the next false call.
				ProcessGridPrintCtrl(true);
				InputGrid.Print();
				ProcessGridPrintCtrl(false);

				return true;
			}
			catch (Exception)
			{

				return false;
			}
		}
		/// <summary>
		/// 打印预览
		/// </summary>
		/// <returns></returns>
		public bool GridPreview()
		{
			try
			{
				ProcessGridPrintCtrl(true);
				InputGrid.PrintPreview();
				ProcessGridPrintCtrl(false);

				return true;
			}
			catch (Exception)
			{

				return false;
			}
		}
		/// <summary>
		/// 导出报表内容
		/// </summary>
		/// <returns></returns>
		public bool GridExport()
		{
			try
			{
				//创建导出文件名
				SaveFileDialog ExportDlg = new SaveFileDialog();
				ExportDlg.CheckFileExists = false;
				ExportDlg.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
				// Filter 1 writes Excel and filter 2 writes PDF. The default file name and the
				// dialog title use the control's Text.
				ExportDlg.Filter = "Excel文件(*.xls)|*.xls|Adobe PDF文件(*.pdf)|*.pdf";
				ExportDlg.FilterIndex = 1;
				ExportDlg.FileName = this.Text;
				ExportDlg.Title = "导出" + this.Text;
				if (ExportDlg.ShowDialog() != DialogResult.OK)
				{
					return false;
				}

				// Output is written with white input cells and the colours are restored
				// afterwards, as in printing.
				ProcessGridPrintCtrl(true);
				if (ExportDlg.FilterIndex == 1)
					InputGrid.ExportToExcel(ExportDlg.FileName, true, true);
				else
					InputGrid.ExportToPDF(ExportDlg.FileName);
				ProcessGridPrintCtrl(false);

				return true;
			}
			catch (Exception)
			{

				return false;
			}
		}
		#endregion

        private void InputGrid_DoubleClick(object Sender, System.EventArgs e)
        {
            // Only the two sketch cells in row 24 respond. Each one reloads its image scaled to
            // the cell's current size.
            Cell tempCell = InputGrid.ActiveCell;
            if (tempCell.Row == 24 && tempCell.Col == 3)
            {
                //双击左定位读取
                LoadBoreSketchMap(tempCell.Bounds.Height, tempCell.Bounds.Width, true);
            }

            if (tempCell.Row == 24 && tempCell.Col == 11)
            {
                //双击右定位读取
                LoadBoreSketchMap(tempCell.Bounds.Height, tempCell.Bounds.Width, false);
            }
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer component container. The grid and the tool strip container are
			// disposed by the base control as children.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlDugReportManage));
			this.tscMain = new System.Windows.Forms.ToolStripContainer();
			InputGrid = new FlexCell.Grid();
			this.tscMain.ContentPanel.SuspendLayout();
			this.tscMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tscMain
			// 
			this.tscMain.BottomToolStripPanelVisible = false;
			// 
			// tscMain.ContentPanel
			// 
			this.tscMain.ContentPanel.Controls.Add(this.InputGrid);
			this.tscMain.ContentPanel.Size = new System.Drawing.Size(682, 409);
			this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tscMain.LeftToolStripPanelVisible = false;
			this.tscMain.Location = new System.Drawing.Point(0, 0);
			this.tscMain.Name = "tscMain";
			this.tscMain.RightToolStripPanelVisible = false;
			this.tscMain.Size = new System.Drawing.Size(682, 409);
			this.tscMain.TabIndex = 0;
			this.tscMain.Text = "toolStripContainer1";
			this.tscMain.TopToolStripPanelVisible = false;
			// 
			// InputGrid
			// 
			InputGrid.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("InputGrid.CheckedImage")));
			InputGrid.Cols = 2;
			InputGrid.DefaultFont = new System.Drawing.Font("宋体", 9F);
			InputGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			InputGrid.Font = new System.Drawing.Font("宋体", 9F);
			InputGrid.Location = new System.Drawing.Point(0, 0);
			InputGrid.Name = "InputGrid";
			InputGrid.Rows = 2;
			InputGrid.Size = new System.Drawing.Size(682, 409);
			InputGrid.TabIndex = 0;
			InputGrid.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("InputGrid.UncheckedImage")));
			InputGrid.DoubleClick += new FlexCell.Grid.DoubleClickEventHandler(this.InputGrid_DoubleClick);
			// 
			// CtlDugReportManage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tscMain);
			this.Name = "CtlDugReportManage";
			this.Size = new System.Drawing.Size(682, 409);
			this.tscMain.ContentPanel.ResumeLayout(false);
			this.tscMain.ResumeLayout(false);
			this.tscMain.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
