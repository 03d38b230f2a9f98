/*
 * Edits one work face in a split container. The first panel shows a property grid beside plan and
 * section previews of the face's drawing. The second hosts a full map view of one drawing view
 * with a tunnel toolstrip. InitParameter loads the face, Save writes the grid back and saves it,
 * ModifyView switches to the second panel and ReturnToMainView switches back. The grid, the
 * previews and the toolstrip all act on the single object held in m_WorkFace.
 */
using System;
using System.Windows.Forms;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 工作面编辑: 主页面是工作面属性和视图预览, 双击预览或ModifyView在全图中编辑该视图
    /// </summary>
    public class CtlDugFaceEditor : UserControl, IDrawingEditor
    {
        private IWorkFace m_WorkFace;
        /// <summary>
        /// Passed to each preview's InitParameter; it is true only after the type-based
        /// InitParameter.
        /// </summary>
        private bool m_IsCreateNew = false;
        /// <summary>
        /// Kept here so that a strip created later by ModifyView gets the same visibility.
        /// </summary>
        private bool m_IsLoadToolStrip = false;
        private OIMSViewLoader m_ViewLoader;
        private SplitContainer spcEditor;
        private OIMSPropertyGrid FacePropertyGrid;
        private FlowLayoutPanel PreViewPanel;
        private ToolStripTunnlEdit tsTunnlEdit;

        public CtlDugFaceEditor()
        {
            spcEditor = new SplitContainer();
            spcEditor.Dock = DockStyle.Fill;
            spcEditor.Panel2Collapsed = true;
            FacePropertyGrid = new OIMSPropertyGrid();
            FacePropertyGrid.Dock = DockStyle.Left;
            FacePropertyGrid.Width = 320;
            PreViewPanel = new FlowLayoutPanel();
            PreViewPanel.Dock = DockStyle.Fill;
            // The fill panel is added before the grid because WinForms docks the last-added
            // control first, so the grid takes its 320 pixels on the left and the previews fill
            // the rest.
            spcEditor.Panel1.Controls.Add(PreViewPanel);
            spcEditor.Panel1.Controls.Add(FacePropertyGrid);
            this.Controls.Add(spcEditor);
        }

        /// <summary>
        /// 新建工作面: 先填写编码等属性, 保存后才有图件和视图
        /// </summary>
        public void InitParameter(EnumWorkFaceType pFaceType)
        {
            m_IsCreateNew = true;
            WorkFaceBase pFace;
            if (pFaceType == EnumWorkFaceType.DugFace)
                pFace = new OIMSDugFaceInfo("");
            else
                pFace = new OIMSCoalBaseInfo("");
            pFace.WorkFaceType = pFaceType;
            FunLoadFace(pFace);
        }

        public void InitParameter(IWorkFace pWorkFace)
        {
            m_IsCreateNew = false;
            FunLoadFace(pWorkFace);
        }

        private void FunLoadFace(IWorkFace pWorkFace)
        {
            m_WorkFace = pWorkFace;
            FunRefreshGrid();
            // Coal faces also get a definition panel at the bottom of the main page; added after
            // the grid and previews, it is docked first and spans the panel's full width.
            if (pWorkFace.WorkFaceType == EnumWorkFaceType.CoalFace)
            {
                CtlCoalFaceDefine pDefine = new CtlCoalFaceDefine();
                pDefine.InitParameter(pWorkFace);
                pDefine.Dock = DockStyle.Bottom;
                spcEditor.Panel1.Controls.Add(pDefine);
            }
            FunRefreshPreView();
        }

        /// <summary>
        /// 属性窗口重新装入工作面(显示保存后的图件号及工具条设定的巷道关联)
        /// </summary>
        private void FunRefreshGrid()
        {
            // The grid takes the object by ref, so the interface field is passed through an object
            // local.
            object pObj = m_WorkFace;
            FacePropertyGrid.SetObject(ref pObj);
        }

        private void FunRefreshPreView()
        {
            PreViewPanel.Controls.Clear();
            // Without a drawing the preview panel is left empty.
            if (m_WorkFace.OIMSDrawing == null) return;
            foreach (EnumDrawingViewType ViewType in new EnumDrawingViewType[] { EnumDrawingViewType.Planform, EnumDrawingViewType.Cut })
            {
                GroupBox pBox = new GroupBox();
                pBox.Text = ViewType == EnumDrawingViewType.Planform ? "平面图" : "断面图";
                pBox.Width = 330;
                pBox.Height = 260;
                CtlPreviewPic pPreView = new CtlPreviewPic();
                pPreView.Dock = DockStyle.Fill;
                pBox.Controls.Add(pPreView);
                PreViewPanel.Controls.Add(pBox);
                pPreView.InitParameter(m_WorkFace.OIMSDrawing, ViewType, m_IsCreateNew);
                // Copied to a local so that each double-click handler opens the view type of its
                // own box.
                EnumDrawingViewType pType = ViewType;
                pPreView.DoubleClick += delegate { ModifyView(pType); };
            }
        }

        /// <summary>
        /// 保存工作面属性; 新工作面第一次保存时创建其图件。
        /// 属性窗口只在主页面显示时写回工作面, 编辑视图时工具条对工作面的修改不被覆盖
        /// </summary>
        public bool Save()
        {
            // Any error, including a work face that is not a WorkFaceBase failing the cast below,
            // is shown in a message box and makes Save return false.
            try
            {
                if (!spcEditor.Panel1Collapsed)
                    FacePropertyGrid.GetObject();
                ((WorkFaceBase)m_WorkFace).Save();
                // Both refreshes let the grid and the previews pick up what the save changed on
                // the face.
                FunRefreshGrid();
                FunRefreshPreView();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        public bool IsLoadToolStrip
        {
            get { return m_IsLoadToolStrip; }
            set
            {
                m_IsLoadToolStrip = value;
                if (tsTunnlEdit != null) tsTunnlEdit.Visible = value;
            }
        }

        /// <summary>
        /// 在全图中编辑工作面图件的一个视图(离开主页面时属性窗口先写回工作面)。视图先放入面板再装载,
        /// 地图按其实际大小显示视图范围; 图件的工作面即本编辑器的工作面, 工具条设定的巷道关联写入同一对象
        /// </summary>
        public void ModifyView(EnumDrawingViewType ViewType)
        {
            IOIMSDrawing pDrawing = m_WorkFace.OIMSDrawing;
            if (pDrawing == null)
            {
                MessageBox.Show("请先保存工作面");
                return;
            }
            if (!spcEditor.Panel1Collapsed)
                FacePropertyGrid.GetObject();
            pDrawing.ProWorkFace = m_WorkFace;
            // The edit-toolstrip choice of the previous loader carries over to the new one; with
            // no earlier loader it is on.
            bool IsLoadEditStrip = m_ViewLoader == null || m_ViewLoader.IsLoadDrawingEditToolStrip;
            FunDisposeView();
            m_ViewLoader = new OIMSViewLoader();
            m_ViewLoader.IsLoadDrawingEditToolStrip = IsLoadEditStrip;
            m_ViewLoader.Dock = DockStyle.Fill;
            spcEditor.Panel2Collapsed = false;
            spcEditor.Panel1Collapsed = true;
            spcEditor.Panel2.Controls.Add(m_ViewLoader);
            m_ViewLoader.InitParameter(pDrawing, pDrawing.GetView(ViewType));

            ESRI.MapObjects2.Core.AxMap pMap = m_ViewLoader.OIMSMapControl;
            CustomToolTunnlEdit pTunnlEdit = new CustomToolTunnlEdit(pDrawing, ref pMap);
            tsTunnlEdit = new ToolStripTunnlEdit();
            tsTunnlEdit.InitParameter(ref pTunnlEdit, pDrawing);
            tsTunnlEdit.ItemClicked += new ToolStripItemClickedEventHandler(tsTunnlEdit_ItemClicked);
            tsTunnlEdit.Dock = DockStyle.Top;
            tsTunnlEdit.Visible = m_IsLoadToolStrip;
            // Added after the loader, the strip is docked first, so it takes the top and the
            // loader fills the rest.
            spcEditor.Panel2.Controls.Add(tsTunnlEdit);
        }

        /// <summary>
        /// 工具条先得到图形编辑面板中选中的巷道, 再设定它在工作面中的角色
        /// </summary>
        private void tsTunnlEdit_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Expects a TabControl loader control to hold a CtlVerticModify as the first control
            // of its first page; the feature being edited there becomes the strip's tunnel.
            TabControl pTabs = m_ViewLoader.ProUserControl as TabControl;
            if (pTabs != null)
                tsTunnlEdit.ProEditTun = ((CtlVerticModify)pTabs.TabPages[0].Controls[0]).ProEditFea;
        }

        private void FunDisposeView()
        {
            if (m_ViewLoader != null)
                m_ViewLoader.DisposeControl();
            // Disposing a control removes it from Panel2, so index 0 is taken until the panel is
            // empty.
            while (spcEditor.Panel2.Controls.Count > 0)
                spcEditor.Panel2.Controls[0].Dispose();
            tsTunnlEdit = null;
        }

        public void ReturnToMainView()
        {
            // The view is hidden, not disposed: m_ViewLoader stays, so SetMapInitParameter and the
            // next ModifyView's toolstrip setting still use it.
            FunRefreshGrid();
            FunRefreshPreView();
            spcEditor.Panel1Collapsed = false;
            spcEditor.Panel2Collapsed = true;
        }

        /// <summary>
        /// 把当前地图的范围和旋转角度存为视图的初始参数
        /// </summary>
        public void SetMapInitParameter()
        {
            // Does nothing before the first ModifyView; the map's rotation is copied into the view
            // before SaveView is called.
            if (m_ViewLoader == null) return;
            m_ViewLoader.ProView.ViewAngle = m_ViewLoader.RotateAngle;
            m_ViewLoader.CsToolDrawingEdit.SaveView();
        }

        public OIMSViewLoader ViewEditor
        {
            get { return m_ViewLoader; }
        }
    }
}
