/*
 * Holds one row of the shape table, keyed by DrawingID and ObjID, with its type, name and encoded
 * geometry bytes. A subclass may add extra fields kept in a relation table, which it names through
 * ProRelationTableName and FunSetKey. The loading constructor reads the shape row, and
 * FunGetRelationInfo fills m_ValueCol from the relation table. Save inserts or updates the shape
 * row and, if a relation is configured, replaces its relation row, both in one transaction, then
 * calls the overridable ON_OIMSFeatureSaved. Delete removes both rows and then calls
 * ON_ShapeDelete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 图件上保存的一个图元
    /// </summary>
    public interface IOIMSShape
    {
        int ObjID { get; }
        string GeoName { get; set; }
        EnumOIMSElementType ProApplyType { get; set; }
        EnumOIMSShapeType ShapeType { get; set; }
        void Save();
    }

    /// <summary>
    /// 图元基类:一个图件(DrawingID)上的一个图元(ObjID),几何以编码后的字节保存在图元表中,
    /// 附加属性保存在关联表中(由ProRelationTableName与FunSetKey指定,值在m_ValueCol中)
    /// </summary>
    public class OIMSShapeBase : IOIMSShape
    {
        /// <summary>
        /// Null means no geometry; it is read from and written as SQL NULL.
        /// </summary>
        protected byte[] m_GeoByts = null;
        protected EnumOIMSShapeType m_ShapeType;
        protected int m_DrawingID;
        /// <summary>
        /// 关联表的属性值,键为字段名
        /// </summary>
        protected SortedList<string, object> m_ValueCol = new SortedList<string, object>(0);

        private int m_ObjID = 0;
        /// <summary>
        /// Chooses between INSERT and UPDATE in Save, and is cleared only after a commit succeeds.
        /// </summary>
        private bool m_IsNew;
        private string m_GeoName = "";
        private EnumOIMSElementType m_ApplyType;
        /// <summary>
        /// The relation table and both key names start empty, which leaves the relation switched
        /// off until a subclass sets all three.
        /// </summary>
        private string m_RelationTableName = "";
        private string m_Key1 = "";
        private string m_Key2 = "";

        /// <summary>
        /// 读取已保存的图元;图元不存在时抛出异常
        /// </summary>
        public OIMSShapeBase(int DrawingID, int ObjID)
        {
            m_DrawingID = DrawingID;
            m_ObjID = ObjID;
            m_IsNew = false;
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pComm = new SqlCommand("SELECT ApplyType, ShapeType, GeoName, Geometry FROM " + ShapeTableName +
                    " WHERE DrawingID=@DrawingID AND ObjID=@ObjID", pConn);
                pComm.Parameters.Add("@DrawingID", SqlDbType.Int).Value = DrawingID;
                pComm.Parameters.Add("@ObjID", SqlDbType.Int).Value = ObjID;
                pConn.Open();
                using (SqlDataReader pReader = pComm.ExecuteReader())
                {
                    if (!pReader.Read())
                    {
                        throw new Exception("图件" + DrawingID.ToString() + "中没有图元" + ObjID.ToString() + "!");
                    }
                    m_ApplyType = (EnumOIMSElementType)Convert.ToInt32(pReader["ApplyType"]);
                    m_ShapeType = (EnumOIMSShapeType)Convert.ToInt32(pReader["ShapeType"]);
                    // Columns are read by position 2 and 3, so these indexes depend on the order
                    // of the SELECT list above.
                    m_GeoName = pReader.IsDBNull(2) ? "" : pReader.GetString(2);
                    m_GeoByts = pReader.IsDBNull(3) ? null : (byte[])pReader["Geometry"];
                }
            }
        }

        /// <summary>
        /// 新图元,保存时分配ObjID
        /// </summary>
        public OIMSShapeBase(int DrawingID)
        {
            m_DrawingID = DrawingID;
            // m_ObjID stays 0 until the first Save assigns it.
            m_IsNew = true;
        }

        private static string ShapeTableName
        {
            get { return ZipClassName.GetLayerFullName(EnumLayerName.Shape); }
        }

        public int ObjID
        {
            get { return m_ObjID; }
        }

        public string GeoName
        {
            get { return m_GeoName; }
            set { m_GeoName = value; }
        }

        public EnumOIMSElementType ProApplyType
        {
            get { return m_ApplyType; }
            set { m_ApplyType = value; }
        }

        public EnumOIMSShapeType ShapeType
        {
            get { return m_ShapeType; }
            set { m_ShapeType = value; }
        }

        /// <summary>
        /// 属性关联表名
        /// </summary>
        public string ProRelationTableName
        {
            get { return m_RelationTableName; }
            set { m_RelationTableName = value; }
        }

        /// <summary>
        /// 设置关联表的外键字段:第一个对应图件ID,第二个对应图元ID
        /// </summary>
        protected void FunSetKey(string strKey1, string strKey2)
        {
            m_Key1 = strKey1;
            m_Key2 = strKey2;
        }

        private bool HasRelation
        {
            // All three values must be non-empty; setting only the table name leaves relation
            // load, save and delete switched off.
            get { return m_RelationTableName != "" && m_Key1 != "" && m_Key2 != ""; }
        }

        /// <summary>
        /// 读取关联表的字段:每个非外键字段都进入m_ValueCol,没有记录时值为null
        /// </summary>
        protected void FunGetRelationInfo()
        {
            if (!HasRelation)
            {
                return;
            }
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                // The table and key names are put into the SQL text. The values are int
                // parameters: Key1 takes the DrawingID and Key2 the ObjID.
                SqlCommand pComm = new SqlCommand("SELECT * FROM " + m_RelationTableName + " WHERE " + m_Key1 + "=@Key1 AND " + m_Key2 + "=@Key2", pConn);
                pComm.Parameters.Add("@Key1", SqlDbType.Int).Value = m_DrawingID;
                pComm.Parameters.Add("@Key2", SqlDbType.Int).Value = m_ObjID;
                pConn.Open();
                using (SqlDataReader pReader = pComm.ExecuteReader())
                {
                    // Only the first matching row is read.
                    bool bHasRow = pReader.Read();
                    // The collection is cleared before it is filled, so fields from an earlier
                    // call do not remain.
                    m_ValueCol.Clear();
                    for (int i = 0; i < pReader.FieldCount; i++)
                    {
                        string strField = pReader.GetName(i);
                        // The key columns are skipped, ignoring case, because FunSaveRelationInfo
                        // adds them itself and would otherwise list them twice in the INSERT.
                        if (string.Equals(strField, m_Key1, StringComparison.OrdinalIgnoreCase) || string.Equals(strField, m_Key2, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        // With no row, every non-key column still gets a null entry, so a later
                        // Save inserts a row that names all these columns with NULL values.
                        m_ValueCol[strField] = (bHasRow && !pReader.IsDBNull(i)) ? pReader.GetValue(i) : null;
                    }
                }
            }
        }

        /// <summary>
        /// 保存几何与属性。新图元在此得到ObjID;保存后触发ON_OIMSFeatureSaved
        /// </summary>
        public void Save()
        {
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                pConn.Open();
                // The shape row and relation row share this transaction. If either throws before
                // Commit, the rollback leaves m_IsNew unchanged and the saved hook is not called.
                SqlTransaction pTrans = pConn.BeginTransaction();
                SqlCommand pComm = new SqlCommand("", pConn, pTrans);
                pComm.Parameters.Add("@DrawingID", SqlDbType.Int).Value = m_DrawingID;
                pComm.Parameters.Add("@ApplyType", SqlDbType.Int).Value = (int)m_ApplyType;
                pComm.Parameters.Add("@ShapeType", SqlDbType.Int).Value = (int)m_ShapeType;
                pComm.Parameters.Add("@GeoName", SqlDbType.NVarChar).Value = (object)m_GeoName ?? DBNull.Value;
                // The geometry bytes are bound as an Image parameter, and null becomes DBNull.
                pComm.Parameters.Add("@Geometry", SqlDbType.Image).Value = (object)m_GeoByts ?? DBNull.Value;
                if (m_IsNew)
                {
                    pComm.CommandText = "INSERT INTO " + ShapeTableName + " (DrawingID, ApplyType, ShapeType, GeoName, Geometry, RcdTime)" +
                        " VALUES (@DrawingID, @ApplyType, @ShapeType, @GeoName, @Geometry, GETDATE()); SELECT MAX(ObjID) FROM " + ShapeTableName;
                    // The new ObjID comes from MAX(ObjID) in the same batch, and it must be set
                    // before the relation save, which uses m_ObjID as Key2.
                    m_ObjID = Convert.ToInt32(pComm.ExecuteScalar());
                }
                else
                {
                    pComm.CommandText = "UPDATE " + ShapeTableName + " SET ApplyType=@ApplyType, ShapeType=@ShapeType, GeoName=@GeoName," +
                        " Geometry=@Geometry, RcdTime=GETDATE() WHERE DrawingID=@DrawingID AND ObjID=@ObjID";
                    // @ObjID is added only in the update branch because the INSERT does not refer
                    // to it.
                    pComm.Parameters.Add("@ObjID", SqlDbType.Int).Value = m_ObjID;
                    pComm.ExecuteNonQuery();
                }
                if (HasRelation)
                {
                    // The relation write reuses this command, so it runs on the same connection
                    // and transaction.
                    FunSaveRelationInfo(pComm);
                }
                pTrans.Commit();
            }
            // The flag is cleared after the commit, so the next Save updates the row instead of
            // inserting another.
            m_IsNew = false;
            ON_OIMSFeatureSaved(this);
        }

        //关联表记录先删后插,字段取自m_ValueCol
        private void FunSaveRelationInfo(SqlCommand pComm)
        {
            // The shape parameters are removed so that only the relation's parameters stay bound.
            pComm.Parameters.Clear();
            pComm.Parameters.Add("@Key1", SqlDbType.Int).Value = m_DrawingID;
            pComm.Parameters.Add("@Key2", SqlDbType.Int).Value = m_ObjID;
            // Delete-then-insert leaves one row for this key pair however many rows matched
            // before.
            pComm.CommandText = "DELETE FROM " + m_RelationTableName + " WHERE " + m_Key1 + "=@Key1 AND " + m_Key2 + "=@Key2";
            pComm.ExecuteNonQuery();
            string strFields = m_Key1 + ", " + m_Key2;
            string strValues = "@Key1, @Key2";
            // Keys[i] and Values[i] line up, so the parameters are numbered by position. For
            // example, {"Depth":3.5,"Note":null} gives fields "Key1, Key2, Depth, Note" and values
            // "@Key1, @Key2, @V0, @V1", and Note is sent as DBNull.
            for (int i = 0; i < m_ValueCol.Count; i++)
            {
                strFields += ", " + m_ValueCol.Keys[i];
                strValues += ", @V" + i.ToString();
                pComm.Parameters.AddWithValue("@V" + i.ToString(), m_ValueCol.Values[i] ?? DBNull.Value);
            }
            pComm.CommandText = "INSERT INTO " + m_RelationTableName + " (" + strFields + ") VALUES (" + strValues + ")";
            pComm.ExecuteNonQuery();
        }

        /// <summary>
        /// 从图元表和关联表中删除本图元,并触发ON_ShapeDelete
        /// </summary>
        internal void Delete()
        {
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pComm = new SqlCommand("DELETE FROM " + ShapeTableName + " WHERE DrawingID=@Key1 AND ObjID=@Key2", pConn);
                pComm.Parameters.Add("@Key1", SqlDbType.Int).Value = m_DrawingID;
                pComm.Parameters.Add("@Key2", SqlDbType.Int).Value = m_ObjID;
                pConn.Open();
                pComm.ExecuteNonQuery();
                // Both deletes reuse the @Key1/@Key2 parameters already bound to DrawingID and
                // ObjID.
                if (HasRelation)
                {
                    pComm.CommandText = "DELETE FROM " + m_RelationTableName + " WHERE " + m_Key1 + "=@Key1 AND " + m_Key2 + "=@Key2";
                    pComm.ExecuteNonQuery();
                }
            }
            // The hook runs after the connection has been closed.
            ON_ShapeDelete(this);
        }

        /// <summary>
        /// 图元保存后的事件
        /// </summary>
        protected virtual void ON_OIMSFeatureSaved(IOIMSShape SaveShape)
        {
        }

        /// <summary>
        /// 图元删除后的事件
        /// </summary>
        protected virtual void ON_ShapeDelete(IOIMSShape pShape)
        {
        }

        /// <summary>
        /// 线的编码:二进制序列化
        /// </summary>
        protected byte[] FunCodeForOIMSLine(OIMSGeometeryLine pLine)
        {
            return OIMSAPI.ConvertObjToByts(pLine);
        }

        /// <summary>
        /// 解码所有保存的几何,结果可能是OIMSPoint、OIMSGeometeryLine或多边形;字节无法解码时返回null
        /// </summary>
        protected object FunUnCodeOIMSGeometryLine(byte[] Bytes)
        {
            try
            {
                // Any exception from decoding is swallowed, so a null result means no usable
                // geometry and does not say why decoding failed.
                return OIMSAPI.ConvertBytesToObj(Bytes);
            }
            catch
            {
                return null;
            }
        }
    }
}
