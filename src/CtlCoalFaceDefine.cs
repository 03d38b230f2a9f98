/*
 * A Windows Forms user control that holds one work face model; InitParameter builds that model
 * from the given face's code when the face is a draft face.
 */
using ESRI.MapObjects2.Core;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class CtlCoalFaceDefine : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Null until InitParameter is given a draft face; a later call with any other face type
        /// keeps whatever value was there before.
        /// </summary>
        private IWorkFace m_CoalFace;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private System.ComponentModel.IContainer components = null;

        public CtlCoalFaceDefine()
        {
            InitializeComponent();
        }

        public void InitParameter(IWorkFace pWorkFace)
        {
            // pWorkFace must not be null, since its type is read before anything else.
            if (pWorkFace.WorkFaceType == EnumWorkFaceType.DraftFace)
            {
                m_CoalFace = new OIMSCoalBaseInfo(pWorkFace.WorkFaceCode);
            }
        }

        #region Public Functions

        public void RelationMachineTunnl() { }

        public void RelationWindTunnl() { }
        
        public void RelationCutTunnl() { }

        public Line SetStopLine()
        {
            try
            {
            }
            catch
            {
            }
            return null;
        }

        #endregion
    }
}
