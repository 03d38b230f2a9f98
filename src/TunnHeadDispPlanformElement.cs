/*
 * Builds the map linework for a tunnel heading in one of three drawing views and hands every line
 * to an MOGeometrySelector built on the shared AxMap. The constructors fix the base point, tunnel
 * width, length behind the base point and view type. Properties can then change the base point,
 * total drawn length, height and view before Draw is called. Draw picks a routine by view type:
 * plan draws a frame behind the base point and then lines ahead of it, section draws the same
 * layout using height instead of width, and longitudinal passes the base point to
 * ConstractTunnelCutViewElement. GetExtend computes a bounding rectangle from the same fields.
 */
using System.Drawing;
using IXVOTEC.OIMS;

namespace IXVOTEC.OIMS.Drawing
{
	/// <summary>
    /// 描述：TunnHeadDispPlanformElement 的摘要说明。
	/// </summary>
    internal class TunnHeadDispPlanformElement 
    {
        #region Class Members
        IXVOTEC.OIMS.Base.IWorkFace m_WorkFace;
        private ESRI.MapObjects2.Core.AxMap m_Map;
        /// <summary>
        /// The base point is where the frame behind it (TunnlLong long) meets the lines ahead of
        /// it, which run on to TunnlTotallong − TunnlLong past it.
        /// </summary>
        private double m_BaseX = 0.0;
        private double m_BaseY = 0.0;
        /// <summary>
        /// Every constructor overwrites width and length; total length 80 and height 5 stay in
        /// force unless changed through TunnlDrawLong or TunnlHeight.
        /// </summary>
        private double m_TunnlWith = 5.0;
        private double m_TunnlLong = 18.0;
        private double m_TunnlTotallong = 80.0;
        private double m_TunnlHeight = 5.0;
        private double m_Angle = 0.0;
 
        /// <summary>
        /// Created in every constructor on the same map, and every line this class builds is added
        /// through it.
        /// </summary>
        private MOGeometrySelector m_GeoSelector;
        /// <summary>
        /// Chooses the branch taken in both GetExtend and Draw.
        /// </summary>
        private IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType m_ViewType;

        /// <summary>
        /// 设置绘制的范围
        /// </summary>
        private IXVOTEC.OIMS.Base.IViewBase m_View;
        #endregion Class Members
        #region Instance Properities
        /// <summary>
        /// 推进起点
        /// </summary>
        public double BaseXValue
        {
            get { return m_BaseX; }
            set
            {
                m_BaseX = value;
            }
        }
        /// <summary>
        /// 顶板高度
        /// </summary>
        public double BaseYValue
        {
            get
            {
                return m_BaseY;
            }
            set
            {
                m_BaseY = value;
            }
        }

        /// <summary>
        /// 巷道长
        /// </summary>
        public double TunnlLong
        {
            // Read-only: it is set only by the constructors.
            get { return m_TunnlLong; }
        }

        /// <summary>
        /// 巷道绘制的总长度
        /// </summary>
        public double TunnlDrawLong
        {
            // The part drawn ahead of the base point is this minus TunnlLong, e.g. 80 − 18 = 62
            // with the defaults.
            get { return m_TunnlTotallong; }
            set
            {
                m_TunnlTotallong = value;
            }
        }
        /// <summary>
        /// 巷道宽
        /// </summary>
        public double TunnlWith
        {
            get { return m_TunnlWith; }
        }

        public double Angle
        {
            get { return m_Angle; }
            set { m_Angle = value; }
        }

        public double TunnlHeight
        {
            get { return m_TunnlHeight; }

            set { m_TunnlHeight = value; }
        }

        public IXVOTEC.OIMS.Base.IViewBase DrawingView
        {
            get { return m_View; }
            set { m_View = value; }
        }
        #endregion

