/*
 * Shows a toolbar of buttons, each of which assigns a role to the tunnel being edited after an
 * OK/Cancel prompt by calling the matching method on the CustomToolTunnlEdit. InitParameter must
 * be called after construction: it stores the edit tool and the drawing, then builds buttons that
 * depend on the drawing's work face type.
 */
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
namespace IXVOTEC.OIMS.Drawing
{
    public class ToolStripTunnlEdit : ToolStrip
    {
        private IOIMSDrawing m_Drawing;
        /// <summary>
        /// Set only by InitParameter, and used by both the click handler and the ProEditTun setter.
        /// </summary>
        private CustomToolTunnlEdit m_CSDrawingEdit = null;
        private IOIMSFeature m_EditTunn = null;
        public IOIMSFeature ProEditTun
        {
            get { return m_EditTunn; }
            // Passes the feature on to the edit tool, so InitParameter must already have run;
            // otherwise the null m_CSDrawingEdit throws NullReferenceException here.
            set 
            {
                m_EditTunn = value;
                m_CSDrawingEdit.ProModifyFea = m_EditTunn;
            }
        }
        public ToolStripTunnlEdit()
        {
            // Lets ToolStripManager merge these items into another strip.
            this.AllowMerge = true;        
        }

        /// <summary>
        /// Must be called once before use; a second call would build and add the buttons again.
        /// </summary>
        public void InitParameter(ref CustomToolTunnlEdit pCSDrawingEdit, IOIMSDrawing pDrawing)
        {
            this.m_CSDrawingEdit = pCSDrawingEdit;
            this.m_Drawing = pDrawing;
            this.InitControl();
        }

        private void InitControl()
        {
            // Any failure, such as a null drawing or work face, is swallowed and leaves the strip
            // with whatever items were added before it.
            try
            {
                ToolStripButton tsbWindTunnlRel = new ToolStripButton();
                tsbWindTunnlRel.Name = "tsbWindTunnlRel";
                tsbWindTunnlRel.Text = "设为风巷";
                tsbWindTunnlRel.DisplayStyle = ToolStripItemDisplayStyle.Text;
               

                ToolStripButton tsbMachineTunnlRel = new ToolStripButton();
                tsbMachineTunnlRel.Name = "tsbMachineTunnlRel";
                tsbMachineTunnlRel.Text = "设为机巷";
                tsbMachineTunnlRel.DisplayStyle = ToolStripItemDisplayStyle.Text;
        
                
                ToolStripButton tsbCutTunnlRel = new ToolStripButton();
                tsbCutTunnlRel.Name = "tsbCutTunnlRel";
                tsbCutTunnlRel.Text = "设为切眼";
                tsbCutTunnlRel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            

                ToolStripButton tsbBtmTunnlRel = new ToolStripButton();
                tsbBtmTunnlRel.Name = "tsbBtmTunnlRel";
                tsbBtmTunnlRel.Text = "设为底板巷";
                tsbBtmTunnlRel.DisplayStyle = ToolStripItemDisplayStyle.Text;
          
                ToolStripButton tsbCstTunnlRel = new ToolStripButton();
                tsbCstTunnlRel.Name = "tsbCstTunnlRel";
                tsbCstTunnlRel.Text = "设为施工巷";
                tsbCstTunnlRel.DisplayStyle = ToolStripItemDisplayStyle.Text;

                // GasChamber faces get tsbMachineTunnlRel, tsbWindTunnlRel and tsbCutTunnlRel;
                // every other face type gets only tsbCstTunnlRel.
                if (m_Drawing.ProWorkFace.WorkFaceType == EnumWorkFaceType.GasChamber)
                {
                    this.Items.Add(tsbMachineTunnlRel);
                    this.Items.Add(tsbWindTunnlRel);
                    this.Items.Add(tsbCutTunnlRel);
                }
                else
                {
                    this.Items.Add(tsbCstTunnlRel);
                }
               
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches the clicked item by Name, so these strings must stay equal to the names set in
        /// InitControl.
        /// </summary>
        protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
        {
            // Calling the base first raises ItemClicked for outside subscribers before any
            // confirmation prompt is shown.
            base.OnItemClicked(e);          

            if (e.ClickedItem.Name == "tsbWindTunnlRel")
            {
                // Choosing Cancel does nothing; OK runs the matching relation method on the edit
                // tool.
                if (MessageBox.Show("需要将此巷道设定为风巷吗?", "", 
                                     MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) 
                {
                    m_CSDrawingEdit.FunRelationASWindTunn();
                }
            }
            else
                if (e.ClickedItem.Name == "tsbMachineTunnlRel")
                {
                    if (MessageBox.Show("需要将此巷道设定为机巷吗?", "",
                                         MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        m_CSDrawingEdit.FunRelationASMachineTunn();
                    }
                }
                else
                    if (e.ClickedItem.Name == "tsbCutTunnlRel")
                    {
                        if (MessageBox.Show("需要将此巷道设定为切眼吗?", "",
                                             MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            m_CSDrawingEdit.FunRelationASCutTun();
                        }
                    }
                    else 
                        if (e.ClickedItem.Name == "tsbBtmTunnlRel")
                        {
                            if (MessageBox.Show("需要将此巷道设定为底板巷吗?", "",
                                                 MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                m_CSDrawingEdit.FunRelationAsBottomTunn();
                            }
                        }
                    else
                        if (e.ClickedItem.Name == "tsbCstTunnlRel")
                        {
                            if (MessageBox.Show("需要将此巷道设定为施工巷吗?", "",
                                                 MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                m_CSDrawingEdit.FunRelationASConstractTunn();
                            }
                        }      
        }
    }
}
