/*
 * Reads and creates drawing rows in the drawing table, whose name is resolved through
 * ZipClassName. A drawing is opened by its integer ID. Creating one inserts a row inside a
 * transaction, reads the ID back, reopens the drawing through the loading constructor and then
 * saves each requested view. Views are cached per type in m_ViewCol. Shapes are not loaded here:
 * FunGetShapeListBy only lists ObjIDs, a loader registers the built shapes through FunAddShape,
 * and FunGetFeature then finds them by type and ObjID. The workface object is resolved on first
 * access and then cached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 图件:属于一个工作面,有若干视图和图元
    /// </summary>
    public interface IOIMSDrawing
    {
        string DrawingCode { get; }
        EnumDrawingType DrawingType { get; }
        string WKFaceID { get; }
        IWorkFace ProWorkFace { get; set; }
        SortedList<EnumOIMSElementType, SortedList<int, IOIMSShape>> ProShapeClass { get; }
        IViewBase GetView(EnumDrawingViewType ViewType);
        List<int> FunGetShapeListBy(EnumOIMSElementType EleType);
        void FunAddShape(IOIMSShape pShape);
        object FunGetFeature(int ObjID, EnumOIMSElementType EleType);
    }

    /// <summary>
    /// 保存在图件表中的图件。视图按类型读取(没有保存过的视图在其Save时插入);
    /// 图元由加载者读取后用FunAddShape登记到ProShapeClass
    /// </summary>
    public class OIMSDrawing : IOIMSDrawing
    {
        private string m_DrawingCode;
        private string m_WKFaceID;
        private EnumDrawingType m_DrawingType;
        private IWorkFace m_WorkFace = null;
        /// <summary>
        /// View cache with one object per view type; GetView fills it on demand.
        /// </summary>
        private SortedList<EnumDrawingViewType, IViewBase> m_ViewCol = new SortedList<EnumDrawingViewType, IViewBase>(0);
        /// <summary>
        /// Shape registry keyed by element type and then by ObjID; the constructor gives it one
        /// list per declared element type.
        /// </summary>
        private SortedList<EnumOIMSElementType, SortedList<int, IOIMSShape>> m_ShapeClass = new SortedList<EnumOIMSElementType, SortedList<int, IOIMSShape>>(0);

        /// <summary>
        /// 按图件号读取图件;图件不存在时抛出异常
        /// </summary>
        public OIMSDrawing(string strDrawingID)
        {
            // A non-numeric ID throws FormatException here, before any database call.
            int iDrawingID = Convert.ToInt32(strDrawingID);
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pComm = new SqlCommand("SELECT WKFaceID, DrawingType FROM " + DrawingTableName + " WHERE DrawingID=@DrawingID", pConn);
                pComm.Parameters.Add("@DrawingID", SqlDbType.Int).Value = iDrawingID;
                pConn.Open();
                using (SqlDataReader pReader = pComm.ExecuteReader())
                {
                    if (!pReader.Read())
                    {
                        throw new Exception("图件" + strDrawingID + "不存在!");
                    }
                    m_WKFaceID = Convert.ToString(pReader["WKFaceID"]);
                    // DrawingType is stored as an int and cast back to the enum.
                    m_DrawingType = (EnumDrawingType)Convert.ToInt32(pReader["DrawingType"]);
                }
            }
            // The code is rebuilt from the parsed int, so an input of "007" gives DrawingCode "7".
            m_DrawingCode = iDrawingID.ToString();
            // 每种图元类型都有一个(可能为空的)列表,调用者可以直接按类型取
            foreach (EnumOIMSElementType pType in Enum.GetValues(typeof(EnumOIMSElementType)))
            {
                // Enum.GetValues lists aliased values more than once, and Add would throw on a
                // duplicate key, so the key is checked first.
                if (!m_ShapeClass.ContainsKey(pType))
                {
                    m_ShapeClass.Add(pType, new SortedList<int, IOIMSShape>(0));
                }
            }
        }

        /// <summary>
        /// 为工作面新建工作面图件,带图件编辑(pcView, pfView, SmView)和大样图(SysView)的视图
        /// </summary>
        public static OIMSDrawing FunCreateDrawing(IWorkFace pWorkFace)
        {
            return FunCreateDrawing(pWorkFace.WorkFaceCode, EnumDrawingType.WorkFace, EnumDrawingViewType.pcView,
                EnumDrawingViewType.pfView, EnumDrawingViewType.SmView, EnumDrawingViewType.SysView);
        }

        /// <summary>
        /// 为工作面新建一个图件,并保存它的各个视图(空范围、无预览图;以后用到的其他类型视图在其第一次Save时保存)。
        /// 返回的图件的DrawingCode即新图件号,由调用者记下以便再用new OIMSDrawing(DrawingCode)打开
        /// </summary>
        public static OIMSDrawing FunCreateDrawing(string strWKFaceID, EnumDrawingType pDrawingType, params EnumDrawingViewType[] ViewTypes)
        {
            int iDrawingID;
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                pConn.Open();
                // If the insert or the read-back throws, Commit is skipped and disposing the
                // connection rolls the transaction back.
                SqlTransaction pTrans = pConn.BeginTransaction();
                SqlCommand pComm = new SqlCommand("INSERT INTO " + DrawingTableName + " (WKFaceID, DrawingType, RcdTime) VALUES (@WKFaceID, @DrawingType, GETDATE());" +
                    " SELECT MAX(DrawingID) FROM " + DrawingTableName, pConn, pTrans);
                pComm.Parameters.Add("@WKFaceID", SqlDbType.NVarChar).Value = strWKFaceID;
                pComm.Parameters.Add("@DrawingType", SqlDbType.Int).Value = (int)pDrawingType;
                // The batch's scalar result, MAX(DrawingID), is taken as the ID of the row just
                // inserted.
                iDrawingID = Convert.ToInt32(pComm.ExecuteScalar());
                pTrans.Commit();
            }
            // Reopening through the constructor fills WKFaceID and DrawingType from the stored row
            // and prepares the empty shape lists.
            OIMSDrawing pDrawing = new OIMSDrawing(iDrawingID.ToString());
            foreach (EnumDrawingViewType pViewType in ViewTypes)
            {
                // GetView creates and caches each view, so the returned drawing already holds
                // these view objects; each view is saved outside the insert transaction.
                pDrawing.GetView(pViewType).Save();
            }
            return pDrawing;
        }

        private static string DrawingTableName
        {
            // The table name is looked up again on every access.
            get { return ZipClassName.GetLayerFullName(EnumLayerName.Drawing); }
        }

        /// <summary>
        /// 图件号(整数的文本)
        /// </summary>
        public string DrawingCode
        {
            get { return m_DrawingCode; }
        }

        public EnumDrawingType DrawingType
        {
            get { return m_DrawingType; }
        }

        public string WKFaceID
        {
            get { return m_WKFaceID; }
        }

        /// <summary>
        /// 图件的工作面,按类型取其自身的类:采煤工作面为OIMSCoalBaseInfo,掘进工作面为OIMSDugFaceInfo
        /// </summary>
        public IWorkFace ProWorkFace
        {
            get
            {
                // The workface is built once and reused; the setter can replace it with any
                // IWorkFace.
                if (m_WorkFace == null)
                {
                    // The base record is read first only to learn its type, and the chosen
                    // subclass then reads the same code again.
                    WorkFaceBase pWorkFace = new WorkFaceBase(m_WKFaceID);
                    if (pWorkFace.WorkFaceType == EnumWorkFaceType.CoalFace)
                    {
                        m_WorkFace = new OIMSCoalBaseInfo(m_WKFaceID);
                    }
                    else if (pWorkFace.WorkFaceType == EnumWorkFaceType.Footage)
                    {
                        m_WorkFace = new OIMSDugFaceInfo(m_WKFaceID);
                    }
                    else
                    {
                        // Any other type keeps the WorkFaceBase instance that was already read.
                        m_WorkFace = pWorkFace;
                    }
                }
                return m_WorkFace;
            }
            set { m_WorkFace = value; }
        }

        /// <summary>
        /// 已登记的图元:外层键为图元类型,内层键为ObjID
        /// </summary>
        public SortedList<EnumOIMSElementType, SortedList<int, IOIMSShape>> ProShapeClass
        {
            get { return m_ShapeClass; }
        }

        /// <summary>
        /// 取某类视图;同一类型总是得到同一个视图对象
        /// </summary>
        public IViewBase GetView(EnumDrawingViewType ViewType)
        {
            // A view is created on first request and stored, so every later call for that type
            // returns the same instance.
            if (!m_ViewCol.ContainsKey(ViewType))
            {
                m_ViewCol.Add(ViewType, new ViewBase(this, ViewType));
            }
            return m_ViewCol[ViewType];
        }

        /// <summary>
        /// 本图件中某类已保存图元的ObjID(升序)。巷道(Tunnel)包括施工巷道和设计巷道:
        /// 两者都是巷道要素(FeaTunnl),加载者按巷道一并读取,各自按其ProApplyType登记
        /// </summary>
        public List<int> FunGetShapeListBy(EnumOIMSElementType EleType)
        {
            List<int> pList = new List<int>();
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pComm = new SqlCommand("SELECT ObjID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.Shape) +
                    " WHERE DrawingID=@DrawingID AND (ApplyType=@ApplyType OR ApplyType=@DesignType) ORDER BY ObjID", pConn);
                // DrawingCode is parsed back to the integer DrawingID.
                pComm.Parameters.Add("@DrawingID", SqlDbType.Int).Value = Convert.ToInt32(m_DrawingCode);
                pComm.Parameters.Add("@ApplyType", SqlDbType.Int).Value = (int)EleType;
                pComm.Parameters.Add("@DesignType", SqlDbType.Int).Value = (int)(EleType == EnumOIMSElementType.Tunnel ? EnumOIMSElementType.ProDesignRoadway : EleType);
                pConn.Open();
                using (SqlDataReader pReader = pComm.ExecuteReader())
                {
                    while (pReader.Read())
                    {
                        pList.Add(Convert.ToInt32(pReader[0]));
                    }
                }
            }
            return pList;
        }

        /// <summary>
        /// 按图元的类型和ObjID登记到ProShapeClass(同一ObjID再次登记时替换)
        /// </summary>
        public void FunAddShape(IOIMSShape pShape)
        {
            SortedList<int, IOIMSShape> pCol;
            // The constructor already made a list for every declared type, so this branch runs
            // only for an ApplyType value that is not declared in the enum, for example one cast
            // from an unknown stored int.
            if (!m_ShapeClass.TryGetValue(pShape.ProApplyType, out pCol))
            {
                pCol = new SortedList<int, IOIMSShape>(0);
                m_ShapeClass.Add(pShape.ProApplyType, pCol);
            }
            // The indexer adds a new entry or replaces an existing one, so registering a second
            // shape with the same ObjID keeps only the later shape.
            pCol[pShape.ObjID] = pShape;
        }

        /// <summary>
        /// 取已登记的图元,没有时返回null
        /// </summary>
        public object FunGetFeature(int ObjID, EnumOIMSElementType EleType)
        {
            SortedList<int, IOIMSShape> pCol;
            IOIMSShape pShape = null;
            if (m_ShapeClass.TryGetValue(EleType, out pCol))
            {
                // pShape stays null when the ObjID is not registered under that type.
                pCol.TryGetValue(ObjID, out pShape);
            }
            return pShape;
        }
    }
}
