/*
 * Builds a printable report for one work face in a FlexCell grid: a template loaded from the
 * database, a title with the work face name and today's date, a picture cell, and blocks of
 * borehole parameters grouped by bore use type. InitParameter must run first: it stores the work
 * face, loads the system view's layers and tracking symbols into the MapObjects map, attaches the
 * drawing toolbar, and draws once. Each draw runs a DrawingToolFVCMulti over the chosen types and
 * date range, copies its borehole lists into fields, reloads the template, then appends header and
 * data rows at the bottom of the grid, reading per-bore gas values from SQL Server. The grid and
 * the map share one split container, and the report can be exported to Excel or PDF, previewed or
 * printed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using FlexCell;
using ESRI.MapObjects2.Core;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.Analysis;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Drawing
{
    public partial class CtlDaYangImage : UserControl
    {
        /// <summary>
        /// Set by InitParameter and null until then; the title, picture and drawing-tool steps all
        /// read it.
        /// </summary>
        private IWorkFace m_WorkFace = null;
        private EnumDrawingViewType m_ViewType = (EnumDrawingViewType)byte.MaxValue;

        //钻孔
        private FVCInfo m_FVCInfo = null;
        private FVCMeaInfo m_FVCMeaInfo = null;

        /// <summary>
        /// Replaced on every draw from the tool's ProGetFVCInfoList: bore use type, then an integer
        /// key, then the FVCInfo entries. FunGetFVCInfoList flattens it into m_FVCInfoList.
        /// </summary>
        private SortedList<EnumBoreUseType, SortedList<int, List<FVCInfo>>> m_FVCInfoCol = new SortedList<EnumBoreUseType, SortedList<int, List<FVCInfo>>>();
        /// <summary>
        /// Measure records for the 抽放 and 排放 blocks, keyed by bore use type, taken from the same
        /// tool run as m_FVCInfoCol.
        /// </summary>
        private SortedList<EnumBoreUseType, List<FVCMeaInfo>> m_FVCMeaList = new SortedList<EnumBoreUseType, List<FVCMeaInfo>>();

        /// <summary>
        /// Flat copy of m_FVCInfoCol keyed by a running number 0, 1, 2, … in nested sorted-key
        /// order; the 预测/效检 path of FunAddBoreInfo walks it in that order.
        /// </summary>
        private SortedList<int, FVCInfo> m_FVCInfoList = new SortedList<int, FVCInfo>();

        //<钻孔ID，<瓦斯因素ID，值>>
        private SortedList<int, SortedList<int, double>> m_BoreGuiValueList = new SortedList<int, SortedList<int, double>>();

        //绘制瓦斯因素
        private List<IGuiBase> m_GuiList = new List<IGuiBase>();

        /// <summary>
        /// Title text followed by the short date, built in FunDrawDaYangImage. It is the default
        /// export file name and dialog title, and stays empty until a draw reaches the title step.
        /// </summary>
        private string m_strName = "";

        //模板文件名
        private static string CFileName = "大样图钻孔布置图模版.xml";

        //报告标题所在行列
        private static int CHeadRow = 1;
        /// <summary>
        /// The title goes in cell (1,1) of the template and the print date in cell (1,14).
        /// </summary>
        private static int CHeadCol = 1;
        private static int CHeadTimeCol = 14;

        //图片行
        private static int CImageRow = 2;
        /// <summary>
        /// The picture sits in cell (2,1); GridDaYang_DoubleClick tests this same cell to switch to
        /// the map.
        /// </summary>
        private static int CImageCol = 1;

        //钻孔开始行
        private static int CBoreStartRow = 3;
        //参数开始列
        private static int CBoreParaCol = 4;
        //参数总行
        private static int CBoreParaRowCount = 8;
        /// <summary>
        /// A 预测/效检 block is 8 rows (date, hole name, four geometry rows, two gas-factor rows); a
        /// 抽放/排放 block is 6 rows, without the gas rows.
        /// </summary>
        private static int CMeaBoreParaRowCout = 6;
        //钻孔列数
        private static int CBoreParaCount = 12;

        //钻孔参数Size
        private static int CFVCHeadSize = 10;
        /// <summary>
        /// Font sizes: 10 for the bold block caption, 11 for the merged row labels, and 10 for the
        /// data rows.
        /// </summary>
        private static int CFVCBoreHeadSize = 11;
        private static int CFVCBoreInfoSize = 10;

        //钻孔信息高度
        private static int CBoreInfoheight = 20;
        //图片在Grid的键值
        private static string CIamgeKey = "DaYangImage";

        public CtlDaYangImage()
        {
            InitializeComponent();
            // Starts with the map panel collapsed, so the grid is what the user sees first.
            this.splitContainer1.Panel2Collapsed = true;
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="pWorkFace"></param>
        public void InitParameter(IWorkFace pWorkFace)
        {
            // Failures inside are swallowed by the empty catch. A failure part way, for example in
            // layer loading, leaves only the steps that already ran and shows no message.
            try
            {
                m_WorkFace = pWorkFace;
                // All gas factors are loaded. Only the first two appear as grid rows and labels,
                // but FunGetGuiValueList queries every one of them.
                m_GuiList = m_WorkFace.GetAllQuanGuiInfo(true);

                IOIMSDrawing pDrawingManger = m_WorkFace.OIMSDrawing;
                // The system view supplies both the layer list for the map and the view the
                // drawing and edit tools act on.
                IViewBase pViewBase = pDrawingManger.GetView(EnumDrawingViewType.SysView);

                //把图层绘制到地图上。
                LoadLayersToMap(ref MoMap, pViewBase);

                // Symbols are set after the layers are loaded and before any drawing tool is
                // created on the same map.
                InitMapTrackLayerSysmbol();

                m_CTEE = new CustomtoolStripElementDrawig(ref MoMap, pViewBase, pDrawingManger, m_WorkFace);
                m_CTDE = new CustomToolDrawingEdit(ref MoMap, pDrawingManger, pViewBase);

                //初始化工具栏
                ToolStripMutiDrawing p = new ToolStripMutiDrawing();
                // Both tool objects are kept in fields and handed to the toolbar, which fills the
                // fixed 200-pixel left panel of the map header.
                p.InitParameter(ref m_CTEE, ref m_CTDE, m_WorkFace);
                p.Dock = DockStyle.Fill;
                splitContainer2.Panel1.Controls.Add(p);

                //初始化绘制工具
                DrawingToolFVCMulti pFVCMulti = new DrawingToolFVCMulti(m_WorkFace, ref MoMap);

                // Matches the designer defaults, where only the 预测 and 效检 check boxes start
                // checked. The first draw therefore shows the same types a redraw would use before
                // the user changes anything.
                List<EnumBoreUseType> pBoreUseList = new List<EnumBoreUseType>();
                pBoreUseList.Add(EnumBoreUseType.预测);
                pBoreUseList.Add(EnumBoreUseType.效检);

                //绘制
                FunDrawDaYangImage(pBoreUseList, pFVCMulti, System.DateTime.Now, System.DateTime.Now);
            }
            catch
            { }
        }

        /// <summary>
        /// 绘制图片
        /// </summary>
        /// <param name="pBoreTypeList">钻孔类型与时间</param>
        /// <param name="pMaxTime">钻孔参数时间过滤-结束时间(最大时间)，不包含</param>
        /// <param name="pMinTime">钻孔参数时间过滤-开始时间(最小时间)，包含</param>
        private bool FunDrawDaYangImage(List<EnumBoreUseType> pBoreTypeList, DrawingToolFVCMulti pTool, DateTime pMaxTime, DateTime pMinTime)
        {
            //初始化绘制工具
            pTool.UseFVCTool(pBoreTypeList, pMaxTime, pMinTime);

            // UseFVCTool must run first; this property and ProFVCMeaInfoList are read only after
            // the tool has filled them for the given types and time range.
            m_FVCInfoCol = pTool.ProGetFVCInfoList;

            //获取钻孔信息
            FunGetFVCInfoList();

            m_FVCMeaList = pTool.ProFVCMeaInfoList;

            //我们需要输出的行
            int ARow = CBoreStartRow;

            //添加模版
            if (!FunLoadTemplate()) return false;

            //添加钻孔列表
            FunAddBoreInfoToGrid(pBoreTypeList, ARow, CBoreParaCol);

            //添加图片
            FunLoadImage();

            //添加标题
            FlexCell.Cell pCell = GridDaYang.Cell(CHeadRow, CHeadCol);
            // The title cell gets the work face name followed by 大样图, and m_strName starts from
            // that text.
            pCell.Text = m_WorkFace.WorkFaceName + "大样图";
            m_strName = pCell.Text;

            pCell = GridDaYang.Cell(CHeadRow, CHeadTimeCol);
            // Column 14 of the title row gets today's date, not the end of the filter range. For a
            // face named A, m_strName becomes A大样图 followed by the short date.
            pCell.Text = System.DateTime.Now.ToShortDateString();
            m_strName += pCell.Text;

            // Reports only that the template loaded. Failures in the bore blocks or the picture do
            // not change the result, and neither caller reads it.
            return true;
        }

        /// <summary>
        /// 把钻孔信息添加到Grid表格中
        /// </summary>
        /// <param name="pBoreTypeList">钻孔类型集合</param>
        /// <param name="pStartRow">开始行</param>
        /// <param name="CBoreParaCol">参数开始列</param>
        private void FunAddBoreInfoToGrid(List<EnumBoreUseType> pBoreTypeList, int pStartRow, int CBoreParaCol)
        {
            // Types are laid out in list order, each starting at CBoreParaCol. pStartRow goes by
            // ref and is set to the grid's row count after each type, so each type's blocks start
            // where the previous type ended.
            for (int i = 0; i < pBoreTypeList.Count; i++)
            {
                EnumBoreUseType bt = pBoreTypeList[i];
                this.FunAddBoreInfo(bt, ref pStartRow, CBoreParaCol);
            }
        }

        /// <summary>
        /// 添加模板
        /// </summary>
        /// <returns></returns>
        private bool FunLoadTemplate()
        {
            try
            {
                // Fills GridDaYang from the template stored in the database under CFileName. A
                // false result shows a message and stops the draw before any block is added.
                bool pResult = OIMSOutburstSheetUtil.FunGetTemplateSheetFromDB(GridDaYang, CFileName);
                if (!pResult)
                {
                    MessageBox.Show("没找到表");
                    return false;
                }

                // Row 0 and column 0 are hidden, so visible content starts at (1,1), where the
                // title and block captions go. Column 1 is narrowed to 25 to hold the block
                // caption.
                this.GridDaYang.Column(0).Visible = false;
                this.GridDaYang.Row(0).Visible = false;
                this.GridDaYang.Column(1).Width = 25;
            }
            catch
            {
                // Exceptions return false with no message, which also stops FunDrawDaYangImage.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <returns></returns>
        private bool FunLoadImage()
        {
            try
            {
                // The picture comes from the work face for the logged-in user. If it is null,
                // pImage.Height throws and the catch returns false.
                System.Drawing.Image pImage = m_WorkFace.GetFVCMultiImage(OIMSMain.OIMSInstance.LoginUserID);
                pImage = OIMSAPI.ZoomToImage(pImage.Height, pImage.Width, pImage);

                // The grid keeps one image under CIamgeKey. An existing one is removed before the
                // new one is added, so repeated loads on each draw and each return from the map
                // replace the image rather than add to it.
                FlexCell.Image pCImage = this.GridDaYang.Images.Item(CIamgeKey);
                if (pCImage == null)
                    this.GridDaYang.Images.Add(pImage, CIamgeKey);
                else
                {
                    this.GridDaYang.Images.Remove(CIamgeKey);
                    this.GridDaYang.Images.Add(pImage, CIamgeKey);
                }

                FlexCell.Cell pcell = GridDaYang.Cell(CImageRow, CImageCol);
                pcell.SetImage(CIamgeKey);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加钻孔信息
        /// </summary>
        /// <param name="pBoreUseType"></param>
        /// <param name="pStartRow"></param>
        /// <returns></returns>
        private bool FunAddBoreInfo(EnumBoreUseType pBoreUseType, ref int pStartRow, int pStartCol)
        {
            try
            {
                // 抽放 and 排放 read measure records from m_FVCMeaList, while 预测 and 效检, below, read
                // m_FVCInfoList. Both paths place bores left to right from pStartCol and start a
                // new header block when a record would pass the column limit.
                if (pBoreUseType != EnumBoreUseType.效检 && pBoreUseType != EnumBoreUseType.预测)
                {
                    // The header is added at the first matching record, so a type with no records
                    // adds no rows. A record with an empty drill list still adds the header.
                    bool pBool = false;
                    // The outer index i walks the entries of m_FVCMeaList. Only the entry whose
                    // key is pBoreUseType is read.
                    for (int i = 0; i < m_FVCMeaList.Count; i++)
                    {
                        #region 添加钻孔参数

                        if (this.m_FVCMeaList.Keys[i] != pBoreUseType)
                        {
                            continue;
                        }

                        List<FVCMeaInfo> pFVCInfoList = m_FVCMeaList[pBoreUseType];

                        for (int j = 0; j < pFVCInfoList.Count; j++)
                        {
                            //经验公式
                            FVCMeaInfo pFVCInfo = pFVCInfoList[j];
                            // Records under this key are checked again against the type, and any
                            // mismatch is skipped.
                            if (pFVCInfo.BoreUseType != pBoreUseType)
                                continue;

                            //添加标题
                            if (!pBool)
                            {
                                FunAddFVCHead(pBoreUseType);
                                pBool = true;
                            }

                            SortedList<int, IDrill> pBoreList = pFVCInfo.DrillList;
                            if (pBoreList == null || pBoreList.Count < 1)
                                continue;

                            // The record's last column is pStartCol + n - 1, tested against 12 + 4
                            // = 16. After a 10-bore record at column 4, pStartCol is 14, so a
                            // 5-bore record would end at 18 > 16; a new header block is added and
                            // the record starts at column 4. The test runs before writing, so a
                            // record too wide even from column 4 is still written.
                            if (pStartCol + pBoreList.Count - 1 > CBoreParaCount + CBoreParaCol) //如果所列数超过
                            {
                                FunAddFVCHead(pBoreUseType);
                                pStartCol = CBoreParaCol;
                                // The new header block adds pCount rows, so its first row is Rows
                                // - pCount. This line uses Rows - CMeaBoreParaRowCout, the
                                // height of a measure block.
                                pStartRow = GridDaYang.Rows - CMeaBoreParaRowCout;
                            }

                            //添加钻孔参数
                            FunAddBoreInfoToTable(pFVCInfo, pStartRow, pStartCol);

                            // The next record starts right after this one's columns, on the same
                            // rows.
                            pStartCol += pBoreList.Count;
                        }
                        #endregion
                    }
                    // The next type starts at the new bottom of the grid, and its header, added
                    // from that row, lines up with it. This is set even when the type added no
                    // block.
                    pStartRow = this.GridDaYang.Rows;
                    return true;
                }

                bool pBoolport = false;
                for (int i = 0; i < m_FVCInfoList.Count; i++)
                {
                    #region 添加钻孔参数

                    //经验公式
                    FVCInfo pFVCInfo = m_FVCInfoList.Values[i];
                    // Only records of the requested type are placed. 预测 and 效检 share
                    // m_FVCInfoList, so each call skips the other type's records.
                    if (pFVCInfo.BoreUseType != pBoreUseType)
                        continue;

                    //添加标题
                    if (!pBoolport)
                    {
                        FunAddFVCHead(pBoreUseType);
                        pBoolport = true;
                    }

                    SortedList<int, IDrill> pBoreList = pFVCInfo.DrillList;
                    if (pBoreList == null || pBoreList.Count < 1)
                        continue;

                    if (pStartCol + pBoreList.Count - 1 > CBoreParaCount + CBoreParaCol) //如果所列数超过
                    {
                        FunAddFVCHead(pBoreUseType);
                        pStartCol = CBoreParaCol;
                        // Same wrap rule as in the measure branch. With an 8-row header block the
                        // rows just added are Rows - 8 to Rows - 1, and this sets the start row to
                        // Rows - 8.
                        pStartRow = GridDaYang.Rows - CBoreParaRowCount;
                    }

                    //添加钻孔参数
                    FunAddBoreInfoToTable(pFVCInfo, pStartRow, pStartCol);

                    pStartCol += pBoreList.Count;
                    #endregion
                }
                pStartRow = this.GridDaYang.Rows;
                return true;
            }
            catch
            {
                // Any exception ends this type's output with false; FunAddBoreInfoToGrid goes on
                // to the next type.
                return false;
            }
        }

        /// <summary>
        /// 添加钻孔信息标题
        /// </summary>
        /// <param name="pBoreUseType"></param>
        private void FunAddFVCHead(EnumBoreUseType pBoreUseType)
        {
            string pStr = "";
            int pCount = 0;
            // The row count and caption come from the type: 8 rows for 预测/效检, 6 for 抽放/排放, and no
            // rows for any other type.
            switch (pBoreUseType)
            {
                case EnumBoreUseType.效检:
                    pStr = "效检钻孔参数布置图";
                    pCount = CBoreParaRowCount;
                    break;
                case EnumBoreUseType.预测:
                    pStr = "预测钻孔参数布置图";
                    pCount = CBoreParaRowCount;
                    break;
                case EnumBoreUseType.抽放:
                    pStr = "抽放钻孔参数布置图";
                    pCount = CMeaBoreParaRowCout;
                    break;
                case EnumBoreUseType.排放:
                    pStr = "排放钻孔参数布置图";
                    pCount = CMeaBoreParaRowCout;
                    break;
                default:
                    break;
            }

            //添加高度
            for (int i = 0; i < pCount; i++)
            {
                // Rows are added one at a time at the bottom, so after the loop the block covers
                // Rows - pCount to Rows - 1. For example, Rows going from 3 to 11 gives block rows
                // 3 to 10.
                GridDaYang.Rows = GridDaYang.Rows + 1;
                this.GridDaYang.Row(this.GridDaYang.Rows - 1).Height = (short)CBoreInfoheight;

                // Each new row is formatted across columns 1 to CBoreParaCol + CBoreParaCount - 1
                // = 15, with thin inner and outer borders and right alignment.
                FlexCell.Range pRange = this.GridDaYang.Range(this.GridDaYang.Rows - 1, 1, this.GridDaYang.Rows - 1, CBoreParaCol + CBoreParaCount - 1);
                pRange.FontSize = CFVCBoreInfoSize;
                pRange.set_Borders(EdgeEnum.edgeInsideVertical | EdgeEnum.edgeInsideHorizontal, LineStyleEnum.lsThin); //设置格子边线
                pRange.set_Borders(EdgeEnum.edgeLeft | EdgeEnum.edgeTop | EdgeEnum.edgeRight | EdgeEnum.edgeBottom, LineStyleEnum.lsThin);
                pRange.Alignment = AlignmentEnum.flexAlignRightCenter;
            }
            // Column 1 of the whole block is merged into one caption cell, which then gets the
            // bold, wrapped title.
            FlexCell.Range pRangeC = this.GridDaYang.Range(this.GridDaYang.Rows - pCount, 1, this.GridDaYang.Rows - 1, 1);
            pRangeC.Locked = false;
            pRangeC.Merge();

            FlexCell.Cell pCell = GridDaYang.Cell(GridDaYang.Rows - pCount, 1);
            pCell.Text = pStr;
            pCell.FontSize = CFVCHeadSize;
            pCell.FontBold = true;
            pCell.WrapText = true;
            pCell.Locked = true;

            //默认信息列表
            for (int i = 0; i < pCount; i++)
            {
                try
                {
                    // Columns 2 and 3 of each block row are merged to hold its label. The catch
                    // skips a row whose merge fails.
                    FlexCell.Range pRangeName = this.GridDaYang.Range(this.GridDaYang.Rows - i - 1, 2, this.GridDaYang.Rows - i - 1, 3);
                    pRangeName.Merge();
                    pRangeName.FontSize = CFVCBoreHeadSize;
                }
                catch
                { }
            }

            // Labels are placed counting back from the bottom. An 8-row block gets date, hole
            // number, diameter, depth, 倾角 and 偏角, then the names of the first two gas factors.
            // These rows match offsets 0 to 7 used by FunAddBoreInfoToTable.
            if ((pBoreUseType == EnumBoreUseType.预测) || (pBoreUseType == EnumBoreUseType.效检))
            {
                pCell = GridDaYang.Cell(GridDaYang.Rows - 8, 2);
                pCell.Text = "日期    ";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 7, 2);
                pCell.Text = "孔号    ";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 6, 2);
                pCell.Text = "孔径(mm)";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 5, 2);
                pCell.Text = "孔深(m) ";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 4, 2);
                pCell.Text = "倾角(°)";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 3, 2);
                pCell.Text = "偏角(°)";
                pCell.Locked = true;
                // With fewer than two gas factors in m_GuiList, the index throws and the catch
                // leaves the last label row or rows blank.
                try
                {
                    pCell = GridDaYang.Cell(GridDaYang.Rows - 2, 2);
                    pCell.Text = m_GuiList[0].GuiEnName;
                    pCell.Locked = true;
                    pCell = GridDaYang.Cell(GridDaYang.Rows - 1, 2);
                    pCell.Text = m_GuiList[1].GuiEnName;
                    pCell.Locked = true;
                }
                catch
                { }
            }
            else
            {
                // A 6-row block has the same first six labels without the gas rows. It matches the
                // measure overload of FunAddBoreInfoToTable, which fills offsets 0 to 5.
                pCell = GridDaYang.Cell(GridDaYang.Rows - 6, 2);
                pCell.Text = "日期    ";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 5, 2);
                pCell.Text = "孔号    ";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 4, 2);
                pCell.Text = "孔径(mm)";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 3, 2);
                pCell.Text = "孔深(m) ";
                pCell.Locked = true;
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 2, 2);
                pCell.Text = "倾角(°)";
                pCell.Locked = true;
                pCell = GridDaYang.Cell(GridDaYang.Rows - 1, 2);
                pCell.Text = "偏角(°)";
            }
        }

        /// <summary>
        /// 获取指标
        /// </summary>
        /// <param name="pBoreList"></param>
        /// <returns></returns>
        private SortedList<int, SortedList<int, double>> FunGetGuiValueList(SortedList<int, IDrill> pBoreList)
        {
            // Maps BoreID to a map of GuiID to value. A bore with no values gets no entry.
            SortedList<int, SortedList<int, double>> pValList = new SortedList<int, SortedList<int, double>>();

            string pGuiValTable = ZipClassName.GetLayerFullName(EnumLayerName.钻孔瓦斯指标数据);
            string pBoreTable = ZipClassName.GetLayerFullName(EnumLayerName.钻孔数据);

            // For one bore, found by face, operation log, group and bore number, the query returns
            // the maximum stored source value of one gas factor.
            string pCmdText = "Select MAX(GuiSrcValue) From " + pGuiValTable
                + " Where BoreID=(Select BoreID From " + pBoreTable
                + " Where FaceID=@FaceID And OperationLogID=@OperationLogID And GroupNum=@GroupNum And BoreNum=@BoreNum) And (GuiID=@GuiID)";

            // One connection and one command are reused, and only the parameter values change.
            // This gives one query per bore per gas factor, so 10 bores with 3 factors make 30
            // round trips.
            using (SqlConnection sqlconn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                try
                {
                    sqlconn.Open();
                    SqlCommand sqlcmd = new SqlCommand(pCmdText, sqlconn);
                    sqlcmd.Parameters.Clear();
                    sqlcmd.CommandText = pCmdText;
                    sqlcmd.Parameters.Add("@FaceID", SqlDbType.VarChar);
                    sqlcmd.Parameters.Add("@OperationLogID", SqlDbType.Int);
                    sqlcmd.Parameters.Add("@GroupNum", SqlDbType.Int);
                    sqlcmd.Parameters.Add("@BoreNum", SqlDbType.Int);
                    sqlcmd.Parameters.Add("@GuiID", SqlDbType.Int);

                    for (int i = 0; i < pBoreList.Count; i++)
                    {
                        IDrill pIDrill = pBoreList.Values[i];
                        SortedList<int, double> pGuiList = new SortedList<int, double>();

                        sqlcmd.Parameters["@OperationLogID"].Value = pIDrill.OperationLogID;
                        sqlcmd.Parameters["@BoreNum"].Value = pIDrill.BoreNum;
                        sqlcmd.Parameters["@GroupNum"].Value = pIDrill.GroupNum;
                        sqlcmd.Parameters["@FaceID"].Value = pIDrill.WorkFaceCode;

                        for (int j = 0; j < m_GuiList.Count; j++)
                        {
                            IGuiBase pIGui = m_GuiList[j];
                            sqlcmd.Parameters["@GuiID"].Value = pIGui.GuiID;

                            object obj = sqlcmd.ExecuteScalar();
                            // MAX over no rows returns DBNull, whose ToString is empty, so a
                            // missing value is skipped rather than stored as zero.
                            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                            {
                                pGuiList.Add(pIGui.GuiID, Convert.ToDouble(obj.ToString()));
                            }
                        }

                        if (pGuiList.Count > 0)
                            pValList.Add(pIDrill.BoreID, pGuiList);
                    }
                    sqlconn.Close();
                }
                catch
                { }
            }

            // Any SQL or conversion error is swallowed by the catch above, so the caller gets
            // whatever was collected up to that point, which may be an empty list.
            return pValList;
        }

        /// <summary>
        /// 把钻孔参数填入表格
        /// </summary>
        /// <param name="pFVCInfo"></param>
        /// <param name="pStartRow"></param>
        /// <param name="pStartCol"></param>
        /// <returns></returns>
        private bool FunAddBoreInfoToTable(FVCInfo pFVCInfo, int pStartRow, int pStartCol)
        {
            SortedList<int, IDrill> pBoreList = pFVCInfo.DrillList;

            // Replaces the shared m_BoreGuiValueList with values for this record's bores only.
            m_BoreGuiValueList = FunGetGuiValueList(pBoreList);
            
            // The top row of the block, across this record's columns, is merged to show the
            // record's measurement date once.
            FlexCell.Range pRange = this.GridDaYang.Range(pStartRow, pStartCol, pStartRow, pStartCol + pBoreList.Count - 1);
            pRange.Merge();
            pRange.Locked = true;

            FlexCell.Cell pCell = GridDaYang.Cell(pStartRow, pStartCol);
            pCell.Text = pFVCInfo.GaugerDate.ToShortDateString();

            //标识瓦斯参数最大值所在单元格
            Cell pGuiMax1Cell = null;
            Cell pGuiMax2Cell = null;

            //记录最大值
            double pGuiMax1 = 0;
            // Maxima start at 0, so only positive values can be marked. On a tie, the first column
            // keeps the mark.
            double pGuiMax2 = 0;

            for (int i = 0; i < pBoreList.Count; i++)
            {
                IDrill pBore = pBoreList.Values[i];
                // Bore i goes in column pStartCol + i. The rows below the date row hold the name,
                // BoreR, depth, QJ and JJ, then the two gas values.
                int pCol = pStartCol + i;

                pCell = GridDaYang.Cell(pStartRow + 1, pCol);
                pCell.Text = pBore.BoreName;
                pCell.Locked = true;
                pCell = GridDaYang.Cell(pStartRow + 2, pCol);
                // "0.##" keeps at most two decimals and drops trailing zeros: 3.456 becomes 3.46
                // and 2.0 becomes 2.
                pCell.Text = pBore.BoreR.ToString("0.##");
                pCell.Locked = true;
                pCell = GridDaYang.Cell(pStartRow + 3, pCol);
                pCell.Text = pBore.BoreDepth.ToString("0.##");
                pCell.Locked = true;
                pCell = GridDaYang.Cell(pStartRow + 4, pCol);
                pCell.Text = pBore.BoreQJ.ToString("0.##");
                pCell.Locked = true;
                pCell = GridDaYang.Cell(pStartRow + 5, pCol);
                pCell.Text = pBore.BoreJJ.ToString("0.##");
                pCell.Locked = true;

                //瓦斯因素
                try
                {
                    SortedList<int, double> pGuiValList = new SortedList<int, double>();
                    // A bore without values, or without either of the first two gas factors,
                    // throws KeyNotFoundException here or at a lookup below. The catch leaves its
                    // gas cells blank, or fills only the first one when just the second value is
                    // missing.
                    pGuiValList = m_BoreGuiValueList[pBore.BoreID];
                    pCell = GridDaYang.Cell(pStartRow + 6, pCol);
                    double pVal1 = pGuiValList[m_GuiList[0].GuiID];
                    if (pVal1 > pGuiMax1)
                    {
                        pGuiMax1 = pVal1;
                        pGuiMax1Cell = pCell;
                    }
                    pCell.Text = pVal1.ToString("0.##");
                    pCell.Locked = true; 
                    pCell = GridDaYang.Cell(pStartRow + 7, pCol);
                    pVal1 = pGuiValList[m_GuiList[1].GuiID];
                    if (pVal1 > pGuiMax2)
                    {
                        pGuiMax2 = pVal1;
                        pGuiMax2Cell = pCell;
                    }
                    pCell.Text = pVal1.ToString("0.##");
                    pCell.Locked = true; 
                }
                catch
                { }
            }

            //标识瓦斯参数最大值，便于直观查看
            if (pGuiMax1Cell != null)
            {
                // Bolding happens after the loop, so one cell per gas row is marked: the largest
                // value within this record, not across the whole grid.
                pGuiMax1Cell.FontBold = true;
            }
            if (pGuiMax2Cell != null)
            {
                pGuiMax2Cell.FontBold = true;
            }

            return true;
        }

        /// <summary>
        /// 把钻孔参数填入表格
        /// </summary>
        /// <param name="pFVCMeaInfo"></param>
        /// <param name="pStartRow"></param>
        /// <param name="pStartCol"></param>
        /// <returns></returns>
        private bool FunAddBoreInfoToTable(FVCMeaInfo pFVCMeaInfo, int pStartRow, int pStartCol)
        {
            try
            {
                // Same layout as the FVCInfo overload for offsets 0 to 5. Measure records have no
                // gas rows and run no database query.
                SortedList<int, IDrill> pBoreList = pFVCMeaInfo.DrillList;

                FlexCell.Range pRange = this.GridDaYang.Range(pStartRow, pStartCol, pStartRow, pStartCol + pBoreList.Count - 1);
                pRange.Merge();
                pRange.Locked = true;

                FlexCell.Cell pCell = GridDaYang.Cell(pStartRow, pStartCol);
                pCell.Text = pFVCMeaInfo.GaugerDate.ToShortDateString();

                for (int i = 0; i < pBoreList.Count; i++)
                {
                    IDrill pBore = pBoreList.Values[i];
                    int pCol = pStartCol + i;

                    pCell = GridDaYang.Cell(pStartRow + 1, pCol);
                    pCell.Text = pBore.BoreName;
                    pCell.Locked = true;
                    pCell = GridDaYang.Cell(pStartRow + 2, pCol);
                    pCell.Text = pBore.BoreR.ToString("0.##");
                    pCell.Locked = true;
                    pCell = GridDaYang.Cell(pStartRow + 3, pCol);
                    pCell.Text = pBore.BoreDepth.ToString("0.##");
                    pCell.Locked = true;
                    pCell = GridDaYang.Cell(pStartRow + 4, pCol);
                    pCell.Text = pBore.BoreQJ.ToString("0.##");
                    pCell.Locked = true;
                    pCell = GridDaYang.Cell(pStartRow + 5, pCol);
                    pCell.Text = pBore.BoreJJ.ToString("0.##");
                    pCell.Locked = true;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 当Grid的单元格被双击时，如果是图片的单元格，则把GRID隐藏，让MAP显示出来
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void GridDaYang_DoubleClick(Object Sender, System.EventArgs e)
        {
            FlexCell.Cell pCell = GridDaYang.ActiveCell;
            // Only the picture cell switches views: the map panel is shown and the grid panel
            // hidden.
            if (pCell.Row == CImageRow && pCell.Col == CImageCol)
            {
                this.splitContainer1.Panel2Collapsed = false;
                this.splitContainer1.Panel1Collapsed = true;
            }
        }

        /// <summary>
        /// 取消地图的显示，让grid显示出来
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtBack_Click(object sender, System.EventArgs e)
        {
            // Reverses GridDaYang_DoubleClick without reloading the picture, unlike
            // BtBackToTable_Click.
            this.splitContainer1.Panel1Collapsed = false;
            this.splitContainer1.Panel2Collapsed = true;
        }

        #region 地图操作

        /// <summary>
        /// 把图层绘制到地图上。
        /// </summary>
        /// <param name="pMap"></param>
        /// <param name="pView"></param>
        private void LoadLayersToMap(ref AxMap pMap, IViewBase pView)
        {
            try
            {
                //清空图层
                DataConnection pDataConnection = new DataConnection();

                // Existing layers are removed first, so repeated calls do not stack duplicate
                // layers.
                if (pMap.Layers.Count > 0)
                {
                    pMap.Layers.Clear();
                }

                // Each key of LayersPath is a feature class path opened from the view's workspace,
                // and layers are added in key order.
                for (int i = 0; i < pView.LayersPath.Count; i++)
                {
                    string pFeatureClassPath = pView.LayersPath.Keys[i];

                    pDataConnection.Database = pView.WorkSpacePath;
                    GeoDataset pGeoDataset = pDataConnection.FindGeoDataset(pFeatureClassPath);

                    // Sharing is set on the dataset, and the connection is closed if it reports
                    // connected, before the dataset is attached to a new layer. The same
                    // DataConnection object is reused for the next path.
                    pGeoDataset.AllowSharing = true;
                    if (pDataConnection.Connected)
                    {
                        pDataConnection.Disconnect();
                    }

                    MapLayer pLayer = new MapLayer();
                    pLayer.GeoDataset = pGeoDataset;
                    pMap.Layers.Add(pLayer);
                }
            }
            catch (Exception ex)
            {
                // Unlike most methods here, errors are rethrown with a prefixed message and the
                // original as inner exception. InitParameter's empty catch then absorbs them.
                throw new Exception("在加载图层过程中出错:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 初始化地图中TrackLayer的Symbol
        /// </summary>
        private void InitMapTrackLayerSysmbol()
        {
            // Of the 99 slots, 0 to 12 and 16 are set below; 13 to 15 and 17 to 98 keep their
            // default settings.
            this.MoMap.TrackingLayer.SymbolCount = 99;
            //pnt1
            this.MoMap.TrackingLayer.Symbol[0].Color = 255;
            this.MoMap.TrackingLayer.Symbol[0].Style = 1;
            this.MoMap.TrackingLayer.Symbol[0].Size = 6;
            this.MoMap.TrackingLayer.Symbol[0].CharacterIndex = 88;
            //pnt2
            this.MoMap.TrackingLayer.Symbol[1].Color = 0;
            this.MoMap.TrackingLayer.Symbol[1].Style = 0;
            this.MoMap.TrackingLayer.Symbol[1].Size = 5;
            this.MoMap.TrackingLayer.Symbol[1].CharacterIndex = 88;

            //line1
            this.MoMap.TrackingLayer.Symbol[2].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[2].Color = 12639424;
            this.MoMap.TrackingLayer.Symbol[2].Style = 0;
            this.MoMap.TrackingLayer.Symbol[2].Size = 1;

            //line2
            this.MoMap.TrackingLayer.Symbol[3].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[3].Color = 0;
            this.MoMap.TrackingLayer.Symbol[3].Style = 1;
            this.MoMap.TrackingLayer.Symbol[3].Size = 1;

            //line3
            this.MoMap.TrackingLayer.Symbol[4].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[4].Color = 8404992;
            this.MoMap.TrackingLayer.Symbol[4].Style = 0;
            this.MoMap.TrackingLayer.Symbol[4].Size = 2;

            //poly1
            this.MoMap.TrackingLayer.Symbol[5].SymbolType = SymbolTypeConstants.moFillSymbol;
            this.MoMap.TrackingLayer.Symbol[5].Color = 16777215;
            this.MoMap.TrackingLayer.Symbol[5].OutlineColor = 16777215;
            this.MoMap.TrackingLayer.Symbol[5].Style = 0;
            this.MoMap.TrackingLayer.Symbol[5].Size = 2;

            //line4
            this.MoMap.TrackingLayer.Symbol[6].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[6].Color = 16777215;
            this.MoMap.TrackingLayer.Symbol[6].Style = 0;
            this.MoMap.TrackingLayer.Symbol[6].Size = 2;

            //line5
            this.MoMap.TrackingLayer.Symbol[7].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[7].Color = 16776960;
            this.MoMap.TrackingLayer.Symbol[7].Style = 0;
            this.MoMap.TrackingLayer.Symbol[7].Size = 2;

            //line6
            this.MoMap.TrackingLayer.Symbol[8].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[8].Color = 8404992;
            this.MoMap.TrackingLayer.Symbol[8].Style = 0;
            this.MoMap.TrackingLayer.Symbol[8].Size = 1;

            //line7
            this.MoMap.TrackingLayer.Symbol[9].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[9].Color = 32768;
            this.MoMap.TrackingLayer.Symbol[9].Style = 0;
            this.MoMap.TrackingLayer.Symbol[9].Size = 2;

            //line8
            this.MoMap.TrackingLayer.Symbol[10].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[10].Color = 16711680;
            this.MoMap.TrackingLayer.Symbol[10].Style = 0;
            this.MoMap.TrackingLayer.Symbol[10].Size = 2;

            //poly2
            this.MoMap.TrackingLayer.Symbol[11].SymbolType = SymbolTypeConstants.moFillSymbol;
            this.MoMap.TrackingLayer.Symbol[11].Color = 16777215;
            this.MoMap.TrackingLayer.Symbol[11].Style = 0;

            //poly3
            this.MoMap.TrackingLayer.Symbol[12].SymbolType = SymbolTypeConstants.moFillSymbol;
            this.MoMap.TrackingLayer.Symbol[12].Color = 0;
            this.MoMap.TrackingLayer.Symbol[12].Style = 0;

            this.MoMap.TrackingLayer.Symbol[16].SymbolType = SymbolTypeConstants.moLineSymbol;
            this.MoMap.TrackingLayer.Symbol[16].Color = 0;
            this.MoMap.TrackingLayer.Symbol[16].Style = 0;
            this.MoMap.TrackingLayer.Symbol[16].Size = 2;
        }
        #endregion

        #region 获取钻孔信息
        /// <summary>
        /// 读取钻孔信息到list，生成id
        /// </summary>
        private void FunGetFVCInfoList()
        {
            int pID = 0;

            DateTime pMaxTime = System.DateTime.Now.AddYears(100);
            DateTime pMinTime = System.DateTime.Now.AddYears(-100);

            // Cleared first, so each draw rebuilds the flat list from scratch and ids restart at
            // 0.
            this.m_FVCInfoList.Clear();

            for (int i = 0; i < this.m_FVCInfoCol.Count; i++)
            {
                // Walk order is sorted bore use type, then sorted inner key, then list order. That
                // order becomes the ids and so the left-to-right order of 预测/效检 records in the
                // grid.
                SortedList<int, List<FVCInfo>> pTempList = this.m_FVCInfoCol.Values[i];
                for (int j = 0; j < pTempList.Count; j++)
                {
                    List<FVCInfo> pList = pTempList.Values[j];
                    for (int k = 0; k < pList.Count; k++)
                    {
                        FVCInfo pIvc = pList[k];
                        if (pIvc.GaugerDate > pMinTime) pMinTime = pIvc.GaugerDate;
                        if (pIvc.GaugerDate < pMaxTime) pMaxTime = pIvc.GaugerDate;

                        this.m_FVCInfoList.Add(pID, pIvc);
                        pID++;
                    }
                }
            }
        }
        #endregion

        private void toolStripContainer1_TopToolStripPanel_DoubleClick(object sender, EventArgs e)
        {

        }

        #region /导出/预览/打印
        /// <summary>
        /// 导出为Excel或PDF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtExport_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog pSaveFileDialog = new SaveFileDialog();
                pSaveFileDialog.CheckFileExists = false;
                // FilterIndex 1 is Excel and 2 is PDF. The index read after ShowDialog is the one
                // the user picked.
                pSaveFileDialog.Filter = @"Excel文件(*.xls)|*.xls|Adobe PDF文件(*.pdf)|*.pdf";
                pSaveFileDialog.FilterIndex = 1;
                // The default name is the title plus date from the last draw.
                pSaveFileDialog.FileName = m_strName;
                pSaveFileDialog.Title = "导出" + m_strName;
                if (pSaveFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                string pFilePath = pSaveFileDialog.FileName;

                FileInfo pFileInfo = new FileInfo(pFilePath);

                string pPath = pFileInfo.DirectoryName;
                // The picture path is the same folder, the chosen file name minus its last five
                // characters, plus 图片.bmp; Report.xls gives Repor图片.bmp. A name shorter than five
                // characters makes Substring throw, and the outer catch ends the export with no
                // message.
                string pPath1 = pPath + @"\" + pFileInfo.Name.Substring(0, pFileInfo.Name.Length - 5) + @"图片.bmp";

                if (pSaveFileDialog.FilterIndex == 1)
                {
                    //当按下导出的时候需要先把图片单独存一份
                    try
                    {
                        // The picture is saved as a separate BMP before the Excel export. A
                        // failure there is ignored and the export still runs.
                        FlexCell.Image pCImage = this.GridDaYang.Images.Item(CIamgeKey);
                        pCImage.SaveAs(pPath1, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    catch
                    { }

                    if (GridDaYang.ExportToExcel(pSaveFileDialog.FileName, true, true))
                        MessageBox.Show("保存成功\r\n文件路径" + pFilePath);
                    else
                        MessageBox.Show("保存失败");
                }
                else
                {
                    // The PDF path writes no separate picture file.
                    if (GridDaYang.ExportToPDF(pSaveFileDialog.FileName))
                        MessageBox.Show("保存成功\r\n文件路径" + pFilePath);
                    else
                        MessageBox.Show("保存失败");
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtPrintSet_Click(object sender, EventArgs e)
        {
            // Margins are zeroed and the page is centered horizontally in portrait before the
            // preview opens.
            PageSetup pPageSetup = GridDaYang.PageSetup;
            pPageSetup.BottomMargin = 0;
            pPageSetup.TopMargin = 0;
            pPageSetup.LeftMargin = 0;
            pPageSetup.RightMargin = 0;
            pPageSetup.CenterHorizontally = true;
            pPageSetup.Landscape = false;

            GridDaYang.PrintPreview();
        }

        private void BtPrint_Click(object sender, EventArgs e)
        {
            GridDaYang.Print();
        }
        #endregion

        private void toolStripContainer1_ContentPanel_DoubleClick(object sender, EventArgs e)
        {

        }

        private void ToolMap_DoubleClick(object sender, EventArgs e)
        {

        }

        private void DateTimeStart_ValueChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// 1，显示Grid
        /// 2，隐藏Map
        /// sender,	引发事件的对象	对象
        ///e,	包含事件数据的对象	System.EventArgs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtBackToTable_Click(object sender, System.EventArgs e)
        {
            // The picture cell is reloaded from the work face before switching back, so the table
            // shows the image GetFVCMultiImage returns at this moment.
            FunLoadImage();
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Panel1Collapsed = false;
        }

        /// <summary>
        /// 重绘
        /// sender,	引发事件的对象	对象
        ///e,	包含事件数据的对象	System.EventArgs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtRedraw_Click(object sender, System.EventArgs e)
        {
            // Types are added in a fixed order: 预测, 效检, 抽放, 排放. This is the top-to-bottom order of
            // their blocks in the grid.
            List<EnumBoreUseType> pBoreTypeList = new List<EnumBoreUseType>();
            if (this.CBoxForcast.Checked == true)
                pBoreTypeList.Add(EnumBoreUseType.预测);
            if (this.CBoxCheckOut.Checked == true)
                pBoreTypeList.Add(EnumBoreUseType.效检);
            if (this.CBoxChouFang.Checked == true)
                pBoreTypeList.Add(EnumBoreUseType.抽放);
            if (this.CBoxPaiFang.Checked == true)
                pBoreTypeList.Add(EnumBoreUseType.排放);

            // At least one type is required; otherwise nothing is redrawn.
            if (pBoreTypeList.Count < 1)
            {
                MessageBox.Show("请最少选择一种钻孔类型");
                return;
            }

            // The end picker is the upper bound and the start picker the lower bound. A start
            // later than the end is passed on unchanged.
            DateTime pMaxTime = this.DateTimeEnd.Value;
            DateTime pMinTime = this.DateTimeStart.Value;
            // Tracking-layer events from the previous draw are cleared before a new tool draws on
            // the map.
            MoMap.TrackingLayer.ClearEvents();

            // A new tool is created for each redraw instead of reusing one across draws.
            DrawingToolFVCMulti pFVCMulti = new DrawingToolFVCMulti(m_WorkFace, ref MoMap);
            //绘制
            FunDrawDaYangImage(pBoreTypeList, pFVCMulti, pMaxTime, pMinTime);
        }
    }
}
