/*
 * Loads a tunnel's cross-section bottom width and left-wall height from the tunnel profile table,
 * keyed by a numeric drawing ID and an object ID. When no row exists the values fall back to 4 and
 * 3. Save updates the row, or inserts one when the update touches nothing. Delete removes the row.
 */
using System;
using System.Data;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 巷道断面属性：按图件号和巷道ObjID装载。没有记录时为默认断面（下宽4m，帮高3m），
    /// Save后写入巷道属性表。
    /// </summary>
    public class TunnlProInfo
    {
        private int m_DrawingID = 0;
        private int m_TunnlID;
        private double m_BottomWidthValue = 4;
        private double m_LeftHgt = 3;

        public TunnlProInfo(string strDrawingID, int TunnlID)
        {
            // A drawing ID that is not an integer leaves m_DrawingID at 0, so every query then
            // uses key 0. For example, "12a" gives 0.
            int.TryParse(strDrawingID, out m_DrawingID);
            m_TunnlID = TunnlID;
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT BottomWidth,LeftHeight FROM " + ProTableName
                + " WHERE DrawingID=@DrawingID AND ObjID=@ObjID", "@DrawingID", m_DrawingID, "@ObjID", m_TunnlID);
            // Only the first matching row is read. With none, the 4 and 3 defaults stay.
            if (pTable.Rows.Count > 0)
            {
                m_BottomWidthValue = OIMSDBHelper.FunToDouble(pTable.Rows[0][0]);
                m_LeftHgt = OIMSDBHelper.FunToDouble(pTable.Rows[0][1]);
            }
        }

        private static string ProTableName
        {
            get { return ZipClassName.GetLayerFullName(EnumLayerName.TunnelProfile); }
        }

        /// <summary>
        /// 断面下宽
        /// </summary>
        public double BottomWidthValue
        {
            get { return m_BottomWidthValue; }
        }

        /// <summary>
        /// 左帮高
        /// </summary>
        public double LeftHgt
        {
            get { return m_LeftHgt; }
        }

        /// <summary>
        /// 保存巷道断面属性（没有记录时插入）
        /// </summary>
        public void Save()
        {
            int iCount = OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET BottomWidth=@BottomWidth,LeftHeight=@LeftHeight"
                + " WHERE DrawingID=@DrawingID AND ObjID=@ObjID",
                "@BottomWidth", m_BottomWidthValue, "@LeftHeight", m_LeftHgt, "@DrawingID", m_DrawingID, "@ObjID", m_TunnlID);
            // An update count below 1 means no row had this key yet, so the same values are
            // inserted instead. A second Save then finds the row and updates it.
            if (iCount < 1)
                OIMSDBHelper.FunExecute("INSERT INTO " + ProTableName + " (DrawingID,ObjID,BottomWidth,LeftHeight)"
                    + " VALUES (@DrawingID,@ObjID,@BottomWidth,@LeftHeight)",
                    "@DrawingID", m_DrawingID, "@ObjID", m_TunnlID, "@BottomWidth", m_BottomWidthValue, "@LeftHeight", m_LeftHgt);
        }

        /// <summary>
        /// 删除巷道断面属性
        /// </summary>
        public void Delete()
        {
            OIMSDBHelper.FunExecute("DELETE FROM " + ProTableName + " WHERE DrawingID=@DrawingID AND ObjID=@ObjID",
                "@DrawingID", m_DrawingID, "@ObjID", m_TunnlID);
        }
    }
}
