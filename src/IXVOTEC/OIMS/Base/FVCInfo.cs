/*
 * Loads, creates and saves one drill group: a row of the group table tied to a face and a cycle
 * record, plus its drills and a drawing used for preview images. The constructor reads the row and
 * loads the group's drills. On the first open of a row with no drawing code, it also creates a
 * drawing and writes that code back. FunInsertGroup adds the row that the constructor later opens,
 * and FVCManager uses both to open or create groups. Save writes only the editable parameters.
 * Preview images come from a drawing request raised on the message channel for each distinct view
 * type the drawing has, after which that view's stored preview is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 钻孔组：循环记录中的一组钻孔（CirInfo表的一行）及其钻孔和图件。
    /// </summary>
    public class FVCInfo : OperBase
    {
        /// <summary>
        /// 保存图像时生成预览的视图：钻孔图页面和预测报告单显示的视图
        /// </summary>
        private static readonly EnumDrawingViewType[] CImageViewTypes = new EnumDrawingViewType[] {
            EnumDrawingViewType.ePlanViewCut, EnumDrawingViewType.ePlanViewOl, EnumDrawingViewType.eSectionView,
            EnumDrawingViewType.ESplitView, EnumDrawingViewType.EFrontView, EnumDrawingViewType.edvtBoreHoleSketchMap };

        private int m_GroupID;
        private int m_FVCLogID;
        private string m_WorkFaceCode = "";
        private EnumBoreUseType m_BoreUseType;
        private DateTime m_GaugerDate = DateTime.Now;
        private double m_PerDis;
        private double m_LimitDis;
        private double m_EffectRadius;
        private double m_CtrlDisLeftM;
        private double m_CtrlDisRightW;
        private string m_UseLogID = "";
        private string m_Measure = "";
        private SortedList<int, IDrill> m_DrillList;
        /// <summary>
        /// Null until the caller sets it; without it FunDrawingDrill requests nothing and simply
        /// returns whatever preview is already stored.
        /// </summary>
        private IMessageChannel m_MessageChannel = null;

        /// <summary>
        /// 打开钻孔组：读取组记录和组内钻孔（以施工编号为键）
        /// </summary>
        public FVCInfo(int GroupID, int CirLogID, IWorkFace pWorkFace)
        {
            m_GroupID = GroupID;
            m_FVCLogID = CirLogID;
            // A null face gives an empty code, and the drill lookup uses that code when the group
            // row is missing.
            m_WorkFaceCode = pWorkFace == null ? "" : pWorkFace.WorkFaceCode;
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT * FROM " + ProTableName + " WHERE GroupID=@GroupID", "@GroupID", GroupID);
            // With no matching row, every parameter keeps its default, no drawing is set and only
            // the drill list is loaded.
            if (pTable.Rows.Count > 0)
            {
                DataRow pRow = pTable.Rows[0];
                // The cycle number and face code passed in are only fallbacks; when the row exists
                // they are replaced by the row's own values.
                m_FVCLogID = OIMSDBHelper.FunToInt(pRow["OperationLogID"]);
                m_WorkFaceCode = OIMSDBHelper.FunToString(pRow["FaceID"]);
                m_BoreUseType = (EnumBoreUseType)OIMSDBHelper.FunToInt(pRow["BoreUseType"]);
                m_GaugerDate = Drill.FunToDate(pRow["GaugerDate"]);
                m_PerDis = OIMSDBHelper.FunToDouble(pRow["PerDis"]);
                m_LimitDis = OIMSDBHelper.FunToDouble(pRow["LimitDis"]);
                m_EffectRadius = OIMSDBHelper.FunToDouble(pRow["EffectRadius"]);
                m_CtrlDisLeftM = OIMSDBHelper.FunToDouble(pRow["CtrlDisLeftM"]);
                m_CtrlDisRightW = OIMSDBHelper.FunToDouble(pRow["CtrlDisRightW"]);
                m_UseLogID = OIMSDBHelper.FunToString(pRow["UseLogID"]);
                m_Measure = OIMSDBHelper.FunToString(pRow["Measure"]);
                m_DrawingID = OIMSDBHelper.FunToString(pRow["DrawingID"]);
                // Rows made by FunInsertGroup store an empty DrawingID, so the first open creates
                // the drawing and stores its code, and later opens find the code already set.
                if (m_DrawingID == "")
                {
                    m_OIMSDrawing = FunCreateDrawing(m_WorkFaceCode);
                    m_DrawingID = m_OIMSDrawing.DrawingCode;
                    // Written straight to the row here because Save does not include DrawingID.
                    OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET DrawingID=@DrawingID WHERE GroupID=@GroupID",
                        "@DrawingID", m_DrawingID, "@GroupID", m_GroupID);
                }
            }
            // Runs after the row is read, so it uses the stored face code and cycle number rather
            // than the constructor's arguments.
            m_DrillList = Drill.FunGetGroupDrills(m_WorkFaceCode, m_FVCLogID, m_GroupID);
        }

        /// <summary>
        /// 钻孔组表名
        /// </summary>
        internal static string ProTableName
        {
            get { return ZipClassName.GetLayerFullName(EnumLayerName.CirInfo); }
        }

        /// <summary>
        /// 在循环记录中新建一个钻孔组记录，返回组号
        /// </summary>
        internal static int FunInsertGroup(string strWorkFaceCode, int CirLogID, EnumBoreUseType pBoreUseType, double LimitDis, double PerDis)
        {
            // One parameter array serves both statements, and the SELECT uses only @FaceID and
            // @OperationLogID from it. EffectRadius and both control distances start at 0. Measure
            // and DrawingID start empty, so the first FVCInfo opening builds the drawing.
            object[] pParas = new object[] { "@FaceID", strWorkFaceCode, "@OperationLogID", CirLogID, "@BoreUseType", pBoreUseType,
                "@GaugerDate", DateTime.Now, "@PerDis", PerDis, "@LimitDis", LimitDis, "@UseLogID", OIMSMain.OIMSInstance.LoginUserID, "@Empty", "" };
            OIMSDBHelper.FunExecute("INSERT INTO " + ProTableName + " (FaceID,OperationLogID,BoreUseType,GaugerDate,PerDis,LimitDis,"
                + "EffectRadius,CtrlDisLeftM,CtrlDisRightW,UseLogID,Measure,DrawingID) VALUES (@FaceID,@OperationLogID,@BoreUseType,"
                + "@GaugerDate,@PerDis,@LimitDis,0,0,0,@UseLogID,@Empty,@Empty)", pParas);
            // The largest GroupID for this face and cycle is returned as the new group's number.
            // For example, if groups 4 and 9 exist and the insert receives 10, then 10 is
            // returned.
            return OIMSDBHelper.FunToInt(OIMSDBHelper.FunGetTable("SELECT MAX(GroupID) FROM " + ProTableName
                + " WHERE FaceID=@FaceID AND OperationLogID=@OperationLogID", pParas).Rows[0][0]);
        }

        /// <summary>
        /// 为钻孔组或测量组创建钻孔图件，带预览视图和多循环钻孔图（XDView）视图
        /// </summary>
        internal static IXVOTEC.OIMS.Base.OIMSDrawing FunCreateDrawing(string strWorkFaceCode)
        {
            // Copied into a new list so that adding XDView leaves the shared static array
            // unchanged; FunDistinct drops XDView again if its value equals one already listed.
            List<EnumDrawingViewType> pTypes = new List<EnumDrawingViewType>(CImageViewTypes);
            pTypes.Add(EnumDrawingViewType.XDView);
            return IXVOTEC.OIMS.Base.OIMSDrawing.FunCreateDrawing(strWorkFaceCode, EnumDrawingType.OTHER, FunDistinct(pTypes));
        }

        /// <summary>
        /// 去掉同值的视图类型
        /// </summary>
        private static EnumDrawingViewType[] FunDistinct(IEnumerable<EnumDrawingViewType> pTypes)
        {
            List<EnumDrawingViewType> pResult = new List<EnumDrawingViewType>();
            foreach (EnumDrawingViewType pType in pTypes)
            {
                // Keeps the first-seen order: for example, [Plan, Section, Plan] gives [Plan,
                // Section].
                if (!pResult.Contains(pType))
                    pResult.Add(pType);
            }
            return pResult.ToArray();
        }

        #region 属性
        public int GroupID
        {
            get { return m_GroupID; }
        }

        /// <summary>
        /// 所属循环记录号
        /// </summary>
        public int FVCLogID
        {
            get { return m_FVCLogID; }
        }

        public string strWorkFaceCode
        {
            get { return m_WorkFaceCode; }
        }

        public EnumBoreUseType BoreUseType
        {
            get { return m_BoreUseType; }
        }

        /// <summary>
        /// 组内钻孔，以施工编号为键；录入控件向同一个列表添加新钻孔
        /// </summary>
        public SortedList<int, IDrill> DrillList
        {
            get { return m_DrillList; }
        }

        /// <summary>
        /// 测定日期（组内最早的施工日期）
        /// </summary>
        public DateTime GaugerDate
        {
            get { return m_GaugerDate; }
            set { m_GaugerDate = value; }
        }

        /// <summary>
        /// 允许超前距离
        /// </summary>
        public double PerDis
        {
            get { return m_PerDis; }
            set { m_PerDis = value; }
        }

        /// <summary>
        /// 限定超前距离
        /// </summary>
        public double LimitDis
        {
            get { return m_LimitDis; }
        }

        /// <summary>
        /// 钻孔影响半径
        /// </summary>
        public double EffectRadius
        {
            get { return m_EffectRadius; }
        }

        /// <summary>
        /// 左帮（机巷侧）控制距离
        /// </summary>
        public double CtrlDisLeftM
        {
            get { return m_CtrlDisLeftM; }
            set { m_CtrlDisLeftM = value; }
        }

        /// <summary>
        /// 右帮（风巷侧）控制距离
        /// </summary>
        public double CtrlDisRightW
        {
            get { return m_CtrlDisRightW; }
            set { m_CtrlDisRightW = value; }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string UseLogID
        {
            get { return m_UseLogID; }
            // Null is stored as empty, so an operator set through this property is never saved as
            // null.
            set { m_UseLogID = value == null ? "" : value; }
        }

        /// <summary>
        /// 钻孔施工异常情况
        /// </summary>
        public string Measure
        {
            get { return m_Measure; }
        }

        /// <summary>
        /// 生成图像用的消息通道
        /// </summary>
        public IMessageChannel MessageChannel
        {
            get { return m_MessageChannel; }
            set { m_MessageChannel = value; }
        }
        #endregion

        /// <summary>
        /// 保存钻孔组的参数（钻孔由各自的SaveToDB保存）
        /// </summary>
        public void Save()
        {
            // Only the date, allowed distance, two control distances and operator are written;
            // LimitDis, EffectRadius, Measure, BoreUseType, FaceID and DrawingID stay as stored.
            OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET GaugerDate=@GaugerDate,PerDis=@PerDis,CtrlDisLeftM=@CtrlDisLeftM,"
                + "CtrlDisRightW=@CtrlDisRightW,UseLogID=@UseLogID WHERE GroupID=@GroupID",
                "@GaugerDate", m_GaugerDate, "@PerDis", m_PerDis, "@CtrlDisLeftM", m_CtrlDisLeftM, "@CtrlDisRightW", m_CtrlDisRightW,
                "@UseLogID", m_UseLogID, "@GroupID", m_GroupID);
        }

        /// <summary>
        /// 生成并保存图件各视图的预览图：每个视图经消息通道交给控件绘制钻孔并保存
        /// （没有消息通道时不生成）
        /// </summary>
        public void SaveImage()
        {
            // Only the view types in CImageViewTypes are requested; XDView is created with the
            // drawing but gets no image here.
            FunCreateImages(this, m_MessageChannel, CImageViewTypes);
        }

        /// <summary>
        /// 请求为操作对象图件的各视图生成图像（同值的视图类型只生成一次）
        /// </summary>
        internal static void FunCreateImages(OperBase pOperBase, IMessageChannel pMessageChannel, params EnumDrawingViewType[] pTypes)
        {
            // With no channel or no drawing, nothing is requested and no error is raised.
            if (pMessageChannel == null || pOperBase.OIMSDrawing == null)
                return;
            // Deduplication means a type passed twice, such as (Plan, Plan), raises only one
            // request.
            foreach (EnumDrawingViewType pType in FunDistinct(pTypes))
            {
                IViewBase pView = pOperBase.OIMSDrawing.GetView(pType);
                // View types the drawing does not contain are skipped without notice.
                if (pView != null)
                    pMessageChannel.FunRaiseDrawingImageCreating(pOperBase, pView);
            }
        }

        /// <summary>
        /// 保存的视图预览图；没有图件或视图时为null
        /// </summary>
        public Image FunGetImage(EnumDrawingViewType pType)
        {
            return FunGetPreView(this, pType);
        }

        internal static Image FunGetPreView(OperBase pOperBase, EnumDrawingViewType pType)
        {
            IViewBase pView = pOperBase.OIMSDrawing == null ? null : pOperBase.OIMSDrawing.GetView(pType);
            return pView == null ? null : pView.PreView;
        }

        /// <summary>
        /// 重新绘制视图的钻孔图并返回其预览图
        /// </summary>
        public Image FunDrawingDrill(EnumDrawingViewType pType)
        {
            // The preview is read right after the request, so the result is whatever the channel's
            // handler stored in the view's PreView; without a channel it is the earlier preview.
            FunCreateImages(this, m_MessageChannel, pType);
            return FunGetImage(pType);
        }
    }
}
