/*
 * User control laid out by InitializeComponent. Its one data method forwards a face code and a
 * numeric bore type to FVCManager.FunGetTable and returns the resulting table unchanged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    public partial class CtlFVCManager : UserControl
    {
        public CtlFVCManager()
        {
            InitializeComponent();
        }
        public void FunInitParameter(string strWKFaceID)
        {
        }
        public void FunInitParameter(IWorkFace pWorkFace)
        {
        }
        private DataTable FunGetTable(string strFaceCode, int BoreType)
        {
            // The bore type is sent as its decimal string, so 2 becomes "2".
            DataTable dt = FVCManager.FunGetTable(strFaceCode, BoreType.ToString());
            return dt;
        }
        private void BtViewImage_Click(object sender, EventArgs e)
        {
        }
        private void BtAddNew_Click(object sender, EventArgs e)
        {
        }
    }
}
