/*
 * Static helpers for outburst sheets kept in FlexCell grids and in the GIS database. Cells and
 * ranges are turned into text as comma-separated coordinates, with semicolons between list items.
 * That text is parsed back against a target grid, and entries that don't parse or fall outside the
 * grid are dropped. Grids are turned into byte arrays and back through a file in the application's
 * Temp folder, and those byte arrays are what the template and sheet tables store. Each database
 * method opens its own connection from MSRPBaseConfig and builds its table names through
 * ZipClassName.GetLayerFullName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FlexCell;
using IXVOTEC.MSRP.ZipName;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.OIMS.Base
{
    public class OIMSOutburstSheetUtil
    {
        /// <summary>
        /// 是否开启自动保存
        /// </summary>
        public static bool IsAutoSaveDraft = true;

        /// <summary>
        /// 自动保存联系的时间间隔(单位:毫秒)
        /// </summary>
        public static int AutoSaveDraftInternal = 2 * 60000;

        /// <summary>
        /// 图表序号的中文数字
        /// </summary>
        public static string[] CUpperSheetPostfixNum = 
        { "一","二","三","四","五","六","七","八","九","十","十一","十二","十三","十四","十五","十六","十七","十八","十九","二十"};
        /// <summary>
        /// Separates the numbers inside one cell or range string; for example, row 3, column 5
        /// becomes "3,5".
        /// </summary>
        private const char CSplitXYChar = ',';
        /// <summary>
        /// Separates items in list strings. It must differ from CSplitXYChar, or list parsing could
        /// not tell items from coordinates; for example, "1,2;3,4" is two cells.
        /// </summary>
        private const char CSplitCellChar = ';';

        /// <summary>
        /// 将单元格对象转换为对应的字符串
        /// </summary>
        /// <param name="CurCell"></param>
        /// <returns></returns>
        public static string ConvertCellToString(FlexCell.Cell CurCell)
        {
            // A null cell gives an empty string. ConvertCellListToString still joins that empty
            // item, and ConvertStringToCellList later drops it.
            if (CurCell == null) return string.Empty;
            // Row comes first, then column; for example, row 3, column 5 gives "3,5", and
            // ConvertStringToCell reads the parts in the same order.
            return CurCell.Row.ToString() + CSplitXYChar.ToString() + CurCell.Col.ToString();
        }
        /// <summary>
        /// 将字符串转换为单元格实例
        /// </summary>
        /// <param name="DestGrid"></param>
        /// <param name="CellString"></param>
        /// <returns></returns>
        public static FlexCell.Cell ConvertStringToCell(FlexCell.Grid DestGrid, string CellString)
        {
            // A null CellString throws here, since Split is called on it. Exactly two parts are
            // needed: "3,5" passes, while "3", "3,5,7" and an empty string all return null.
            string[] TempXY = CellString.Split(CSplitXYChar);
            if (TempXY == null || TempXY.Length != 2) return null;
            int RowIndex = 0, ColIndex = 0;
            // int.TryParse with default styles accepts a sign and surrounding spaces. So " 3"
            // parses to 3, and "-1" parses but is then rejected by the range check below.
            if (!int.TryParse(TempXY[0], out RowIndex)) return null;
            if (!int.TryParse(TempXY[1], out ColIndex)) return null;
            // Bounds are checked against the grid's Rows and Cols counts, inclusive at both ends.
            // A string saved from a larger grid yields null here rather than an exception.
            if (RowIndex < 0 || RowIndex > DestGrid.Rows) return null;
            if (ColIndex < 0 || ColIndex > DestGrid.Cols) return null;
            return DestGrid.Cell(RowIndex, ColIndex);
        }
        /// <summary>
        /// 将单元格区域转换为字符串
        /// </summary>
        /// <param name="CurRange"></param>
        /// <returns></returns>
        public static string ConvertRangeToString(FlexCell.Range CurRange)
        {
            // Null gives an empty string, which ConvertRangeListToString skips.
            if (CurRange == null) return string.Empty;
            // The order is first row, first column, last row, last column; for example, rows 2 to
            // 4 and columns 1 to 6 give "2,1,4,6".
            return CurRange.FirstRow.ToString() + CSplitXYChar.ToString() +
                   CurRange.FirstCol.ToString() + CSplitXYChar.ToString() +
                   CurRange.LastRow.ToString() + CSplitXYChar.ToString() +
                   CurRange.LastCol.ToString();
        }
        /// <summary>
        /// 将字符串转换为单元格区域
        /// </summary>
        /// <param name="DestGrid"></param>
        /// <param name="RangeString"></param>
        /// <returns></returns>
        public static FlexCell.Range ConvertStringToRange(FlexCell.Grid DestGrid, string RangeString)
        {
            string[] TempXY = RangeString.Split(CSplitXYChar);
            // All four parts are needed, in the order ConvertRangeToString writes them; any other
            // count gives null.
            if (TempXY == null || TempXY.Length != 4) return null;
            int FirstRow = 0, FirstCol = 0, LastRow = 0, LastCol = 0;
            if (!int.TryParse(TempXY[0], out FirstRow)) return null;
            if (!int.TryParse(TempXY[1], out FirstCol)) return null;
            if (!int.TryParse(TempXY[2], out LastRow)) return null;
            if (!int.TryParse(TempXY[3], out LastCol)) return null;
            // Both corners must lie within the grid's row and column counts, checked the same
            // inclusive way as single cells.
            if (FirstRow < 0 || FirstRow > DestGrid.Rows || LastRow < 0 || LastRow > DestGrid.Rows)
                return null;
            if (FirstCol < 0 || FirstCol > DestGrid.Cols || LastCol < 0 || LastCol > DestGrid.Cols)
                return null;
            // A reversed range such as "4,1,2,6" (first row 4 after last row 2) is refused, not
            // normalised.
            if (FirstRow > LastRow || FirstCol > LastCol) return null;
            return DestGrid.Range(FirstRow, FirstCol, LastRow, LastCol);
        }
        /// <summary>
        /// 将单元格列表转成字符串
        /// </summary>
        /// <param name="CurCellList"></param>
        /// <returns></returns>
        public static string ConvertCellListToString(List<FlexCell.Cell> CurCellList)
        {
            string ResultString = string.Empty;
            foreach (FlexCell.Cell TempCell in CurCellList)
            {
                // Each item is prefixed with the separator; for example, cells (1,2) and (3,4)
                // build ";1,2;3,4".
                ResultString += CSplitCellChar.ToString() + ConvertCellToString(TempCell);
            }
            // Strips the leading separator, giving "1,2;3,4"; an empty list stays an empty string.
            if (ResultString.Length > 0) ResultString = ResultString.Substring(1);
            return ResultString;
        }
        /// <summary>
        /// 将字符串转成单元格列表
        /// </summary>
        /// <param name="DestGrid"></param>
        /// <param name="CellListString"></param>
        /// <returns></returns>
        public static List<FlexCell.Cell> ConvertStringToCellList(FlexCell.Grid DestGrid, string CellListString)
        {
            List<FlexCell.Cell> ResultCellList = new List<Cell>();
            // An empty input splits into one empty item, which ConvertStringToCell refuses, so the
            // result is an empty list rather than an error.
            string[] CellStringList = CellListString.Split(CSplitCellChar);
            if (CellStringList == null || CellStringList.Length == 0) return ResultCellList;
            for (int i = 0; i < CellStringList.Length; i++)
            {
                string CurCellString = CellStringList[i];
                FlexCell.Cell TempCell = OIMSOutburstSheetUtil.ConvertStringToCell(DestGrid, CurCellString);
                // Items that fail to parse or lie outside DestGrid are left out, so the list can
                // be shorter than the input and the caller is not told which items were lost.
                if (TempCell != null) ResultCellList.Add(TempCell);
            }
            return ResultCellList;
        }
        /// <summary>
        /// 将单元格区域列表转成字符串
        /// </summary>
        /// <param name="RangeList"></param>
        /// <returns></returns>
        public static string ConvertRangeListToString(List<FlexCell.Range> RangeList)
        {
            string ResultString = string.Empty;
            foreach (FlexCell.Range TempRange in RangeList)
            {
                string CurRangeString = ConvertRangeToString(TempRange);
                // Null ranges are skipped outright, unlike ConvertCellListToString, which keeps an
                // empty item for a null cell.
                if (string.IsNullOrEmpty(CurRangeString)) continue;
                ResultString += CSplitCellChar.ToString() + CurRangeString;
            }
            // Removes the leading separator only when at least one range was written.
            if (!string.IsNullOrEmpty(ResultString)) ResultString = ResultString.Substring(1);
            return ResultString;
        }
        /// <summary>
        /// 将字符串转成单元格区域列表
        /// </summary>
        /// <param name="DestGrid"></param>
        /// <param name="RangeListString"></param>
        /// <returns></returns>
        public static List<FlexCell.Range> ConvertStringToRangeList(FlexCell.Grid DestGrid, string RangeListString)
        {
            List<FlexCell.Range> ResultRangeList = new List<FlexCell.Range>();
            string[] RangeStringList = RangeListString.Split(CSplitCellChar);
            if (RangeStringList == null || RangeStringList.Length == 0) return ResultRangeList;
            for (int i = 0; i < RangeStringList.Length; i++)
            {
                string CurRangeString = RangeStringList[i];
                // Malformed, reversed or out-of-grid range entries come back as null and are not
                // added.
                FlexCell.Range TempRange = ConvertStringToRange(DestGrid, CurRangeString);
                if (TempRange != null) ResultRangeList.Add(TempRange);
            }
            return ResultRangeList;
        }
        /// <summary>
        /// 将flx文件存储到FlexFileContent参数中
        /// </summary>
        /// <param name="DestGrid"></param>
        /// <param name="FlexFileContent"></param>
        /// <returns></returns>
        public static bool SaveFlexFileToBlod(FlexCell.Grid DestGrid, out byte[] FlexFileContent)
        {
            // Set before the try, so the out parameter holds an empty array whenever the method
            // returns false.
            FlexFileContent = new byte[0];
            try
            {
                // Grid content becomes bytes only through a file: the grid is saved under the
                // application's Temp folder, read back and deleted.
                string TempDirectory = AppDomain.CurrentDomain.BaseDirectory + "Temp";
                string TempFlexFileName;
                if (!Directory.Exists(TempDirectory)) Directory.CreateDirectory(TempDirectory);
                // The name comes from the current DateTime ticks; any file already at that path is
                // deleted first so the save starts clean.
                TempFlexFileName = (DateTime.Now).Ticks.ToString() + ".flx";
                if (File.Exists(TempDirectory + "\\" + TempFlexFileName)) File.Delete(TempDirectory + "\\" + TempFlexFileName);
                DestGrid.SaveFile(TempDirectory + "\\" + TempFlexFileName);
                // OIMSAPI.ConvertFileToByes turns the saved file into the byte array.
                FlexFileContent = OIMSAPI.ConvertFileToByes(TempDirectory + "\\" + TempFlexFileName);
                File.Delete(TempDirectory + "\\" + TempFlexFileName);
                return true;
            }
            catch (Exception)
            {
                // Any exception from the directory, file or grid calls becomes a false return,
                // with FlexFileContent still empty.
                return false;
            }
        }
        /// <summary>
        /// 从Blod的二进制中加载Flex模版
        /// </summary>
        /// <param name="FlexFileContent"></param>
        /// <returns></returns>
        public static bool LoadFlexFileFromBlod(FlexCell.Grid DestGrid, byte[] FlexFileContent)
        {
            try
            {
                string TempDirectory = AppDomain.CurrentDomain.BaseDirectory + "Temp";
                string TempFlexFileName;
                if (!Directory.Exists(TempDirectory)) Directory.CreateDirectory(TempDirectory);
                TempFlexFileName = (DateTime.Now).Ticks.ToString() + ".flx";
                if (File.Exists(TempDirectory + "\\" + TempFlexFileName)) File.Delete(TempDirectory + "\\" + TempFlexFileName);
                // Writes the bytes to a temporary .flx file; if that fails, false is returned
                // before the grid is touched.
                bool b = OIMSAPI.ConvertBytesToFile(FlexFileContent, TempDirectory + "\\" + TempFlexFileName);
                if (!b) return false;
                // The result is whatever DestGrid.OpenFile reports; when no exception occurs, the
                // temporary file is deleted whether or not the load succeeded.
                bool b1 = DestGrid.OpenFile(TempDirectory + "\\" + TempFlexFileName);
                File.Delete(TempDirectory + "\\" + TempFlexFileName);
                return b1;
            }
            catch (Exception)
            {
                return false;
            }
            
        }
        /// <summary>
        /// 从Blod的二进制中加载Flex模版
        /// </summary>
        /// <param name="FlexFileContent"></param>
        /// <returns></returns>
        public static bool LoadFlexXmlFileFromBlod(FlexCell.Grid DestGrid, byte[] FlexFileContent)
        {
            try
            {
                string TempDirectory = AppDomain.CurrentDomain.BaseDirectory + "Temp";
                string TempFlexFileName;
                if (!Directory.Exists(TempDirectory)) Directory.CreateDirectory(TempDirectory);
                // Same flow as LoadFlexFileFromBlod, but the bytes are written as .xml and read
                // with LoadFromXML. That is the format FunAddTemplateSheetToDB stores and
                // FunGetTemplateSheetFromDB loads.
                TempFlexFileName = (DateTime.Now).Ticks.ToString() + ".xml";
                if (File.Exists(TempDirectory + "\\" + TempFlexFileName)) File.Delete(TempDirectory + "\\" + TempFlexFileName);
                bool b = OIMSAPI.ConvertBytesToFile(FlexFileContent, TempDirectory + "\\" + TempFlexFileName);
                if (!b) return false;
                bool b1 = DestGrid.LoadFromXML(TempDirectory + "\\" + TempFlexFileName);
                File.Delete(TempDirectory + "\\" + TempFlexFileName);
                return b1;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 删除某工作面施工某次施工某个组施工的所有草图
        /// </summary>
        /// <param name="WorkFaceCode"></param>
        /// <param name="WorkLogID"></param>
        /// <param name="BoreUseType"></param>
        /// <param name="BoreGroupID"></param>
        /// <returns></returns>
        public static bool DeleteAllDraftSheetFromDB(string WorkFaceCode, int WorkLogID, EnumBoreUseType BoreUseType, int BoreGroupID)
        {
            try
            {
                // VALL_OutburstSheet holds the parent sheet rows, and VALL_OutburstDetailSheet
                // holds detail rows that point to them through DraftRID.
                string DynamicLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutburstSheet);
                string SheetDraftSubLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutburstDetailSheet);
                using (SqlConnection GISConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    //首先获得所有的公共图的RID，便于删除
                    string SQLString = "SELECT RID FROM " + DynamicLayerName + " WHERE FaceID=@FaceID ";
                    SQLString += " AND OperationLogID=@WorkLogID AND BoreUseType=@BoreUseType AND GroupID=@GroupID";
                    SqlCommand Command = new SqlCommand(SQLString, GISConnection);
                    Command.Parameters.Add("@FaceID", SqlDbType.VarChar).Value = WorkFaceCode;
                    Command.Parameters.Add("@WorkLogID", SqlDbType.Int).Value = WorkLogID;
                    Command.Parameters.Add("@BoreUseType", SqlDbType.Int).Value = (int)BoreUseType;
                    Command.Parameters.Add("@GroupID", SqlDbType.Int).Value = BoreGroupID;
                    GISConnection.Open();
                    string CommonSheetIDs = string.Empty;
                    SqlDataReader Reader = Command.ExecuteReader();
                    while (Reader.Read())
                    {
                        int TempID = Reader.GetInt32(0);
                        // IDs are joined with leading commas; for example, RIDs 7 and 9 build
                        // ",7,9", which is trimmed to "7,9" below.
                        CommonSheetIDs += "," + TempID.ToString();
                    }
                    // The reader is closed before the delete commands run, because a SqlConnection
                    // without multiple active result sets allows only one open reader.
                    Reader.Close();
                    // When no parent row matches, nothing is deleted and false is returned.
                    if (string.IsNullOrEmpty(CommonSheetIDs)) { GISConnection.Close(); return false; }
                    CommonSheetIDs = CommonSheetIDs.Substring(1);
                    // Detail rows are deleted before their parent rows, using the id list inlined
                    // into the IN clause.
                    SQLString = "DELETE FROM " + SheetDraftSubLayerName + " WHERE DraftRID IN (" + CommonSheetIDs + ")";
                    // Cleared because the DELETE statements take no parameters.
                    Command.Parameters.Clear();
                    Command.CommandText = SQLString;
                    Command.ExecuteNonQuery();
                    SQLString = "DELETE FROM " + DynamicLayerName + " WHERE RID IN (" + CommonSheetIDs + ")";
                    Command.Parameters.Clear();
                    Command.CommandText = SQLString;
                    Command.ExecuteNonQuery(); 
                    return true;
                }
            }
            catch (Exception m_err)
            {
                // Exceptions are passed on to the caller, unlike the other database methods here,
                // which turn them into false.
                throw m_err;
            }
        }
        /// <summary>
        /// 将老表数据移植到新表中
        /// </summary>
        /// <returns></returns>
        public static bool MoveOldSheetToNewTable()
        {
            try
            {
                // Each old parent row carries one or two sheets in SourceSheet1 and SourceSheet2.
                // These are split into one detail row per sheet: draft rows go into
                // VALL_OutburstDetailDraft, and sheet rows go into VALL_OutburstDetailSheet.
                string DynamicDraftLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutburstSheetDraft);
                string DynamicDraftSubLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutburstDetailDraft);
                string DynamicLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutburstSheet);
                string DynamicSubLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutburstDetailSheet);
                using (SqlConnection GISConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    // Both detail tables are emptied in one batch first, so running the migration
                    // again rebuilds them instead of adding duplicates.
                    string SQLString = "DELETE FROM " + DynamicDraftSubLayerName + ";DELETE FROM " + DynamicSubLayerName;
                    SqlCommand Command = new SqlCommand(SQLString, GISConnection);
                    GISConnection.Open();
                    Command.ExecuteNonQuery();
                    SQLString = "SELECT RID,FaceID,SourceSheet1,SourceSheet2,RcdTime,BoreCount FROM " + DynamicDraftLayerName;
                    string StandardSQLString = "INSERT INTO " + DynamicDraftSubLayerName + "(GeneralRID,SheetType,SheetNum,CurBoreCount,SourceSheet,RcdTime) " +
                        "VALUES(@GeneralRID,@SheetType,@SheetNum,@CurBoreCount,@SourceSheet,@RcdTime)";
                    // Column indexes below follow this SELECT list; for example, 2 is
                    // SourceSheet1, 3 is SourceSheet2 and 4 is RcdTime.
                    Command = new SqlCommand(SQLString, GISConnection);
                    SqlDataReader Reader = Command.ExecuteReader();
                    while (Reader.Read())
                    {
                        string WorkFaceCode = Reader.GetString(1);
                        WorkFaceBase TempWorkFace = new WorkFaceBase(WorkFaceCode);
                        // Rows without SourceSheet1 produce no detail rows.
                        if (Reader.IsDBNull(2)) continue;
                        int SheetRID = Reader.GetInt32(0);
                        byte[] SourceSheetContent = (byte[])Reader.GetValue(2);
                        DateTime CurTime = Reader.GetDateTime(4);
                        // A null BoreCount is stored as 0.
                        int BoreCount = Reader.IsDBNull(5) ? 0 : Reader.GetInt32(5);
                        // Each insert uses its own connection, because the main connection stays
                        // busy with the open reader.
                        SqlConnection CurGISConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                        SqlCommand CurCommand = new SqlCommand(StandardSQLString, CurGISConnection);
                        CurGISConnection.Open();
                        CurCommand.Parameters.Add("@GeneralRID", SqlDbType.Int).Value = SheetRID;
                        CurCommand.Parameters.Add("@SheetType", SqlDbType.Int);
                        CurCommand.Parameters.Add("@SheetNum", SqlDbType.Int).Value = 1;
                        CurCommand.Parameters.Add("@CurBoreCount", SqlDbType.Int);
                        CurCommand.Parameters.Add("@SourceSheet", SqlDbType.Image).Value = SourceSheetContent;
                        CurCommand.Parameters.Add("@RcdTime", SqlDbType.SmallDateTime).Value = CurTime;
                        // Faces not of type CODE_GZMLX get one UnStealOutburstSheet row with
                        // SheetNum 1 and the old BoreCount.
                        if (TempWorkFace.WorkFaceType != EnumWorkFaceType.CODE_GZMLX)
                        {
                            EnumOutburstSheetType OutburstSheetType = EnumOutburstSheetType.UnStealOutburstSheet;
                            CurCommand.Parameters["@SheetType"].Value = (int)OutburstSheetType;
                            CurCommand.Parameters["@CurBoreCount"].Value = BoreCount;
                            CurCommand.ExecuteNonQuery();
                        }
                        else
                        {
                            // CODE_GZMLX faces get an UnStealBeltRecord row with SheetNum 1 and
                            // bore count 0. If SourceSheet2 exists, they also get an
                            // UnStealBeltRecordMap row with SheetNum 2, so such a row with both
                            // sheets yields two detail rows.
                            EnumOutburstSheetType CurOutburstSheetType = EnumOutburstSheetType.UnStealBeltRecord;
                            CurCommand.Parameters["@SheetType"].Value = (int)CurOutburstSheetType;
                            CurCommand.Parameters["@CurBoreCount"].Value = 0;
                            CurCommand.ExecuteNonQuery();
                            if (!Reader.IsDBNull(3))
                            {
                                // The same command is reused; only the changed parameter values
                                // are replaced before the second insert.
                                SourceSheetContent = (byte[])Reader.GetValue(3);
                                CurOutburstSheetType = EnumOutburstSheetType.UnStealBeltRecordMap;
                                CurCommand.Parameters["@SheetType"].Value = (int)CurOutburstSheetType;
                                CurCommand.Parameters["@SourceSheet"].Value = SourceSheetContent;
                                CurCommand.Parameters["@SheetNum"].Value = 2;
                                CurCommand.Parameters["@CurBoreCount"].Value = 0;
                                CurCommand.ExecuteNonQuery();
                            }
                        }
                        CurGISConnection.Close();
                    }
                    // Closed so that Command can run the next query on the same connection.
                    Reader.Close();
                    // In this list, indexes 1, 3, 5 and 7 are the first sheet's columns, 2, 4, 6
                    // and 8 the second sheet's, 9 is RcdTime and 10 is FaceID.
                    SQLString = "SELECT RID,BoreCount1,BoreCount2,SourceSheet1,SourceSheet2,InputCell1,InputCell2,NoInputRange1,NoInputRange2,RcdTime,FaceID FROM " + DynamicLayerName;
                    StandardSQLString = "INSERT INTO " + DynamicSubLayerName + "(DraftRID,SheetType,SheetNum,CurBoreCount,SourceSheet,InputCellList,NoInputRange,RcdTime) " +
                        "VALUES(@DraftRID,@SheetType,@SheetNum,@CurBoreCount,@SourceSheet,@InputCellList,@NoInputRange,@RcdTime)";
                    Command.CommandText = SQLString;
                    Reader = Command.ExecuteReader();
                    while (Reader.Read())
                    {
                        // Rows without SourceSheet1 are skipped. Missing InputCell and
                        // NoInputRange text becomes an empty string below.
                        if (Reader.IsDBNull(3)) continue;
                        string WorkFaceCode = Reader.GetString(10);
                        WorkFaceBase TempWorkFace = new WorkFaceBase(WorkFaceCode);
                        int SheetRID = Reader.GetInt32(0);
                        int BoreCount = Reader.GetInt32(1);
                        byte[] SourceSheetContent = (byte[])Reader.GetValue(3);
                        string InputCellString = Reader.IsDBNull(5) ? "" : Reader.GetString(5);
                        string NoInputRangeString = Reader.IsDBNull(7) ? "" : Reader.GetString(7);
                        DateTime CurTime = Reader.GetDateTime(9);
                        SqlConnection CurGISConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                        SqlCommand CurCommand = new SqlCommand(StandardSQLString, CurGISConnection);
                        CurGISConnection.Open();
                        CurCommand.Parameters.Add("@DraftRID", SqlDbType.Int).Value = SheetRID;
                        CurCommand.Parameters.Add("@SheetType", SqlDbType.Int);
                        // Sheet-table detail rows are numbered from 0, with the map row as 1.
                        // Draft detail rows above are numbered from 1, with the map row as 2.
                        CurCommand.Parameters.Add("@SheetNum", SqlDbType.Int).Value = 0;
                        CurCommand.Parameters.Add("@CurBoreCount", SqlDbType.Int).Value = BoreCount;
                        CurCommand.Parameters.Add("@SourceSheet", SqlDbType.Image).Value = SourceSheetContent;
                        CurCommand.Parameters.Add("@InputCellList", SqlDbType.VarChar).Value = InputCellString;
                        CurCommand.Parameters.Add("@NoInputRange", SqlDbType.VarChar).Value = NoInputRangeString;
                        CurCommand.Parameters.Add("@RcdTime", SqlDbType.SmallDateTime).Value = CurTime;
                        if (TempWorkFace.WorkFaceType != EnumWorkFaceType.CODE_GZMLX)
                        {
                            CurCommand.Parameters["@SheetType"].Value = (int)EnumOutburstSheetType.UnStealOutburstSheet;
                            CurCommand.ExecuteNonQuery();
                        }
                        else
                        {
                            CurCommand.Parameters["@SheetType"].Value = (int)EnumOutburstSheetType.UnStealBeltRecord;
                            CurCommand.ExecuteNonQuery();
                            // The second set of columns (BoreCount2, SourceSheet2, InputCell2,
                            // NoInputRange2) fills the map row for CODE_GZMLX faces, when
                            // SourceSheet2 is present.
                            if (!Reader.IsDBNull(4))
                            {
                                BoreCount = Reader.GetInt32(2);
                                SourceSheetContent = (byte[])Reader.GetValue(4);
                                InputCellString = Reader.IsDBNull(6) ? "" : Reader.GetString(6);
                                NoInputRangeString = Reader.IsDBNull(8) ? "" : Reader.GetString(8);
                                CurCommand.Parameters["@SheetType"].Value = (int)EnumOutburstSheetType.UnStealBeltRecordMap;
                                CurCommand.Parameters["@SheetNum"].Value = 1;
                                CurCommand.Parameters["@CurBoreCount"].Value = BoreCount;
                                CurCommand.Parameters["@SourceSheet"].Value = SourceSheetContent;
                                CurCommand.Parameters["@InputCellList"].Value = InputCellString;
                                CurCommand.Parameters["@NoInputRange"].Value = NoInputRangeString;
                                CurCommand.ExecuteNonQuery();
                            }
                        }
                        CurGISConnection.Close();
                    }
                }
                // The message box appears only when both passes finish without an exception.
                System.Windows.Forms.MessageBox.Show("将旧表数据导入到新表成功");
                return true;
            }
            catch (Exception)
            {
                // Any exception returns false with no message. No transaction is used, so deletes
                // and inserts already executed stay in place.
                return false;
            }
        }
        /// <summary>
        /// 从数据库加载指定名称的模版
        /// </summary>
        /// <param name="pGrid">需加载的Grid</param>
        /// <param name="strTempName">模版名称</param>
        /// <returns></returns>
        public static bool FunGetTemplateSheetFromDB(FlexCell.Grid pGrid, string strTempName)
        {
            string DynamicLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutSetTemplet);
            string strSQLSelStr = "Select TempSoc From " + DynamicLayerName + " Where TempName=@TempName";
            byte[] strRetuT = new byte[0];
            try
            {
                using (SqlConnection m_GISConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    m_GISConnection.Open();

                    SqlCommand Command = new SqlCommand(strSQLSelStr, m_GISConnection);
                    // A null name is sent as DBNull.
                    Command.Parameters.Add("@TempName", SqlDbType.VarChar).Value = (object)strTempName ?? DBNull.Value;
                    // ExecuteScalar returns the first column of the first row, or null when no row
                    // matches; if several templates share the name, only one of them is used.
                    object TestedObject = Command.ExecuteScalar();
                    // DBNull.ToString() is an empty string, so a NULL TempSoc is ignored as well,
                    // and strRetuT stays empty.
                    if (TestedObject != null && !string.IsNullOrEmpty(TestedObject.ToString()))
                        strRetuT = (byte[])TestedObject;
                    m_GISConnection.Close();
                }
            }
            catch { }
            // Database errors are swallowed above, so a failed query, an unknown name and an empty
            // template all return false here.
            if (strRetuT.Length < 1) return false;
            // The stored bytes are loaded as XML, matching FunAddTemplateSheetToDB, which stores
            // the raw content of a chosen .xml file.
            return LoadFlexXmlFileFromBlod(pGrid, strRetuT);
        }
        /// <summary>
        /// 从外界导入模版到数据库
        /// </summary>
        /// <returns></returns>
        public static bool FunAddTemplateSheetToDB()
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.DefaultExt = "*.xml";
            openFileDialog1.Filter = "*.xml|*.xml";
            // Only Cancel stops the import; any other dialog result continues.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return false;
            if (!File.Exists(openFileDialog1.FileName)) return false;
            Stream tempFileS = openFileDialog1.OpenFile();
            byte[] infiles = new byte[tempFileS.Length];
            // Reads the file into one buffer sized to the stream length, for the Image column.
            tempFileS.Read(infiles, 0, infiles.Length);
            string SplitChar = "\\";
            string[] SplitedList = openFileDialog1.FileName.Split(SplitChar.ToCharArray());
            // The template name is the part after the last backslash, extension included; for
            // example, D:\Templates\Face.xml gives Face.xml. FunGetTemplateSheetFromDB must be
            // called with that same name.
            string strFileName = SplitedList[SplitedList.Length - 1];
            string DynamicLayerName = ZipClassName.GetLayerFullName(EnumLayerName.VALL_OutSetTemplet);
            // No check for an existing name is made, so importing the same file twice adds a
            // second row.
            string strSQLInstertStr = "INSERT INTO " + DynamicLayerName + "(TempName,TempSoc) VALUES(@TempName,@TempSoc)";
            try
            {
                using (SqlConnection m_GISConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    m_GISConnection.Open();

                    SqlCommand oSqlCmd = new SqlCommand(strSQLInstertStr, m_GISConnection);
                    oSqlCmd.Parameters.Add("@TempName", SqlDbType.VarChar).Value = strFileName;
                    oSqlCmd.Parameters.Add("@TempSoc", SqlDbType.Image).Value = infiles;
                    oSqlCmd.ExecuteNonQuery();
                    m_GISConnection.Close();
                }
            }
            catch
            {
                // Database errors return false; errors from the dialog or the file read above the
                // try are not caught here.
                return false;
            }
            return true;
        }
       
    }
}
