/*
 * Extends the work-face base record with coalface dimensions, seam dip, the linked wind, machine
 * and cut-line tunnels, and the sides the two roadways lie on. Loading and saving go through three
 * overrides. ProSetLoadValues reads this class's columns from the row, ProGetSaveValues adds them
 * to the values to save, and ProSaveRelations rewrites the bottom-tunnel link table. The
 * bottom-tunnel list is read lazily by GetBottomRelationTunnl and is written back only if it was
 * read, so a face whose list was never touched keeps its stored links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 回采工作面：工作面尺寸、煤层倾角，关联的风巷、机巷、切眼（存ObjID字符串，空串表示未关联）
    /// 及底抽巷列表。
    /// </summary>
    public class OIMSCoalBaseInfo : WorkFaceBase
    {
        /// <summary>
        /// All dimensions start at 0 and the tunnel references at empty strings, which a new face
        /// keeps until they are set.
        /// </summary>
        private double m_FaceWidth = 0;
        private double m_FaceHeight = 0;
        private double m_BevelLength = 0;
        private double m_CoalObliquity = 0;
        private string m_WindTunID = "";
        private string m_MachineTunID = "";
        private string m_CutLineID = "";
        private string m_WindTunnlName = "";
        private string m_MachineTunnName = "";
        /// <summary>
        /// These defaults apply to a new face and are also kept on load when the stored column is
        /// NULL: the wind roadway on the right and the machine roadway on the left.
        /// </summary>
        private EnumSide m_WindTunnlSide = EnumSide.Right;
        private EnumSide m_MachineTunnlSide = EnumSide.Left;
        /// <summary>
        /// 关联的底抽巷ObjID列表，第一次使用时读出
        /// </summary>
        private List<string> m_BottomTunnlList = null;

        /// <summary>
        /// 按编码装载回采工作面；不存在时为新的回采工作面
        /// </summary>
        public OIMSCoalBaseInfo(string strWorkFaceCode)
            : this(strWorkFaceCode, true)
        {
        }

        /// <summary>
        /// 按编码装载回采工作面
        /// </summary>
        /// <param name="b">是否立即读出关联的底抽巷列表（false时在第一次使用时读出）</param>
        public OIMSCoalBaseInfo(string strWorkFaceCode, bool b)
            : base(strWorkFaceCode)
        {
            // A new face gets the coalface type and no list read, since no links can be stored
            // yet. GetBottomRelationTunnl later starts it from an empty list.
            if (m_IsNew)
                m_WorkFaceType = EnumWorkFaceType.CoalFace;
            else if (b)
                GetBottomRelationTunnl();
        }

        protected override void ProSetLoadValues(DataRow pRow)
        {
            // The base values are filled first, then this class's own columns.
            base.ProSetLoadValues(pRow);
            m_FaceWidth = OIMSDBHelper.FunToDouble(pRow["FaceWidth"]);
            m_FaceHeight = OIMSDBHelper.FunToDouble(pRow["FaceHeight"]);
            m_BevelLength = OIMSDBHelper.FunToDouble(pRow["BevelLength"]);
            m_CoalObliquity = OIMSDBHelper.FunToDouble(pRow["CoalObliquity"]);
            m_WindTunID = OIMSDBHelper.FunToString(pRow["WindTunID"]);
            m_MachineTunID = OIMSDBHelper.FunToString(pRow["MachineTunID"]);
            m_CutLineID = OIMSDBHelper.FunToString(pRow["CutLineID"]);
            m_WindTunnlName = OIMSDBHelper.FunToString(pRow["WindTunnlName"]);
            m_MachineTunnName = OIMSDBHelper.FunToString(pRow["MachineTunnName"]);
            // A NULL side column keeps the field default instead of being converted.
            if (pRow["WindTunnlSide"] != DBNull.Value)
                m_WindTunnlSide = (EnumSide)OIMSDBHelper.FunToInt(pRow["WindTunnlSide"]);
            if (pRow["MachineTunnlSide"] != DBNull.Value)
                m_MachineTunnlSide = (EnumSide)OIMSDBHelper.FunToInt(pRow["MachineTunnlSide"]);
        }

        protected override void ProGetSaveValues(SortedList<string, object> pValues)
        {
            // Base values go in first, then this class's columns under their column names. Sides
            // are saved as integers, so a side column that loaded as NULL holds a concrete value
            // after the next save.
            base.ProGetSaveValues(pValues);
            pValues["FaceWidth"] = m_FaceWidth;
            pValues["FaceHeight"] = m_FaceHeight;
            pValues["BevelLength"] = m_BevelLength;
            pValues["CoalObliquity"] = m_CoalObliquity;
            pValues["WindTunID"] = m_WindTunID;
            pValues["MachineTunID"] = m_MachineTunID;
            pValues["CutLineID"] = m_CutLineID;
            pValues["WindTunnlName"] = m_WindTunnlName;
            pValues["MachineTunnName"] = m_MachineTunnName;
            pValues["WindTunnlSide"] = (int)m_WindTunnlSide;
            pValues["MachineTunnlSide"] = (int)m_MachineTunnlSide;
        }

        /// <summary>
        /// 保存关联的底抽巷列表（Save时调用）
        /// </summary>
        protected override void ProSaveRelations()
        {
            // A list that was never read means "unchanged". Skipping here keeps the stored links
            // of a face whose list was never loaded.
            if (m_BottomTunnlList == null)
                return;
            string strTable = ZipClassName.GetLayerFullName(EnumLayerName.WorkFaceBottomTunnel);
            // Replaces everything: every stored link for this face is deleted and the in-memory
            // list is inserted again, so removals from the list are saved too. Example: stored
            // {A,B} with list {B,C} leaves rows B and C.
            OIMSDBHelper.FunExecute("DELETE FROM " + strTable + " WHERE WorkFaceCode=@WorkFaceCode", "@WorkFaceCode", m_WorkFaceCode);
            foreach (string strObjID in m_BottomTunnlList)
                OIMSDBHelper.FunExecute("INSERT INTO " + strTable + " (WorkFaceCode,ObjID) VALUES (@WorkFaceCode,@ObjID)",
                    "@WorkFaceCode", m_WorkFaceCode, "@ObjID", strObjID);
        }

        /// <summary>
        /// 增加一条关联的底抽巷（Save时保存）
        /// </summary>
        public void AddRelationBottomTunnl(string strTunnlID)
        {
            // Loads the stored list first, so adding to a face not yet read keeps its existing
            // links when the list is saved.
            List<string> pList = GetBottomRelationTunnl();
            // Duplicates are skipped by plain string equality, so IDs that differ only in case
            // count as different.
            if (!pList.Contains(strTunnlID))
                pList.Add(strTunnlID);
        }

        /// <summary>
        /// 关联的底抽巷ObjID列表
        /// </summary>
        public List<string> GetBottomRelationTunnl()
        {
            // Reads only on the first call. Later calls return the cached list, even if the table
            // has changed since.
            if (m_BottomTunnlList == null)
            {
                m_BottomTunnlList = new List<string>();
                // A new face has nothing stored, so its list starts empty without a query.
                if (!m_IsNew)
                {
                    DataTable pTable = OIMSDBHelper.FunGetTable("SELECT ObjID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.WorkFaceBottomTunnel)
                        + " WHERE WorkFaceCode=@WorkFaceCode", "@WorkFaceCode", m_WorkFaceCode);
                    foreach (DataRow pRow in pTable.Rows)
                        m_BottomTunnlList.Add(OIMSDBHelper.FunToString(pRow[0]));
                }
            }
            // The caller gets the live list, and changes made through it are what ProSaveRelations
            // writes.
            return m_BottomTunnlList;
        }

        /// <summary>
        /// 工作面宽度（煤层揭露长度）
        /// </summary>
        [Category("回采面参数"), DisplayName("工作面宽度")]
        public double FaceWidth
        {
            get { return m_FaceWidth; }
            set { m_FaceWidth = value; }
        }

        /// <summary>
        /// 煤层厚度
        /// </summary>
        [Category("回采面参数"), DisplayName("煤层厚度")]
        public double FaceHeight
        {
            get { return m_FaceHeight; }
            set { m_FaceHeight = value; }
        }

        /// <summary>
        /// 工作面斜长
        /// </summary>
        [Category("回采面参数"), DisplayName("工作面斜长")]
        public double BevelLength
        {
            get { return m_BevelLength; }
            set { m_BevelLength = value; }
        }

        /// <summary>
        /// 煤层倾角（度）
        /// </summary>
        [Category("回采面参数"), DisplayName("煤层倾角")]
        public double CoalObliquity
        {
            get { return m_CoalObliquity; }
            set { m_CoalObliquity = value; }
        }

        /// <summary>
        /// 风巷ObjID
        /// </summary>
        [Category("回采面参数"), DisplayName("风巷")]
        public string WindTunID
        {
            get { return m_WindTunID; }
            // Null is stored as an empty string, the value that means no tunnel is linked. The
            // other tunnel ID and name setters do the same.
            set { m_WindTunID = value == null ? "" : value; }
        }

        /// <summary>
        /// 机巷ObjID
        /// </summary>
        [Category("回采面参数"), DisplayName("机巷")]
        public string MachineTunID
        {
            get { return m_MachineTunID; }
            set { m_MachineTunID = value == null ? "" : value; }
        }

        /// <summary>
        /// 切眼ObjID
        /// </summary>
        [Category("回采面参数"), DisplayName("切眼")]
        public string CutLineID
        {
            get { return m_CutLineID; }
            set { m_CutLineID = value == null ? "" : value; }
        }

        [Category("回采面参数"), DisplayName("风巷名称")]
        public string WindTunnlName
        {
            get { return m_WindTunnlName; }
            set { m_WindTunnlName = value == null ? "" : value; }
        }

        [Category("回采面参数"), DisplayName("机巷名称")]
        public string MachineTunnName
        {
            get { return m_MachineTunnName; }
            set { m_MachineTunnName = value == null ? "" : value; }
        }

        /// <summary>
        /// 风巷所在帮
        /// </summary>
        [Category("回采面参数"), DisplayName("风巷所在帮")]
        public EnumSide WindTunnlSide
        {
            get { return m_WindTunnlSide; }
            set { m_WindTunnlSide = value; }
        }

        /// <summary>
        /// 机巷所在帮
        /// </summary>
        [Category("回采面参数"), DisplayName("机巷所在帮")]
        public EnumSide MachineTunnlSide
        {
            get { return m_MachineTunnlSide; }
            set { m_MachineTunnlSide = value; }
        }
    }
}
