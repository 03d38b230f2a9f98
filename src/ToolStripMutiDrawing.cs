/*
 * A toolbar that fills itself with five buttons once InitParameter receives two drawing tool
 * objects and a work-face object, then forwards each click to one of them. Zoom in, zoom out, full
 * extent and pan go to the element-drawing tool. Save renders the view to a bitmap through the
 * edit tool and, if the returned path is non-empty, passes it with the logged-in user's ID to the
 * work face. InitParameter must run before any click, since the handlers use the references it
 * stores.
 */
using System;
using System.Windows.Forms;

namespace IXVOTEC.OIMS.Drawing
{
    public class ToolStripMutiDrawing : ToolStrip
	{
		private CustomToolDrawingEdit m_CsToolDE;
		private CustomtoolStripElementDrawig m_CsToolEE;
		private IXVOTEC.OIMS.Base.IWorkFace m_WorkFace;
        
        public ToolStripMutiDrawing()
		{
		}
		
		public void InitParameter(ref CustomtoolStripElementDrawig pCsToolEE,ref CustomToolDrawingEdit pCsToolDE, IXVOTEC.OIMS.Base.IWorkFace pWorkFace)
		{
			try
			{
				m_CsToolDE = pCsToolDE;
				m_CsToolEE = pCsToolEE;
				m_WorkFace = pWorkFace;

				InitControl();
			}
			catch
			{

			}
		}

		private void InitControl()
		{
			// Clearing first means a repeated InitParameter call rebuilds the five buttons instead
			// of appending duplicates.
			Items.Clear();

			ToolStripButton btn;
			//保存
			btn = new ToolStripButton();
			btn.Name = "SaveView";
			btn.Text = "保存";
			Items.Add(btn);
			btn.Click += new EventHandler(tsbSaveView_Click);
			
			//放大
			btn = new ToolStripButton();
			btn.Name = "Zoom In";
			btn.Text = "放大";
			Items.Add(btn);
			btn.Click += new EventHandler(tsbZoomIn_Click);
			
			//缩小
			btn = new ToolStripButton();
			btn.Name = "Zoom Out";
			btn.Text = "缩小";
			Items.Add(btn);
			btn.Click += new EventHandler(tsbZoomOut_Click);

			//全图
			btn = new ToolStripButton();
			btn.Name = "FullExt";
			btn.Text = "全图";
			Items.Add(btn);
			btn.Click += new EventHandler(tsbFullExt_Click);
			
			//平移
			btn = new ToolStripButton();
			btn.Name = "Pan";
			btn.Text = "平移";
			Items.Add(btn);
			btn.Click += new EventHandler(tsbPan_Click);
		}

		private void tsbSaveView_Click(object sender, EventArgs e)
		{
			try
			{
				// An empty return means nothing was saved, so the work-face call is skipped; any
				// exception is shown to the user in a message box.
				string tempImg = this.m_CsToolDE.SaveViewTo("MutiDrawing.bmp"); ;
				if(tempImg!="")
				{
					m_WorkFace.SaveFVCMutiDrawing(tempImg,IXVOTEC.OIMS.Base.OIMSMain.OIMSInstance.LoginUserID);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("保存失败：" + ex.Message);
				 
			}
		}

		private void tsbPan_Click(object sender, EventArgs e)
		{
			try
			{
				m_CsToolEE.Pan();
			}
			catch
			{

			}
		}

		private void tsbFullExt_Click(object sender, EventArgs e)
		{
			try
			{
				m_CsToolEE.FullExt();
			}
			catch
			{
			}
		}

		private void tsbZoomOut_Click(object sender, EventArgs e)
		{
			try
			{
				m_CsToolEE.ZoomOut();
			}
			catch
			{
			}
		}

		private void tsbZoomIn_Click(object sender, EventArgs e)
		{
			try
			{
				m_CsToolEE.ZoomIn();
			}
			catch
			{
			}
		
		}   



	}
}
