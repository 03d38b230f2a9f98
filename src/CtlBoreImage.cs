/*
 * Builds the bore-arrangement sheet for one work face on a FlexCell grid, and lets the user edit,
 * export, preview and print it. A constructor takes either a design record (FVCInfo) or a test
 * record (FVCMeaInfo), and only that one is non-null, so every later step branches on it in that
 * order. The constructor first loads the template and writes the title. It then places preview
 * images of the drawing's views in fixed anchor cells, appends the drill table and summary rows,
 * and on tunnelling faces removes the section-view block. Double-clicking an image cell calls
 * ModiView, which swaps the grid for an OIMSViewLoader editor in the second split panel. The back
 * button refreshes the edited preview and restores the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using FlexCell;

namespace IXVOTEC.OIMS.Drawing
{
    public partial class CtlBoreImage : UserControl
    {
        // 模板文件名称
        private const string CTableName = "预测校检钻孔布置图模版.xml";
        // 模板图片存储路径
        private const string CFilePath = @"D:\MSRP\MSRP2007\Bin\";

        //工作页中各部分位置信息
        #region
        //标题行列
        private const int CHeadRow = 1;
        /// <summary>
        /// Title text goes in row 1, column 1, and the date in column 8 of the same row;
        /// FunLoadTemplate writes both.
        /// </summary>
        private const int CHeadCol = 1;
        //时间列
        private const int CHeadTimeCol = 8;

        //图形行列
        private const int CCutImageRow = 3;
        /// <summary>
        /// Anchor cells for the three preview images: the cut view at (3,1), the plan view at (3,5)
        /// and the section view at (16,1). BoreImageGrid_DoubleClick matches the active cell
        /// against these exact coordinates, so the anchor must be the top-left cell of any merged
        /// image area.
        /// </summary>
        private const int CCutImageCol = 1;
        private const int CPlatImageRow = 3;
        private const int CPlatImageCol = 5;
        private const int CSecImageRow = 16;
        private const int CSecImageCol = 1;

        //钻孔表格
        private const int CBoreNameRow = 29;
        /// <summary>
        /// Row 29 holds the drill table's column headings and drill rows start at 30. Summary and
        /// remark rows come after the last drill row, so their positions depend on the drill count.
        /// </summary>
        private const int CFirstBoreRow = 30;
        private const int CTableCol = 8;
        #endregion

        //钻孔剖面图的大小
        #region
        private const int CBoreImageWidth = 360;
        /// <summary>
        /// Every preview is passed through OIMSAPI.ZoomToImage with these two numbers, height first
        /// and then width, both when first placed and when refreshed in FunUpdateImage.
        /// </summary>
        private const int CBoreImageHeight = 260;
        #endregion
        //钻孔剖面图在工作页的key
        #region
        private const string CCutImageKey = "CutView";
        /// <summary>
        /// These keys name images in BoreImageGrid.Images and are also given to Cell.SetImage.
        /// Export looks images up by the same keys, so renaming one means changing every lookup.
        /// </summary>
        private const string CPlatImageKey = "PlatView";
        private const string CSecImageKey = "SecView";
        #endregion

        //当前绘制页
        private OIMSViewLoader m_ViewLoader;
        // 工作面信息
        private IWorkFace m_WorkFace = null;
        //当前绘制对象的类型
        private EnumDrawingViewType m_ViewType = (EnumDrawingViewType)255;

        //钻孔施工队
        private FVCInfo m_FVCInfo = null;
        //钻孔测试施工队
        private FVCMeaInfo m_FVCMeaInfo = null;

        //是否删除了部分图片Cell，如果删除了部分图片Cell则不导出侧视图
        private bool m_DelSecImageCell = false;
        //工作页名称
        private string m_strName = "";

        #region 构造函数

        #region 初始化函数
        // 初始化模式
        #region
        public CtlBoreImage()
        {
            // Builds only the designer layout. No template is loaded and both info fields stay
            // null, so ModiView and BtBackView return without doing anything.
            InitializeComponent();
        }

        /// <summary>
        ///构造函数 钻孔施工队
        /// </summary>
        public CtlBoreImage(IWorkFace pWorkFace, FVCInfo pFVCInfo)
        {
            // Stores the design record and the work face before any Fun* call, because every
            // helper reads these fields rather than taking parameters.
            InitializeComponent();
            m_FVCInfo = pFVCInfo;
            m_WorkFace = pWorkFace;

            // The order matters. The images and the drill table are written at fixed template rows
            // first, and only then is the section block removed on tunnelling faces. Merging
            // earlier would leave the table at rows that no longer match CFirstBoreRow. A template
            // load failure stops everything after this point.
            if (!FunLoadTemplate()) return;
            FunAddBoreImage();
            FunAddBoreInfo();
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.TunnellingFace)
            {
                // Tunnelling faces get no section image (FunAddBoreImage skips it for them), so
                // its cell block is removed here.
                FunMergeSecImageCell();
            }
        }
        /// <summary>
        /// 构造函数 钻孔测试队
        /// </summary>
        /// <param name="pWorkFace"></param>
        /// <param name="pFVCMeaInfo"></param>
        public CtlBoreImage(IWorkFace pWorkFace, FVCMeaInfo pFVCMeaInfo)
        {
            // Test-record variant; m_FVCInfo stays null, so every helper takes its m_FVCMeaInfo
            // branch.
            InitializeComponent();
            m_FVCMeaInfo = pFVCMeaInfo;
            m_WorkFace = pWorkFace;

            if (!FunLoadTemplate()) return;
            FunAddBoreImage();
            FunAddBoreInfo();
            // The DrillCrem measure type keeps the section block even on a tunnelling face. This
            // matches FunAddBoreImage, which places the section image in that case.
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.TunnellingFace && m_FVCMeaInfo.MeasureType != EnumBoreMeaType.DrillCrem)
            {
                FunMergeSecImageCell();
            }
        }
        /// <summary>
        /// 合并侧视图组合的Cell
        /// </summary>
        private void FunMergeSecImageCell()
        {
            // Covers rows 16 to 28 (16+12) and columns 1 to 8 (1+7), which is the whole
            // section-image area just above the drill header at row 29.
            FlexCell.Range cRange = BoreImageGrid.Range(CSecImageRow, CSecImageCol, CSecImageRow + 12, CSecImageCol + 7);
            cRange.Locked = false;
            cRange.Merge();
            // The range is unlocked before merging and deleting so the locked flag does not stand
            // in the way of the structural change.
            cRange.DeleteByRow();
            // Once this flag is set, double-clicking the section anchor does nothing and export no
            // longer writes the section image file.
            m_DelSecImageCell = true;
        }
        #endregion
        #endregion

        #region 加载模板
        /// <summary>
        /// 加载模板文件
        /// </summary>
        /// <returns></returns>
        private bool FunLoadTemplate()
        {
            // Returns false, without rethrowing, on any exception or when the template cannot be
            // loaded; the constructors then leave the grid as it is.
            try
            {
                //加载模板
                if (!OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(BoreImageGrid, CTableName))
                {
                    // The template is fetched by the file name in CTableName through
                    // OIMSOutburstSheetUtil and loaded straight into BoreImageGrid.
                    MessageBox.Show("没找到表");
                    return false;
                }

                //替换表头
                string strLabel = "";
                // The title is built as the work face name, then a purpose word chosen by
                // BoreUseType, then a fixed suffix. YuCe selects the first word and every other
                // value selects the second.
                if (m_FVCInfo != null)
                {
                    if (m_FVCInfo.BoreUseType == EnumBoreUseType.YuCe) strLabel = "预测";
                    else strLabel = "效检";
                    strLabel = m_WorkFace.WorkFaceName + strLabel + "钻孔布置图";
                    Cell nCell = BoreImageGrid.Cell(CHeadRow, CHeadCol);
                    nCell.Text = strLabel;
                    nCell = BoreImageGrid.Cell(CHeadRow, CHeadTimeCol);
                    // The date cell shows GaugerDate with only its short date part, formatted by
                    // the current culture.
                    nCell.Text = m_FVCInfo.GaugerDate.ToShortDateString();
                    // m_strName is the title plus the date text just written. BtExportGrid_Click
                    // uses it as the default file name and in the dialog title.
                    m_strName = strLabel + nCell.Text;
                }
                else if (m_FVCMeaInfo != null)
                {
                    // Same layout as the design branch. ChouFang selects one word and every other
                    // BoreUseType selects the other.
                    if (m_FVCMeaInfo.BoreUseType == EnumBoreUseType.ChouFang) strLabel = "抽放";
                    else strLabel = "排放";
                    strLabel = m_WorkFace.WorkFaceName + strLabel + "钻孔布置图";
                    Cell nCell = BoreImageGrid.Cell(CHeadRow, CHeadCol);
                    nCell.Text = strLabel;
                    nCell = BoreImageGrid.Cell(CHeadRow, CHeadTimeCol);
                    nCell.Text = m_FVCMeaInfo.GaugerDate.ToShortDateString();
                    m_strName = strLabel + nCell.Text;
                }
                //隐藏行列
                BoreImageGrid.Column(0).Visible = false;
                // Row 0 and column 0 are hidden here, which is why every layout constant counts
                // from 1.
                BoreImageGrid.Row(0).Visible = false;
            }
            catch
            {
                // Any exception while writing the title, including a null work face, is reported
                // only through the false return.
                return false;
            }
            return true;
        }
        #endregion

        #region 添加钻孔表信息
        /// <summary>
        /// 添加钻孔基本信息
        /// </summary>
        /// <returns></returns>
        private bool FunAddBoreInfo()
        {
            // Writes one row per drill, then summary rows whose labels and values each span two
            // merged columns (1-2, 3-4, 5-6, 7-8), then a remark block. Every cell written is
            // locked.
            try
            {
                //设计参数
                if (m_FVCInfo != null)
                {
                    SortedList<int, IDrill> cDrillList = m_FVCInfo.DrillList;
                    // An empty or null drill list returns true before any row is appended, so no
                    // summary or remark rows appear either.
                    if (cDrillList == null || cDrillList.Count < 1) return true;
                    //求出左右
                    double dMaxDepth = 0;//钻孔最大深度
                    // The minimum starts at 1000, so any drill shallower than that replaces it.
                    // With depths 40, 55 and 60, the maximum ends at 60 and the minimum at 40.
                    double dMinDepth = 1000;
                    double dDrillCodeLen = 0;

                    for (int i = 0; i < cDrillList.Count; i++)
                    {
                        IDrill cDrill = cDrillList.Values[i];
                        // FunAddNewRow appends at the end of the grid, but the drill is written at
                        // CFirstBoreRow + i. The two match only if the loaded template ends
                        // exactly at row 29.
                        FunAddNewRow();
                        if (cDrill.BoreDepth > dMaxDepth) dMaxDepth = cDrill.BoreDepth;
                        if (cDrill.BoreDepth < dMinDepth) dMinDepth = cDrill.BoreDepth;
                        dDrillCodeLen += cDrill.BoreDepth;

                        Cell nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 1);
                        nCell.Text = cDrill.BoreName;
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 2);
                        nCell.Text = cDrill.BoreR.ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 3);
                        nCell.Text = cDrill.BoreDepth.ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 4);
                        nCell.Text = cDrill.BoreQJ.ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 5);
                        // The sign of BoreJJ picks the side prefix and the shown number is its
                        // absolute value. For example, -3.5 gives 左3.5, 2 gives 右2, and 0 gives
                        // just 0 with no prefix.
                        string strLeft = "右";
                        if (cDrill.BoreJJ < 0)
                        {
                            strLeft = "左";
                            // Only the displayed text is unsigned; the drill object keeps its sign.
                        }
                        else if (cDrill.BoreJJ == 0) strLeft = "";
                        // "0.##" keeps at most two decimals and drops trailing zeros: 2.456 shows
                        // as 2.46 and 3.0 as 3.
                        nCell.Text = strLeft + Math.Abs(cDrill.BoreJJ).ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 6);
                        nCell.Text = cDrill.BoreWZ3.ToString("0.##");
                        nCell.Locked = true;
                        // Non-tunnelling faces fill column 7 from BoreWZ1 and column 8 from
                        // ViewPoint. Column 7 reuses the side prefix taken from BoreJJ rather than
                        // from BoreWZ1's own sign.
                        if (m_WorkFace.WorkFaceType != EnumWorkFaceType.TunnellingFace)
                        {
                            nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 7);
                            nCell.Text = strLeft + Math.Abs(cDrill.BoreWZ1).ToString("0.##");
                            nCell.Locked = true;

                            nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 8);
                            nCell.Text = cDrill.ViewPoint.ToString("0.##");
                            nCell.Locked = true;
                        }
                        else
                        {
                            // On tunnelling faces, the first drill alone decides the header text
                            // of columns 7 and 8. MTunnDirection 0 picks one heading and any other
                            // value picks the other; later drills do not change it.
                            if (i == 0)
                            {
                                nCell = BoreImageGrid.Cell(CBoreNameRow, 7);

                                if (cDrill.MTunnDirection == 0)
                                {
                                    nCell.Text = "距机巷(m)";
                                }
                                else
                                {
                                    nCell.Text = "距风巷(m)";
                                }
                                nCell = BoreImageGrid.Cell(CBoreNameRow, 8);
                                nCell.Text = "孔间距(m)";
                            }
                            nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 7);
                            nCell.Text = cDrill.BoreWZ4.ToString("0.##");
                            nCell.Locked = true;
                            nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 8);
                            nCell.Text = cDrill.BoreSpace.ToString("0.##");
                            nCell.Locked = true;
                        }
                    }
                    // From here on, each row is appended first and then addressed as Rows - 1, so
                    // these rows follow the last drill no matter how many drills there are.
                    FunAddNewRow();
                    FlexCell.Range cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    Cell mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                    mCell.Text = "最深钻孔(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                    mCell.Text = dMaxDepth.ToString("0.##");
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                    mCell.Text = "最短钻孔(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                    mCell.Text = dMinDepth.ToString("0.##");
                    mCell.Locked = true;

                    // The row of left and right control distances appears only for non-tunnelling
                    // faces, so tunnelling sheets have one summary row fewer.
                    if (m_WorkFace.WorkFaceType != EnumWorkFaceType.TunnellingFace)
                    {
                        FunAddNewRow();
                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                        mCell.Text = "左帮控制距离(米)";
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                        mCell.Text = m_FVCInfo.CtrlDisLeftM.ToString("0.##");
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                        mCell.Text = "右帮控制距离(米)";
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                        mCell.Text = m_FVCInfo.CtrlDisRightW.ToString("0.##");
                        mCell.Locked = true;
                    }

                    // Cycle lead distance (LimitDis) and allowed advance per cycle (PerDis) are
                    // always written for design records.
                    FunAddNewRow();
                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                    mCell.Text = "循环超前距(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                    mCell.Text = m_FVCInfo.LimitDis.ToString("0.##");
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                    mCell.Text = "循环允许进尺(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                    mCell.Text = m_FVCInfo.PerDis.ToString("0.##");
                    mCell.Locked = true;

                    // The total is the sum of the drill depths and the count is the list size.
                    // With depths 40, 55 and 60 this row shows 155 and 3.
                    FunAddNewRow();
                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                    mCell.Text = "钻孔总施工长度(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                    mCell.Text = dDrillCodeLen.ToString("0.##");
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                    mCell.Text = "钻孔个数";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                    mCell.Text = cDrillList.Count.ToString();
                    mCell.Locked = true;

                    #region 备注信息
                    // Three rows are appended, then merged in two parts: columns 1-2 across rows
                    // Rows-3 to Rows-1 for the label, and columns 3-8 for the Measure text.
                    FunAddNewRow();
                    FunAddNewRow();
                    FunAddNewRow();

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 3, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 3, 1);
                    mCell.Text = "钻孔施工异常情况";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 3, 3, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 3, 3);
                    mCell.Text = m_FVCInfo.Measure;
                    mCell.Locked = true;
                    #endregion
                }
                //测试参数
                else if (m_FVCMeaInfo != null)
                {
                    // Test-record branch. The drill table matches the design branch in columns 1
                    // to 6, but the summary rows depend on MeaPosition and HasBoreFy.
                    SortedList<int, IDrill> cDrillList = m_FVCMeaInfo.DrillList;
                    if (cDrillList == null || cDrillList.Count < 1) return true;
                    //求出左右
                    double dMaxDepth = 0;//钻孔最大深度
                    double dMinDepth = 1000;
                    double dDrillCodeLen = 0;

                    // Columns 7 and 8 of the heading row are blanked because test records fill no
                    // values in those columns.
                    Cell nCell = BoreImageGrid.Cell(CBoreNameRow, 7);
                    nCell.Text = "";
                    nCell = BoreImageGrid.Cell(CBoreNameRow, 8);
                    nCell.Text = "";
                    for (int i = 0; i < cDrillList.Count; i++)
                    {
                        IDrill cDrill = cDrillList.Values[i];
                        FunAddNewRow();
                        if (cDrill.BoreDepth > dMaxDepth) dMaxDepth = cDrill.BoreDepth;
                        if (cDrill.BoreDepth < dMinDepth) dMinDepth = cDrill.BoreDepth;
                        dDrillCodeLen += cDrill.BoreDepth;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 1);
                        nCell.Text = cDrill.BoreName;
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 2);
                        nCell.Text = cDrill.BoreR.ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 3);
                        nCell.Text = cDrill.BoreDepth.ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 4);
                        nCell.Text = cDrill.BoreQJ.ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 5);
                        string strLeft = "右";
                        if (cDrill.BoreJJ < 0)
                        {
                            strLeft = "左";
                            // The value is shown unsigned; the drill object keeps its sign.
                        }
                        else if (cDrill.BoreJJ == 0) strLeft = "";
                        nCell.Text = strLeft + Math.Abs(cDrill.BoreJJ).ToString("0.##");
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 6);
                        nCell.Text = cDrill.BoreWZ3.ToString("0.##");
                        nCell.Locked = true;

                        // Columns 7 and 8 are locked but left empty, so each drill row still
                        // presents eight uniform cells.
                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 7);
                        nCell.Locked = true;

                        nCell = BoreImageGrid.Cell(CFirstBoreRow + i, 8);
                        nCell.Locked = true;
                    }

                    FunAddNewRow();
                    FlexCell.Range cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    Cell mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                    mCell.Text = "最深钻孔(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                    mCell.Text = dMaxDepth.ToString("0.##");
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                    mCell.Text = "最短钻孔(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                    mCell.Text = dMinDepth.ToString("0.##");
                    mCell.Locked = true;

                    if (m_WorkFace.WorkFaceType != EnumWorkFaceType.TunnellingFace)
                    {
                        FunAddNewRow();
                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                        mCell.Text = "左帮控制距离(米)";
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                        mCell.Text = m_FVCMeaInfo.CtrlDisLeftM.ToString("0.##");
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                        mCell.Text = "右帮控制距离(米)";
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                        mCell.Text = m_FVCMeaInfo.CtrlDisRightW.ToString("0.##");
                        mCell.Locked = true;
                    }
                    // The cycle-distance row appears only when MeaPosition is CutHole or
                    // TunnTable.
                    if (m_FVCMeaInfo.MeaPosition == EnumMeaPosition.CutHole || m_FVCMeaInfo.MeaPosition == EnumMeaPosition.TunnTable)
                    {
                        FunAddNewRow();
                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                        mCell.Text = "循环超前距(米)";
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                        mCell.Text = m_FVCMeaInfo.LimitDis.ToString("0.##");
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                        mCell.Text = "循环允许进尺(米)";
                        mCell.Locked = true;

                        cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                        cRange.Merge();
                        mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                        mCell.Text = m_FVCMeaInfo.PerDis.ToString("0.##");
                        mCell.Locked = true;
                    }

                    FunAddNewRow();
                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                    mCell.Text = "钻孔总施工长度(米)";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 4);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);
                    mCell.Text = dDrillCodeLen.ToString("0.##");
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 5, BoreImageGrid.Rows - 1, 6);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 5);
                    mCell.Text = "钻场参数";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 7, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 7);
                    // Without a bore field a fixed text is shown. Otherwise depth, width and
                    // height are joined with ×, using each value's default ToString, so 4, 3 and
                    // 2.5 show as 4×3×2.5 without "0.##" formatting.
                    if (!m_FVCMeaInfo.HasBoreFy) mCell.Text = "没有钻场";
                    else mCell.Text = m_FVCMeaInfo.BoreFyDepth + "×" + m_FVCMeaInfo.BoreFyWidth + "×" + m_FVCMeaInfo.BoreFyHeight;
                    mCell.Locked = true;


                    FunAddNewRow();
                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 1);
                    mCell.Text = "措施执行位置";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 1, 3, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 1, 3);

                    // On tunnelling faces the position word comes from MeaPosition. A side suffix
                    // is added only for MTunn and FTunn when a bore field exists. Positions not
                    // listed leave both parts empty, so the cell shows nothing.
                    if (m_WorkFace.WorkFaceType == EnumWorkFaceType.TunnellingFace)
                    {
                        string strPostion = "";
                        string strLeft = "";
                        switch (m_FVCMeaInfo.MeaPosition)
                        {
                            case EnumMeaPosition.CutHole: strPostion = "切割巷"; break;
                            case EnumMeaPosition.MTunn:
                                strPostion = "机巷";
                                if (m_FVCMeaInfo.HasBoreFy)
                                {
                                    if (m_FVCMeaInfo.BoreFyIsLeft) strLeft = "左帮";
                                    else strLeft = "右帮";
                                }
                                break;
                            case EnumMeaPosition.FTunn: 
                                strPostion = "风巷";
                                if (m_FVCMeaInfo.HasBoreFy)
                                {
                                    if (m_FVCMeaInfo.BoreFyIsLeft) strLeft = "左帮";
                                    else strLeft = "右帮";
                                }
                                break;
                        }
                        mCell.Text = strPostion + strLeft;
                    }
                    else
                    {
                        // Non-tunnelling faces always use one fixed position word, plus the
                        // bore-field side when HasBoreFy is true.
                        string strPostion = "施工巷";
                        string strLeft = "";
                        if (m_FVCMeaInfo.HasBoreFy)
                        {
                            if (m_FVCMeaInfo.BoreFyIsLeft) strLeft = "左帮";
                            else strLeft = "右帮";
                        }
                        mCell.Text = strPostion+strLeft;
                    }
                    mCell.Locked = true;
                    #region 备注信息
                    // The remark block here is two rows, one fewer than in the design branch, with
                    // ReMark spanning columns 3 to 8.
                    FunAddNewRow();
                    FunAddNewRow();

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 2, 1, BoreImageGrid.Rows - 1, 2);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 2, 1);
                    mCell.Text = "措施执行情况";
                    mCell.Locked = true;

                    cRange = BoreImageGrid.Range(BoreImageGrid.Rows - 2, 3, BoreImageGrid.Rows - 1, 8);
                    cRange.Merge();
                    mCell = BoreImageGrid.Cell(BoreImageGrid.Rows - 2, 3);
                    mCell.Text = m_FVCMeaInfo.ReMark;
                    mCell.Locked = true;
                    #endregion
                }
            }
            catch
            {
                // An exception stops filling partway, and rows already appended stay in the grid.
                return false;
            }
            return true;
        }
        /// <summary>
        /// 插入一个新行并修改格式
        /// </summary>
        private void FunAddNewRow()
        {
            // The old Rows count is the index of the row about to be added, because rows are
            // numbered from 0. It is used to format columns 1 to 8 of that new row.
            int i = BoreImageGrid.Rows;
            BoreImageGrid.Rows++;
            BoreImageGrid.Row(BoreImageGrid.Rows - 1).Height = CFirstBoreRow;
            FlexCell.Range cRange = BoreImageGrid.Range(i, 1, i, 8);
            // Each new row gets font size 14, thin inside and outside borders and centred text, so
            // later merges inherit a uniform look.
            cRange.FontSize = 14;
            cRange.set_Borders(FlexCell.EdgeEnum.Outside, FlexCell.LineStyleEnum.Thin);
            cRange.set_Borders(FlexCell.EdgeEnum.Inside, FlexCell.LineStyleEnum.Thin);
            cRange.Alignment = AlignmentEnum.CenterCenter;
        }
        #endregion

        #region 添加钻孔图片
        /// <summary>
        /// 添加钻孔图片
        /// </summary>
        /// <returns></returns>
        private bool FunAddBoreImage()
        {
            // For each view type, this takes the drawing's preview, scales it, adds it to the
            // grid's images under its key if that key is still free, and points the anchor cell at
            // it with a white background. An exception in a branch returns false and leaves any
            // remaining images unplaced.
            if (m_FVCInfo != null)
            {
                try
                {
                    System.Drawing.Image mImage = m_FVCInfo.OIMSDrawing.GetView(EnumDrawingViewType.ePlanViewCut).PreView;
                    mImage = OIMSAPI.ZoomToImage(CBoreImageHeight, CBoreImageWidth, mImage);
                    FlexCell.Image nImage = BoreImageGrid.Images.Item(CCutImageKey);
                    // An image already stored under the key is not replaced here; only
                    // FunUpdateImage swaps images. The cell is still pointed at the key.
                    if (nImage == null) BoreImageGrid.Images.Add(mImage, CCutImageKey);

                    Cell nCell = BoreImageGrid.Cell(CCutImageRow, CCutImageCol);
                    nCell.Alignment = AlignmentEnum.GeneralCenter;
                    nCell.SetImage(CCutImageKey);
                    nCell.BackColor = Color.White;

                    mImage = m_FVCInfo.OIMSDrawing.GetView(EnumDrawingViewType.ePlanViewOl).PreView;
                    mImage = OIMSAPI.ZoomToImage(CBoreImageHeight, CBoreImageWidth, mImage);
                    nImage = BoreImageGrid.Images.Item(CPlatImageKey);
                    if (nImage == null) BoreImageGrid.Images.Add(mImage, CPlatImageKey);

                    nCell = BoreImageGrid.Cell(CPlatImageRow, CPlatImageCol);
                    nCell.Alignment = AlignmentEnum.GeneralCenter;
                    nCell.SetImage(CPlatImageKey);
                    nCell.BackColor = Color.White;

                    // The section preview is placed only on non-tunnelling faces, which matches
                    // the constructor removing the section block on tunnelling faces.
                    if (m_WorkFace.WorkFaceType != EnumWorkFaceType.TunnellingFace)
                    {
                        mImage = m_FVCInfo.OIMSDrawing.GetView(EnumDrawingViewType.eSectionView).PreView;
                        mImage = OIMSAPI.ZoomToImage(CBoreImageHeight, CBoreImageWidth, mImage);
                        nImage = BoreImageGrid.Images.Item(CSecImageKey);
                        if (nImage == null) BoreImageGrid.Images.Add(mImage, CSecImageKey);

                        nCell = BoreImageGrid.Cell(CSecImageRow, CSecImageCol);
                        nCell.Alignment = AlignmentEnum.GeneralCenter;
                        nCell.SetImage(CSecImageKey);
                        nCell.BackColor = Color.White;
                    }
                }
                catch
                {
                    return false;
                }
            }
            else if (m_FVCMeaInfo != null)
            {
                try
                {
                    System.Drawing.Image mImage = m_FVCMeaInfo.OIMSDrawing.GetView(EnumDrawingViewType.ePlanViewCut).PreView;
                    mImage = OIMSAPI.ZoomToImage(CBoreImageHeight, CBoreImageWidth, mImage);
                    FlexCell.Image nImage = BoreImageGrid.Images.Item(CCutImageKey);
                    if (nImage == null) BoreImageGrid.Images.Add(mImage, CCutImageKey);

                    Cell nCell = BoreImageGrid.Cell(CCutImageRow, CCutImageCol);
                    nCell.Alignment = AlignmentEnum.GeneralCenter;
                    nCell.SetImage(CCutImageKey);
                    nCell.BackColor = Color.White;

                    mImage = m_FVCMeaInfo.OIMSDrawing.GetView(EnumDrawingViewType.ePlanViewOl).PreView;
                    mImage = OIMSAPI.ZoomToImage(CBoreImageHeight, CBoreImageWidth, mImage);
                    nImage = BoreImageGrid.Images.Item(CPlatImageKey);
                    if (nImage == null) BoreImageGrid.Images.Add(mImage, CPlatImageKey);

                    nCell = BoreImageGrid.Cell(CPlatImageRow, CPlatImageCol);
                    nCell.Alignment = AlignmentEnum.GeneralCenter;
                    nCell.SetImage(CPlatImageKey);
                    nCell.BackColor = Color.White;

                    // Test records also place the section preview for DrillCrem on tunnelling
                    // faces, the same case in which the constructor keeps the section block.
                    if (m_WorkFace.WorkFaceType != EnumWorkFaceType.TunnellingFace || m_FVCMeaInfo.MeasureType == EnumBoreMeaType.DrillCrem)
                    {
                        mImage = m_FVCMeaInfo.OIMSDrawing.GetView(EnumDrawingViewType.eSectionView).PreView;
                        mImage = OIMSAPI.ZoomToImage(CBoreImageHeight, CBoreImageWidth, mImage);
                        nImage = BoreImageGrid.Images.Item(CSecImageKey);
                        if (nImage == null) BoreImageGrid.Images.Add(mImage, CSecImageKey);

                        nCell = BoreImageGrid.Cell(CSecImageRow, CSecImageCol);
                        nCell.Alignment = AlignmentEnum.GeneralCenter;
                        nCell.SetImage(CSecImageKey);
                        nCell.BackColor = Color.White;
                    }
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="pType"></param>
        /// <param name="pImage"></param>
        /// <returns></returns>
        private bool FunUpdateImage(EnumDrawingViewType pType, System.Drawing.Image pImage)
        {
            // Maps the view type to its anchor cell and key, scales the new image, then replaces
            // any stored image under that key by removing and re-adding it, and reattaches the key
            // to the cell. Returns true unless an exception is thrown.
            int nRow=0;
            int nCol=0;
            string nKey="";

            switch(pType)
            {
                case EnumDrawingViewType.ePlanViewCut:
                    nRow = CCutImageRow;
                    nCol = CCutImageCol;
                    nKey = CCutImageKey;
                    break;
                case EnumDrawingViewType.ePlanViewOl:
                    nRow = CPlatImageRow;
                    nCol = CPlatImageCol;
                    nKey = CPlatImageKey;
                    break;
                case EnumDrawingViewType.eSectionView:
                    nRow = CSecImageRow;
                    nCol = CSecImageCol;
                    nKey = CSecImageKey;
                    break;
            }
            FlexCell.Image nImage=BoreImageGrid.Images.Item(nKey);
            pImage = OIMSAPI.ZoomToImage(CBoreImageHeight,CBoreImageWidth,pImage);
            if (nImage == null) BoreImageGrid.Images.Add(pImage, nKey);
            else
            {
                // The existing entry is removed before adding, so only one image stays under the
                // key.
                BoreImageGrid.Images.Remove(nKey);
                BoreImageGrid.Images.Add(pImage, nKey);
            }
            Cell nCell = BoreImageGrid.Cell(nRow, nCol);
            nCell.SetImage(nKey);
            return true;
        }
        #endregion
        #endregion
        #region 工作页操作

        /// <summary>
        /// 双击触发修改图片
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void BoreImageGrid_DoubleClick(object Sender,EventArgs e)
        {
            // Exact row and column matches decide which view to open. A double-click on any other
            // cell, including inside a merged image area away from its anchor, does nothing.
            Cell cCell = BoreImageGrid.ActiveCell;
            if (cCell.Row == CCutImageRow && cCell.Col == CCutImageCol)
            {
                ModiView(EnumDrawingViewType.ePlanViewCut);
            }
            if (cCell.Row == CPlatImageRow && cCell.Col == CPlatImageCol)
            {
                ModiView(EnumDrawingViewType.ePlanViewOl);
            }
            // Once the section block has been removed, its old coordinates belong to other
            // content, so the flag stops a double-click there from opening the section view.
            if (cCell.Row == CSecImageRow && cCell.Col == CSecImageCol && !m_DelSecImageCell)
            {
                ModiView(EnumDrawingViewType.eSectionView);
            }
        }

        /// <summary>
        /// 加载当前绘制的矿图进行编辑
        /// </summary>
        /// <param name="ViewType"></param>
        public void ModiView(EnumDrawingViewType ViewType)
        {
            // m_ViewType is stored first so BtBackView later knows which preview to refresh. The
            // method returns early when neither record is set.
            m_ViewType = ViewType;
            IOIMSDrawing  cDrawing;
            if (m_FVCInfo != null)
            {
                cDrawing = m_FVCInfo.OIMSDrawing;
            }
            else if (m_FVCMeaInfo != null)
            {
                 cDrawing = m_FVCMeaInfo.OIMSDrawing;
            }
            else return;
            IViewBase cView = cDrawing .GetView(ViewType);
            // The previous loader is told to dispose its control before a new one is made. Then
            // every control left in Panel2 is disposed, and each Dispose takes it out of the
            // collection, which is what ends the do-while loop.
            if (m_ViewLoader != null)
            {
                m_ViewLoader.DisposeControl();
            }

            if (splitContainer1.Panel2.Controls.Count > 0)
            {
                do
                {
                    splitContainer1.Panel2.Controls[0].Dispose();
                } while (splitContainer1.Panel2.Controls.Count > 0);
            }
            m_ViewLoader = new OIMSViewLoader();
            m_ViewLoader.InitParameter(cDrawing, cView);
            if (m_FVCInfo != null)
            {
                // The record is passed by ref, so the loader can change the instance this control
                // holds. Later previews and exports then read from whatever it leaves there.
                m_ViewLoader.LoadFVCDrillInput(ref m_FVCInfo);
            }
            else if (m_FVCMeaInfo != null)
            {
                m_ViewLoader.LoadFVCMeaDrillInput(ref m_FVCMeaInfo);
            }
            m_ViewLoader.Dock = DockStyle.Fill;

            splitContainer1.Panel2.Controls.Add(m_ViewLoader);
            // The editor and its map toolbar become visible, and the grid and its toolbar are
            // hidden. BtBackView_Click restores all four settings.
            MapViewTrip.Visible = true;
            ToolGrid.Visible = false;
            splitContainer1.Panel1Collapsed = true;
            splitContainer1.Panel2Collapsed = false;
        }

        #region 绘图窗口中的ToolStrip

        /// <summary>
        /// 保存图形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtSaveImg_Click(object sender, EventArgs e)
        {
            // Every map-toolbar handler checks m_ViewLoader for null, since the loader exists only
            // after the first ModiView.
            if (m_ViewLoader != null)
                m_ViewLoader.CsToolDrawingEdit.SaveView();
        }
        /// <summary>
        /// 平移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtToolPan_Click(object sender, EventArgs e)
        {
            // Pan, ZoomIn and ZoomOut are handed straight to the loader's CsToolEleDrawing tool.
            if (m_ViewLoader != null) m_ViewLoader.CsToolEleDrawing.Pan();
        }
        /// <summary>
        /// 放大
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtToolZoomIn_Click(object sender, EventArgs e)
        {
            if (m_ViewLoader != null) m_ViewLoader.CsToolEleDrawing.ZoomIn();
        }
        /// <summary>
        /// 缩小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtToolZoomOut_Click(object sender, EventArgs e)
        {
            if (m_ViewLoader != null) m_ViewLoader.CsToolEleDrawing.ZoomOut();
        }
        /// <summary>
        /// 返回到列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtBackView_Click(object sender, EventArgs e)
        {
            // Reads the preview of the view last opened and copies it into the grid through
            // FunUpdateImage. m_ViewType has already been set by then, because this button sits on
            // MapViewTrip, which stays hidden until ModiView shows it.
            System.Drawing.Image mImage;
            if (m_FVCInfo != null)
            {
                mImage = m_FVCInfo.OIMSDrawing.GetView(m_ViewType).PreView;
            }
            else if (m_FVCMeaInfo != null)
            {
                mImage = m_FVCMeaInfo.OIMSDrawing.GetView(m_ViewType).PreView;
            }
            else return;
            FunUpdateImage(m_ViewType, mImage);
            // Panel2 is collapsed before Panel1 is expanded, reversing ModiView. The editor
            // control is kept in Panel2 until the next ModiView disposes it.
            splitContainer1.Panel2Collapsed = true;
            splitContainer1.Panel1Collapsed = false;
            ToolGrid.Visible = true;
            MapViewTrip.Visible = false;
        }
        #endregion

        /// <summary>
        /// The chosen filter decides the format: index 1 writes Excel and also saves the preview
        /// images as separate BMP files, and any other index writes PDF. Cancelling the dialog
        /// returns at once, and any exception is swallowed without a message.
        /// </summary>
        private void BtExportGrid_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog cExcelDialog = new SaveFileDialog();
                cExcelDialog.CheckFileExists = false;
                cExcelDialog.Filter = "Excel文件(*.xls)|*.xls|Adobe PDF文件(*.pdf)|*.pdf";
                cExcelDialog.FilterIndex = 1;
                cExcelDialog.FileName = m_strName;
                cExcelDialog.Title = "导出" + m_strName;
                if (cExcelDialog.ShowDialog() != DialogResult.OK) return;

                string strFileName = cExcelDialog.FileName;
                System.IO.FileInfo fInfo = new System.IO.FileInfo(strFileName);
                string strDir = fInfo.DirectoryName;

                // The last four characters of the file name are dropped to remove the extension.
                // For example, D:\out\a.xls gives D:\out\a, and the image files then become
                // D:\out\a followed by a view suffix and .bmp.
                string strCutName = strDir + "\\" + fInfo.Name.Substring(0, fInfo.Name.Length - 4);

                // FilterIndex is 1-based, so 1 is the first filter entry, the Excel one.
                if (cExcelDialog.FilterIndex == 1)
                {
                    try
                    {
                        //存储图片
                        FlexCell.Image nImage=BoreImageGrid.Images.Item(CCutImageKey);
                        if (nImage != null) nImage.SaveAs(strCutName + "断面图.bmp", System.Drawing.Imaging.ImageFormat.Bmp);

                        nImage = BoreImageGrid.Images.Item(CPlatImageKey);
                        if (nImage != null) nImage.SaveAs(strCutName + "平面图.bmp", System.Drawing.Imaging.ImageFormat.Bmp);

                        // The section image is not saved once its cell block has been removed from
                        // the sheet.
                        if (!m_DelSecImageCell)
                        {
                            nImage = BoreImageGrid.Images.Item(CSecImageKey);
                            if (nImage != null) nImage.SaveAs(strCutName + "侧视图.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                        }
                    }
                    catch
                    {
                        //忽略图片问题
                    }

                    // A failure to save an image is ignored by the inner catch, so the workbook
                    // export still runs and reports its own success or failure.
                    if (BoreImageGrid.ExportToExcel(cExcelDialog.FileName, true, true)) MessageBox.Show("保存成功" + "\r\n" + "文件路径" + strFileName);
                    else MessageBox.Show("保存失败");
                }
                else
                {
                    if (BoreImageGrid.ExportToPDF(cExcelDialog.FileName)) MessageBox.Show("保存成功" + "\r\n" + "文件路径" + strFileName);
                    else MessageBox.Show("保存失败");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Preview and print act on the grid as it currently stands, including any image refreshed
        /// by BtBackView_Click.
        /// </summary>
        private void BtPreViewGrid_Click(object sender, EventArgs e)
        {
            BoreImageGrid.PrintPreview();
        }

        private void BtPrint_Click(object sender, EventArgs e)
        {
            BoreImageGrid.Print();
        }
        #endregion
    }
}
