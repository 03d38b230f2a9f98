/*
 * Shows a work face's drilling drawing as three preview panes and two parameter grids, and can
 * swap them for one full-size view of the drawing. InitParameter has to run first: it stores the
 * work face and drawing that RefreshPreView, ModiView and FunGetBorePare all read. Setting
 * ProFVCInfo or ProFVCMeaInfo fills both grids and adds a title suffix to the header. ModiView
 * builds a new OIMSViewLoader for one view and passes it whichever info object is set, with
 * ProFVCInfo taking precedence. ReturnMainView brings the preview layout back, and the toolbar
 * handlers act on the current loader.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 绘制界面编辑
    /// </summary>
    public partial class CtlDrawingEditor : UserControl,IDrawingEditor
    {
        /// <summary>
        /// Set by InitParameter. Its WorkFaceType decides whether the side view is loaded and which
        /// columns and summary rows the grids get, so it must be assigned before either info
        /// property is given a non-empty drill list.
        /// </summary>
        IWorkFace m_WorkFace;
        private FVCInfo m_FVCInfo = null;
        /// <summary>
        /// The setter appends the suffix to BtTxt.Text instead of replacing it. The header
        /// therefore reads work face name plus suffix only when InitParameter has already set the
        /// name. Example: name "W1" with ExtractBore gives "W1抽放循环钻孔参数布置图".
        /// </summary>
        public FVCInfo ProFVCInfo
        {
            set
            {
                m_FVCInfo = value;
                FunGetBorePare();
                this.BtTxt.Text = this.BtTxt.Text + FunSetTxt(m_FVCInfo.BoreUseType);
                // ToLongDateString formats with the current culture, so the date text follows the
                // machine's regional settings.
                this.BtTxtTime.Text = m_FVCInfo.GaugerDate.ToLongDateString();
            }
            get
            {
                return m_FVCInfo;
            }
        }

        /// <summary>
        /// This is the alternative data source. FunGetBorePare and ModiView test m_FVCInfo first,
        /// so this object is only used while m_FVCInfo is null.
        /// </summary>
        private FVCMeaInfo m_FVCMeaInfo = null;
        public FVCMeaInfo ProFVCMeaInfo
        {
            set
            {
                m_FVCMeaInfo = value;
                FunGetBorePare();
                this.BtTxt.Text = this.BtTxt.Text + FunSetTxt(m_FVCMeaInfo.BoreUseType);
                this.BtTxtTime.Text = m_FVCMeaInfo.GaugerDate.ToLongDateString();
            }
            get
            {
                return m_FVCMeaInfo;
            }
        }
        /// <summary>
        /// Maps the bore use type to a prefix for the header title. A value not listed here leaves
        /// the prefix empty, and the result is then just "循环钻孔参数布置图".
        /// </summary>
        private string FunSetTxt(EnumBoreUseType pType)
        {
            string result = "";
            switch (pType)
            {
                case EnumBoreUseType.PreBore:
                    result = "效检";
                    break;
                case EnumBoreUseType.MethaneBore:
                    result = "预测";
                    break;
                case EnumBoreUseType.ExtractBore:
                    result = "抽放";
                    break;
                case EnumBoreUseType.ReleBore:
                    result = "排放";
                    break;
                default:
                    break;
            }
            result = result + "循环钻孔参数布置图";
            return result;
        }
        /// <summary>
        /// This is the loader shown full-size in panel 2 of spcDrawingControl. It is null until the
        /// first ModiView and again after ModiViewParameter.
        /// </summary>
        private OIMSViewLoader m_ViewLoader;
        public CtlDrawingEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigning the work face name to BtTxt here drops any suffix that an earlier info setter
        /// appended.
        /// </summary>
        public void InitParameter(IWorkFace pWorkFace, IOIMSDrawing pDrawing)
        {
            m_Drawing = pDrawing;
            m_WorkFace = pWorkFace;
            ToolName.Text = m_WorkFace.WorkFaceName;
            this.BtTxt.Text = m_WorkFace.WorkFaceName;
            InitControl();
        }

        private void InitControl()
        {
            RefreshPreView();
        }

        /// <summary>
        /// Each pane gets its own view type from m_Drawing: the "断面图" box gets pcView, the "平面图"
        /// box gets pfView and the "侧视图" box gets SmView. For an opening work face the side pane is
        /// not reloaded and keeps whatever it showed before.
        /// </summary>
        public void RefreshPreView()
        {
            ctlcPre.InitParameter(m_Drawing.GetView(EnumDrawingViewType.pcView));
            ctlpfPre.InitParameter(m_Drawing.GetView(EnumDrawingViewType.pfView));
            if (m_WorkFace.WorkFaceType != EnumWorkFaceType.OpeningWorkFace)
                ctlSPre.InitParameter(m_Drawing.GetView(EnumDrawingViewType.SmView));
        }

        /// <summary>
        /// The order matters here. The old loader is released first, then every control left in
        /// panel 2 is disposed, and only then is a new loader created and added. Disposing a
        /// control removes it from its parent's Controls collection, so index 0 points at the next
        /// control on each pass and the loop ends once the panel is empty.
        /// </summary>
        public void ModiView(EnumDrawingViewType ViewType)
        {
            IViewBase pViewBase = m_Drawing.GetView(ViewType);

            if (m_ViewLoader != null)
            {
                m_ViewLoader.DisposeControl();
            }
            if (this.spcDrawingControl.Panel2.Controls.Count > 0)
            {
                while (this.spcDrawingControl.Panel2.Controls.Count > 0)
                {
                    this.spcDrawingControl.Panel2.Controls[0].Dispose();
                }
            }
            m_ViewLoader = new OIMSViewLoader();
            m_ViewLoader.InitParameter(m_Drawing, pViewBase);

            // Only one info object is passed to the loader, and FVCInfo wins when both are set. It
            // is passed by ref, so the loader may replace the field's reference.
            if (m_FVCInfo!=null)
            {
                m_ViewLoader.LoadFVCDrillInput(ref m_FVCInfo);
            }
            else if (m_FVCMeaInfo != null)
            {
                m_ViewLoader.LoadFVCMeaDrillInput(ref m_FVCMeaInfo);
            }

            // Hides the header strip, shows the pan and zoom toolbar, and expands panel 2 while
            // collapsing panel 1, so the loader fills the whole control.
            m_ViewLoader.Dock = DockStyle.Fill;
            this.spcDrawingControl.Panel2.Controls.Add(m_ViewLoader);
            this.MapViewTrip.Visible = true;        

            this.ToolTxt.Visible = false;
            this.spcDrawingControl.Panel2Collapsed = false;
            this.spcDrawingControl.Panel1Collapsed = true;

           
        }
        /// <summary>
        /// Clears the full-size area and leaves panel 2 empty and visible, and it does not create a
        /// new loader. m_ViewLoader is cleared afterwards, so the toolbar handlers that check it
        /// for null do nothing until ModiView runs again.
        /// </summary>
        public void ModiViewParameter()
        {
            if (m_ViewLoader != null)
            {
                m_ViewLoader.DisposeControl();
                m_ViewLoader = null;
            }
            if (this.spcDrawingControl.Panel2.Controls.Count > 0)
            {
                while (this.spcDrawingControl.Panel2.Controls.Count > 0)
                {
                    this.spcDrawingControl.Panel2.Controls[0].Dispose();
                }
            }
            this.spcDrawingControl.Panel2Collapsed = false;
            this.spcDrawingControl.Panel1Collapsed = true;
           
        }
        /// <summary>
        /// Calls RefreshPreView first so the panes pick up the drawing's current views. The loader
        /// is not disposed here; it stays in panel 2 and in m_ViewLoader until the next ModiView or
        /// ModiViewParameter.
        /// </summary>
        public void ReturnMainView()
        {
            RefreshPreView();
            this.ToolTxt.Visible = true;
            this.MapViewTrip.Visible = false;   

            this.spcDrawingControl.Panel2Collapsed = true;
            this.spcDrawingControl.Panel1Collapsed = false;
        }


        /// <summary>
        /// Returns null when no full-size view is open.
        /// </summary>
        public OIMSViewLoader ViewEditor
        {
            get { return m_ViewLoader; }
        }

        private void ctlpfPre_DoubleClick(object sender, EventArgs e)
        {
            ModiView(EnumDrawingViewType.pfView);
        }

        /// <summary>
        /// The pan and zoom buttons forward to the loader's CsToolEleDrawing. The toolbar is only
        /// visible after ModiView.
        /// </summary>
        private void BtToolPan_Click(object sender, EventArgs e)
        {
            if (m_ViewLoader != null)
                m_ViewLoader.CsToolEleDrawing.Pan();
        }

        private void BtToolZoomIn_Click(object sender, EventArgs e)
        {
            if (m_ViewLoader != null)
                m_ViewLoader.CsToolEleDrawing.ZoomIn();
        }

        private void BtToolZoomOut_Click(object sender, EventArgs e)
        {
            if (m_ViewLoader != null)
                m_ViewLoader.CsToolEleDrawing.ZoomOut();
        }

        /// <summary>
        /// Saving is handled by the loader's CsToolDrawingEdit, not by this control.
        /// </summary>
        private void BtSaveImg_Click(object sender, EventArgs e)
        {
            if (m_ViewLoader != null)
                m_ViewLoader.CsToolDrawingEdit.SaveView();
        }

        private void BtBackView_Click(object sender, EventArgs e)
        {
            ReturnMainView();
        }

        private void ctlcPre_DoubleClick(object sender, EventArgs e)
        {
            ModiView(EnumDrawingViewType.pcView);
        }
        /// <summary>
        /// This drawing supplies every view shown in the preview panes and the loader. It is set by
        /// InitParameter.
        /// </summary>
        private IOIMSDrawing m_Drawing;
        /// <summary>
        /// Builds the drill table for GridBorePara and the two-column summary for GridViewEPara
        /// from whichever info object is set. If the drill list is null or empty it returns before
        /// any grid is touched, so both grids keep their previous contents. Every cell is stored as
        /// text formatted with "0.##", which keeps at most two decimals and drops trailing zeros:
        /// 3.0 shows as "3" and 2.456 as "2.46".
        /// </summary>
        private void FunGetBorePare()
        {
            double result = 0;
            if (m_FVCInfo != null)
            {
                result = 0;
                SortedList<int, IDrill> tempList = m_FVCInfo.DrillList;
                if (tempList == null || tempList.Count < 1)
                    return;
                DataTable tempdt = new DataTable();
                tempdt.Columns.Add("名称", "".GetType());
                tempdt.Columns.Add("孔径(mm)", "".GetType());
                tempdt.Columns.Add("孔深(m)", "".GetType());
                tempdt.Columns.Add("倾角(°)", "".GetType());
                tempdt.Columns.Add("偏角(°)", "".GetType());
                tempdt.Columns.Add("距底板(m)", "".GetType());
                // The last two columns depend on the work face type: opening faces get distance
                // and spacing columns, all others get centre-line and sight-point columns.
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.OpeningWorkFace)
                {
                    tempdt.Columns.Add("距机巷(m)", "".GetType());
                    tempdt.Columns.Add("孔间距(m)", "".GetType());
                }
                else
                {
                    tempdt.Columns.Add("距中线(m)", "".GetType());
                    tempdt.Columns.Add("后视点(m)", "".GetType());
                }

                // Depth statistics start at 0 and 9999. The list is known to be non-empty here, so
                // the minimum is replaced unless every depth is 9999 or more. Example: depths 30,
                // 45 and 38 give a maximum of 45, a minimum of 30 and a total of 113.
                double maxBoreDepth = 0;
                double minBoreDepth = 9999;

                for (int i = 0; i < tempList.Count; i++)
                {
                    // SortedList.Values is ordered by key, so grid rows follow the ascending int
                    // keys of DrillList.
                    Drill tempDrill = (Drill)tempList.Values[i];
                    result += tempDrill.BoreDepth;
                    if (tempDrill.BoreDepth > maxBoreDepth)
                        maxBoreDepth = tempDrill.BoreDepth;
                    if (tempDrill.BoreDepth < minBoreDepth)
                        minBoreDepth = tempDrill.BoreDepth;

                    DataRow row = tempdt.NewRow();
                    row[0] = tempDrill.BoreName;
                    row[1] = tempDrill.BoreR.ToString("0.##");
                    row[2] = tempDrill.BoreDepth.ToString("0.##");
                    row[3] = tempDrill.BoreQJ.ToString("0.##");
                    string txt = "右";
                    double jj = tempDrill.BoreJJ;
                    if (tempDrill.BoreJJ < 0)
                    {
                        // BoreJJ is negated on a local copy for the row only, so the drill keeps
                        // its signed angle and the side is shown as the "左"/"右" prefix. Example:
                        // BoreJJ = -12.5 shows as "左12.5" and the drill keeps -12.5.
                        jj = -1 * jj;
                        txt = "左";
                    }
                    row[4] = txt + jj.ToString("0.##");
                    row[5] = tempDrill.BoreWZ3.ToString("0.##");
                    if (m_WorkFace.WorkFaceType == EnumWorkFaceType.OpeningWorkFace)
                    {
                        // Column headers are shared by every row, so the first drill with a
                        // nonzero CoalBoreDirection renames column 6 for the whole table. The
                        // ColumnName check stops the rename from being repeated.
                        if (tempDrill.CoalBoreDirection != 0 && tempdt.Columns[6].ColumnName == "距机巷(m)")
                        { tempdt.Columns[6].ColumnName = "距风巷(m)"; }
                        row[6] = tempDrill.BoreWZ4.ToString("0.##");
                        row[7] = tempDrill.BoreSpace.ToString("0.##");
                    }
                    else
                    {
                        // The centre-line distance reuses the left/right prefix taken from BoreJJ
                        // and shows BoreWZ1 without its sign. Example: BoreJJ = -5 and BoreWZ1 =
                        // -1.2 give "左1.2".
                        row[6] = txt + Math.Abs(tempDrill.BoreWZ1).ToString("0.##");
                        row[7] = tempDrill.ViewPoint.ToString("0.##");
                    }
                    tempdt.Rows.Add(row);
                }
                this.GridBorePara.DataSource = tempdt;

                // When the manager's LimitDis is positive it is used for the advance distance;
                // otherwise m_FVCInfo.PerDis is shown.
                FVCManager fvcMgr = new FVCManager(m_FVCInfo.FVCLogID, m_FVCInfo.strWorkFaceCode);
                DataTable tempEdt = new DataTable();
                tempEdt.Columns.Add("1", "".GetType());
                tempEdt.Columns.Add("2", "".GetType());

                DataRow rowE = tempEdt.NewRow();
                rowE[0] = "该循环超前距";
                if (fvcMgr != null && fvcMgr.LimitDis > 0)
                    rowE[1] = fvcMgr.LimitDis.ToString("0.##") + " m";
                else
                    rowE[1] = m_FVCInfo.PerDis.ToString("0.##") + " m";
                tempEdt.Rows.Add(rowE);

                // The influence radius row is added for every use type except PreBore and
                // MethaneBore.
                if (m_FVCInfo.BoreUseType != EnumBoreUseType.PreBore && m_FVCInfo.BoreUseType != EnumBoreUseType.MethaneBore)
                {
                    DataRow rowA = tempEdt.NewRow();
                    rowA[0] = "钻孔影响半径";
                    rowA[1] = m_FVCInfo.EffectRadius.ToString("0.##") + " m";
                    tempEdt.Rows.Add(rowA);
                }
                rowE = tempEdt.NewRow();
                rowE[0] = "最短投影距离";
                // With a positive manager PermitDis this row shows PermitDis + LimitDis from the
                // manager, for example 10 + 5 gives "15 m". Otherwise it shows m_FVCInfo's
                // LimitDis + PerDis.
                if (fvcMgr != null && fvcMgr.PermitDis > 0)
                    rowE[1] = (fvcMgr.PermitDis + fvcMgr.LimitDis).ToString("0.##") + " m";
                else
                    rowE[1] = (m_FVCInfo.LimitDis + m_FVCInfo.PerDis).ToString("0.##") + " m";
                tempEdt.Rows.Add(rowE);

                rowE = tempEdt.NewRow();
                rowE[0] = "最长钻孔深度";
                rowE[1] = maxBoreDepth.ToString("0.##") + " m";
                tempEdt.Rows.Add(rowE);
                rowE = tempEdt.NewRow();
                rowE[0] = "最短钻孔深度";
                rowE[1] = minBoreDepth.ToString("0.##") + " m";
                tempEdt.Rows.Add(rowE);

                rowE = tempEdt.NewRow();
                rowE[0] = "钻孔总施工长度";
                rowE[1] = result.ToString("0.##") + " m";
                tempEdt.Rows.Add(rowE);


                // Both branches show the same CtrlDisLeftM and CtrlDisRightW values; only the row
                // labels change with the work face type.
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.OpeningWorkFace)
                {
                    rowE = tempEdt.NewRow();
                    rowE[0] = "机巷控制距离";
                    rowE[1] = m_FVCInfo.CtrlDisLeftM.ToString("0.##") + " m";
                    tempEdt.Rows.Add(rowE);

                    rowE = tempEdt.NewRow();
                    rowE[0] = "风巷控制距离";
                    rowE[1] = m_FVCInfo.CtrlDisRightW.ToString("0.##") + " m";
                    tempEdt.Rows.Add(rowE);
                }
                else
                {
                    rowE = tempEdt.NewRow();
                    rowE[0] = "左帮控制距离";
                    rowE[1] = m_FVCInfo.CtrlDisLeftM.ToString("0.##") + " m";
                    tempEdt.Rows.Add(rowE);

                    rowE = tempEdt.NewRow();
                    rowE[0] = "右帮控制距离";
                    rowE[1] = m_FVCInfo.CtrlDisRightW.ToString("0.##") + " m";
                    tempEdt.Rows.Add(rowE);
                }

                // Each of the two columns gets half the group box width minus 2 pixels, so the
                // pair fits without scroll bars. Example: the box's initial width of 413 gives 413
                // / 2 - 2 = 204 with integer division.
                this.GridViewEPara.DataSource = tempEdt;
                for (int i = 0; i < this.GridViewEPara.Columns.Count; i++)
                {
                    this.GridViewEPara.Columns[i].Width = this.BoxEPara.Width / 2 - 2;
                }
            }
            else if (m_FVCMeaInfo != null)
            {

                // This branch always builds the six common columns whatever the work face type. It
                // uses no manager lookup, and its summary always starts with the influence radius
                // row.
                result = 0;
                SortedList<int, IDrill> tempList = m_FVCMeaInfo.DrillList;
                if (tempList == null || tempList.Count < 1)
                    return;
                DataTable tempdt = new DataTable();
                tempdt.Columns.Add("名称", "".GetType());
                tempdt.Columns.Add("孔径(mm)", "".GetType());
                tempdt.Columns.Add("孔深(m)", "".GetType());
                tempdt.Columns.Add("倾角(°)", "".GetType());
                tempdt.Columns.Add("偏角(°)", "".GetType());
                tempdt.Columns.Add("距底板(m)", "".GetType());

                double maxBoreDepth = 0;
                double minBoreDepth = 9999;
                for (int i = 0; i < tempList.Count; i++)
                {
                    Drill tempDrill = (Drill)tempList.Values[i];
                    if (tempDrill.BoreDepth > maxBoreDepth)
                        maxBoreDepth = tempDrill.BoreDepth;
                    if (tempDrill.BoreDepth < minBoreDepth)
                        minBoreDepth = tempDrill.BoreDepth;
                    result += tempDrill.BoreDepth;
                    DataRow row = tempdt.NewRow();
                    row[0] = tempDrill.BoreName;
                    row[1] = tempDrill.BoreR.ToString("0.##");
                    row[2] = tempDrill.BoreDepth.ToString("0.##");
                    row[3] = tempDrill.BoreQJ.ToString("0.##");
                    string txt = "右";
                    double jj = tempDrill.BoreJJ;
                    if (tempDrill.BoreJJ < 0)
                    {
                        // The negation is applied to a local copy here too, so the drill keeps
                        // its signed angle.
                        jj = -1 * jj;
                        txt = "左";
                    }
                    row[4] = txt + jj.ToString("0.##");
                    row[5] = tempDrill.BoreWZ3.ToString("0.##");
                    tempdt.Rows.Add(row);
                }
                this.GridBorePara.DataSource = tempdt;
                DataTable tempEdt = new DataTable();
                tempEdt.Columns.Add("1", "".GetType());
                tempEdt.Columns.Add("2", "".GetType());

                DataRow row1 = tempEdt.NewRow();
                row1[0] = "钻孔影响半径";
                row1[1] = m_FVCMeaInfo.EffectRadius.ToString("0.##") + " m";
                tempEdt.Rows.Add(row1);

                row1 = tempEdt.NewRow();
                row1[0] = "该循环超前距";
                row1[1] = m_FVCMeaInfo.LimitDis.ToString("0.##") + " m";
                tempEdt.Rows.Add(row1);
                row1 = tempEdt.NewRow();
                row1[0] = "最短投影距离";
                // The shortest projection here is always LimitDis + PerDis from m_FVCMeaInfo.
                row1[1] = (m_FVCMeaInfo.LimitDis + m_FVCMeaInfo.PerDis).ToString("0.##") + " m";
                tempEdt.Rows.Add(row1);
                row1 = tempEdt.NewRow();
                row1[0] = "最长钻孔深度";
                row1[1] = maxBoreDepth.ToString("0.##") + " m";
                tempEdt.Rows.Add(row1);
                row1 = tempEdt.NewRow();
                row1[0] = "最短钻孔深度";
                row1[1] = minBoreDepth.ToString("0.##") + " m";
                tempEdt.Rows.Add(row1);

                row1 = tempEdt.NewRow();
                row1[0] = "钻孔总施工长度";
                row1[1] = result.ToString("0.##") + " m";
                tempEdt.Rows.Add(row1);
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.OpeningWorkFace)
                {
                    row1 = tempEdt.NewRow();
                    row1[0] = "机巷控制距离";
                    row1[1] = m_FVCMeaInfo.CtrlDisLeftM.ToString("0.##") + " m";
                    tempEdt.Rows.Add(row1);

                    row1 = tempEdt.NewRow();
                    row1[0] = "风巷控制距离";
                    row1[1] = m_FVCMeaInfo.CtrlDisRightW.ToString("0.##") + " m";
                    tempEdt.Rows.Add(row1);
                }
                else
                {
                    row1 = tempEdt.NewRow();
                    row1[0] = "左帮控制距离";
                    row1[1] = m_FVCMeaInfo.CtrlDisLeftM.ToString("0.##") + " m";
                    tempEdt.Rows.Add(row1);

                    row1 = tempEdt.NewRow();
                    row1[0] = "右帮控制距离";
                    row1[1] = m_FVCMeaInfo.CtrlDisRightW.ToString("0.##") + " m";
                    tempEdt.Rows.Add(row1);
                }

                this.GridViewEPara.DataSource = tempEdt;
                for (int i = 0; i < this.GridViewEPara.Columns.Count; i++)
                {
                    this.GridViewEPara.Columns[i].Width = this.BoxEPara.Width / 2 - 2;
                }
            }
        }


        /// <summary>
        /// An opening work face has no side view loaded by RefreshPreView, so double-clicking that
        /// pane opens nothing.
        /// </summary>
        private void ctlSPre_DoubleClick(object sender, EventArgs e)
        {
            if (m_WorkFace.WorkFaceType != EnumWorkFaceType.OpeningWorkFace)
                ModiView(EnumDrawingViewType.SmView);
        }

        private void BtDaYang_Click(object sender, EventArgs e)
        {
            if (m_ViewLoader != null)
            {
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }
    }
}
