/*
 * Loads a work face row by its code and saves it back, building on OperBase's drawing handling.
 * The constructor sets m_IsNew to false when the row exists and passes the row to the virtual
 * ProSetLoadValues. Save collects column values through the virtual ProGetSaveValues and builds an
 * INSERT for a new face or an UPDATE otherwise. It then calls ProSaveRelations and, when no
 * drawing ID is held, creates a drawing and writes its ID back. Other methods read indicator lists
 * and read or replace a per-user multi-cycle bore image stored as bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 工作面接口
    /// </summary>
    public interface IWorkFace
    {
        EnumWorkFaceType WorkFaceType { get; }
        string WorkFaceCode { get; }
        string WorkFaceName { get; }
        string DrawingID { get; }
        IOIMSDrawing OIMSDrawing { get; }
        List<IGuiBase> GetAllQuanGuiInfo(bool b);
        Image GetFVCMultiImage(string strUserID);
        void SaveFVCMutiDrawing(string strImageFile, string strUserID);
        EnumWorkFaceState State { get; set; }
    }

    /// <summary>
    /// 工作面：按工作面编码从工作面表装载。编码在表中不存在时得到一个新工作面，
    /// 第一次Save时写入表中，并为它创建图件及其视图。
    /// Subclasses add their own columns of the same row through ProSetLoadValues and
    /// ProGetSaveValues, so Save on any of them writes the subclass's values too.
    /// </summary>
    public class WorkFaceBase : OperBase, IWorkFace
    {
        protected string m_WorkFaceCode = "";
        protected string m_WorkFaceName = "";
        protected EnumWorkFaceType m_WorkFaceType;
        protected EnumWorkFaceState m_State;
        /// <summary>
        /// 工作面表中还没有这条记录
        /// </summary>
        protected bool m_IsNew = true;

        /// <summary>
        /// An empty or null code skips the lookup, so the face stays new with default values, and
        /// Save refuses it until a code is set.
        /// </summary>
        public WorkFaceBase(string strWorkFaceCode)
        {
            m_WorkFaceCode = strWorkFaceCode == null ? "" : strWorkFaceCode;
            if (m_WorkFaceCode == "")
                return;
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT * FROM " + ProTableName + " WHERE WorkFaceCode=@WorkFaceCode",
                "@WorkFaceCode", m_WorkFaceCode);
            // Only the first row is loaded. With no row the face stays new, so Save inserts it.
            if (pTable.Rows.Count > 0)
            {
                m_IsNew = false;
                ProSetLoadValues(pTable.Rows[0]);
            }
        }

        /// <summary>
        /// 工作面表名
        /// </summary>
        protected static string ProTableName
        {
            get { return ZipClassName.GetLayerFullName(EnumLayerName.WorkFace); }
        }

        /// <summary>
        /// 从工作面记录读出本类的字段（子类先调用基类）
        /// </summary>
        protected virtual void ProSetLoadValues(DataRow pRow)
        {
            m_WorkFaceName = OIMSDBHelper.FunToString(pRow["WorkFaceName"]);
            m_WorkFaceType = (EnumWorkFaceType)OIMSDBHelper.FunToInt(pRow["WorkFaceType"]);
            m_State = (EnumWorkFaceState)OIMSDBHelper.FunToInt(pRow["State"]);
            m_DrawingID = OIMSDBHelper.FunToString(pRow["DrawingID"]);
        }

        /// <summary>
        /// 给出本类要保存的列及其值（子类先调用基类）
        /// </summary>
        protected virtual void ProGetSaveValues(SortedList<string, object> pValues)
        {
            pValues["WorkFaceName"] = m_WorkFaceName;
            pValues["WorkFaceType"] = (int)m_WorkFaceType;
            pValues["State"] = (int)m_State;
            pValues["DrawingID"] = m_DrawingID;
        }

        [Category("工作面"), DisplayName("工作面类型")]
        public EnumWorkFaceType WorkFaceType
        {
            get { return m_WorkFaceType; }
            set { m_WorkFaceType = value; }
        }

        [Category("工作面"), DisplayName("工作面编码")]
        public string WorkFaceCode
        {
            get { return m_WorkFaceCode; }
            set
            {
                // 只有尚未保存的新工作面可以改编码
                if (m_IsNew)
                    m_WorkFaceCode = value == null ? "" : value;
            }
        }

        [Category("工作面"), DisplayName("工作面名称")]
        public string WorkFaceName
        {
            get { return m_WorkFaceName; }
            set { m_WorkFaceName = value == null ? "" : value; }
        }

        [Category("工作面"), DisplayName("工作面状态")]
        public EnumWorkFaceState State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// 保存工作面（含子类的字段）。新工作面插入记录并创建其图件。
        /// </summary>
        public void Save()
        {
            // Checked first, so a face without a code never reaches the database.
            if (m_WorkFaceCode == "")
                throw new Exception("工作面编码为空,不能保存!");
            SortedList<string, object> pValues = new SortedList<string, object>();
            // Subclass overrides add their columns here. SortedList orders the keys, and setting
            // the same key twice keeps the last value, so an override can replace a base column.
            ProGetSaveValues(pValues);

            // Parameters go to FunExecute as alternating name and value pairs, starting with the
            // key column.
            List<object> pParas = new List<object>();
            pParas.Add("@WorkFaceCode");
            pParas.Add(m_WorkFaceCode);
            StringBuilder strCols = new StringBuilder("WorkFaceCode");
            StringBuilder strValues = new StringBuilder("@WorkFaceCode");
            StringBuilder strSets = new StringBuilder();
            foreach (KeyValuePair<string, object> pPair in pValues)
            {
                strCols.Append("," + pPair.Key);
                strValues.Append(",@" + pPair.Key);
                // With only the four base columns, the SET clause reads
                // DrawingID=@DrawingID,State=@State,WorkFaceName=@WorkFaceName,WorkFaceType=@WorkFaceType,
                // in SortedList order.
                strSets.Append((strSets.Length > 0 ? "," : "") + pPair.Key + "=@" + pPair.Key);
                pParas.Add("@" + pPair.Key);
                pParas.Add(pPair.Value);
            }
            // The INSERT uses @WorkFaceCode as a value, while the UPDATE uses it only in its WHERE
            // clause, so an update never changes the code.
            if (m_IsNew)
                OIMSDBHelper.FunExecute("INSERT INTO " + ProTableName + " (" + strCols + ") VALUES (" + strValues + ")", pParas.ToArray());
            else
                OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET " + strSets + " WHERE WorkFaceCode=@WorkFaceCode", pParas.ToArray());
            // Set before relations and drawing creation, so if those throw, a later Save updates
            // instead of inserting again.
            m_IsNew = false;
            ProSaveRelations();

            // A face loaded with a drawing ID keeps it. A new face gets a drawing only after its
            // row exists, and the ID is written back in a separate update because the main
            // statement already stored an empty DrawingID.
            if (m_DrawingID == "")
            {
                ProCreateDrawing();
                OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET DrawingID=@DrawingID WHERE WorkFaceCode=@WorkFaceCode",
                    "@DrawingID", m_DrawingID, "@WorkFaceCode", m_WorkFaceCode);
            }
        }

        /// <summary>
        /// 保存与工作面关联的其他记录（子类重写）
        /// </summary>
        protected virtual void ProSaveRelations()
        {
        }

        /// <summary>
        /// 为工作面创建图件及其视图，设置m_DrawingID
        /// </summary>
        private void ProCreateDrawing()
        {
            // The class name is qualified because, inside this class, OIMSDrawing resolves to the
            // inherited property.
            m_OIMSDrawing = IXVOTEC.OIMS.Base.OIMSDrawing.FunCreateDrawing(this);
            m_DrawingID = m_OIMSDrawing.DrawingCode;
        }

        /// <summary>
        /// 工作面使用的指标（录入表单用）
        /// </summary>
        /// <param name="b">true:只取分配给本工作面的指标;false:全部指标</param>
        public List<IGuiBase> GetAllCommonGuiInfo(bool b)
        {
            // Same lookup as GetAllQuanGuiInfo but with "IsCommon" instead of "IsQuan". When b is
            // false, null takes the place of the face code.
            return OIMSGuiInfo.FunGetGuiList(b ? m_WorkFaceCode : null, "IsCommon");
        }

        /// <summary>
        /// 工作面的瓦斯指标（大样图中前两个指标各占一行）
        /// </summary>
        /// <param name="b">true:只取分配给本工作面的指标;false:全部指标</param>
        public List<IGuiBase> GetAllQuanGuiInfo(bool b)
        {
            return OIMSGuiInfo.FunGetGuiList(b ? m_WorkFaceCode : null, "IsQuan");
        }

        /// <summary>
        /// 读取某用户为本工作面保存的多循环钻孔图，没有时返回null
        /// </summary>
        public Image GetFVCMultiImage(string strUserID)
        {
            // A null user ID is searched as an empty string, matching how SaveFVCMutiDrawing
            // stores it.
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT Image FROM " + ZipClassName.GetLayerFullName(EnumLayerName.FVCMultiImage)
                + " WHERE WorkFaceCode=@WorkFaceCode AND LoginUserID=@LoginUserID",
                "@WorkFaceCode", m_WorkFaceCode, "@LoginUserID", strUserID == null ? "" : strUserID);
            // A missing row or a value that is not a byte array, such as DBNull, gives null.
            if (pTable.Rows.Count < 1 || !(pTable.Rows[0][0] is byte[]))
                return null;
            // The decoded image is copied into a Bitmap so it stays valid after the stream is
            // disposed.
            using (MemoryStream pStream = new MemoryStream((byte[])pTable.Rows[0][0]))
            using (Image pImage = Image.FromStream(pStream))
            {
                return new Bitmap(pImage);
            }
        }

        /// <summary>
        /// 把图像文件保存为某用户在本工作面的多循环钻孔图（替换原有的）
        /// </summary>
        public void SaveFVCMutiDrawing(string strImageFile, string strUserID)
        {
            // The file is read before the old image is deleted, so an unreadable file throws and
            // leaves the stored image in place.
            byte[] pBytes = File.ReadAllBytes(strImageFile);
            string strTable = ZipClassName.GetLayerFullName(EnumLayerName.FVCMultiImage);
            string strUser = strUserID == null ? "" : strUserID;
            OIMSDBHelper.FunExecute("DELETE FROM " + strTable + " WHERE WorkFaceCode=@WorkFaceCode AND LoginUserID=@LoginUserID",
                "@WorkFaceCode", m_WorkFaceCode, "@LoginUserID", strUser);
            OIMSDBHelper.FunExecute("INSERT INTO " + strTable + " (WorkFaceCode,LoginUserID,Image) VALUES (@WorkFaceCode,@LoginUserID,@Image)",
                "@WorkFaceCode", m_WorkFaceCode, "@LoginUserID", strUser, "@Image", pBytes);
        }
    }
}
