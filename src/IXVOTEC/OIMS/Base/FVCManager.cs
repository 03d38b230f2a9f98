/*
 * Loads, creates and saves one drilling cycle record of a face, and opens or creates the drill
 * groups that belong to it. Every constructor ends in FunLoad. FunLoad reads the record, sums the
 * lengths of the face's records numbered up to this one, and takes the earliest start date of the
 * higher-numbered records as the end time. When only a face code was given, the work face object
 * is built lazily from that code and handed to each FVCInfo opened. A static query lists the
 * face's drill groups for one bore use type.
 */
using System;
using System.Data;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 循环记录：工作面的一次打钻循环（FVCManage表的一行）。
    /// OperLogID is -1 when the record was not found. The cumulative lengths run over the face's
    /// records up to and including this one; the cycle ends where the face's next cycle begins.
    /// </summary>
    public class FVCManager
    {
        private int m_OperLogID = -1;
        private string m_WorkFaceCode = "";
        /// <summary>
        /// Null when built from a face code alone; FunGetWorkFace fills it on first use.
        /// </summary>
        private WorkFaceBase m_WorkFace = null;
        private DateTime m_OperTime = DateTime.Now;
        private DateTime m_OperEndTime = DateTime.Now;
        private double m_DugLength;
        private double m_MTunLength;
        private double m_WTunLength;
        /// <summary>
        /// The three totals are computed at load and are not recalculated when the per-cycle
        /// lengths are changed or saved; only a new load refreshes them.
        /// </summary>
        private double m_TotalLength;
        private double m_MTunTotalLenth;
        private double m_WTunTotalLenth;
        private double m_PermitDis;
        private double m_LimitDis;
        private double m_CoalThick;
        private double m_SoftCoalThick;

        /// <summary>
        /// 打开工作面的循环记录
        /// </summary>
        public FVCManager(int CirLogID, WorkFaceBase pWorkFace)
        {
            m_WorkFace = pWorkFace;
            // A null face gives an empty code, so a record is found only if one is stored with an
            // empty face code.
            FunLoad(CirLogID, pWorkFace == null ? "" : pWorkFace.WorkFaceCode);
        }

        /// <summary>
        /// 按工作面编码打开循环记录
        /// </summary>
        public FVCManager(int CirLogID, string strWorkFaceCode)
        {
            FunLoad(CirLogID, strWorkFaceCode);
        }

        /// <summary>
        /// IsCreateNew为true时为工作面新建一个循环记录，否则打开工作面最近的循环记录
        /// </summary>
        public FVCManager(WorkFaceBase pWorkFace, bool IsCreateNew)
        {
            m_WorkFace = pWorkFace;
            string strFaceCode = pWorkFace == null ? "" : pWorkFace.WorkFaceCode;
            if (IsCreateNew)
            {
                // The new record starts with both the record date and the cycle start set to now,
                // and every length, distance and thickness set to zero.
                OIMSDBHelper.FunExecute("INSERT INTO " + ProTableName + " (FaceID,ProDate,BeginWorkDate,DugLength,MTunLength,WTunLength,"
                    + "PermitDis,LimitDis,CoalThick,SoftCoalThick) VALUES (@FaceID,@ProDate,@ProDate,0,0,0,0,0,0,0)",
                    "@FaceID", strFaceCode, "@ProDate", DateTime.Now);
            }
            // The face's highest record number is loaded: without IsCreateNew that is the latest
            // existing cycle, and with it the new row is found only if it received the highest
            // number.
            FunLoad(OIMSDBHelper.FunToInt(OIMSDBHelper.FunGetTable("SELECT MAX(OperLogID) FROM " + ProTableName + " WHERE FaceID=@FaceID",
                "@FaceID", strFaceCode).Rows[0][0]), strFaceCode);
        }

        /// <summary>
        /// 循环记录表名
        /// </summary>
        private static string ProTableName
        {
            get { return ZipClassName.GetLayerFullName(EnumLayerName.FVCManage); }
        }

        private void FunLoad(int CirLogID, string strWorkFaceCode)
        {
            m_WorkFaceCode = strWorkFaceCode == null ? "" : strWorkFaceCode;
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT * FROM " + ProTableName + " WHERE OperLogID=@OperLogID AND FaceID=@FaceID",
                "@OperLogID", CirLogID, "@FaceID", m_WorkFaceCode);
            // A missing record leaves every value at its default and OperLogID at -1, but the face
            // code is still set.
            if (pTable.Rows.Count < 1)
                return;
            DataRow pRow = pTable.Rows[0];
            // Set only after the row is found, which keeps -1 meaning not found.
            m_OperLogID = CirLogID;
            m_OperTime = Drill.FunToDate(pRow["BeginWorkDate"]);
            m_DugLength = OIMSDBHelper.FunToDouble(pRow["DugLength"]);
            m_MTunLength = OIMSDBHelper.FunToDouble(pRow["MTunLength"]);
            m_WTunLength = OIMSDBHelper.FunToDouble(pRow["WTunLength"]);
            m_PermitDis = OIMSDBHelper.FunToDouble(pRow["PermitDis"]);
            m_LimitDis = OIMSDBHelper.FunToDouble(pRow["LimitDis"]);
            m_CoalThick = OIMSDBHelper.FunToDouble(pRow["CoalThick"]);
            m_SoftCoalThick = OIMSDBHelper.FunToDouble(pRow["SoftCoalThick"]);

            // Shared by both aggregate queries below, so both stay limited to this face.
            object[] pParas = new object[] { "@FaceID", m_WorkFaceCode, "@OperLogID", m_OperLogID };
            // Cumulative up to and including this record. For example, records 1, 2 and 3 with
            // DugLength 5, 4 and 6 give TotalLength 9 when record 2 is loaded.
            DataRow pSumRow = OIMSDBHelper.FunGetTable("SELECT SUM(DugLength),SUM(MTunLength),SUM(WTunLength) FROM " + ProTableName
                + " WHERE FaceID=@FaceID AND OperLogID<=@OperLogID", pParas).Rows[0];
            m_TotalLength = OIMSDBHelper.FunToDouble(pSumRow[0]);
            m_MTunTotalLenth = OIMSDBHelper.FunToDouble(pSumRow[1]);
            m_WTunTotalLenth = OIMSDBHelper.FunToDouble(pSumRow[2]);
            // The earliest BeginWorkDate among records numbered above this one marks this cycle's
            // end; when record 2 of records 1 to 3 is loaded, this is record 3's start date.
            m_OperEndTime = Drill.FunToDate(OIMSDBHelper.FunGetTable("SELECT MIN(BeginWorkDate) FROM " + ProTableName
                + " WHERE FaceID=@FaceID AND OperLogID>@OperLogID", pParas).Rows[0][0]);
        }

        #region 属性
        /// <summary>
        /// 循环记录号；没有找到循环记录时为-1
        /// </summary>
        public int OperLogID
        {
            get { return m_OperLogID; }
        }

        /// <summary>
        /// 循环开始时间
        /// </summary>
        public DateTime OperTime
        {
            get { return m_OperTime; }
            set { m_OperTime = value; }
        }

        /// <summary>
        /// 循环结束时间：下一个循环的开始时间，最后一个循环为当前时间
        /// </summary>
        public DateTime OperEndTime
        {
            get { return m_OperEndTime; }
        }

        /// <summary>
        /// 本循环掘进长度
        /// </summary>
        public double DugLength
        {
            get { return m_DugLength; }
            set { m_DugLength = value; }
        }

        /// <summary>
        /// 本循环机巷推进长度
        /// </summary>
        public double MTunLength
        {
            get { return m_MTunLength; }
            set { m_MTunLength = value; }
        }

        /// <summary>
        /// 本循环风巷推进长度
        /// </summary>
        public double WTunLength
        {
            get { return m_WTunLength; }
            set { m_WTunLength = value; }
        }

        /// <summary>
        /// 到本循环为止的累计掘进长度
        /// </summary>
        public double TotalLength
        {
            get { return m_TotalLength; }
        }

        public double MTunTotalLenth
        {
            get { return m_MTunTotalLenth; }
        }

        public double WTunTotalLenth
        {
            get { return m_WTunTotalLenth; }
        }

        /// <summary>
        /// 允许超前距离
        /// </summary>
        public double PermitDis
        {
            get { return m_PermitDis; }
            set { m_PermitDis = value; }
        }

        /// <summary>
        /// 限定超前距离
        /// </summary>
        public double LimitDis
        {
            get { return m_LimitDis; }
            set { m_LimitDis = value; }
        }

        /// <summary>
        /// 平均煤厚
        /// </summary>
        public double CoalThick
        {
            get { return m_CoalThick; }
            set { m_CoalThick = value; }
        }

        /// <summary>
        /// 平均软分层厚度
        /// </summary>
        public double SoftCoalThick
        {
            get { return m_SoftCoalThick; }
            set { m_SoftCoalThick = value; }
        }
        #endregion

        /// <summary>
        /// 保存循环记录（没有找到的循环记录不保存）
        /// </summary>
        public void SaveFVCManager()
        {
            if (m_OperLogID < 0)
                return;
            // OperTime is stored as BeginWorkDate; the cumulative totals and the end time are
            // derived values and are never written.
            OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET BeginWorkDate=@BeginWorkDate,DugLength=@DugLength,MTunLength=@MTunLength,"
                + "WTunLength=@WTunLength,PermitDis=@PermitDis,LimitDis=@LimitDis,CoalThick=@CoalThick,SoftCoalThick=@SoftCoalThick "
                + "WHERE OperLogID=@OperLogID",
                "@BeginWorkDate", m_OperTime, "@DugLength", m_DugLength, "@MTunLength", m_MTunLength, "@WTunLength", m_WTunLength,
                "@PermitDis", m_PermitDis, "@LimitDis", m_LimitDis, "@CoalThick", m_CoalThick, "@SoftCoalThick", m_SoftCoalThick,
                "@OperLogID", m_OperLogID);
        }

        private WorkFaceBase FunGetWorkFace()
        {
            // Built from the stored code once, then reused for every group this manager opens.
            if (m_WorkFace == null)
                m_WorkFace = new WorkFaceBase(m_WorkFaceCode);
            return m_WorkFace;
        }

        /// <summary>
        /// 打开本循环中的钻孔组（返回FVCInfo）
        /// </summary>
        public object GetFVCInfoByOperID(int GroupID)
        {
            // The cycle number passed here is replaced by the group row's own value when that row
            // exists.
            return new FVCInfo(GroupID, m_OperLogID, FunGetWorkFace());
        }

        /// <summary>
        /// 在本循环中新建一个钻孔组（返回FVCInfo），其限定和允许超前距离取自本循环
        /// </summary>
        public object CreateNewFVCInfo(EnumBoreUseType pBoreUseType)
        {
            // New groups copy this cycle's current LimitDis and PermitDis into the group row,
            // including values set but not yet saved.
            int nGroupID = FVCInfo.FunInsertGroup(m_WorkFaceCode, m_OperLogID, pBoreUseType, m_LimitDis, m_PermitDis);
            return new FVCInfo(nGroupID, m_OperLogID, FunGetWorkFace());
        }

        /// <summary>
        /// 工作面某种钻孔的所有钻孔组，按循环记录和组号排序
        /// </summary>
        /// <param name="strBoreType">钻孔用途类型的十进制数字</param>
        public static DataTable FunGetTable(string strFaceCode, string strBoreType)
        {
            // Convert.ToInt32 turns "2" into 2 and null into 0, and throws FormatException on
            // non-numeric text; the columns are renamed to Chinese display headings.
            return OIMSDBHelper.FunGetTable("SELECT OperationLogID AS 循环记录号,GroupID AS 钻孔组号,GaugerDate AS 测定日期,UseLogID AS 操作员 FROM "
                + FVCInfo.ProTableName + " WHERE FaceID=@FaceID AND BoreUseType=@BoreUseType ORDER BY OperationLogID ASC, GroupID ASC",
                "@FaceID", strFaceCode == null ? "" : strFaceCode, "@BoreUseType", Convert.ToInt32(strBoreType));
        }
    }
}
