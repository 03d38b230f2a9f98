/*
 * Holds one bore as fields mirrored from a row of the bore table, loads it by BoreID or from a
 * row, and writes it back with SaveToDB, which builds its insert or update from a single list of
 * parameter pairs. BoreID is -1 until the row exists: the first save inserts and reads the new ID
 * back, and later saves update by it. The remaining queries select groups of bores by face code,
 * operation log and group number: the bores of a group, their cumulative spacing, their order on a
 * form, and the face advance on the bore date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 钻孔：钻孔表（OIMSDrillBore及其别名）中的一行。
    /// A new Drill is inserted by its first SaveToDB and gets its BoreID then; later calls update
    /// the row. Errors of the database reach the caller as exceptions.
    /// </summary>
    public class Drill : IDrill
    {
        /// <summary>
        /// -1 marks a bore with no row; SaveToDB inserts while the value is negative.
        /// </summary>
        private int m_BoreID = -1;
        private string m_WorkFaceCode = "";
        private EnumBoreUseType m_UseType;
        private int m_OperationLogID;
        private string m_OperatorID = "";
        private int m_GroupNum;
        private string m_BoreName = "";
        private int m_BoreNum;
        private string m_Class = "";
        /// <summary>
        /// A new bore is dated today at midnight, while RcdTime keeps the current time of day.
        /// </summary>
        private DateTime m_BoreDate = DateTime.Now.Date;
        private double m_BoreR;
        private double m_BoreDepth;
        private double m_BoreQJ;
        private double m_BoreJJ;
        private int m_BoreJJDirection;
        private double m_ViewPoint;
        private double m_BoreWZ1;
        private double m_BoreWZ2;
        private double m_BoreWZ3;
        private double m_BoreWZ4;
        private double m_BoreSpace;
        /// <summary>
        /// Written to both the CoalBoreDirection and MTunnDirection columns; only CoalBoreDirection
        /// is read back.
        /// </summary>
        private int m_CoalBoreDirection;
        private DateTime m_RcdTime = DateTime.Now;

        /// <summary>
        /// 新钻孔（逐项赋值后用SaveToDB保存）
        /// </summary>
        public Drill()
        {
        }

        /// <summary>
        /// 按钻孔编号读取钻孔；没有这个钻孔时各值为默认值，BoreID为-1
        /// </summary>
        public Drill(int BoreID)
        {
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT * FROM " + ProTableName + " WHERE BoreID=@BoreID", "@BoreID", BoreID);
            // With no matching row every field keeps its default and BoreID stays -1, so a later
            // SaveToDB inserts a new row instead of updating.
            if (pTable.Rows.Count > 0)
                FunSetValues(pTable.Rows[0]);
        }

        /// <summary>
        /// The row needs every column that FunSetValues reads, as rows of SELECT * on the bore
        /// table have.
        /// </summary>
        internal Drill(DataRow pRow)
        {
            FunSetValues(pRow);
        }

        /// <summary>
        /// 钻孔表名
        /// </summary>
        internal static string ProTableName
        {
            // OIMSDrillBore falls to the default branch of GetLayerFullName, so this is the table
            // named after the member itself.
            get { return ZipClassName.GetLayerFullName(EnumLayerName.OIMSDrillBore); }
        }

        private void FunSetValues(DataRow pRow)
        {
            // Column and field names differ in places: FaceID fills the work-face code and BoreD
            // fills m_BoreR.
            m_BoreID = OIMSDBHelper.FunToInt(pRow["BoreID"]);
            m_WorkFaceCode = OIMSDBHelper.FunToString(pRow["FaceID"]);
            m_UseType = (EnumBoreUseType)OIMSDBHelper.FunToInt(pRow["BoreUseType"]);
            m_OperationLogID = OIMSDBHelper.FunToInt(pRow["OperationLogID"]);
            m_OperatorID = OIMSDBHelper.FunToString(pRow["OperatorID"]);
            m_GroupNum = OIMSDBHelper.FunToInt(pRow["GroupNum"]);
            m_BoreName = OIMSDBHelper.FunToString(pRow["BoreName"]);
            m_BoreNum = OIMSDBHelper.FunToInt(pRow["BoreNum"]);
            m_Class = OIMSDBHelper.FunToString(pRow["Class"]);
            m_BoreDate = FunToDate(pRow["BoreDate"]);
            m_BoreR = OIMSDBHelper.FunToDouble(pRow["BoreD"]);
            m_BoreDepth = OIMSDBHelper.FunToDouble(pRow["BoreDepth"]);
            m_BoreQJ = OIMSDBHelper.FunToDouble(pRow["BoreQJ"]);
            m_BoreJJ = OIMSDBHelper.FunToDouble(pRow["BoreJJ"]);
            m_BoreJJDirection = OIMSDBHelper.FunToInt(pRow["BoreJJDirection"]);
            m_ViewPoint = OIMSDBHelper.FunToDouble(pRow["ViewPoint"]);
            m_BoreWZ1 = OIMSDBHelper.FunToDouble(pRow["BoreWZ1"]);
            m_BoreWZ2 = OIMSDBHelper.FunToDouble(pRow["BoreWZ2"]);
            m_BoreWZ3 = OIMSDBHelper.FunToDouble(pRow["BoreWZ3"]);
            m_BoreWZ4 = OIMSDBHelper.FunToDouble(pRow["BoreWZ4"]);
            m_BoreSpace = OIMSDBHelper.FunToDouble(pRow["BoreSpace"]);
            m_CoalBoreDirection = OIMSDBHelper.FunToInt(pRow["CoalBoreDirection"]);
            m_RcdTime = FunToDate(pRow["RcdTime"]);
        }

        internal static DateTime FunToDate(object pValue)
        {
            // A missing date becomes the current date and time, not midnight, so such a bore's
            // BoreDate carries a time of day.
            return (pValue == null || pValue == DBNull.Value) ? DateTime.Now : Convert.ToDateTime(pValue);
        }

        /// <summary>
        /// 一组钻孔，按施工编号排序并以施工编号为键（编号重复时保留先读到的）
        /// </summary>
        internal static SortedList<int, IDrill> FunGetGroupDrills(string strWorkFaceCode, int OperLogID, int GroupNum)
        {
            SortedList<int, IDrill> pDrillList = new SortedList<int, IDrill>();
            // Ordering by BoreID after BoreNum means a duplicate number keeps the row with the
            // lowest BoreID: rows (BoreNum 2, BoreID 7) and (BoreNum 2, BoreID 5) keep BoreID 5.
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT * FROM " + ProTableName
                + " WHERE FaceID=@FaceID AND OperationLogID=@OperationLogID AND GroupNum=@GroupNum ORDER BY BoreNum ASC, BoreID ASC",
                "@FaceID", strWorkFaceCode, "@OperationLogID", OperLogID, "@GroupNum", GroupNum);
            foreach (DataRow pRow in pTable.Rows)
            {
                Drill pDrill = new Drill(pRow);
                // SortedList.Add throws on an existing key, hence the check before adding.
                if (!pDrillList.ContainsKey(pDrill.BoreNum))
                    pDrillList.Add(pDrill.BoreNum, pDrill);
            }
            return pDrillList;
        }

        #region 属性
        public int BoreID
        {
            get { return m_BoreID; }
        }

        public string WorkFaceCode
        {
            get { return m_WorkFaceCode; }
            // The string setters turn null into an empty string, so SaveToDB never sends null for
            // these columns.
            set { m_WorkFaceCode = value == null ? "" : value; }
        }

        /// <summary>
        /// 钻孔用途类型
        /// </summary>
        public EnumBoreUseType UseType
        {
            get { return m_UseType; }
            set { m_UseType = value; }
        }

        public int OperationLogID
        {
            get { return m_OperationLogID; }
            set { m_OperationLogID = value; }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorID
        {
            get { return m_OperatorID; }
            set { m_OperatorID = value == null ? "" : value; }
        }

        public int GroupNum
        {
            get { return m_GroupNum; }
            set { m_GroupNum = value; }
        }

        public string BoreName
        {
            get { return m_BoreName; }
            set { m_BoreName = value == null ? "" : value; }
        }

        public int BoreNum
        {
            get { return m_BoreNum; }
            set { m_BoreNum = value; }
        }

        public string Class
        {
            get { return m_Class; }
            set { m_Class = value == null ? "" : value; }
        }

        public DateTime BoreDate
        {
            get { return m_BoreDate; }
            set { m_BoreDate = value; }
        }

        public double BoreR
        {
            get { return m_BoreR; }
            set { m_BoreR = value; }
        }

        public double BoreDepth
        {
            get { return m_BoreDepth; }
            set { m_BoreDepth = value; }
        }

        public double BoreQJ
        {
            get { return m_BoreQJ; }
            set { m_BoreQJ = value; }
        }

        public double BoreJJ
        {
            get { return m_BoreJJ; }
            set { m_BoreJJ = value; }
        }

        /// <summary>
        /// 夹角方向：0为非负夹角，1为负夹角
        /// </summary>
        public int BoreJJDirection
        {
            get { return m_BoreJJDirection; }
            set { m_BoreJJDirection = value; }
        }

        public double ViewPoint
        {
            get { return m_ViewPoint; }
            set { m_ViewPoint = value; }
        }

        public double BoreWZ1
        {
            get { return m_BoreWZ1; }
            set { m_BoreWZ1 = value; }
        }

        /// <summary>
        /// 打穿顶底板长度（穿层钻孔）
        /// </summary>
        public double BoreWZ2
        {
            get { return m_BoreWZ2; }
            set { m_BoreWZ2 = value; }
        }

        public double BoreWZ3
        {
            get { return m_BoreWZ3; }
            set { m_BoreWZ3 = value; }
        }

        public double BoreWZ4
        {
            get { return m_BoreWZ4; }
            set { m_BoreWZ4 = value; }
        }

        public double BoreSpace
        {
            get { return m_BoreSpace; }
            set { m_BoreSpace = value; }
        }

        /// <summary>
        /// 采煤面钻孔定位基准：0从机巷，1从风巷
        /// </summary>
        public int CoalBoreDirection
        {
            get { return m_CoalBoreDirection; }
            set { m_CoalBoreDirection = value; }
        }

        /// <summary>
        /// 与CoalBoreDirection相同的定位基准（两列保存同一个值）
        /// </summary>
        public int MTunnDirection
        {
            // Read-only; setting CoalBoreDirection changes it too.
            get { return m_CoalBoreDirection; }
        }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime RcdTime
        {
            get { return m_RcdTime; }
            set { m_RcdTime = value; }
        }
        #endregion

        /// <summary>
        /// 保存钻孔：新钻孔插入并取得BoreID，已有钻孔更新
        /// </summary>
        public void SaveToDB()
        {
            // Name/value pairs in which each name without its '@' is also the column name, so a
            // new column needs only a pair here with that name. BoreID must stay the last pair.
            object[] pParas = new object[] {
                "@FaceID", m_WorkFaceCode, "@BoreUseType", m_UseType, "@OperationLogID", m_OperationLogID,
                "@OperatorID", m_OperatorID, "@GroupNum", m_GroupNum, "@BoreName", m_BoreName, "@BoreNum", m_BoreNum,
                "@Class", m_Class, "@BoreDate", m_BoreDate, "@BoreD", m_BoreR, "@BoreDepth", m_BoreDepth,
                "@BoreQJ", m_BoreQJ, "@BoreJJ", m_BoreJJ, "@BoreJJDirection", m_BoreJJDirection, "@ViewPoint", m_ViewPoint,
                "@BoreWZ1", m_BoreWZ1, "@BoreWZ2", m_BoreWZ2, "@BoreWZ3", m_BoreWZ3, "@BoreWZ4", m_BoreWZ4,
                "@BoreSpace", m_BoreSpace, "@CoalBoreDirection", m_CoalBoreDirection, "@MTunnDirection", m_CoalBoreDirection,
                "@RcdTime", m_RcdTime, "@BoreID", m_BoreID };
            StringBuilder strCols = new StringBuilder();
            StringBuilder strValues = new StringBuilder();
            StringBuilder strSets = new StringBuilder();
            // The last pair is the key; it is only used in the WHERE of the update.
            for (int i = 0; i < pParas.Length - 2; i += 2)
            {
                // For "@BoreD" this appends BoreD to the columns, @BoreD to the values and
                // BoreD=@BoreD to the SET list; only the first pair gets no leading comma.
                string strPara = (string)pParas[i];
                string strSep = (i == 0 ? "" : ",");
                strCols.Append(strSep + strPara.Substring(1));
                strValues.Append(strSep + strPara);
                strSets.Append(strSep + strPara.Substring(1) + "=" + strPara);
            }
            // A negative BoreID inserts; otherwise the UPDATE sets every listed column from the
            // current fields, keys such as FaceID and BoreNum included.
            if (m_BoreID < 0)
            {
                // Columns no member carries are written with their empty values, so readers
                // that cast them find no NULL.
                OIMSDBHelper.FunExecute("INSERT INTO " + ProTableName + " (" + strCols + ",BoreAngleType,BoreFW,Remark) VALUES ("
                    + strValues + ",0,0,@Remark)", FunAppend(pParas, "@Remark", ""));
                // Reads back the largest BoreID among rows with the same face, log, group and bore
                // number; that is the row just inserted as long as new rows get higher IDs than
                // existing ones with that key.
                m_BoreID = OIMSDBHelper.FunToInt(OIMSDBHelper.FunGetTable("SELECT MAX(BoreID) FROM " + ProTableName
                    + " WHERE FaceID=@FaceID AND OperationLogID=@OperationLogID AND GroupNum=@GroupNum AND BoreNum=@BoreNum",
                    pParas).Rows[0][0]);
            }
            else
                OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET " + strSets + " WHERE BoreID=@BoreID", pParas);
        }

        private static object[] FunAppend(object[] pParas, string strName, object pValue)
        {
            object[] pResult = new object[pParas.Length + 2];
            pParas.CopyTo(pResult, 0);
            pResult[pParas.Length] = strName;
            pResult[pParas.Length + 1] = pValue;
            return pResult;
        }

        /// <summary>
        /// 钻孔到基准孔的累计孔间距：同组中施工编号不大于本孔的钻孔的孔间距之和
        /// （基准孔本身按到巷道的距离定位，孔间距为0）
        /// </summary>
        public double FunGetUseDistFromBase(IWorkFace pWorkFace)
        {
            // Sums the stored BoreSpace of this bore and of every lower number in its group, so
            // unsaved changes to this object's spacing are not counted. Example: bores 1, 2 and 3
            // with spacings 0, 1.5 and 2 give bore 2 a distance of 1.5 and bore 3 a distance of
            // 3.5.
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT SUM(BoreSpace) FROM " + ProTableName
                + " WHERE FaceID=@FaceID AND OperationLogID=@OperationLogID AND GroupNum=@GroupNum AND BoreNum<=@BoreNum",
                "@FaceID", m_WorkFaceCode, "@OperationLogID", m_OperationLogID, "@GroupNum", m_GroupNum, "@BoreNum", m_BoreNum);
            return pTable.Rows.Count > 0 ? OIMSDBHelper.FunToDouble(pTable.Rows[0][0]) : 0;
        }

        /// <summary>
        /// 钻孔施工当天结束时工作面的推进距离：采煤面取机巷、风巷累计推进的平均值，
        /// 其他工作面取掘进累计长度；没有推进记录时为0
        /// </summary>
        public double GetCurrentDigDistence(IWorkFace pWorkFace)
        {
            // A null face falls back to the bore's own face code and takes the dug-face branch
            // below.
            string strFaceCode = pWorkFace == null ? m_WorkFaceCode : pWorkFace.WorkFaceCode;
            // Uses midnight after the bore date, so records from any time on the bore's day or
            // earlier pass the "<@Date" test; a bore dated 14:30 gives the next day's 00:00.
            DateTime pDate = m_BoreDate.AddDays(1).Date;
            if (pWorkFace is OIMSCoalBaseInfo || (pWorkFace != null && pWorkFace.WorkFaceType == EnumWorkFaceType.HuanFengYa))
            {
                DataTable pTable = OIMSDBHelper.FunGetTable("SELECT MAX(TotalMLength),MAX(TotalWLength) FROM "
                    + ZipClassName.GetLayerFullName(EnumLayerName.AirPath) + " WHERE CoalFaceID=@FaceID AND CoalDate<@Date",
                    "@FaceID", strFaceCode, "@Date", pDate);
                // The two tunnels' cumulative lengths are averaged: maxima of 120 and 100 give
                // 110.
                return (OIMSDBHelper.FunToDouble(pTable.Rows[0][0]) + OIMSDBHelper.FunToDouble(pTable.Rows[0][1])) / 2;
            }
            DataTable pDugTable = OIMSDBHelper.FunGetTable("SELECT MAX(TotalLength) FROM "
                + ZipClassName.GetLayerFullName(EnumLayerName.Footpath) + " WHERE DugFaceID=@FaceID AND DugDate<@Date",
                "@FaceID", strFaceCode, "@Date", pDate);
            // Other faces use the largest cumulative length in the dug-face advance table up to
            // that point.
            return OIMSDBHelper.FunToDouble(pDugTable.Rows[0][0]);
        }

        /// <summary>
        /// 一组钻孔在表单上的排列顺序（施工编号列表）。组内第一个孔是按到巷道距离定位的基准孔，
        /// 其余按孔间距依次排开：基准孔从风巷定位时排在最前（IsDesc为true），
        /// 从机巷定位时排在最后（IsDesc为false）。没有钻孔时返回空列表。
        /// </summary>
        public static ArrayList GetOrderBoreNumArray(EnumBoreUseType BoreUseType, int OperLogID, string strWorkFaceCode, int GroupID, ref bool IsDesc)
        {
            ArrayList pBoreNumArray = new ArrayList();
            // Unlike FunGetGroupDrills, this also filters by use type and reads only the number
            // and direction columns.
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT BoreNum,CoalBoreDirection FROM " + ProTableName
                + " WHERE FaceID=@FaceID AND OperationLogID=@OperationLogID AND GroupNum=@GroupNum AND BoreUseType=@BoreUseType ORDER BY BoreNum ASC",
                "@FaceID", strWorkFaceCode, "@OperationLogID", OperLogID, "@GroupNum", GroupID, "@BoreUseType", BoreUseType);
            foreach (DataRow pRow in pTable.Rows)
            {
                int nBoreNum = OIMSDBHelper.FunToInt(pRow["BoreNum"]);
                // Several rows with one BoreNum yield one entry; the boxed ints compare by value.
                if (!pBoreNumArray.Contains(nBoreNum))
                    pBoreNumArray.Add(nBoreNum);
            }
            // Without bores the method returns before IsDesc is touched, so the caller's value
            // stays.
            if (pBoreNumArray.Count == 0)
                return pBoreNumArray;
            // The first row, with the lowest BoreNum, decides the direction for the whole group.
            IsDesc = OIMSDBHelper.FunToInt(pTable.Rows[0]["CoalBoreDirection"]) != 0;
            // With direction 0 the ascending list is reversed, so numbers 1, 2, 3 become 3, 2, 1
            // and IsDesc is false; with any other direction the list stays 1, 2, 3 and IsDesc is
            // true.
            if (!IsDesc)
                pBoreNumArray.Reverse();
            return pBoreNumArray;
        }
    }
}
