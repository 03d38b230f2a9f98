/*
 * Builds the plan-view line of one bore from its Drill record, places it against a base point
 * chosen by work face type, shows it on the map's tracking layer and stores it on the bore layout
 * layer. Each constructor loads the Drill by the numeric element ID and fills in face info. Most
 * constructors then compute the horizontal offset along the face from summed bore spacings and
 * call FunAddDrillLine, which picks one of three geometry builders. For excavation faces the drawn
 * line also resets the map extent and saves it into the view envelope. SaveNewInfo overrides the
 * base hook and writes m_DrillLine as a new record, while DrawInfoDrill is a separate path that
 * draws through a geometry selector.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.MSRP.ZipName;


namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// Holds the base point, the bore's Drill record and the face info that the geometry builders
    /// read, plus the start and end coordinates of the last line built.
    /// </summary>
    public class DrillPlanfromElement : ElementPlanformView
    {
        /// <summary>
        /// Measurement info from the constructor taking FVCMeaInfo. When set, it decides the
        /// mining-face base point and, for excavation faces, the measurement type.
        /// </summary>
        private FVCMeaInfo m_MeaInfo;
        /// <summary>
        /// Selector that DrawInfoDrill draws through. Only the four-argument constructor assigns
        /// it.
        /// </summary>
        private MOGeometrySelector m_GeoSelector;

        /// <summary>
        /// 钻孔图例对应图层
        /// </summary>
        private MapLayer m_CurrLyr = null;
        private Symbol m_LineSym = new SymbolClass();
        /// <summary>
        /// The bore line built by FunAddDrillLine, put on the tracking layer and written by
        /// SaveNewInfo. Constructors that don't call FunAddDrillLine leave it as an empty
        /// LineClass.
        /// </summary>
        private Line m_DrillLine = null;
        //钻孔的掘进方向
        private double m_BoreWZ1 = 0;
        /// <summary>
        /// Direction code copied from the Drill record by the first two constructors; it stays -1
        /// otherwise.
        /// </summary>
        private int m_BoreJJDirec = -1;
        //钻孔倾角
        private double m_BoreJJ = 0;
        //钻孔深度
        private double m_BoreDepth = 0;
        /// <summary>
        /// Operation log ID of the bore, used with the bore ID and face ID to select the spacing
        /// rows summed by FunGetUseDistFromBase; -1 until the Drill is loaded.
        /// </summary>
        private int m_OpLogID = -1;
        //钻孔用途
        private int m_BoreUseType = -1;
        /// <summary>
        /// Absolute base point. Constructors taking StartX/StartY overwrite it, and the first
        /// constructor keeps these initial values.
        /// </summary>
        double m_BaseXValue = 39514931;
        double m_BaseYValue = 3712618;

        /// <summary>
        /// Extra offset added to the mining-face bore base X when no measurement info is given.
        /// With the default 5, a base X of 1000, face width 100 and use distance 20 give 1000 - 50
        /// + 5 + 20 = 975. The line is drawn inside the constructor, so setting it later through
        /// DistFromBasePtForBore doesn't move an already drawn line.
        /// </summary>
        protected double m_DistFromBasePtForBore = 5;

        /// <summary>
        /// 掘进位置1: 相对于工作面中心点的水平位置
        /// </summary>
        public double BoreWZ1
        {
            // Stays 0 for every constructor except the first two, which copy it from the Drill.
            get { return m_BoreWZ1; }
        }

        /// <summary>
        /// Its WorkFaceType chooses which face info is loaded and which branch of FunAddDrillLine
        /// runs.
        /// </summary>
        private IWorkFace m_WorkFace = null;
        /// <summary>
        /// FunHangBangDrillForCoalDigFace reads BottomWith from this, so it must be loaded for
        /// excavation faces before that builder runs.
        /// </summary>
        private OIMSDugFaceInfo m_OIMSDugFaceInfo = null;
        /// <summary>
        /// Its FaceWidth sets the mining-face bore base X. Every constructor that can reach the
        /// mining-face branch loads it when the face type is 回采工作面.
        /// </summary>
        private OIMSCoalBaseInfo m_OIMSCoalBaseInfo = null;
        private Drill m_Drill = null;

        public bool IsForCoalDigFace
        {
            get { return m_IsForCoalDigFace; }
        }

        /// <summary>
        /// Set to true only when FunAddDrillLine takes the excavation-face branch.
        /// </summary>
        private bool m_IsForCoalDigFace = false;

       

        public double DistFromBasePtForBore
        {
            get { return m_DistFromBasePtForBore; }
            set { m_DistFromBasePtForBore = value; }
        }

        /// <summary>
        /// Horizontal distance from the base point to this bore. It is the sum of BoreSpace for
        /// this bore and all lower bore IDs in the same operation log and face, or 0 when no rows
        /// match.
        /// </summary>
        private double m_UseDistance = 0;

        /// <summary>
        /// Start and end of the line last built by the excavation-face builders. DrawInfoDrill
        /// updates only the end pair, and all four stay 0 when no builder ran.
        /// </summary>
        double m_StartX = 0.0;
        double m_StartY = 0.0;
        double m_EndX = 0.0;
        double m_EndY = 0.0;

        public double StartX
        {
            get { return m_StartX; }
        }

        public double StartY
        {
            get { return m_StartY; }
        }

        public double EndX
        {
            get { return m_EndX; }
        }

        public double EndY
        {
            get { return m_EndY; }
        }

        /// <summary>
        /// The side-chamber geometry is used only when this is 隐蔽 and m_EleZhuanChang is set.
        /// FunAddDrillLine overwrites it from m_MeaInfo when that is present.
        /// </summary>
        private EnumBoreMeaType m_BoreMeaType = EnumBoreMeaType.不隐蔽;
        private IElementView m_EleZhuanChang = null;
        /// <summary>
        /// Set to true by the three constructors that build the 钻孔设计图 element type.
        /// </summary>
        private bool m_IsMeaDrill = false;

        /// <summary>
        /// 正常钻孔以及安全钻孔,其它钻孔直接采用此构造
        /// </summary>
        /// <param name="strElementID"></param>
        /// <param name="pView"></param>
        /// <param name="LayerCol"></param>
        /// <param name="pWorkFace"></param>
        /// <param name="pMap"></param>
        /// <param name="IsCreateNew"></param>
        public DrillPlanfromElement(string strElementID, IViewBase pView,
            System.Collections.Generic.SortedList<string, MapLayer> LayerCol, IWorkFace pWorkFace,
            ref AxMap pMap, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.钻孔布置图, pView, LayerCol, ref pMap, IsCreateNew)
        {
            m_WorkFace = pWorkFace;
            // Only this constructor resolves the layer here; the others leave m_CurrLyr null until
            // SaveNewInfo looks it up.
            m_CurrLyr = OIMSViewLoader.stcGetLayerByName(ZipOIMSLayerFieldsName.GetOIMSLayerName(EnumOIMSLayer.钻孔布置图层), ref m_Map);
            // This constructor loads the dug-face info for any face type, whereas the others load
            // it only for 掘进工作面.
            m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);

            // Nothing is computed or drawn for an existing element; only a new one loads the Drill
            // and builds the line.
            if (m_isNew)
            {
                m_DrillLine = new LineClass();
                // The element ID must parse as an integer, or Convert.ToInt32 throws.
                m_Drill = new Drill(System.Convert.ToInt32(strElementID));
                //实例化了钻孔对象,不管什么情况都可以只做实例化工作
                //掘进工作面的掘进方向由钻孔的实例化提供
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.回采工作面)
                {
                    m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(m_ViewBase.WorkFaceID, false);
                }
                m_BoreDepth = m_Drill.BoreDepth;
                // Stored in radians, while the geometry builders read the degree value from
                // m_Drill again.
                m_BoreJJ = m_Drill.BoreJJ * Math.PI / 180;
                m_BoreWZ1 = m_Drill.BoreWZ1;
                m_BoreJJDirec = m_Drill.BoreJJDirection;
                m_BoreUseType = (int)m_Drill.UseType;
                m_OpLogID = m_Drill.OperationLogID;

                // Must run before FunAddDrillLine, because the mining-face base X adds this
                // distance. This constructor takes no base point, so the field initial values
                // serve as one.
                m_UseDistance = FunGetUseDistFromBase(System.Convert.ToInt32(strElementID), m_OpLogID);
                FunAddDrillLine(m_Drill.UseType);
            }
        }

        /// <summary>
        /// 基类ElementLayoutView中和数据库已经有关联的一系列比较通用的属性将被继承，下行参数继承基类的m_Map
        /// </summary>
        /// <param name="strElementID"></param>
        /// <param name="pView"></param>
        /// <param name="LayerCol"></param>
        /// <param name="pWorkFace"></param>
        /// <param name="pMap"></param>
        /// <param name="StartX">基点绝对坐标——X</param>
        /// <param name="StartY">基点绝对坐标——Y</param>
        /// <param name="IsCreateNew"></param>
        public DrillPlanfromElement(string strElementID, IViewBase pView,
            System.Collections.Generic.SortedList<string, MapLayer> LayerCol
            , IWorkFace pWorkFace, ref AxMap pMap
            , double StartX, double StartY, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.钻孔布置图, pView, LayerCol, ref pMap, IsCreateNew)
        {
            m_WorkFace = pWorkFace;
            //此构造函数的参数StartX和StartY为绝对坐标
            m_BaseXValue = StartX;
            m_BaseYValue = StartY;
            // Face info is loaded even for existing elements, unlike the Drill and the line.
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.掘进工作面)
            {
                m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);
            }
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.回采工作面)
            {
                m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(m_ViewBase.WorkFaceID, false);
            }
            if (m_isNew)
            {
                m_DrillLine = new LineClass();
                m_Drill = new Drill(System.Convert.ToInt32(strElementID));
                m_BoreDepth = m_Drill.BoreDepth;
                m_BoreJJ = m_Drill.BoreJJ * Math.PI / 180;
                m_BoreWZ1 = m_Drill.BoreWZ1;
                m_BoreJJDirec = m_Drill.BoreJJDirection;
                m_BoreUseType = (int)m_Drill.UseType;
                m_OpLogID = m_Drill.OperationLogID;

                // Here the distance comes from the Drill object, not from the spacing query the
                // other constructors use.
                m_UseDistance = m_Drill.FunGetUseDistFromBase(m_WorkFace);

                FunAddDrillLine(m_Drill.UseType);
            }
        }
              
        /// <summary>
        /// 钻孔要素，在掘进工作面对风墙，巷道的测量时，做为钻孔要素出现。此类型要素非掘进附属要素能比，
        /// </summary>
        /// <param name="strElementID"></param>
        /// <param name="pView"></param>        
        /// <param name="pWorkFace"></param>
        /// <param name="pMap"></param>
        /// <param name="StartX"></param>
        /// <param name="StartY"></param>       
        public DrillPlanfromElement(string strElementID, IViewBase pView
            , IWorkFace pWorkFace, ref AxMap pMap, double StartX, double StartY
            , IElementView EleZhuanChang, EnumBoreMeaType BoreMeaType)
            : base(strElementID, EnumOIMSElementType.钻孔设计图, pView, null, ref pMap, true)
        {
            m_WorkFace = pWorkFace;
            m_BaseXValue = StartX;
            m_BaseYValue = StartY;
            m_BoreMeaType = BoreMeaType;
            m_IsMeaDrill = true;
            m_EleZhuanChang = EleZhuanChang;

            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.掘进工作面)
            {
                m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);
            }

            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.回采工作面)
            {
                m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(m_ViewBase.WorkFaceID, false);
            }

            // Unlike the first two constructors, this one loads the Drill without checking
            // m_isNew.
            m_DrillLine = new LineClass();
            m_Drill = new Drill(System.Convert.ToInt32(strElementID));
            // m_BoreDepth and m_BoreJJ are not copied here. The excavation-face builders read
            // depth and angle straight from m_Drill.
            m_BoreUseType = (int)m_Drill.UseType;
            m_OpLogID = m_Drill.OperationLogID;

            m_UseDistance = FunGetUseDistFromBase(System.Convert.ToInt32(strElementID), m_OpLogID);
            // Only excavation faces get a line here. For a mining face m_DrillLine stays empty.
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.掘进工作面)
            {
                FunAddDrillLine(m_Drill.UseType);
            }
        }

        /// <summary>
        /// 用于测量过程中，进行三维编辑的时候实例化钻孔
        /// </summary>
        /// <param name="strElementID"></param>
        /// <param name="pView"></param>        
        /// <param name="pWorkFace"></param>
        /// <param name="pMap"></param>
        /// <param name="StartX"></param>
        /// <param name="StartY"></param>        
        public DrillPlanfromElement(string strElementID, IViewBase pView
            , IWorkFace pWorkFace, ref AxMap pMap, ref FVCMeaInfo pMeaInfo, double StartX, double StartY)
            : base(strElementID, EnumOIMSElementType.钻孔设计图, pView, null, ref pMap, true)
        {
            m_WorkFace = pWorkFace;
            m_BaseXValue = StartX;
            m_BaseYValue = StartY;

            m_IsMeaDrill = true;

            // Kept so FunAddDrillLine can take the measurement-based base point and measurement
            // type.
            m_MeaInfo = pMeaInfo;

            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.掘进工作面)
            {
                m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);
            }

            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.回采工作面)
            {
                m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(m_ViewBase.WorkFaceID, false);
            }

            m_DrillLine = new LineClass();
            m_Drill = new Drill(System.Convert.ToInt32(strElementID));
            m_BoreUseType = (int)m_Drill.UseType;
            m_OpLogID = m_Drill.OperationLogID;

            //此处比较难以理解,在数据库实体个数不定和设计性图纸要素的绘制时需要获取工作面参数来完成的两矛盾完成.l
            m_UseDistance = FunGetUseDistFromBase(System.Convert.ToInt32(strElementID), m_OpLogID);
          
            // Drawn for both face types. On an excavation face no m_EleZhuanChang is set here, so
            // the midline builder is used whatever the measurement type.
            FunAddDrillLine(m_Drill.UseType);
        }

        /// <summary>
        /// 从工作面三角高程点集的测量转场的顶板点做为钻孔的起始点操作
        /// </summary>
        /// <param name="pView"></param>
        /// <param name="pWorkFace"></param>
        /// <param name="pMap"></param>   
        public DrillPlanfromElement(string strElementID,IViewBase pView
            ,IWorkFace pWorkFace,ref AxMap pMap)
            : base(strElementID,EnumOIMSElementType.钻孔设计图, pView, null, ref pMap, true)
        {
            // This constructor only prepares the selector and loads the Drill. It sets no base
            // point, use distance or line, so DrawInfoDrill is the drawing path for it.
            m_GeoSelector = new MOGeometrySelector(ref pMap);

            m_WorkFace = pWorkFace;
            m_IsMeaDrill = true;
            
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.掘进工作面)
            {
                m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);
            }

            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.回采工作面)
            {
                m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(m_ViewBase.WorkFaceID, false);
            }

            // Replaces the selector made above with a new one on the same map.
            m_GeoSelector = new MOGeometrySelector(ref pMap);
            m_DrillLine = new LineClass();
            m_Drill = new Drill(System.Convert.ToInt32(strElementID));
            m_BoreUseType = (int)m_Drill.UseType;
            m_OpLogID = m_Drill.OperationLogID;
        }

        /// <summary>
        /// Draws the bore from a caller-given start through m_GeoSelector. The depth is projected
        /// onto the plane with BoreQJ and then split into X and Y by BoreJJ. Side decides which
        /// axis the bore runs along, and the sign of BoreJJ decides which way it leans. Only m_EndX
        /// and m_EndY are stored. m_GeoSelector is assigned only by the four-argument constructor,
        /// and the empty catch discards any exception.
        /// </summary>
        public void DrawInfoDrill(double StartX, double StartY, EnumSide Side)
        {
            try
            {
                Point BasePoint = new Point();
                BasePoint.X = StartX;
                BasePoint.Y = StartY;

                Point NextPoint = new Point();

                double BoreQuJiao = Math.PI * m_Drill.BoreQJ / 180;
                double BoreJingJiao = Math.PI * m_Drill.BoreJJ / 180;

                // Horizontal length of the bore: depth 10 with BoreQJ 60 gives 10 * cos(60°) = 5.
                double Projection2Plane = m_Drill.BoreDepth * Math.Cos(BoreQuJiao);

                // With no side, the bore runs along +Y and leans to -X for BoreJJ >= 0, otherwise
                // to +X. A projection of 5 with BoreJJ 30 ends at X - 2.5, Y + 4.33.
                if (Side == EnumSide.不区分)
                {
                    if (BoreJingJiao >= 0)
                    {
                        NextPoint.X = BasePoint.X - Math.Abs(Projection2Plane * Math.Sin(BoreJingJiao));
                        NextPoint.Y = BasePoint.Y + Math.Abs(Projection2Plane * Math.Cos(BoreJingJiao));
                    }
                    else
                    {
                        NextPoint.X = BasePoint.X + Math.Abs(Projection2Plane * Math.Sin(BoreJingJiao));
                        NextPoint.Y = BasePoint.Y + Math.Abs(Projection2Plane * Math.Cos(BoreJingJiao));
                    }
                }
                else if (Side == EnumSide.左)
                {
                    // On the left, the bore runs along +X and the sign of BoreJJ gives the Y
                    // direction. A projection of 5 with BoreJJ 30 ends at X + 4.33, Y + 2.5.
                    if (BoreJingJiao >= 0)
                    {
                        NextPoint.X = BasePoint.X + Math.Abs(Projection2Plane * Math.Cos(BoreJingJiao));
                        NextPoint.Y = BasePoint.Y + Math.Abs(Projection2Plane * Math.Sin(BoreJingJiao));
                    }
                    else
                    {
                        NextPoint.X = BasePoint.X + Math.Abs(Projection2Plane * Math.Cos(BoreJingJiao));
                        NextPoint.Y = BasePoint.Y - Math.Abs(Projection2Plane * Math.Sin(BoreJingJiao));
                    }
                }
                else if (Side == EnumSide.右)
                {
                    // The right side mirrors the left case in both axes.
                    if (BoreJingJiao >= 0)
                    {
                        NextPoint.X = BasePoint.X - Math.Abs(Projection2Plane * Math.Cos(BoreJingJiao));
                        NextPoint.Y = BasePoint.Y - Math.Abs(Projection2Plane * Math.Sin(BoreJingJiao));
                    }
                    else
                    {
                        NextPoint.X = BasePoint.X - Math.Abs(Projection2Plane * Math.Cos(BoreJingJiao));
                        NextPoint.Y = BasePoint.Y + Math.Abs(Projection2Plane * Math.Sin(BoreJingJiao));
                    }
                }
                else
                {
                    // Any other side value gives a zero-length line at the start point.
                    NextPoint.X = BasePoint.X;
                    NextPoint.Y = BasePoint.Y;
                }

                Line line = new Line();
                Points spoints = new Points();

                spoints.Add(BasePoint);
                spoints.Add(NextPoint);

                line.Parts.Add(spoints);

                m_EndX = NextPoint.X;
                m_EndY = NextPoint.Y;

                // The value passed with the line depends on use type: 9 for 前探打钻, 10 for 瓦斯抽放钻孔,
                // and 16 for every other type.
                if (m_Drill.UseType == EnumBoreUseType.前探打钻)
                {
                    m_GeoSelector.AddSelectLine(line, 9);
                }
                else if (m_Drill.UseType == EnumBoreUseType.瓦斯抽放钻孔)
                {
                    m_GeoSelector.AddSelectLine(line, 10);
                }
                else m_GeoSelector.AddSelectLine(line, 16);
            }
            catch
            { }
        }

        /// <summary>
        /// 从钻孔Xml数据表中获取基点到开始打钻的水平距离
        /// </summary>
        /// <param name="BoreID"></param>
        /// <param name="OpLogID"></param>
        /// <returns></returns>
        private double FunGetUseDistFromBase(int BoreID, int OpLogID)
        {
            SqlConnection cn = new SqlConnection(IXVOTEC.MSRP.SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString);
            SqlCommand cmd = cn.CreateCommand();

            string strSQL = "";

            try
            {
                // The using block disposes the connection even when the query throws.
                using (cn)
                {
                    strSQL = "SELECT SUM(BoreSpace) AS UseDist FROM "
                        + ZipClassName.GetLayerFullName( EnumLayerName.工作面测量布置钻孔位置) + " WHERE OperationLogID=@OperationLogID AND BoreID <= @BoreID AND FaceID=@FaceID";

                    cmd.Parameters.Add("@OperationLogID", SqlDbType.Int).Value = OpLogID;
                    cmd.Parameters.Add("@BoreID", SqlDbType.Int).Value = BoreID;
                    cmd.Parameters.Add("@FaceID", SqlDbType.NVarChar).Value = (object)m_WKFaceID ?? string.Empty;

                    cn.Open();

                    cmd.CommandText = strSQL;
                    double dblReturnValue = 0.0;

                    // The scalar query runs twice, once for the DBNull test and once for the
                    // value. The cast expects the sum to come back as a double.
                    if (cmd.ExecuteScalar() is System.DBNull)
                        dblReturnValue = 0;
                    else dblReturnValue = (double)cmd.ExecuteScalar();

                    cn.Close();
                    return dblReturnValue;
                }
            }
            catch (System.Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace are
                // dropped.
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 添加钻孔的钻进线,此为回采工作面用的,包括施工设计图和测量标记图
        /// </summary>
        /// <param name="BoreType"></param>
        private void FunAddDrillLine(EnumBoreUseType BoreType)
        {
            switch (m_WorkFace.WorkFaceType)
            {
                //回采工作面，直接画在回采工作面上
                case EnumWorkFaceType.回采工作面:

                    // Loaded by face code only to read which side the machine tunnel is on; the
                    // widths come from m_OIMSCoalBaseInfo.
                    OIMSCoalBaseInfo pCoalBaseInfo = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);

                    //钻孔基本位置
                    double BoreBaseXvalue = m_BaseXValue - m_OIMSCoalBaseInfo.FaceWidth / 2 + m_DistFromBasePtForBore + m_UseDistance;
                    // Without measurement info the bore sits half a face width below the base X,
                    // shifted up by m_DistFromBasePtForBore and m_UseDistance. Y is the base Y in
                    // every case.
                    double BoreBaseYvalue = m_BaseYValue;
                    ////如果是测量孔，则判断布置的位置
                    if (m_MeaInfo != null)
                    {
                        //判断是布置在测量孔层位的上层还是下层
                        if (m_MeaInfo.CtrlDisLeftM > 0)
                        {
                            //如果基准点(机尾或者机头方向)在左侧
                            if (pCoalBaseInfo.MachineTunnlSide == EnumSide.右)
                            {
                                // With the machine tunnel on the right, the bore goes to base X
                                // minus (half width - CtrlDisLeftM - use distance). Width 100,
                                // CtrlDisLeftM 10 and use distance 20 give base X - 20. Any other
                                // side adds the same amount instead.
                                BoreBaseXvalue = m_BaseXValue - (m_OIMSCoalBaseInfo.FaceWidth / 2 - m_MeaInfo.CtrlDisLeftM - m_UseDistance);
                                BoreBaseYvalue = m_BaseYValue;
                            }
                            else
                            {
                                BoreBaseXvalue = m_BaseXValue + (m_OIMSCoalBaseInfo.FaceWidth / 2 - m_MeaInfo.CtrlDisLeftM - m_UseDistance);
                                BoreBaseYvalue = m_BaseYValue;
                            }
                        }
                        else
                        {
                            //如果基准点(机尾或者机头方向)在左侧
                            if (pCoalBaseInfo.MachineTunnlSide == EnumSide.右)
                            {
                                // When CtrlDisLeftM is zero or negative, CtrlDisRightW takes its
                                // place in the same formulas.
                                BoreBaseXvalue = m_BaseXValue - (m_OIMSCoalBaseInfo.FaceWidth / 2 - m_MeaInfo.CtrlDisRightW - m_UseDistance);
                                BoreBaseYvalue = m_BaseYValue;
                            }
                            else
                            {
                                BoreBaseXvalue = m_BaseXValue + (m_OIMSCoalBaseInfo.FaceWidth / 2 - m_MeaInfo.CtrlDisRightW - m_UseDistance);
                                BoreBaseYvalue = m_BaseYValue;
                            }
                        }
                    }

                    // The line starts at the computed base point; its length and lean come from
                    // m_Drill's depth and BoreJJ.
                    m_DrillLine = FunDrillForExcavatedFace(BoreBaseXvalue, BoreBaseYvalue, m_BoreDepth);

                    m_Map.TrackingLayer.AddEvent(m_DrillLine, 4);

                    break;

                //画钻孔临时图
                case EnumWorkFaceType.掘进工作面:

                    m_IsForCoalDigFace = true;

                    if (m_MeaInfo != null)
                    {
                        // Measurement info, when present, overrides the measurement type passed to
                        // the constructor.
                        m_BoreMeaType = m_MeaInfo.MeasureType;
                    }

                    // Concealed measurements are drawn from the turnaround chamber element when
                    // one was given. All other types, and a concealed one built from measure info
                    // alone, are drawn from the tunnel midline.
                    if (m_BoreMeaType != EnumBoreMeaType.隐蔽 || m_EleZhuanChang == null)
                    {
                        m_DrillLine = FunDrillForCoalDigFace(m_BaseXValue, m_BaseYValue, m_Drill);
                    }
                    else
                    {
                        m_DrillLine = FunHangBangDrillForCoalDigFace(m_BaseXValue, m_BaseYValue, m_EleZhuanChang, m_Drill);
                    }
                    m_Map.TrackingLayer.AddEvent(m_DrillLine, 4);
                    // Zooms to the new line: its extent, moved down 5 units and scaled by 1.3,
                    // becomes the map extent and the saved view envelope.
                    FunScaleView(m_DrillLine, 1.3, -5);

                    break;
                case EnumWorkFaceType.井下机电硐室:

                    break;
                case EnumWorkFaceType.Null:

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 调整视野
        /// </summary>
        private void FunScaleView(Line EleLine, double scale, double vertmove)
        {
            // Shifts the line's extent vertically by vertmove, scales it, then makes it the map
            // extent. A line spanning Y 0 to 10 with vertmove -5 spans -5 to 5 before scaling.
            Rectangle newExtend = EleLine.Extent;
            newExtend.Top += vertmove;
            newExtend.Bottom += vertmove;
            newExtend.ScaleRectangle(scale);
            base.m_Map.Extent = newExtend;

            ((ViewEnv)m_ViewBase.ViewEnvelope).MaxX = newExtend.Right;
            ((ViewEnv)m_ViewBase.ViewEnvelope).MaxY = newExtend.Top;
            ((ViewEnv)m_ViewBase.ViewEnvelope).MinX = newExtend.Left;
            ((ViewEnv)m_ViewBase.ViewEnvelope).MinY = newExtend.Bottom;
            // Saves the view after its envelope has been copied from the new extent.
            m_ViewBase.Save();
        }

        /// <summary>
        /// 获取此钻孔影射到平面中的钻孔线,绘制于掘进巷,钻孔设计图中
        /// </summary>
        /// <param name="StartX"></param>
        /// <param name="StartY"></param>
        /// <returns></returns>
        private Line FunDrillForExcavatedFace(double StartX, double StartY, double BoreDept)
        {
            // Used for mining faces. The bore runs along +Y from the start, and BoreJJ (in
            // degrees) leans it toward +X when positive and toward -X when negative. The length
            // used is m_Drill.BoreDepth.
            Line DrillLine = new LineClass();
            Point StartPoint = new Point();
            Point EndPoint = new Point();
            Points DrillLinePoints = new Points();

            //只影射大小,大小关系为测量关系(此时钻机位置为机头位置-测量大小即可find)
            StartPoint.X = StartX;
            StartPoint.Y = StartY;

            // A zero angle gives a straight line of full depth along +Y.
            if (m_Drill.BoreJJ == 0)
            {
                EndPoint.X = StartX;
                EndPoint.Y = StartY + m_Drill.BoreDepth;
            }
            else
            {
                double dblBoreJJRad = Math.PI * m_Drill.BoreJJ / 180;
                //就算有倾角也是垂直向下打,掘进线方向直接控制钻孔终点坐标x
                if (m_Drill.BoreJJ > 0) 
                {
                    // Depth 10 with BoreJJ 30 puts the end at X + 5, Y + 8.66; BoreJJ -30 gives X
                    // - 5 with the same Y.
                    EndPoint.X = StartPoint.X + Math.Abs(m_Drill.BoreDepth * Math.Sin(dblBoreJJRad));
                    EndPoint.Y = StartPoint.Y + m_Drill.BoreDepth * Math.Cos(dblBoreJJRad);
                }
                else 
                {
                    EndPoint.X = StartPoint.X - Math.Abs(m_Drill.BoreDepth * Math.Sin(dblBoreJJRad));
                    EndPoint.Y = StartPoint.Y + m_Drill.BoreDepth * Math.Cos(dblBoreJJRad);
                }
            }

            DrillLinePoints.Add(StartPoint);
            DrillLinePoints.Add(EndPoint);
            DrillLine.Parts.Add(DrillLinePoints);

            return DrillLine;
        }

        /// <summary>
        /// 获取此钻孔影射到平面中的钻孔线,绘制于掘进巷,的钻孔设计图中
        /// </summary>
        private Line FunDrillForCoalDigFace(double MidLinePtX, double MidLinePtY, IDrill pDrill)
        {
            // Midline geometry for excavation faces, with X along the drivage direction and Y
            // across it. The start is offset across by BoreWZ1. The end moves across by |depth *
            // sin(BoreJJ)|, up for positive BoreJJ and down otherwise, and along by depth *
            // cos(BoreJJ) from the midline X.
            Line DrillLine = new LineClass();
            Point StartPoint = new Point();
            Point EndPoint = new Point();
            Points DrillLinePoints = new Points();

            //只影射大小,大小关系为测量关系(此时钻机位置为机头位置-测量大小即可find)
            //x 顾名思义掘进方向,Y为钻孔与掘进方向垂直大小
            StartPoint.Y = MidLinePtY + pDrill.BoreWZ1;
            StartPoint.X = MidLinePtX;

            //pDrill.BoreJJ>0为上仰
            if (pDrill.BoreJJ > 0)
            {
                EndPoint.Y = StartPoint.Y + Math.Abs(pDrill.BoreDepth * Math.Sin(pDrill.BoreJJ * Math.PI / 180));
            }
            else
            {
                EndPoint.Y = StartPoint.Y - Math.Abs(pDrill.BoreDepth * Math.Sin(pDrill.BoreJJ * Math.PI / 180));
            }

            // Cosine is even, so negating the angle doesn't change the result. Depth 20 with
            // BoreJJ -30 ends at X + 17.32 and 10 below the start Y.
            EndPoint.X = MidLinePtX + pDrill.BoreDepth * Math.Cos(-pDrill.BoreJJ * Math.PI / 180);
            // Stored so callers can read the line ends through StartX, StartY, EndX and EndY.
            m_StartX = StartPoint.X;
            m_StartY = StartPoint.Y;
            m_EndX = EndPoint.X;
            m_EndY = EndPoint.Y;

            DrillLinePoints.Add(StartPoint);
            DrillLinePoints.Add(EndPoint);
            DrillLine.Parts.Add(DrillLinePoints);

            return DrillLine;
        }

        /// <summary>
        /// 获取此钻孔影射到硐室中的钻孔线,绘制于测量临时图上.
        /// </summary>
        private Line FunHangBangDrillForCoalDigFace(double MidLinePtX, double MidLinePtY, IElementView pZhuanChangEle, IDrill pDrill)
        {
            // Chamber geometry for concealed measurements; the element must be a
            // ZuanChPlanfromViewElement or the cast throws. The start lies beyond half the tunnel
            // bottom width plus BoreWZ1 on the chamber's side, and back from the midline point by
            // KaiKouJu less half of BoreFyDepth.
            Line DrillLine = new LineClass();
            Point StartPoint = new Point();
            Point EndPoint = new Point();
            Points DrillLinePoints = new Points();

            ZuanChPlanfromViewElement pZuanChPlanfromEle = (ZuanChPlanfromViewElement)pZhuanChangEle;

            if (pZuanChPlanfromEle.IsInLeft)
            {
                // Left-side example: midline (0, 0), BottomWith 4, BoreWZ1 1, KaiKouJu 6 and
                // BoreFyDepth 2 start the bore at (-5, 3).
                StartPoint.Y = MidLinePtY + m_OIMSDugFaceInfo.BottomWith / 2 + pDrill.BoreWZ1;
                StartPoint.X = MidLinePtX - pZuanChPlanfromEle.KaiKouJu + pZuanChPlanfromEle.FVCMeaBoreBy.BoreFyDepth / 2;

            }
            else
            {
                StartPoint.Y = MidLinePtY - m_OIMSDugFaceInfo.BottomWith / 2 - pDrill.BoreWZ1;
                StartPoint.X = MidLinePtX - pZuanChPlanfromEle.KaiKouJu + pZuanChPlanfromEle.FVCMeaBoreBy.BoreFyDepth / 2;
            }

            double dblXieJiaoRad = Math.PI * pDrill.BoreJJ / 180;

            // The Y direction is mirrored between sides, so a positive BoreJJ always moves the end
            // further from the midline and a negative one toward it.
            if (pZuanChPlanfromEle.IsInLeft)
            {
                if (pDrill.BoreJJ > 0)
                {
                    EndPoint.Y = StartPoint.Y + Math.Abs(pDrill.BoreDepth * Math.Sin(dblXieJiaoRad));
                }
                else
                {
                    EndPoint.Y = StartPoint.Y - Math.Abs(pDrill.BoreDepth * Math.Sin(dblXieJiaoRad));
                }
            }
            else
            {
                if (pDrill.BoreJJ > 0)
                {
                    EndPoint.Y = StartPoint.Y - Math.Abs(pDrill.BoreDepth * Math.Sin(dblXieJiaoRad));
                }
                else
                {
                    EndPoint.Y = StartPoint.Y + Math.Abs(pDrill.BoreDepth * Math.Sin(dblXieJiaoRad));
                }
            }

            // Continuing the example, depth 10 with BoreJJ 30 ends at (3.66, 8).
            EndPoint.X = StartPoint.X + pDrill.BoreDepth * Math.Cos(dblXieJiaoRad);
            m_StartX = StartPoint.X;
            m_StartY = StartPoint.Y;
            m_EndX = EndPoint.X;
            m_EndY = EndPoint.Y;

            DrillLinePoints.Add(StartPoint);
            DrillLinePoints.Add(EndPoint);
            DrillLine.Parts.Add(DrillLinePoints);

            return DrillLine;
        }

        /// <summary>
        /// 填加到相应图层
        /// </summary>
        /// <param name="CurrRec"></param>
        /// <param name="NewObj"></param>
        private void FunSaveNewObjInfo(Recordset CurrRec, object NewObj, string strDrawingID
            , EnumOIMSElmentShapeType EleShpType, string strWKFaceID
            , string strDispName, EnumDrawingViewType DViewType
            , EnumOIMSElementType EleType, EnumDrawingType DType)
        {
            // A recordset that isn't updatable is skipped without error, so nothing is stored.
            // Otherwise one record is added with the shape and its drawing, face, name and type
            // fields, then committed, and editing is stopped.
            if (CurrRec.Updatable)
            {
                CurrRec.AddNew();
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.Shape)).Value = NewObj;

                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.DrawingID)).Value = strDrawingID;
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.ElementShapeType)).Value = (int)EleShpType;
                CurrRec.Fields.Item("WKFaceID").Value = strWKFaceID;
                CurrRec.Fields.Item("DispName").Value = strDispName;
                CurrRec.Fields.Item("ViewType").Value = DViewType;

                CurrRec.Fields.Item("EleType").Value = (int)EleType;

                CurrRec.Fields.Item("DWType").Value = DType;

                CurrRec.Update();
                CurrRec.StopEditing();
            }
        }

        /// <summary>
        /// Finds records of the given element and shape type on m_CurrLyr and replaces the Shape of
        /// the record the search is positioned on. The filter has no drawing or face condition.
        /// Nothing changes if the result isn't updatable.
        /// </summary>
        private void FunSaveModifyObjInfo(object ModifyObj
            , EnumOIMSElementType EleType, EnumOIMSElmentShapeType EleShpType)
        {
            MapLayer CurrLyr = m_CurrLyr;
            Recordset CurrRec = CurrLyr.SearchExpression(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName
                (EnumShpLayerField.ElementType)
                + "="
                + (int)EleType
                + " AND "
                + ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.ElementShapeType)
                + "="
                + (int)EleShpType);

            if (CurrRec.Updatable)
            {
                CurrRec.Edit();                
                CurrRec.Fields.Item("Shape").Value = ModifyObj;
                CurrRec.Update();
                CurrRec.StopEditing();
            }
        }

        /// <summary>
        /// 保存用户修改后的空间位置信息Or保存用户产生的新的要素信息
        /// </summary>
        protected override void SaveNewInfo()
        {
            // Every new bore line is stored as a line shape of 钻孔设计图 type, with display name
            // "Bore", on the bore layout layer.
            if (m_CurrLyr == null)
            {
                // Looked up here when needed, because only the first constructor resolves the
                // layer.
                m_CurrLyr = OIMSViewLoader.stcGetLayerByName(ZipOIMSLayerFieldsName.GetOIMSLayerName(EnumOIMSLayer.钻孔布置图层), ref m_Map);
            }
            Recordset CurrRec = m_CurrLyr.Records;

            FunSaveNewObjInfo(CurrRec
                , m_DrillLine, m_ViewBase.DrawingID
                , EnumOIMSElmentShapeType.线, m_ViewBase.WorkFaceID, "Bore"
                , EnumDrawingViewType.平面图, EnumOIMSElementType.钻孔设计图, m_ViewBase.DrawingType);
        }

        /// <summary>
        /// Leaves saving of modifications to the base class.
        /// </summary>
        protected override void SaveModifyInfo()
        {
            base.SaveModifyInfo();
        }

        /// <summary>
        /// Releases nothing of its own.
        /// </summary>
        public override void DisposeObj()
        {
        }
    }
}
