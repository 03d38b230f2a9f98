/*
 * Holds one alert record for a work face and an operation log: an indicator, the largest and
 * smallest values measured for it, and the bore finish date, all set through FunSetGuiAlertPara.
 * Save needs that call first. It then deletes any row with the same face code, log ID and
 * indicator ID before inserting, so one row per key remains.
 */
using System;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 工作面打钻指标预警记录：一个循环中某个指标测得的最大值、最小值及打钻完成日期。
    /// </summary>
    public class OIMSWorkFaceAlertInfo
    {
        private IWorkFace m_WorkFace;
        private int m_OperLogID;
        private IGuiBase m_Gui = null;
        private double m_MaxValue = 0;
        private double m_MinValue = 0;
        /// <summary>
        /// Starts as the construction time, but Save cannot run before FunSetGuiAlertPara has
        /// overwritten it.
        /// </summary>
        private DateTime m_BoreFinishDate = DateTime.Now;

        public OIMSWorkFaceAlertInfo(IWorkFace pWorkFace, int OperLogID)
        {
            m_WorkFace = pWorkFace;
            m_OperLogID = OperLogID;
        }

        /// <summary>
        /// 设置指标及其测值
        /// </summary>
        /// <param name="FirstValue">测得的最大值</param>
        /// <param name="SecondValue">测得的最小值</param>
        public void FunSetGuiAlertPara(IGuiBase pGui, double FirstValue, double SecondValue, DateTime BoreFinishDate)
        {
            m_Gui = pGui;
            m_MaxValue = FirstValue;
            m_MinValue = SecondValue;
            m_BoreFinishDate = BoreFinishDate;
        }

        /// <summary>
        /// 保存预警记录：同一工作面、循环、指标只保留最后一条
        /// </summary>
        public void Save()
        {
            // Save throws until FunSetGuiAlertPara has supplied an indicator, because the GuiID
            // key comes from it.
            if (m_Gui == null)
                throw new Exception("没有设置预警指标!");
            string strTable = ZipClassName.GetLayerFullName(EnumLayerName.WorkFaceGuiAlert);
            // Deleting first makes a repeated Save replace the earlier row instead of adding a
            // second one for the same face, log and indicator.
            OIMSDBHelper.FunExecute("DELETE FROM " + strTable + " WHERE FaceID=@FaceID AND OperLogID=@OperLogID AND GuiID=@GuiID",
                "@FaceID", m_WorkFace.WorkFaceCode, "@OperLogID", m_OperLogID, "@GuiID", m_Gui.GuiID);
            OIMSDBHelper.FunExecute("INSERT INTO " + strTable + " (FaceID,OperLogID,GuiID,MaxValue,MinValue,GuiDate)"
                + " VALUES (@FaceID,@OperLogID,@GuiID,@MaxValue,@MinValue,@GuiDate)",
                "@FaceID", m_WorkFace.WorkFaceCode, "@OperLogID", m_OperLogID, "@GuiID", m_Gui.GuiID,
                "@MaxValue", m_MaxValue, "@MinValue", m_MinValue, "@GuiDate", m_BoreFinishDate);
        }
    }
}
