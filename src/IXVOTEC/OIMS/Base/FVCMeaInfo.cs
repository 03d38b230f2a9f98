/*
 * Holds one measure group: a row of the TransLog layer table with its measure and drill-site
 * parameters, tied to a drill group (GroupID) within a cycle log (CirLogID). One constructor opens
 * an existing row by MeaGroupID. The other first inserts a drill group and a zero-filled row, then
 * opens that row. Both end in FunLoad, which reads every column, creates a drawing if the row has
 * none, and fetches the group's drills. Property edits stay in fields until Save, and a MeaGroupID
 * of -1 marks an empty or deleted group, on which Save and Delete do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 测量措施组：TransLog表的一行（措施参数和钻场数据），其钻孔是CirInfo中的一个钻孔组，
    /// 组号为GroupID，钻孔的循环记录号为CirLogID。
    /// The properties without Browsable(false) are the ones the measure editor shows in its
    /// property grid, by category.
    /// </summary>
    public class FVCMeaInfo : OperBase
    {
        /// <summary>
        /// Category titles used by the Category attributes below: one for the measure-parameter
        /// properties and one for the drill-site properties.
        /// </summary>
        private const string CCatMeasure = "措施参数";
        private const string CCatBoreFy = "钻场参数";

        /// <summary>
        /// Stays -1 until FunLoad finds a row, and Delete sets it back to -1. Save and Delete test
        /// for a value below 0 to skip an empty group.
        /// </summary>
        private int m_MeaGroupID = -1;
        /// <summary>
        /// Stays -1 until loaded. It keys the drill-group row, the drills (as GroupNum) and the
        /// group-table updates in Save and Delete.
        /// </summary>
        private int m_GroupID = -1;
        private int m_CirLogID = -1;
        private string m_WorkFaceCode = "";
        private EnumBoreMeaType m_MeasureType;
        private EnumBoreUseType m_BoreUseType;
        /// <summary>
        /// Defaults to the creation time for an empty group; FunLoad replaces it with the stored
        /// date.
        /// </summary>
        private DateTime m_GaugerDate = DateTime.Now;
        private double m_LimitDis;
        private double m_PerDis;
        private double m_CoalThickness;
        private double m_EffectRadius;
        private double m_CtrlDisLeftM;
        private double m_CtrlDisRightW;
        private double m_CoalDis;
        private EnumMeaPosition m_MeaPosition;
        /// <summary>
        /// Stored as an integer column: FunLoad treats any nonzero value as true, and Save writes 1
        /// or 0. The other bool fields follow the same rule.
        /// </summary>
        private bool m_HasBoreFy;
        private string m_BoreFyName = "";
        private double m_BoreFyHeight;
        private double m_BoreFyWidth;
        private double m_BoreFyDepth;
        private double m_BoreFySpace;
        private double m_BoreFyQieYDis;
        private double m_BoreFyCutDis;
        private bool m_BoreFyIsLeft;
        private bool m_BoreFyIsLast;
        private string m_ReMark = "";
        private string m_UseLogID = "";
        /// <summary>
        /// Starts empty so that an unloaded group still returns a usable list. FunLoad replaces the
        /// whole list and Delete empties it.
        /// </summary>
        private SortedList<int, IDrill> m_DrillList = new SortedList<int, IDrill>();
        /// <summary>
        /// Assigned only in the parameterless constructor, which both other constructors chain to,
        /// so MeaBoreFy is set on every instance.
        /// </summary>
        private FVCMeaBoreFyInfo m_MeaBoreFy;
        /// <summary>
        /// Null unless a caller sets MessageChannel. It is passed as is to FVCInfo.FunCreateImages.
        /// </summary>
        private IMessageChannel m_MessageChannel = null;

        /// <summary>
        /// 空的测量组（不保存）
        /// </summary>
        public FVCMeaInfo()
        {
            m_MeaBoreFy = new FVCMeaBoreFyInfo(this);
        }

        /// <summary>
        /// 打开测量组；没有这个测量组时为空的测量组
        /// </summary>
        public FVCMeaInfo(IWorkFace pWorkFace, EnumBoreMeaType MeaType, int MeaGroupID)
            : this()
        {
            // Set before FunLoad so that an empty group still reports the requested measure type
            // and face. A found row overwrites both with the stored values.
            m_MeasureType = MeaType;
            m_WorkFaceCode = pWorkFace == null ? "" : pWorkFace.WorkFaceCode;
            FunLoad(MeaGroupID);
        }

        /// <summary>
        /// 在循环记录中新建测量组：写入措施记录和它的钻孔组，并创建图件
        /// </summary>
        public FVCMeaInfo(IWorkFace pWorkFace, EnumBoreMeaType MeaType, EnumBoreUseType BoreUseType, int CirLogID)
            : this()
        {
            // A null work face gives an empty face code, which is used for both the new drill
            // group and the new row.
            string strFaceCode = pWorkFace == null ? "" : pWorkFace.WorkFaceCode;
            // FunInsertGroup runs while this array is built, so the drill-group row exists and its
            // number is known before the measure row is inserted. The same array feeds both the
            // INSERT and the SELECT below.
            object[] pParas = new object[] { "@FaceID", strFaceCode, "@MeaType", MeaType, "@GaugerDate", DateTime.Now,
                "@OperLogID", CirLogID, "@BoreUseType", BoreUseType, "@UseLogID", OIMSMain.OIMSInstance.LoginUserID, "@Empty", "",
                "@GroupID", FVCInfo.FunInsertGroup(strFaceCode, CirLogID, BoreUseType, 0, 0) };
            // Every numeric and flag column starts at 0 and the text columns, DrawingID included,
            // start empty; UseLogID takes the logged-in user's ID. The empty DrawingID is what
            // makes FunLoad create the drawing.
            OIMSDBHelper.FunExecute("INSERT INTO " + ProTableName + " (FaceID,MeaType,GaugerDate,OperLogID,BoreUseType,GroupID,LimitDis,"
                + "PerDis,CoalThickness,EffectRadius,CtrlDisLeftM,CtrlDisRightW,CoalDis,MeaPosition,HasBoreFy,BoreFyName,BoreFyHeight,"
                + "BoreFyWidth,BoreFyDepth,BoreFySpace,BoreFyQieYDis,BoreFyCutDis,BoreFyIsLeft,BoreFyIsLast,ReMark,UseLogID,DrawingID) "
                + "VALUES (@FaceID,@MeaType,@GaugerDate,@OperLogID,@BoreUseType,@GroupID,0,0,0,0,0,0,0,0,0,@Empty,0,0,0,0,0,0,0,0,"
                + "@Empty,@UseLogID,@Empty)", pParas);
            // Reads the new row back as the largest MeaGroupID with this face and the group number
            // just returned, then loads it. For example, if the insert produced MeaGroupID 57,
            // FunLoad(57) fills every field and creates the drawing.
            FunLoad(OIMSDBHelper.FunToInt(OIMSDBHelper.FunGetTable("SELECT MAX(MeaGroupID) FROM " + ProTableName
                + " WHERE FaceID=@FaceID AND GroupID=@GroupID", pParas).Rows[0][0]));
        }

        /// <summary>
        /// 测量组表名
        /// </summary>
        private static string ProTableName
        {
            // Resolved through ZipClassName on each access rather than cached.
            get { return ZipClassName.GetLayerFullName(EnumLayerName.TransLog); }
        }

        private void FunLoad(int MeaGroupID)
        {
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT * FROM " + ProTableName + " WHERE MeaGroupID=@MeaGroupID", "@MeaGroupID", MeaGroupID);
            // With no matching row the method returns without touching any field. The group then
            // stays empty with MeaGroupID -1, and Save and Delete ignore it.
            if (pTable.Rows.Count < 1)
                return;
            DataRow pRow = pTable.Rows[0];
            // Set only once a row is found; this is what marks the group as loaded.
            m_MeaGroupID = MeaGroupID;
            m_WorkFaceCode = OIMSDBHelper.FunToString(pRow["FaceID"]);
            m_MeasureType = (EnumBoreMeaType)OIMSDBHelper.FunToInt(pRow["MeaType"]);
            m_GaugerDate = Drill.FunToDate(pRow["GaugerDate"]);
            // The OperLogID column holds the cycle log number, the same value later used to find
            // and delete the drills.
            m_CirLogID = OIMSDBHelper.FunToInt(pRow["OperLogID"]);
            m_BoreUseType = (EnumBoreUseType)OIMSDBHelper.FunToInt(pRow["BoreUseType"]);
            m_GroupID = OIMSDBHelper.FunToInt(pRow["GroupID"]);
            m_LimitDis = OIMSDBHelper.FunToDouble(pRow["LimitDis"]);
            m_PerDis = OIMSDBHelper.FunToDouble(pRow["PerDis"]);
            m_CoalThickness = OIMSDBHelper.FunToDouble(pRow["CoalThickness"]);
            m_EffectRadius = OIMSDBHelper.FunToDouble(pRow["EffectRadius"]);
            m_CtrlDisLeftM = OIMSDBHelper.FunToDouble(pRow["CtrlDisLeftM"]);
            m_CtrlDisRightW = OIMSDBHelper.FunToDouble(pRow["CtrlDisRightW"]);
            m_CoalDis = OIMSDBHelper.FunToDouble(pRow["CoalDis"]);
            m_MeaPosition = (EnumMeaPosition)OIMSDBHelper.FunToInt(pRow["MeaPosition"]);
            // Flag columns are integers, and any nonzero value reads as true.
            m_HasBoreFy = OIMSDBHelper.FunToInt(pRow["HasBoreFy"]) != 0;
            m_BoreFyName = OIMSDBHelper.FunToString(pRow["BoreFyName"]);
            m_BoreFyHeight = OIMSDBHelper.FunToDouble(pRow["BoreFyHeight"]);
            m_BoreFyWidth = OIMSDBHelper.FunToDouble(pRow["BoreFyWidth"]);
            m_BoreFyDepth = OIMSDBHelper.FunToDouble(pRow["BoreFyDepth"]);
            m_BoreFySpace = OIMSDBHelper.FunToDouble(pRow["BoreFySpace"]);
            m_BoreFyQieYDis = OIMSDBHelper.FunToDouble(pRow["BoreFyQieYDis"]);
            m_BoreFyCutDis = OIMSDBHelper.FunToDouble(pRow["BoreFyCutDis"]);
            m_BoreFyIsLeft = OIMSDBHelper.FunToInt(pRow["BoreFyIsLeft"]) != 0;
            m_BoreFyIsLast = OIMSDBHelper.FunToInt(pRow["BoreFyIsLast"]) != 0;
            m_ReMark = OIMSDBHelper.FunToString(pRow["ReMark"]);
            m_UseLogID = OIMSDBHelper.FunToString(pRow["UseLogID"]);
            m_DrawingID = OIMSDBHelper.FunToString(pRow["DrawingID"]);
            // A row without a drawing, such as one just inserted by the creating constructor, gets
            // a new drawing for its face. The drawing code is written straight back, so the next
            // load reuses it instead of creating another.
            if (m_DrawingID == "")
            {
                m_OIMSDrawing = FVCInfo.FunCreateDrawing(m_WorkFaceCode);
                m_DrawingID = m_OIMSDrawing.DrawingCode;
                OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET DrawingID=@DrawingID WHERE MeaGroupID=@MeaGroupID",
                    "@DrawingID", m_DrawingID, "@MeaGroupID", m_MeaGroupID);
            }
            // Drills are found by face, cycle log and group number, the same three keys Delete
            // uses to remove them.
            m_DrillList = Drill.FunGetGroupDrills(m_WorkFaceCode, m_CirLogID, m_GroupID);
        }

        #region 标识
        [Browsable(false)]
        public int MeaGroupID
        {
            get { return m_MeaGroupID; }
        }

        /// <summary>
        /// 钻孔组号（钻孔的组编号）
        /// </summary>
        [Browsable(false)]
        public int GroupID
        {
            get { return m_GroupID; }
        }

        /// <summary>
        /// 循环记录号
        /// </summary>
        [Browsable(false)]
        public int CirLogID
        {
            get { return m_CirLogID; }
        }

        [Browsable(false)]
        public EnumBoreMeaType MeasureType
        {
            get { return m_MeasureType; }
        }

        [Browsable(false)]
        public EnumBoreUseType BoreUseType
        {
            get { return m_BoreUseType; }
        }

        /// <summary>
        /// 测定日期（最早的钻孔施工日期）
        /// </summary>
        [Browsable(false)]
        public DateTime GaugerDate
        {
            // The setter changes only memory. Save writes the date to both the measure row and the
            // drill-group row.
            get { return m_GaugerDate; }
            set { m_GaugerDate = value; }
        }

        [Browsable(false)]
        public string UseLogID
        {
            get { return m_UseLogID; }
            // Null is stored as an empty string, as in the other string setters of this class.
            set { m_UseLogID = value == null ? "" : value; }
        }

        [Browsable(false)]
        public SortedList<int, IDrill> DrillList
        {
            // Returns the live list, not a copy, and Delete clears this same instance.
            get { return m_DrillList; }
        }

        [Browsable(false)]
        public IMessageChannel MessageChannel
        {
            get { return m_MessageChannel; }
            set { m_MessageChannel = value; }
        }
        #endregion

        #region 措施参数
        [Category(CCatMeasure), DisplayName("措施地点")]
        public EnumMeaPosition MeaPosition
        {
            get { return m_MeaPosition; }
            set { m_MeaPosition = value; }
        }

        [Category(CCatMeasure), DisplayName("钻孔影响半径(m)")]
        public double EffectRadius
        {
            get { return m_EffectRadius; }
            set { m_EffectRadius = value; }
        }

        [Category(CCatMeasure), DisplayName("限定超前距离(m)")]
        public double LimitDis
        {
            get { return m_LimitDis; }
            set { m_LimitDis = value; }
        }

        [Category(CCatMeasure), DisplayName("煤层厚度(m)")]
        public double CoalThickness
        {
            get { return m_CoalThickness; }
            set { m_CoalThickness = value; }
        }

        [Category(CCatMeasure), DisplayName("备注")]
        public string ReMark
        {
            get { return m_ReMark; }
            set { m_ReMark = value == null ? "" : value; }
        }

        /// <summary>
        /// 允许超前距离
        /// </summary>
        [Browsable(false)]
        public double PerDis
        {
            // Not shown in the grid, but still loaded and saved like the visible parameters.
            get { return m_PerDis; }
            set { m_PerDis = value; }
        }

        [Browsable(false)]
        public double CtrlDisLeftM
        {
            get { return m_CtrlDisLeftM; }
            set { m_CtrlDisLeftM = value; }
        }

        [Browsable(false)]
        public double CtrlDisRightW
        {
            get { return m_CtrlDisRightW; }
            set { m_CtrlDisRightW = value; }
        }

        /// <summary>
        /// 煤层距基点的高度
        /// </summary>
        [Browsable(false)]
        public double CoalDis
        {
            // Read-only here: FunLoad fills it from the row, the creating insert sets it to 0, and
            // Save does not write it.
            get { return m_CoalDis; }
        }
        #endregion

        #region 钻场参数
        [Category(CCatBoreFy), DisplayName("有无钻场")]
        public bool HasBoreFy
        {
            get { return m_HasBoreFy; }
            set { m_HasBoreFy = value; }
        }

        [Category(CCatBoreFy), DisplayName("钻场名称")]
        public string BoreFyName
        {
            get { return m_BoreFyName; }
            set { m_BoreFyName = value == null ? "" : value; }
        }

        [Category(CCatBoreFy), DisplayName("钻场高(m)")]
        public double BoreFyHeight
        {
            get { return m_BoreFyHeight; }
            set { m_BoreFyHeight = value; }
        }

        [Category(CCatBoreFy), DisplayName("钻场宽(m)")]
        public double BoreFyWidth
        {
            get { return m_BoreFyWidth; }
            set { m_BoreFyWidth = value; }
        }

        [Category(CCatBoreFy), DisplayName("钻场深(m)")]
        public double BoreFyDepth
        {
            get { return m_BoreFyDepth; }
            set { m_BoreFyDepth = value; }
        }

        [Category(CCatBoreFy), DisplayName("切眼距离(m)")]
        public double BoreFyCutDis
        {
            get { return m_BoreFyCutDis; }
            set { m_BoreFyCutDis = value; }
        }

        [Category(CCatBoreFy), DisplayName("开口距离(m)")]
        public double BoreFyQieYDis
        {
            get { return m_BoreFyQieYDis; }
            set { m_BoreFyQieYDis = value; }
        }

        [Category(CCatBoreFy), DisplayName("钻场间距(m)")]
        public double BoreFySpace
        {
            get { return m_BoreFySpace; }
            set { m_BoreFySpace = value; }
        }

        [Category(CCatBoreFy), DisplayName("钻场在左帮")]
        public bool BoreFyIsLeft
        {
            get { return m_BoreFyIsLeft; }
            set { m_BoreFyIsLeft = value; }
        }

        [Category(CCatBoreFy), DisplayName("最后一个钻场")]
        public bool BoreFyIsLast
        {
            get { return m_BoreFyIsLast; }
            set { m_BoreFyIsLast = value; }
        }

        /// <summary>
        /// 钻场编号：有钻场时为测量组号，否则为-1
        /// </summary>
        [Browsable(false)]
        public int BoreFyID
        {
            // Example: a group with MeaGroupID 12 and HasBoreFy true reports 12. With HasBoreFy
            // false it reports -1, as does an empty group.
            get { return m_HasBoreFy ? m_MeaGroupID : -1; }
        }

        [Browsable(false)]
        public FVCMeaBoreFyInfo MeaBoreFy
        {
            get { return m_MeaBoreFy; }
        }
        #endregion

        /// <summary>
        /// 保存措施参数和钻场数据（空的测量组不保存）
        /// </summary>
        public void Save()
        {
            // An empty or deleted group has no row to update.
            if (m_MeaGroupID < 0)
                return;
            // Writes every editable field. The identity columns (FaceID, MeaType, OperLogID,
            // BoreUseType, GroupID), DrawingID and CoalDis are not written and stay as inserted or
            // loaded.
            OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET GaugerDate=@GaugerDate,LimitDis=@LimitDis,PerDis=@PerDis,"
                + "CoalThickness=@CoalThickness,EffectRadius=@EffectRadius,CtrlDisLeftM=@CtrlDisLeftM,CtrlDisRightW=@CtrlDisRightW,"
                + "MeaPosition=@MeaPosition,HasBoreFy=@HasBoreFy,BoreFyName=@BoreFyName,BoreFyHeight=@BoreFyHeight,"
                + "BoreFyWidth=@BoreFyWidth,BoreFyDepth=@BoreFyDepth,BoreFySpace=@BoreFySpace,BoreFyQieYDis=@BoreFyQieYDis,"
                + "BoreFyCutDis=@BoreFyCutDis,BoreFyIsLeft=@BoreFyIsLeft,BoreFyIsLast=@BoreFyIsLast,ReMark=@ReMark,UseLogID=@UseLogID "
                + "WHERE MeaGroupID=@MeaGroupID",
                "@GaugerDate", m_GaugerDate, "@LimitDis", m_LimitDis, "@PerDis", m_PerDis, "@CoalThickness", m_CoalThickness,
                "@EffectRadius", m_EffectRadius, "@CtrlDisLeftM", m_CtrlDisLeftM, "@CtrlDisRightW", m_CtrlDisRightW,
                "@MeaPosition", m_MeaPosition, "@HasBoreFy", m_HasBoreFy ? 1 : 0, "@BoreFyName", m_BoreFyName,
                "@BoreFyHeight", m_BoreFyHeight, "@BoreFyWidth", m_BoreFyWidth, "@BoreFyDepth", m_BoreFyDepth,
                "@BoreFySpace", m_BoreFySpace, "@BoreFyQieYDis", m_BoreFyQieYDis, "@BoreFyCutDis", m_BoreFyCutDis,
                "@BoreFyIsLeft", m_BoreFyIsLeft ? 1 : 0, "@BoreFyIsLast", m_BoreFyIsLast ? 1 : 0, "@ReMark", m_ReMark,
                "@UseLogID", m_UseLogID, "@MeaGroupID", m_MeaGroupID);
            // Copies the date and user ID onto the drill-group row as well, so the group table
            // holds the same values as this measure row.
            OIMSDBHelper.FunExecute("UPDATE " + FVCInfo.ProTableName + " SET GaugerDate=@GaugerDate,UseLogID=@UseLogID WHERE GroupID=@GroupID",
                "@GaugerDate", m_GaugerDate, "@UseLogID", m_UseLogID, "@GroupID", m_GroupID);
        }

        /// <summary>
        /// 生成并保存钻孔图各视图的预览图（经消息通道，没有消息通道时不生成）
        /// </summary>
        public void SaveImage()
        {
            // Regenerates the previews of three views in one call: ePlanViewCut, ePlanViewOl and
            // eSectionView.
            FVCInfo.FunCreateImages(this, m_MessageChannel, EnumDrawingViewType.ePlanViewCut, EnumDrawingViewType.ePlanViewOl,
                EnumDrawingViewType.eSectionView);
        }

        /// <summary>
        /// 重新绘制视图的钻孔图并返回其预览图
        /// </summary>
        public Image FunGetDrillImage(EnumDrawingViewType pType)
        {
            // Redraws first so that the preview fetched next reflects the current parameters
            // rather than an earlier image.
            FVCInfo.FunCreateImages(this, m_MessageChannel, pType);
            return FVCInfo.FunGetPreView(this, pType);
        }

        /// <summary>
        /// 删除测量组：它的钻孔、钻孔组和措施记录
        /// </summary>
        public void Delete()
        {
            if (m_MeaGroupID < 0)
                return;
            // Deletes run from the drills upward: first the drills by face, cycle log and group
            // number, then the drill-group row, then the measure row itself.
            OIMSDBHelper.FunExecute("DELETE FROM " + Drill.ProTableName + " WHERE FaceID=@FaceID AND OperationLogID=@OperationLogID AND GroupNum=@GroupNum",
                "@FaceID", m_WorkFaceCode, "@OperationLogID", m_CirLogID, "@GroupNum", m_GroupID);
            OIMSDBHelper.FunExecute("DELETE FROM " + FVCInfo.ProTableName + " WHERE GroupID=@GroupID", "@GroupID", m_GroupID);
            OIMSDBHelper.FunExecute("DELETE FROM " + ProTableName + " WHERE MeaGroupID=@MeaGroupID", "@MeaGroupID", m_MeaGroupID);
            // Marks the object empty so that a repeated Save or Delete does nothing. The other
            // fields keep their last values.
            m_MeaGroupID = -1;
            // Clears the same list instance that callers may hold from DrillList.
            m_DrillList.Clear();
        }
    }
}