        /// <summary>
        /// Plan-view constructor: the view type is fixed to TunnelPlan, and m_View stays null
        /// unless DrawingView is set later.
        /// </summary>
        public TunnHeadDispPlanformElement(IXVOTEC.OIMS.Base.IWorkFace pWorkFace, ref ESRI.MapObjects2.Core.AxMap pMap, double BaseX,
            double BaseY, double Width, double Long)
        {
            m_Map = pMap;
            m_WorkFace = pWorkFace;
            m_Map = pMap;
            m_BaseX = BaseX;
            m_BaseY = BaseY;
            m_TunnlWith = Width;
            m_TunnlLong = Long;
            m_ViewType = IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.TunnelPlan;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// The view type is read from pView, so pView must not be null; storing pView also lets the
        /// longitudinal branch of Draw run.
        /// </summary>
        public TunnHeadDispPlanformElement(IXVOTEC.OIMS.Base.IWorkFace pWorkFace, ref ESRI.MapObjects2.Core.AxMap pMap, IXVOTEC.OIMS.Base.IViewBase pView, double BaseX,
           double BaseY, double Width, double Long)
        {
            m_Map = pMap;
            m_WorkFace = pWorkFace;
            m_Map = pMap;
            m_BaseX = BaseX;
            m_BaseY = BaseY;
            m_TunnlWith = Width;
            m_TunnlLong = Long;
            m_ViewType = pView.DrawingViewType;
            m_View = pView;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// No work face is stored, and m_View stays null unless DrawingView is assigned; without it
        /// a TunnelLongitude element draws nothing.
        /// </summary>
        public TunnHeadDispPlanformElement(ref ESRI.MapObjects2.Core.AxMap pMap, IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType pViewType, double BaseX,
          double BaseY, double Width, double Long)
        {
            m_Map = pMap;
            m_Map = pMap;
            m_BaseX = BaseX;
            m_BaseY = BaseY;
            m_TunnlWith = Width;
            m_TunnlLong = Long;
            m_ViewType = pViewType;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
        }

        /// <summary>
        /// 获取图元对象的外包矩形
        /// </summary>
        /// <returns></returns>
        public ESRI.MapObjects2.Core.Rectangle GetExtend()
        {
            ESRI.MapObjects2.Core.Rectangle pExt = new ESRI.MapObjects2.Core.RectangleClass();
            if (m_ViewType == IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.TunnelPlan)
            {
                // Plan box: from TunnlLong behind the base point to the end of the drawn length,
                // as wide as the tunnel; with base (100, 0) and defaults this gives left 82, right
                // 162, top 2.5, bottom −2.5.
                pExt.Left = m_BaseX - m_TunnlLong;
                pExt.Right = m_BaseX + m_TunnlTotallong - m_TunnlLong;
                pExt.Top = m_BaseY + m_TunnlWith / 2;
                pExt.Bottom = m_BaseY - m_TunnlWith / 2;
            }
            else if (m_ViewType == IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.TunnelSection)
            {
                // Section box starts at the base point and reaches half the total length, with the
                // tunnel height centred on BaseY; base (100, 0) with defaults gives 100 to 140 and
                // ±2.5.
                pExt.Left = m_BaseX;
                pExt.Right = m_BaseX + m_TunnlTotallong / 2;
                pExt.Top = m_BaseY + m_TunnlHeight / 2;
                pExt.Bottom = m_BaseY - m_TunnlHeight / 2;
            }
            else
            {
                // Any other view type, TunnelLongitude included, gets a width × height box centred
                // on the base point.
                pExt.Left = m_BaseX - m_TunnlWith / 2;
                pExt.Right = m_BaseX + m_TunnlWith / 2;
                pExt.Top = m_BaseY + m_TunnlHeight / 2;
                pExt.Bottom = m_BaseY - m_TunnlHeight / 2;
            }
            return pExt;
        }
        /// <summary>
        /// 画实体图
        /// </summary>
        public void Draw()
        {
            // A view type other than these three draws nothing.
            if (m_ViewType == IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.TunnelPlan)
            {
                DrawPlantformHead();
            }
            else if (m_ViewType == IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.TunnelSection)
            {
                DrawSectionView();
            }
            else if (m_ViewType == IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.TunnelLongitude)
            {
                DrawCutView();
            }
        }

        /// <summary>
        /// 进行巷道剖面图的绘制
        /// </summary>
        private void DrawCutView()
        {
            // Runs only when a view was supplied by the second constructor or through DrawingView;
            // the empty string, view, map and base point are passed on to
            // ConstractTunnelCutViewElement.
            if (m_View != null)
            {
                IXVOTEC.OIMS.Base.IElementView pElementView = new IXVOTEC.OIMS.Drawing.ConstractTunnelCutViewElement("", m_View, ref m_Map, m_BaseX, m_BaseY, true);
            }
        }

        /// <summary>
        /// 进行巷道纵切面图的绘制
        /// </summary>
        private void DrawSectionView()
        {
            // Any exception raised while building or adding the lines is caught and discarded.
            // Lines already added before the failure stay, and the rest are skipped.
            try
            {
                ESRI.MapObjects2.Core.Line pFrame = new ESRI.MapObjects2.Core.LineClass();
                ESRI.MapObjects2.Core.Line pTopHeight = new ESRI.MapObjects2.Core.LineClass();
                ESRI.MapObjects2.Core.Line pBottomHeight = new ESRI.MapObjects2.Core.LineClass();
                ESRI.MapObjects2.Core.Line pTopCord = new ESRI.MapObjects2.Core.LineClass();
               

                ESRI.MapObjects2.Core.Points pTempPoints = new ESRI.MapObjects2.Core.PointsClass();
                ESRI.MapObjects2.Core.Points pTpCordPoints = new ESRI.MapObjects2.Core.PointsClass();
                ESRI.MapObjects2.Core.Points pBtCordPoints = new ESRI.MapObjects2.Core.PointsClass();
                ESRI.MapObjects2.Core.Points pMidCordPoints = new ESRI.MapObjects2.Core.PointsClass();
                /////////////////////////创建长方形的底框线
                ESRI.MapObjects2.Core.Point pp1 = new ESRI.MapObjects2.Core.PointClass();
                // Frame behind the base point: from BaseX − TunnlLong to BaseX, TunnlHeight tall
                // and centred on BaseY. The points run top-left, top-right, bottom-right,
                // bottom-left with no return to the first, so the path has no left edge.
                pp1.X = m_BaseX - m_TunnlLong;
                pp1.Y = m_BaseY + m_TunnlHeight / 2;

                ESRI.MapObjects2.Core.Point pp2 = new ESRI.MapObjects2.Core.PointClass();
                pp2.X = m_BaseX;
                pp2.Y = pp1.Y;

                ESRI.MapObjects2.Core.Point pp3 = new ESRI.MapObjects2.Core.PointClass();
                pp3.X = m_BaseX;
                pp3.Y = pp1.Y - m_TunnlHeight;

                ESRI.MapObjects2.Core.Point pp4 = new ESRI.MapObjects2.Core.PointClass();
                pp4.X = pp1.X;
                pp4.Y = pp3.Y;

               

                pTempPoints.Add(pp1);
                pTempPoints.Add(pp2);
                pTempPoints.Add(pp3);
                pTempPoints.Add(pp4);
                ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pFrame).Parts).Add(pTempPoints);


                /////////////////////上部断面线
                ESRI.MapObjects2.Core.Point pp5 = new ESRI.MapObjects2.Core.PointClass();
                ESRI.MapObjects2.Core.Point pp6 = new ESRI.MapObjects2.Core.PointClass();
                pp5.X = m_BaseX;
                pp5.Y = m_BaseY + m_TunnlHeight / 2;
                // Top line runs from BaseX forward by TunnlTotallong − TunnlLong; with BaseX 100
                // and defaults that is 100 to 162.
                pp6.X = m_BaseX + (m_TunnlTotallong - m_TunnlLong);
                pp6.Y = pp5.Y;

                pTpCordPoints.Add(pp5);
                pTpCordPoints.Add(pp6);

                ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pTopHeight).Parts).Add(pTpCordPoints);
                /////////////////////中部断面线
                ESRI.MapObjects2.Core.Point pp7 = new ESRI.MapObjects2.Core.PointClass();
                ESRI.MapObjects2.Core.Point pp8 = new ESRI.MapObjects2.Core.PointClass();
                // Middle line at BaseY spans the whole drawn length, e.g. 82 to 162, and is stored
                // in pTopCord.
                pp7.X = m_BaseX - m_TunnlLong;
                pp7.Y = m_BaseY;
                pp8.X = m_BaseX + (m_TunnlTotallong - m_TunnlLong);
                pp8.Y = pp7.Y;

