/*
 * A control that lists every indicator with a check box, pre-checking those already assigned to a
 * work face. The save button replaces the face's assignments with the checked ones. InitParameter
 * must run before saving, because it supplies the face and the indicator list whose order matches
 * the list box items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.GuiAnalysis
{
    /// <summary>
    /// 工作面指标关联: 勾选工作面使用的突出预测指标
    /// </summary>
    public class CtlWorkFaceGuiRelation : UserControl
    {
        private IWorkFace m_WorkFace;
        private List<IGuiBase> m_AllGui;
        private CheckedListBox LstGui;

        public CtlWorkFaceGuiRelation()
        {
            LstGui = new CheckedListBox();
            LstGui.Dock = DockStyle.Fill;
            LstGui.CheckOnClick = true;
            Button BtSave = new Button();
            BtSave.Text = "保存";
            BtSave.Dock = DockStyle.Bottom;
            BtSave.Click += new EventHandler(BtSave_Click);
            this.Controls.Add(LstGui);
            this.Controls.Add(BtSave);
        }

        public void InitParameter(IWorkFace pWorkFace)
        {
            m_WorkFace = pWorkFace;
            // The work face must be a WorkFaceBase, or this cast throws.
            m_AllGui = ((WorkFaceBase)pWorkFace).GetAllCommonGuiInfo(false);
            List<int> pRelated = new List<int>();
            foreach (IGuiBase pGui in ((WorkFaceBase)pWorkFace).GetAllCommonGuiInfo(true))
                pRelated.Add(pGui.GuiID);
            LstGui.Items.Clear();
            foreach (IGuiBase pGui in m_AllGui)
                LstGui.Items.Add(pGui.GuiEnName, pRelated.Contains(pGui.GuiID));
        }

        /// <summary>
        /// 用勾选的指标替换工作面原有的指标关联
        /// </summary>
        public void SaveRelation()
        {
            string strTable = ZipClassName.GetLayerFullName(EnumLayerName.WorkFaceGui);
            // Every existing assignment is deleted first, so saving with nothing checked removes
            // all of them.
            OIMSDBHelper.FunExecute("DELETE FROM " + strTable + " WHERE WorkFaceCode=@WorkFaceCode", "@WorkFaceCode", m_WorkFace.WorkFaceCode);
            foreach (int i in LstGui.CheckedIndices)
                OIMSDBHelper.FunExecute("INSERT INTO " + strTable + " (WorkFaceCode,GuiID) VALUES (@WorkFaceCode,@GuiID)",
                    "@WorkFaceCode", m_WorkFace.WorkFaceCode, "@GuiID", m_AllGui[i].GuiID);
        }

        private void BtSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveRelation();
                MessageBox.Show("指标关联保存成功");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
