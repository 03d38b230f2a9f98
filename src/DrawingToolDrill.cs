/*
 * Draws the drill holes of one working face into a MapObjects map for the current drawing view.
 * UseTool first draws the face itself, either a cut-eye tunnel head or a coal face, and then
 * places one drill element per entry of the FVCInfo drill list. For plan views it also adds
 * reference lines through the shared geometry selector and writes the derived control and permit
 * distances back into the FVCInfo, saving it. The base point, the working face and the FVCInfo are
 * shared state between the constructor, the properties and UseTool. The two SQL helpers read
 * operation-log and bore IDs into zero-based indexed lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using System.Data.SqlClient;
using System.Data.OleDb;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// Description: 钻孔绘制工具类
    /// </summary>
    public class DrawingToolDrill : DrawingBaseTool
    {

        /// <summary>
        /// Description: 钻孔绘制工具类构造函数
        /// </summary>
        /// <param name="strElementID">指定的绘图元素实体的ID，单态表示绘图工具对应的元素实体</param>
        /// <param name="pMap">指定的地图控件，传入引用</param>
        /// <param name="pDrawing">指定的绘图实体（主控类）</param>
        /// <param name="pView">指定的绘图部分实体（绘图视图）</param>
        public DrawingToolDrill(string strElementID, ref AxMap pMap, IOIMSDrawing pDrawing, IViewBase pView, ref FVCInfo pFVCInfo)
            : base(strElementID, ref pMap, pDrawing, pView, EnumOIMSDrawingToolType.钻孔)
        {
            // The base constructor runs before this body, so the m_View read here is whatever it
            // left. This first face object only supplies a type and code; UseTool replaces it with
            // a more specific one.
            m_WorkFace = new WorkFaceBase(m_View.WorkFaceID);
            // The reference is kept rather than copied. UseTool reads the drill list, EffectRadius
            // and LimitDis from it and writes the computed distances back before calling Save.
            m_FVCInfo = pFVCInfo;
            // One selector is created per tool and reused for every reference line that UseTool,
            // DrawPermitDis and DrawPermitDisForCoalFace add.
            m_GeoSelector = new MOGeometrySelector(ref pMap);
        }

        /// <summary>
        /// 钻孔参数实体
        /// </summary>
        private ParaForDrillElement m_ParaForDrillEle;

        /// <summary>
        /// 几何图形选择绘制器
        /// </summary>
        private MOGeometrySelector m_GeoSelector;

        /// <summary>
        /// 工作面属性
        /// </summary>
        public IWorkFace WorkFaceProp
        {
            // The setter is the only accessor. UseTool rebuilds m_WorkFace from this value's
            // WorkFaceCode, so an assigned face only contributes its type and code.
            set
            {
                this.m_WorkFace = value;
            }
        }

        /// <summary>
        /// 开切眼X左下方X坐标属性
        /// </summary>
        public double ProBaseX
        {
            // The value is only used as the base X in plan view. In any other view UseTool
            // overwrites the field with 0, so a read after such a call returns 0.
            get
            {
                return m_CoordintaX;
            }
            set
            {
                m_CoordintaX = value;
            }
        }

        /// <summary>
        /// 开切眼X左下方Y坐标属性
        /// </summary>
        public double ProBaseY
        {
            // Like ProBaseX, this value survives only in plan view. It is also the Y from which
            // drill end points are measured for the cut-eye control distances.
            get
            {
                return m_CoordintaY;
            }
            set
            {
                m_CoordintaY = value;
            }
        }
        /// <summary>
        /// 是否绘制帮线
        /// </summary>
        public bool ProIsDrawBangXian
        {
            // Only consulted in plan view for a cut-eye face. There it decides whether the upper
            // and lower roadway lines are drawn and whether CtrlDisLeftM and CtrlDisRightW are
            // computed and saved.
            get
            {
                return m_IsDrawBangXian;
            }
            set
            {
                m_IsDrawBangXian = value;
            }
        }
        /// <summary>
        /// 存储当前地图文档中的所有图层（去除GroupLayer）
        /// </summary>
        private SortedList<string, MapLayer> m_CurrLyrCol = new SortedList<string, MapLayer>();

        /// <summary>
        /// 钻孔参数属性控件
        /// </summary>
        private OIMSPropertyGrid m_OIMSPropGrid = null;

        /// <summary>
        /// Holds drill elements grouped by two integer keys. It is cleared at the start of every
        /// UseTool call.
        /// </summary>
        private SortedList<int, SortedList<int, IElementView>> m_EleCol = new SortedList<int, SortedList<int, IElementView>>();

        /// <summary>
        /// 指定的工作面
        /// </summary>
        protected IWorkFace m_WorkFace = null;

        /// <summary>
        /// 定义开切眼的左下角坐标
        /// </summary>
        private double m_CoordintaX = 39514930;

        /// <summary>
        /// 定义开切眼的坐下角Y坐标坐标
        /// </summary>
        private double m_CoordintaY = 3712618;

        /// <summary>
        /// 是否绘制帮线
        /// </summary>
        private bool m_IsDrawBangXian = true;

        /// <summary>
        /// 是否绘制剖面超前距
        /// </summary>
        private bool m_IsDrawChaoQianJu = true;


        #region Private Member

        //////##MethodName: GetMapLayers//#MethodDescription://#在指定的地图控件中获取所有的图层实体//#Parameters://#///// <param name="pMap">用于获取图层实体集合的地图控件</param>//#Results: SortedList<string, MapLayer>//#Results.BelongClass: SortedList//#Results.BelongNameSpace: System.Collections.Generic//#Results.Comment: 返回获取的存储有图层集合的列表
        private SortedList<string, MapLayer> GetMapLayers(ref AxMap pMap)
        {
            // The keys are layer names. SortedList.Add throws on a duplicate key, so two layers
            // with the same name make this method fail.
            SortedList<string, MapLayer> result = new SortedList<string, MapLayer>();
            for (int i = 0; i < pMap.Layers.Count; i++)
            {
                // Items are read by zero-based index up to Layers.Count, and each item is cast
                // straight to MapLayer.
                MapLayer tmpLyr = (MapLayer)pMap.Layers.Item(i);
                result.Add(tmpLyr.Name, tmpLyr);
            }
            return result;
        }

        ////##MethodName: FunGetOperLogCol
        ////#MethodDescription:
        ////#Parameters:
        ////#///// <param name="strDrawID">绘图信息ID</param>
        ////#///// <param name="strWKFaceID">工作面ID</param>
        ////#Results: SortedList<int, int>
        ////#Results.BelongClass: SortedList
        ////#Results.BelongNameSpace: System.Collections.Generic
        ////#Results.Comment: 根据传的绘图信息ID和工作面获取已剪切信息ID集合
        private SortedList<int, int> FunGetOperLogCol(string strDrawID, string strWKFaceID)
        {
            // Keys are a running counter from 0, so the list keeps the reader's row order rather
            // than sorting by log ID.
            SortedList<int, int> result = new SortedList<int, int>();
            SqlConnection tmpConn =
                new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                    SqlCommand tmpComm = tmpConn.CreateCommand();
            SqlDataReader tmpRd;
            string tmpSQL = "";//用于存储SQL语句
            int index = 0;
            try
            {
                // The using block disposes the connection when it ends, whether the block finishes
                // normally or throws.
                using (tmpConn)
                {
                    //查询出工作面内指定绘图信息中已有已剪切信息
                    tmpSQL = "SELECT OperationLogID FROM "+ZipClassName.GetLayerFullName(EnumLayerName.剪切信息数据)+ " WHERE DrawingID=@DrawingID AND FaceID=@FaceID";
                    tmpComm.Parameters.Add("@DrawingID", System.Data.SqlDbType.VarChar).Value = strDrawID;
                    tmpComm.Parameters.Add("@FaceID", System.Data.SqlDbType.VarChar).Value = strWKFaceID;
                    tmpComm.CommandText = tmpSQL;
                    tmpConn.Open();
                    tmpRd = tmpComm.ExecuteReader();
                    while (tmpRd.Read())
                    {
                        // The direct cast requires the column to come back as an int. A NULL or a
                        // different numeric type throws, and that error reaches the catch below.
                        result.Add(index, (int)tmpRd["OperationLogID"]);
                        index = index + 1;
                    }
                    tmpConn.Close();
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any failure, whether opening, querying or casting, surfaces as a new Exception
                // that carries only the original message.
                throw new Exception(ex.Message);
            }
        }

        ////##MethodName: FunGetDrillIDCol
        ////#MethodDescription:
        ////#Parameters:
        ////#///// <param name="OpLogID">剪切信息ID</param>
        ////#Results: SortedList<int, int>
        ////#Results.BelongClass: SortedList
        ////#Results.BelongNameSpace: System.Collections.Generic
        ////#Results.Comment: 根据剪切信息ID获取钻孔ID集合
        private SortedList<int, int> FunGetDrillIDCol(int OpLogID)
        {
            // As in FunGetOperLogCol, keys run 0, 1, 2… For example, bores 7, 3 and 9 come back as
            // {0:3, 1:7, 2:9} because the query sorts by BoreID.
            SortedList<int, int> result = new SortedList<int, int>();
            int index = 0;
            SqlConnection tmpConn =
                new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
            SqlCommand tmpComm = tmpConn.CreateCommand();
            try
            {
                // The query filters by a single operation log. Because of the ORDER BY, the index
                // keys follow ascending BoreID.
                tmpComm.CommandText = "SELECT BoreID FROM "+ZipClassName.GetLayerFullName(EnumLayerName.剪切钻孔)+ " WHERE OperationLogID=@OperationLogID ORDER BY BoreID";
                tmpComm.Parameters.Add("@OperationLogID", System.Data.SqlDbType.Int).Value = OpLogID;
                tmpConn.Open();
                SqlDataReader tmpRd = tmpComm.ExecuteReader();
                while (tmpRd.Read())
                {
                    result.Add(index, (int)tmpRd["BoreID"]);
                    index = index + 1;
                }
                // Close runs only on the success path. On an exception, control jumps straight to
                // the catch.
                tmpConn.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion


        /// <summary>
        /// 绘制工具调用方法，绘制钻孔绘图元素实体
        /// </summary>
        public override void UseTool()
        {
            //非平面图时以原点作为绘制基点
            if (m_View.DrawingViewType == EnumDrawingViewType.剖面图)
            {
                // In a section view the drawing is built around the origin. The configured base
                // point is discarded here.
                m_CoordintaX = 0;
                m_CoordintaY = 0;
            }
            else if (m_View.DrawingViewType != EnumDrawingViewType.平面图)
            {
                // Every view type other than the plan view also falls back to the origin. Only the
                // plan view keeps ProBaseX and ProBaseY.
                m_CoordintaX = 0;
                m_CoordintaY = 0;
            }
            //获取当前地图控件维护中的所有图层
            m_CurrLyrCol = GetMapLayers(ref m_Map);
            m_EleCol.Clear();//清空绘图元素实体序列
            // Drills are visited in the key order of this sorted list. The first entry also
            // provides FlagForLength.
            SortedList<int, IDrill> DrillCol = this.m_FVCInfo.DrillList;
            //平面图钻孔绘制结果
            SortedList<int, IElementView> FYResultCol = new SortedList<int, IElementView>();

            // The face is drawn before the empty-list check below. As a result, a call with no
            // drills still draws the tunnel head or coal face and resets the map extent.
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.开切眼)
            {
                // The face object is replaced by a fuller one built from the same code. The casts
                // to OIMSDugFaceInfo further down rely on this replacement.
                m_WorkFace = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                TunnHeadDispPlanformElement pTunnHead = new TunnHeadDispPlanformElement(ref m_Map, m_View.DrawingViewType, m_CoordintaX, m_CoordintaY, 3, 15);
                pTunnHead.DrawingView = m_View;
                pTunnHead.TunnlDrawLong = 25;
                pTunnHead.TunnlHeight = ((OIMSDugFaceInfo)m_WorkFace).LeftHeiht;
                pTunnHead.Draw();
                // The extent is scaled around the tunnel head so that the drills drawn later are
                // more likely to fit. The factors are 1.8 for plan, 3 for section and 2 for any
                // other view.
                Rectangle tmpExtent = pTunnHead.GetExtend();
                if (m_View.DrawingViewType == EnumDrawingViewType.平面图)
                {
                    tmpExtent.ScaleRectangle(1.8);
                }
                else
                {
                    if (m_View.DrawingViewType == EnumDrawingViewType.剖面图)
                    {
                        tmpExtent.ScaleRectangle(3);

                    }
                    else
                    {
                        tmpExtent.ScaleRectangle(2);
                    }
                }

                m_Map.Extent = tmpExtent;
            }
            else
            {
                // For every non-cut-eye type the face becomes an OIMSCoalBaseInfo. The later casts
                // to OIMSCoalBaseInfo depend on this.
                m_WorkFace = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);
                OIMSCoalBaseInfo tempCoalBase = (OIMSCoalBaseInfo)m_WorkFace;
                // The returned element is not kept. Only the drawing side effect matters here.
                CoalFaceDraw(ref m_Map, ref tempCoalBase, m_View, m_CoordintaX, m_CoordintaY);
            }
            double FlagForLength = 0;//获取钻孔的以帮线或者是中线的距离
            if (DrillCol.Count == 0)
            {
                return;
            }
            // The first drill's BoreWZ4 is used as a shared offset for all drills. It is added to,
            // or subtracted from, every coal-face X position below.
            FlagForLength = DrillCol.Values[0].BoreWZ4;
            //绘制剖面图钻孔
            if (m_View.DrawingViewType == EnumDrawingViewType.剖面图)
            {
                for (int i = 0; i < DrillCol.Count; i++)
                {
                    IDrill dr = DrillCol.Values[i];
                    DrillCutViewElement pCutDrill = new DrillCutViewElement(Convert.ToString(dr.BoreID), m_View, m_WorkFace, ref m_Map);
                    double tmpCoordinateX1 = 0;
                    double tmpCoordinateY1 = 0;
                    if (m_WorkFace.WorkFaceType == EnumWorkFaceType.开切眼)
                    {
                        // The cut-eye section is measured from the tunnel floor. For example, with
                        // base (0,0), LeftHeiht 3, BoreWZ1 5 and BoreWZ3 1, the drill starts at
                        // (5, -0.5).
                        tmpCoordinateX1 = m_CoordintaX + dr.BoreWZ1;
                        tmpCoordinateY1 = m_CoordintaY - ((OIMSDugFaceInfo)m_WorkFace).LeftHeiht / 2 + dr.BoreWZ3;
                    }
                    else
                    {
                        OIMSCoalBaseInfo tmpCoalFace = (OIMSCoalBaseInfo)m_WorkFace;
                        double tmpCoalAngle = Math.PI * tmpCoalFace.CoalObliquity / 180;
                        // With the angle at 0, both Sin terms below are 0. As a result, every
                        // coal-face section drill starts at Y equal to m_CoordintaY.
                        tmpCoalAngle = 0;
                        double tmpLeftDist = dr.FunGetUseDistFromBase((IWorkFace)tmpCoalFace);
                        // A value of 0 measures the drill from the machine roadway. Any other
                        // value measures it from the wind roadway.
                        if (dr.MTunnDirection == 0)
                        {
                            try
                            {
                                if (tmpCoalFace.MachineTunnlSide == EnumSide.右帮)//机道在右帮
                                {
                                    // Positions are measured inward from the face edge on the
                                    // roadway side. For example, with base X 0, FaceWidth 100,
                                    // BoreWZ3 2, tmpLeftDist 10 and FlagForLength 3, a right-side
                                    // roadway gives X = -50 + 15 = -35.
                                    tmpCoordinateX1 = m_CoordintaX - tmpCoalFace.FaceWidth / 2 + dr.BoreWZ3 + tmpLeftDist + FlagForLength;
                                    tmpCoordinateY1 = m_CoordintaY - (dr.BoreWZ3 + tmpLeftDist) * Math.Sin(tmpCoalAngle);
                                }
                                else//机道在左帮
                                {
                                    // This is the mirror of the right-side case. The same numbers
                                    // give X = 50 - 15 = 35.
                                    tmpCoordinateX1 = m_CoordintaX + tmpCoalFace.FaceWidth / 2 - dr.BoreWZ3 - tmpLeftDist - FlagForLength;
                                    tmpCoordinateY1 = m_CoordintaY + (dr.BoreWZ3 + tmpLeftDist) * Math.Sin(tmpCoalAngle);

                                }
                            }
                            catch
                            { }

                        }
                        else //以风道为基准
                        {
                            try
                            {
                                if (tmpCoalFace.WindTunnlSide == EnumSide.右帮)//风道在右帮
                                {
                                    tmpCoordinateX1 = m_CoordintaX - tmpCoalFace.FaceWidth / 2 + dr.BoreWZ3 + tmpLeftDist + FlagForLength;
                                    tmpCoordinateY1 = m_CoordintaY - (dr.BoreWZ3 + tmpLeftDist) * Math.Sin(tmpCoalAngle);
                                }
                                else//风道在左帮
                                {
                                    tmpCoordinateX1 = m_CoordintaX + tmpCoalFace.FaceWidth / 2 - dr.BoreWZ3 - tmpLeftDist - FlagForLength;
                                    tmpCoordinateY1 = m_CoordintaY + (dr.BoreWZ3 + tmpLeftDist) * Math.Sin(tmpCoalAngle);

                                }
                            }
                            catch
                            { }
                        }
                    }
                    // The drill is drawn once per entry, even if the coordinate calculation above
                    // failed.
                    pCutDrill.DrawDrillWithPara(tmpCoordinateX1, tmpCoordinateY1);
                }
            }
            //绘制平面图钻孔
            if (m_View.DrawingViewType == EnumDrawingViewType.平面图)
            {
                // These two values track the farthest drill end above the base Y and the farthest
                // one below it. Both start at 0.
                double tmpMaxDistY = 0;
                double tmpMinDistY = 0;
                for (int i = 0; i < DrillCol.Count; i++)
                {
                    IDrill dr = DrillCol.Values[i];
                    DrillPlanfromElement pPlanDrill = new DrillPlanfromElement(Convert.ToString(dr.BoreID), m_View, m_WorkFace, ref m_Map);
                    double tmpCoordinateX = 0;
                    double tmpCoordinateY = 0;
                    EnumSide tmpDrawingSide = EnumSide.右帮;
                    if (m_WorkFace.WorkFaceType == EnumWorkFaceType.开切眼)
                    {
                        OIMSDugFaceInfo tmpDugFace = (OIMSDugFaceInfo)m_WorkFace;
                        tmpCoordinateX = m_CoordintaX;
                        // In a cut-eye plan, drills are spread along Y by BoreWZ1 from the base
                        // point. All of them are drawn toward the left side.
                        tmpCoordinateY = m_CoordintaY + dr.BoreWZ1;
                        tmpDrawingSide = EnumSide.左帮;
                    }
                    else
                    {
                        
                        OIMSCoalBaseInfo tmpCoal = (OIMSCoalBaseInfo)m_WorkFace;
                        double tmpCoalAngle = Math.PI * tmpCoal.CoalObliquity / 180;
                        double tmpLeftDist = dr.FunGetUseDistFromBase((IWorkFace)tmpCoal);
                        // Coal-face drills are drawn toward the machine roadway side. They all sit
                        // on the base Y line, and the same X offset rule as the section view
                        // applies.
                        tmpDrawingSide = EnumSide.机道;
                        if (dr.MTunnDirection == 0)
                        {
                            try
                            {
                                tmpCoordinateY = m_CoordintaY;
                                if (tmpCoal.MachineTunnlSide == EnumSide.右帮)
                                {
                                    tmpCoordinateX = m_CoordintaX - tmpCoal.FaceWidth / 2 + tmpLeftDist + dr.BoreWZ3 + FlagForLength;
                                }
                                else
                                {
                                    tmpCoordinateX = m_CoordintaX + tmpCoal.FaceWidth / 2 - tmpLeftDist - dr.BoreWZ3 - FlagForLength;
                                }
                            }
                            catch
                            { }
                        }
                        else
                        {
                            tmpCoordinateY = m_CoordintaY;
                            try
                            {
                                if (tmpCoal.WindTunnlSide == EnumSide.右帮)
                                {
                                    tmpCoordinateX = m_CoordintaX - tmpCoal.FaceWidth / 2 + tmpLeftDist + dr.BoreWZ3 + FlagForLength;
                                }
                                else
                                {
                                    tmpCoordinateX = m_CoordintaX + tmpCoal.FaceWidth / 2 - tmpLeftDist - dr.BoreWZ3 - FlagForLength;
                                }
                            }
                            catch
                            { }
                        }

                    }
                    pPlanDrill.DrawInfoDrill(tmpCoordinateX, tmpCoordinateY, tmpDrawingSide);
                    //开切眼时统计钻孔终点在基点上下两侧的最大距离，用于计算控顶距离
                    if (m_WorkFace.WorkFaceType == EnumWorkFaceType.开切眼)
                    {
                        // EndY is read after DrawInfoDrill. It therefore reflects the end point
                        // computed while drawing the drill.
                        double tmpTopDist = pPlanDrill.EndY;//获取钻孔Y坐标
                        // A drill ending exactly on the base Y counts toward the lower side. For
                        // example, with base Y 100 and ends at 118, 95 and 100, the result is max
                        // above 18 and max below 5.
                        if (tmpTopDist > m_CoordintaY)
                        {
                            if (Math.Abs(tmpTopDist - m_CoordintaY) > tmpMaxDistY)
                            {
                                tmpMaxDistY = Math.Abs(tmpTopDist - m_CoordintaY);
                            }
                        }
                        else
                        {
                            if (Math.Abs(tmpTopDist - m_CoordintaY) > tmpMinDistY)
                            {
                                tmpMinDistY = Math.Abs(tmpTopDist - m_CoordintaY);
                            }
                        }
                    }
                    // The key is the bore ID, so a duplicate BoreID in the drill list makes Add
                    // throw.
                    FYResultCol.Add(dr.BoreID, pPlanDrill);
                }
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.开切眼 && m_IsDrawBangXian)
                {
                    //在管控的区域上方绘制灰色的帮线
                    Line _gupBangXian = new LineClass();
                    Points _gupParts = new PointsClass();
                    // The upper line sits EffectRadius beyond the highest drill end. It runs
                    // horizontally from base X + 100 back to base X - 100.
                    Point _gupStart = new PointClass(); _gupStart.X = m_CoordintaX + 100; _gupStart.Y = m_CoordintaY + tmpMaxDistY + m_FVCInfo.EffectRadius;//上侧控顶，这个点落在钻孔的边界处，帮线也应该到此为止
                    Point _gupEnd = new PointClass(); ; _gupEnd.X = _gupStart.X - 200; _gupEnd.Y = _gupStart.Y;
                    _gupParts.Add(_gupStart); _gupParts.Add(_gupEnd);
                    _gupBangXian.Parts.Add(_gupParts);
                    m_GeoSelector.AddSelectLine(_gupBangXian, 14);
                    // For example, with the highest end 20 above the base and EffectRadius 1.5,
                    // the line is drawn at base Y + 21.5 and CtrlDisLeftM becomes 21.5.
                    m_FVCInfo.CtrlDisLeftM = tmpMaxDistY + m_FVCInfo.EffectRadius;
                    //在管控的下方绘制灰色的区域帮线
                    Line _gdwBangXian = new LineClass();
                    Points _gdwParts = new PointsClass();
                    Point _gdwStart = new PointClass(); _gdwStart.X = m_CoordintaX + 100; _gdwStart.Y = m_CoordintaY - tmpMinDistY - m_FVCInfo.EffectRadius;//下侧控顶，这个点落在钻孔的边界处，帮线也应该到此为止
                    Point _gdwEnd = new PointClass(); ; _gdwEnd.X = _gdwStart.X - 200; _gdwEnd.Y = _gdwStart.Y;
                    _gdwParts.Add(_gdwStart); _gdwParts.Add(_gdwEnd);
                    _gdwBangXian.Parts.Add(_gdwParts);
                    m_GeoSelector.AddSelectLine(_gdwBangXian, 14);
                    // The lower distance mirrors the upper one, using the deepest end below the
                    // base. Both distances are saved together in the next step.
                    m_FVCInfo.CtrlDisRightW = tmpMinDistY + m_FVCInfo.EffectRadius;
                    m_FVCInfo.Save();
                }
                if (m_IsDrawChaoQianJu)
                {
                    double LeftDist = 0;
                    if (m_WorkFace.WorkFaceType != EnumWorkFaceType.综采工作面)
                    {
                        LeftDist = DrawPermitDis(FYResultCol, m_CoordintaX, m_CoordintaY, 3, m_FVCInfo.LimitDis);
                    }
                    else
                    {
                        LeftDist = DrawPermitDisForCoalFace(FYResultCol, m_CoordintaX, m_CoordintaY, ((OIMSCoalBaseInfo)m_WorkFace).FaceWidth, m_FVCInfo.LimitDis);
                    }
                    // If the line drawing failed, the helper returns 0, and that 0 is what gets
                    // stored and saved.
                    m_FVCInfo.PerDis = LeftDist;
                    m_FVCInfo.Save();
                }
            }

            //绘制剖面图//绘制开切眼剖面图
            if (m_View.DrawingViewType == EnumDrawingViewType.溜槽位置剖面图)
            {
                // This view only draws drills for a cut-eye face. Because the view is not the plan
                // view, the base point here is the origin.
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.开切眼)
                {
                    //绘制开切眼剖面
                    for (int i = 0; i < DrillCol.Count; i++)
                    {
                        IDrill dr1 = DrillCol.Values[i];
                        double tmpCoordinateX = m_CoordintaX;
                        // The same floor-relative Y as the cut-eye section view is used, but X
                        // stays at the base for every drill. For example, with LeftHeiht 3 and
                        // BoreWZ3 1, Y is -0.5.
                        double tmpCoordinateY = m_CoordintaY - ((OIMSDugFaceInfo)m_WorkFace).LeftHeiht / 2 + dr1.BoreWZ3;
                        DrillSectionViewElement pSectionDrill = new DrillSectionViewElement(Convert.ToString(dr1.BoreID), m_View, m_WorkFace, ref m_Map);
                        pSectionDrill.FunDrawDrillWithPara(tmpCoordinateX, tmpCoordinateY, EnumSide.左帮);
                    }
                }
            }
        }


        ////##MethodName: DrawPermitDis
        ////#MethodDescription:
        ////#Parameters:
        ////#///// <param name="DrillCol">钻孔集合</param>
        ////#///// <param name="CenterX">开切眼中心点X坐标</param>
        ////#///// <param name="CenterY">开切眼中心点Y坐标</param>
        ////#///// <param name="Height">开切眼高度</param>
        ////#///// <param name="InputDis">超前距</param>
        ////#Results: double
        ////#Results.Comment: 绘制距最近钻孔终点指定超前距处的参考线
        private double DrawPermitDis(SortedList<int, IElementView> DrillCol, double CenterX, double CenterY, double Height,double InputDis)
        {
            try
            {
                // Length starts at 1000 and shrinks to the smallest EndX - CenterX. With no
                // drills, or with every end farther than 1000 away, it stays 1000.
                double Length = 1000;
                double LeftDist = 0;
                for (int i = 0; i < DrillCol.Count; i++)
                {
                    IElementView _fyresult = DrillCol.Values[i];
                    // Each element must be a DrillPlanfromElement. A failed cast is caught below
                    // and makes the method return 0.
                    double LengthTemp=((DrillPlanfromElement)_fyresult).EndX - CenterX;
                    if (LengthTemp<Length)
                    {
                        Length = LengthTemp;
                    }
                }
                Line _bangXian = new LineClass();
                Points _bangXianParts = new PointsClass();
                Point _bangXianStart = new PointClass();
                Point _bangXianEnd = new PointClass();
                // The line stands InputDis back from the nearest drill end. For example, with
                // CenterX 0, ends at 40 and 25 and InputDis 10, Length is 25 and the line is drawn
                // at X 15, from Y 1.5 down to -1.5 when Height is 3.
                _bangXianStart.X = CenterX+Length- InputDis; _bangXianStart.Y = CenterY + Height / 2;
                _bangXianEnd.X = _bangXianStart.X; _bangXianEnd.Y = _bangXianStart.Y - Height;
                _bangXianParts.Add(_bangXianStart); _bangXianParts.Add(_bangXianEnd);
                _bangXian.Parts.Add(_bangXianParts);
                m_GeoSelector.AddSelectLine(_bangXian, 3);
                // The returned value is the line's X offset from CenterX, 15 in the example above.
                // It can be negative when InputDis exceeds Length.
                LeftDist = Length- InputDis;
                return LeftDist;
            }
            catch
            {
                // Any failure during the search or the drawing yields 0 rather than an exception.
                return 0;
            }
        }


        /// <summary>
        /// Works like DrawPermitDis but along Y, using the drills' EndY and drawing a horizontal
        /// line centred on CenterX that is CoalWith wide.
        /// </summary>
        private double DrawPermitDisForCoalFace(SortedList<int, IElementView> DrillCol, double CenterX, double CenterY, double CoalWith,double InputDis)
        {
            try
            {
                double Length = 1000;
                double LeftDist = 0;
                for (int i = 0; i < DrillCol.Count; i++)
                {
                    IElementView _fyresult = DrillCol.Values[i];
                    // For example, with CenterY 0, ends at 60 and 45 and InputDis 20, Length
                    // becomes 45. Any drill beyond 1000 leaves the 1000 starting value in place.
                    double LengthTemp = ((DrillPlanfromElement)_fyresult).EndY - CenterY;
                    if (LengthTemp < Length)
                    {
                        Length = LengthTemp;
                    }
                }
                Line _bangXian = new LineClass();
                Points _bangXianParts = new PointsClass();
                Point _bangXianStart = new PointClass();
                Point _bangXianEnd = new PointClass();
                // The line is drawn InputDis back from the nearest drill end across the full face
                // width, so the saved distance matches the drawn line.
                _bangXianStart.X = CenterX - CoalWith/2; _bangXianStart.Y = CenterY + Length - InputDis;
                // Continuing the example with CoalWith 100, the line runs from (-50, 25) to (50,
                // 25).
                _bangXianEnd.X = _bangXianStart.X + CoalWith; _bangXianEnd.Y = _bangXianStart.Y;
                _bangXianParts.Add(_bangXianStart); _bangXianParts.Add(_bangXianEnd);
                _bangXian.Parts.Add(_bangXianParts);
                m_GeoSelector.AddSelectLine(_bangXian, 3);
                // The result is the line's Y offset from CenterY, 25 in the example. Failures
                // return 0 through the catch.
                LeftDist = Length - InputDis;
                return LeftDist;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 获取当前未绘图时绘图实体的参数窗体
        /// </summary>
        /// <returns>返回值表示参数界面对应的实例</returns>
        protected override System.Windows.Forms.Control GetParameterControl()
        {
            // A new grid and a new parameter object are created on every call. Any earlier grid's
            // bound values are not carried over.
            this.m_OIMSPropGrid = new OIMSPropertyGrid();
            this.m_ParaForDrillEle = new ParaForDrillElement();
            //将属性实例化的结果写入OIMSPropertGrid属性控件中
            Object tmpObj=m_ParaForDrillEle;
            this.m_OIMSPropGrid.SetObject(ref tmpObj);
            // Only the BoreID item gets a combo button. All other properties keep their default
            // editors.
            this.m_OIMSPropGrid.SetItemFlag("BoreID", XtremePropertyGrid.PropertyItemFlags.PropertyItemHasComboButton);
            return (System.Windows.Forms.Control)this.m_OIMSPropGrid;
        }

        /// <summary>
        /// This field is shared with the caller through the reference passed to the constructor. It
        /// is the only place UseTool writes its computed results.
        /// </summary>
        private FVCInfo m_FVCInfo;

        /// <summary>
        /// 对于指定的煤层绘制视图绘制煤层
        /// </summary>
        /// <param name="pMap">指定的地图控件</param>
        /// <param name="pCoalFace">指定的工作面</param>
        /// <param name="pView">指定的视图部分</param>
        /// <param name="BaseX">绘制的基线跟视图部分的基线的X方向的偏移</param>
        /// <param name="BaseY">绘制的基线跟视图部分的基线的Y方向的偏移</param>
        /// <returns>绘制的煤层实体</returns>
        private IElementView CoalFaceDraw(ref AxMap pMap, ref OIMSCoalBaseInfo pCoalFace, IViewBase pView, double BaseX, double BaseY)
        {
            // A section view gets a cut-view element that is built and returned. No further call
            // is made on it here.
            if (pView.DrawingViewType == EnumDrawingViewType.剖面图)
            {
                return new CoalCutViewElement(ref pCoalFace, pView, ref pMap, BaseX, BaseY, 0);
            }
            if (pView.DrawingViewType == EnumDrawingViewType.平面图)
            {
                // A plan view gets a planform element with a face length of 10, and it is drawn
                // before being returned.
                CoalPlanformElement pCoalPlan = new CoalPlanformElement(pView, ref pMap, ref pCoalFace, BaseX, BaseY);
                pCoalPlan.CoalFaceLong = 10;
                pCoalPlan.Draw();
                return pCoalPlan;
            }
            // Any other view type draws no coal face and returns null. UseTool ignores the return
            // value either way.
            return null;
        }

        /// <summary>
        /// 释放当前绘图工具相关的资源
        /// </summary>
        public override void DisposeTool()
        {
            // The body is empty. Calling DisposeTool leaves the selector, the property grid and
            // the map untouched.
            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// 保存当前绘图工具所对应的绘图元素实体（至图层）
        /// </summary>
        public override void Save()
        {
        }

        
    }
}