                pMidCordPoints.Add(pp7);
                pMidCordPoints.Add(pp8);
                ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pTopCord).Parts).Add(pMidCordPoints);
                /////////////////////底部断面线
                ESRI.MapObjects2.Core.Point pp9 = new ESRI.MapObjects2.Core.PointClass();
                ESRI.MapObjects2.Core.Point pp10 = new ESRI.MapObjects2.Core.PointClass();
                pp9.X = m_BaseX;
                pp9.Y = m_BaseY - m_TunnlHeight / 2;
                pp10.X = m_BaseX + (m_TunnlTotallong - m_TunnlLong);
                pp10.Y = pp9.Y;

                pBtCordPoints.Add(pp9);
                pBtCordPoints.Add(pp10);

                ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pBottomHeight).Parts).Add(pBtCordPoints);


                // The frame is added without a second argument; the top, bottom and middle lines
                // are added with 3.
                m_GeoSelector.AddSelectLine(pFrame);
                m_GeoSelector.AddSelectLine(pTopHeight,3);
                m_GeoSelector.AddSelectLine(pBottomHeight,3);
                m_GeoSelector.AddSelectLine(pTopCord, 3);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 画平剖面图
        /// </summary>
        private void DrawPlantformHead()
        {
            ESRI.MapObjects2.Core.Line pFrame = new ESRI.MapObjects2.Core.LineClass();
            ESRI.MapObjects2.Core.Points pPoints = new ESRI.MapObjects2.Core.PointsClass();
            ESRI.MapObjects2.Core.Point p1 = new ESRI.MapObjects2.Core.PointClass();
            // Same open four-point frame as the section view, but sized by TunnlWith. It is added
            // with 15, and DrawNoTunnl then adds the lines ahead of the base point.
            p1.X = m_BaseX - m_TunnlLong;
            p1.Y = m_BaseY + m_TunnlWith / 2;

            ESRI.MapObjects2.Core.Point p2 = new ESRI.MapObjects2.Core.PointClass();
            p2.X = m_BaseX;
            p2.Y = m_BaseY + m_TunnlWith / 2;

            ESRI.MapObjects2.Core.Point p3 = new ESRI.MapObjects2.Core.PointClass();
            p3.X = m_BaseX;
            p3.Y = m_BaseY - m_TunnlWith / 2;

            ESRI.MapObjects2.Core.Point p4 = new ESRI.MapObjects2.Core.PointClass();
            p4.X = m_BaseX - m_TunnlLong;
            p4.Y = m_BaseY - m_TunnlWith / 2;

            pPoints.Add(p1);
            pPoints.Add(p2);
            pPoints.Add(p3);
            pPoints.Add(p4);

            ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pFrame).Parts).Add(pPoints);
          
            
            m_GeoSelector.AddSelectLine(pFrame,15);
            
            //绘制无巷道符号
            DrawNoTunnl();
        }
        /// <summary>
        /// 绘制未回采区域的符号
        /// </summary>
        private void DrawNoTunnl()
        {
            ESRI.MapObjects2.Core.Line pFrame = new ESRI.MapObjects2.Core.LineClass();
            ESRI.MapObjects2.Core.Line pRight = new ESRI.MapObjects2.Core.LineClass();
            ESRI.MapObjects2.Core.Line pLeft = new ESRI.MapObjects2.Core.LineClass();
            ESRI.MapObjects2.Core.Points pFrameP = new ESRI.MapObjects2.Core.PointsClass();
            ESRI.MapObjects2.Core.Points pPointsRight = new ESRI.MapObjects2.Core.PointsClass();
            ESRI.MapObjects2.Core.Points pPointsLeft = new ESRI.MapObjects2.Core.PointsClass();


            ESRI.MapObjects2.Core.Point p1 = new ESRI.MapObjects2.Core.PointClass();
            // Top and bottom edges run from BaseX to the far end, BaseX + TunnlTotallong −
            // TunnlLong. The centre line p5→p6 runs back from that far end to BaseX − TunnlLong,
            // crossing the frame behind the base point.
            p1.X = m_BaseX;
            p1.Y = m_BaseY + m_TunnlWith / 2;

            ESRI.MapObjects2.Core.Point p2 = new ESRI.MapObjects2.Core.PointClass();
            p2.X = m_BaseX + m_TunnlTotallong - m_TunnlLong;
            p2.Y = m_BaseY + m_TunnlWith / 2;

            ESRI.MapObjects2.Core.Point p3 = new ESRI.MapObjects2.Core.PointClass();
            p3.X = m_BaseX;
            p3.Y = m_BaseY - m_TunnlWith / 2;

            ESRI.MapObjects2.Core.Point p4 = new ESRI.MapObjects2.Core.PointClass();
            p4.X = m_BaseX + m_TunnlTotallong - m_TunnlLong;
            p4.Y = m_BaseY - m_TunnlWith / 2;

            ESRI.MapObjects2.Core.Point p5 = new ESRI.MapObjects2.Core.PointClass();
            p5.X = m_BaseX + m_TunnlTotallong - m_TunnlLong;
            p5.Y = m_BaseY;

            ESRI.MapObjects2.Core.Point p6 = new ESRI.MapObjects2.Core.PointClass();
            p6.X = m_BaseX - m_TunnlLong;
            p6.Y = m_BaseY;

            // pFrame ends up holding the top edge, pRight the bottom edge and pLeft the centre
            // line.
            pPointsRight.Add(p1);
            pPointsRight.Add(p2);

            pPointsLeft.Add(p3);
            pPointsLeft.Add(p4);

            pFrameP.Add(p5);
            pFrameP.Add(p6);

            ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pFrame).Parts).Add(pPointsRight);
            ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pRight).Parts).Add(pPointsLeft);
            ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pLeft).Parts).Add(pFrameP);


            // Top and bottom edges are added with 14, the centre line with 13.
            m_GeoSelector.AddSelectLine(pFrame,14);
            m_GeoSelector.AddSelectLine(pRight,14);
            m_GeoSelector.AddSelectLine(pLeft,13);
        }
    }
}
