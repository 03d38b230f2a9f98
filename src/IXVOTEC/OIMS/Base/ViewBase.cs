/*
 * Represents one view of a drawing: its extent, rotation angle, preview image and layer files,
 * stored as a row of the drawing view table keyed by drawing code and view type. The internal
 * constructor reads that row if present and marks the view as stored. Save writes an UPDATE for
 * stored views or an INSERT otherwise, and every later save updates. LayersPath picks layer names
 * by whether the view type is in the plan list, the cut list or neither, and keeps only shapefiles
 * found in the configured workspace folder. Preview images are held as stream-independent bitmaps
 * and written to the database as PNG bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 图件的一个视图:地图工作空间与图层、显示范围、旋转角度和预览图
    /// </summary>
    public interface IViewBase
    {
        string DrawingID { get; }
        EnumDrawingType DrawingType { get; }
        EnumDrawingViewType DrawingViewType { get; }
        string WorkFaceID { get; }
        string WorkSpacePath { get; }
        SortedList<string, string> LayersPath { get; }
        IOIMSDrawing OIMSDrawing { get; }
        ViewEnv ViewEnvelope { get; set; }
        double ViewAngle { get; set; }
        Image PreView { get; set; }
        void Save();
    }

    /// <summary>
    /// 视图范围(地图坐标,y向上增大)
    /// </summary>
    public class ViewEnv
    {
        /// <summary>
        /// All four bounds start at 0, so a new envelope is an empty extent at the origin until a
        /// stored row or a caller sets them.
        /// </summary>
        private double m_MinX;
        private double m_MinY;
        private double m_MaxX;
        private double m_MaxY;

        public ViewEnv()
        {
        }

        /// <summary>
        /// 各类视图都从同一个空范围开始,范围在视图保存时记下
        /// </summary>
        public ViewEnv(EnumDrawingViewType pViewType)
            : this()
        {
        }

        public double MinX { get { return m_MinX; } set { m_MinX = value; } }
        public double MinY { get { return m_MinY; } set { m_MinY = value; } }
        public double MaxX { get { return m_MaxX; } set { m_MaxX = value; } }
        public double MaxY { get { return m_MaxY; } set { m_MaxY = value; } }
    }

    /// <summary>
    /// 保存在视图表中的视图,由OIMSDrawing.GetView得到;尚未保存的视图在Save时插入
    /// </summary>
    public class ViewBase : IViewBase
    {
        //平面类视图显示的图层
        private static readonly EnumDrawingViewType[] s_PlanViews = {
            EnumDrawingViewType.Planform, EnumDrawingViewType.PlanformView, EnumDrawingViewType.enuTunlPlanView,
            EnumDrawingViewType.enumPlanView, EnumDrawingViewType.Plan, EnumDrawingViewType.PlaneView,
            EnumDrawingViewType.平面图, EnumDrawingViewType.主视图, EnumDrawingViewType.eDVTPlanform,
            EnumDrawingViewType.TunnelPlan, EnumDrawingViewType.pfView, EnumDrawingViewType.ePlanViewCut,
            EnumDrawingViewType.ePlanViewOl };
        //断面、剖面类视图
        private static readonly EnumDrawingViewType[] s_CutViews = {
            EnumDrawingViewType.Cut, EnumDrawingViewType.CutView, EnumDrawingViewType.enuCutTunlView,
            EnumDrawingViewType.NewCutView, EnumDrawingViewType.eDVTCutaway, EnumDrawingViewType.TunnelLongitude,
            EnumDrawingViewType.Drill, EnumDrawingViewType.pcView, EnumDrawingViewType.SectionView,
            EnumDrawingViewType.eDVTSection, EnumDrawingViewType.TunnelSection, EnumDrawingViewType.剖面图,
            EnumDrawingViewType.截面视图, EnumDrawingViewType.切眼剖面视图, EnumDrawingViewType.溜槽位置剖面图,
            EnumDrawingViewType.eSectionView, EnumDrawingViewType.SmView };

        /// <summary>
        /// The owning drawing supplies this view's DrawingID key, drawing type and work face.
        /// </summary>
        private OIMSDrawing m_Drawing;
        private EnumDrawingViewType m_ViewType;
        /// <summary>
        /// The constructor overwrites these bounds when a stored row exists. Callers may set this
        /// to null, which Save writes as an all-zero extent.
        /// </summary>
        private ViewEnv m_ViewEnv = null;
        private double m_ViewAngle = 0;
        private Image m_PreView = null;
        /// <summary>
        /// Chooses between UPDATE and INSERT in Save. It is set by loading a row or by a successful
        /// Save.
        /// </summary>
        private bool m_IsStored = false;
        /// <summary>
        /// Built on the first read of LayersPath and never rebuilt, so shapefiles added to the
        /// workspace afterwards are not seen by this instance.
        /// </summary>
        private SortedList<string, string> m_LayersPath = null;

        internal ViewBase(OIMSDrawing pDrawing, EnumDrawingViewType pViewType)
        {
            m_Drawing = pDrawing;
            m_ViewType = pViewType;
            m_ViewEnv = new ViewEnv(pViewType);
            // The connection is opened only for this read, and the using block closes it even if
            // reading throws.
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pComm = new SqlCommand("SELECT MinX, MinY, MaxX, MaxY, ViewAngle, PreView FROM " + ViewTableName +
                    " WHERE DrawingID=@DrawingID AND ViewType=@ViewType", pConn);
                FunAddKeys(pComm);
                pConn.Open();
                using (SqlDataReader pReader = pComm.ExecuteReader())
                {
                    // Only the first row for this drawing and view type is read. With none, the
                    // view keeps the empty extent, angle 0, a null preview and the unstored state.
                    if (pReader.Read())
                    {
                        m_IsStored = true;
                        m_ViewEnv.MinX = Convert.ToDouble(pReader["MinX"]);
                        m_ViewEnv.MinY = Convert.ToDouble(pReader["MinY"]);
                        m_ViewEnv.MaxX = Convert.ToDouble(pReader["MaxX"]);
                        m_ViewEnv.MaxY = Convert.ToDouble(pReader["MaxY"]);
                        m_ViewAngle = Convert.ToDouble(pReader["ViewAngle"]);
                        // Column 5 is PreView in the select list. A null blob leaves the view
                        // without a preview.
                        m_PreView = pReader.IsDBNull(5) ? null : FunBytesToImage((byte[])pReader["PreView"]);
                    }
                }
            }
        }

        private static string ViewTableName
        {
            get { return ZipClassName.GetLayerFullName(EnumLayerName.DrawingView); }
        }

        private void FunAddKeys(SqlCommand pComm)
        {
            // DrawingCode must parse as an integer, or Convert.ToInt32 throws. Both the load and
            // the save use these same two keys.
            pComm.Parameters.Add("@DrawingID", SqlDbType.Int).Value = Convert.ToInt32(m_Drawing.DrawingCode);
            pComm.Parameters.Add("@ViewType", SqlDbType.Int).Value = (int)m_ViewType;
        }

        public string DrawingID
        {
            get { return m_Drawing.DrawingCode; }
        }

        public EnumDrawingType DrawingType
        {
            get { return m_Drawing.DrawingType; }
        }

        public EnumDrawingViewType DrawingViewType
        {
            get { return m_ViewType; }
        }

        public string WorkFaceID
        {
            get { return m_Drawing.WKFaceID; }
        }

        public IOIMSDrawing OIMSDrawing
        {
            get { return m_Drawing; }
        }

        /// <summary>
        /// 地图工作空间文件夹(系统配置),以分隔符结尾
        /// </summary>
        public string WorkSpacePath
        {
            get { return MSRPBaseConfig.Instance.WorkSpacePath; }
        }

        /// <summary>
        /// 本类视图显示的图层:键为工作空间中的数据集名(不带.shp),值为文件全路径。
        /// 平面类视图取平面图层,断面类视图取断面图层,其余视图取工作空间的全部图层;工作空间中没有的图层不列出
        /// </summary>
        public SortedList<string, string> LayersPath
        {
            get
            {
                if (m_LayersPath != null)
                {
                    return m_LayersPath;
                }
                // Layer paths are built by appending the name directly, so they rely on the
                // workspace path ending with a separator.
                string strWorkSpace = WorkSpacePath;
                List<string> pNames = new List<string>();
                // Plan types are tested first. For example, PlanformView gets the two plan line
                // layers plus the drill layout layer.
                if (Array.IndexOf(s_PlanViews, m_ViewType) >= 0)
                {
                    pNames.AddRange(new string[] { "PlanformViewLine", "PlanformViewReferenceLine",
                        ZipOIMSLayerFieldsName.GetOIMSLayerName(EnumOIMSLayer.钻孔布置图层) });
                }
                else if (Array.IndexOf(s_CutViews, m_ViewType) >= 0)
                {
                    pNames.AddRange(new string[] { "CutViewLine", "CutViewPolygon", "CutViewReferenceLine", "SectionViewPolyline" });
                }
                else if (Directory.Exists(strWorkSpace))
                {
                    foreach (string strFile in Directory.GetFiles(strWorkSpace, "*.shp"))
                    {
                        pNames.Add(Path.GetFileNameWithoutExtension(strFile));
                    }
                }
                m_LayersPath = new SortedList<string, string>();
                foreach (string strName in pNames)
                {
                    string strFile = strWorkSpace + strName + ".shp";
                    // Names without a .shp file in the workspace are dropped, and ContainsKey
                    // skips a repeated name, which Add would reject with an exception.
                    if (File.Exists(strFile) && !m_LayersPath.ContainsKey(strName))
                    {
                        m_LayersPath.Add(strName, strFile);
                    }
                }
                return m_LayersPath;
            }
        }

        public ViewEnv ViewEnvelope
        {
            get { return m_ViewEnv; }
            set { m_ViewEnv = value; }
        }

        /// <summary>
        /// 地图旋转角度(度)
        /// </summary>
        public double ViewAngle
        {
            get { return m_ViewAngle; }
            set { m_ViewAngle = value; }
        }

        /// <summary>
        /// 预览图;没有保存过时为null
        /// </summary>
        public Image PreView
        {
            get { return m_PreView; }
            set { m_PreView = value; }
        }

        /// <summary>
        /// 保存范围、角度和预览图。预览图在此编码为PNG并换成视图自己的副本,调用者之后可以释放原图
        /// </summary>
        public void Save()
        {
            byte[] pPreViewBytes = null;
            // Copying through a new Bitmap and re-decoding the PNG bytes gives m_PreView a fresh
            // image that shares nothing with the caller's object.
            if (m_PreView != null)
            {
                using (Bitmap pBmp = new Bitmap(m_PreView))
                using (MemoryStream ms = new MemoryStream())
                {
                    pBmp.Save(ms, ImageFormat.Png);
                    pPreViewBytes = ms.ToArray();
                }
                m_PreView = FunBytesToImage(pPreViewBytes);
            }
            // A null envelope is saved as all-zero bounds.
            ViewEnv pEnv = m_ViewEnv ?? new ViewEnv(m_ViewType);
            string strSQL = m_IsStored
                ? "UPDATE " + ViewTableName + " SET MinX=@MinX, MinY=@MinY, MaxX=@MaxX, MaxY=@MaxY, ViewAngle=@ViewAngle," +
                  " PreView=@PreView, RcdTime=GETDATE() WHERE DrawingID=@DrawingID AND ViewType=@ViewType"
                : "INSERT INTO " + ViewTableName + " (DrawingID, ViewType, MinX, MinY, MaxX, MaxY, ViewAngle, PreView, RcdTime)" +
                  " VALUES (@DrawingID, @ViewType, @MinX, @MinY, @MaxX, @MaxY, @ViewAngle, @PreView, GETDATE())";
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pComm = new SqlCommand(strSQL, pConn);
                FunAddKeys(pComm);
                pComm.Parameters.Add("@MinX", SqlDbType.Float).Value = pEnv.MinX;
                pComm.Parameters.Add("@MinY", SqlDbType.Float).Value = pEnv.MinY;
                pComm.Parameters.Add("@MaxX", SqlDbType.Float).Value = pEnv.MaxX;
                pComm.Parameters.Add("@MaxY", SqlDbType.Float).Value = pEnv.MaxY;
                pComm.Parameters.Add("@ViewAngle", SqlDbType.Float).Value = m_ViewAngle;
                // Without a preview the column is written as SQL NULL, which the constructor reads
                // back as no preview.
                pComm.Parameters.Add("@PreView", SqlDbType.Image).Value = (object)pPreViewBytes ?? DBNull.Value;
                pConn.Open();
                pComm.ExecuteNonQuery();
            }
            // The view is marked stored only after ExecuteNonQuery returns. If it throws, the next
            // Save tries INSERT again.
            m_IsStored = true;
        }

        //字节解码为不依赖数据流的图像
        private static Image FunBytesToImage(byte[] pBytes)
        {
            // Image.FromStream needs its stream open for the image's lifetime, so the decoded
            // image is copied into a new Bitmap before both are disposed.
            using (MemoryStream ms = new MemoryStream(pBytes))
            using (Image pImage = Image.FromStream(ms))
            {
                return new Bitmap(pImage);
            }
        }
    }
}
