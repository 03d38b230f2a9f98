/*
 * Reads indicators from the indicator table into read-only OIMSGuiInfo objects through
 * OIMSDBHelper. The reader returns either every indicator, or only those joined to one workface in
 * the workface-indicator table whose flag column equals 1. Both queries sort by GuiID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 突出预测指标接口（如K1、S、Δh2）
    /// </summary>
    public interface IGuiBase
    {
        string GuiEnName { get; }
        int GuiID { get; }
    }

    /// <summary>
    /// 指标表中的一个指标
    /// </summary>
    public class OIMSGuiInfo : IGuiBase
    {
        private int m_GuiID;
        private string m_GuiEnName;

        /// <summary>
        /// The constructor is internal, so code outside the assembly gets instances only from the
        /// list reader.
        /// </summary>
        internal OIMSGuiInfo(int pGuiID, string strGuiEnName)
        {
            m_GuiID = pGuiID;
            m_GuiEnName = strGuiEnName;
        }

        /// <summary>
        /// 指标号
        /// </summary>
        public int GuiID
        {
            get { return m_GuiID; }
        }

        /// <summary>
        /// 指标英文简称
        /// </summary>
        public string GuiEnName
        {
            get { return m_GuiEnName; }
        }

        /// <summary>
        /// 读出指标列表，按指标号排序
        /// </summary>
        /// <param name="strWorkFaceCode">工作面编码:只取分配给该工作面的指标;null:全部指标</param>
        /// <param name="strFlagColumn">工作面指标表中标明用途的列(IsCommon或IsQuan)</param>
        internal static List<IGuiBase> FunGetGuiList(string strWorkFaceCode, string strFlagColumn)
        {
            string strGui = ZipClassName.GetLayerFullName(EnumLayerName.Gui);
            DataTable pTable;
            // Only null means all indicators; an empty string is used as a filter value like any
            // other code.
            if (strWorkFaceCode == null)
                pTable = OIMSDBHelper.FunGetTable("SELECT GuiID,GuiEnName FROM " + strGui + " ORDER BY GuiID");
            else
                pTable = OIMSDBHelper.FunGetTable("SELECT g.GuiID,g.GuiEnName FROM " + strGui + " g INNER JOIN "
                    + ZipClassName.GetLayerFullName(EnumLayerName.WorkFaceGui) + " r ON r.GuiID=g.GuiID"
                    + " WHERE r.WorkFaceCode=@WorkFaceCode AND r." + strFlagColumn + "=1 ORDER BY g.GuiID", "@WorkFaceCode", strWorkFaceCode);
            List<IGuiBase> pList = new List<IGuiBase>();
            foreach (DataRow pRow in pTable.Rows)
                pList.Add(new OIMSGuiInfo(OIMSDBHelper.FunToInt(pRow[0]), OIMSDBHelper.FunToString(pRow[1])));
            return pList;
        }
    }
}
