/*
 * Keeps a MapObjects point, line or polygon in step with its stored byte form, measures its
 * distance to a point, and draws, highlights, compares and copies it when it is a line, on an
 * AxMap through a MOGeometrySelector. Setting Shape re-encodes the bytes, while the constructor
 * taking an object ID decodes the inherited bytes back into m_Shape and records m_ShapeType, which
 * the drawing, selection and distance branches switch on. ProMap must be set before DrawToMap or
 * SelectFeature, because it creates the selector both depend on. The first DrawToMap keeps the
 * returned map event and later draws only update its shape.
 */
using System;
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    public class FeatureBase : OIMSShapeBase, IOIMSFeature
    {
        //地图控件
        private AxMap m_Map = null;
        /// <summary>
        /// 地图控件
        /// </summary>
        public AxMap ProMap
        {
            get
            {
                return m_Map;
            }
            set
            {
                // A new selector is built whenever the map was unset or differs; assigning the
                // same control again keeps the current selector and the events already added to
                // it.
                if ((m_Map == null) || (m_Map != value))
                {
                    m_Map = value;
                    m_GeoSelector = new MOGeometrySelector(ref m_Map);
                }
            }
        }
        /// <summary>
        /// Map event kept from the first draw; DrawToMap and FunRefreshShapeDraw reuse it by
        /// replacing its shape instead of adding a new one.
        /// </summary>
        protected GeoEvent m_ShapeEvent;

        //存储的ESRI对象
        protected object m_Shape = null;
        public object Shape
        {
            get
            {
                return m_Shape;
            }
            set
            {
                // Re-encodes the geometry into the inherited byte buffer; a type other than Line,
                // Polygon or Point, or a failed conversion, leaves the buffer null. m_ShapeType is
                // not changed here, so it keeps whatever the byte decoding last set.
                try
                {
                    m_Shape = value;
                    m_GeoByts = ConvertESRIObjToBytes(m_Shape);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message, e);
                }
            }
        }
        //打开图元的显示模式
        protected int m_SysmbolIndex = 0;
        /// <summary>
        /// 普通符号
        /// </summary>
        public int ProSymbolIndex
        {
            get
            {
                return m_SysmbolIndex;
            }
            set
            {
                m_SysmbolIndex = value;
            }
        }

        //选中显示模式
        protected int m_SelecttedSymbolIndex = 40;
        /// <summary>
        /// 选中符号
        /// </summary>
        public int ProSelectSymbolIndex
        {
            get
            {
                return m_SelecttedSymbolIndex;
            }
            set
            {
                m_SelecttedSymbolIndex = value;
            }
        }

        /// <summary>
        /// 选择集
        /// </summary>
        protected MOGeometrySelector m_GeoSelector = null;
        /// <summary>
        /// Events added for the current highlight; FunClearSelect removes exactly these from the
        /// selector.
        /// </summary>
        protected GeoEvent[] m_SelectShapeEvent = null;

        //构造函数
        public FeatureBase(int intParDrawingID, int intParOID)
            : base(intParDrawingID, intParOID)
        {
            try
            {
                // Decodes the inherited stored bytes into m_Shape and sets m_ShapeType; a decoding
                // failure is swallowed and leaves m_Shape null.
                this.GetGeoInfo();
            }
            catch (Exception e)
            {

                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// No geometry is decoded here, so m_Shape stays null until Shape is assigned.
        /// </summary>
        public FeatureBase(int intParaDrawingID)
            : base(intParaDrawingID)
        {

            try
            {

            }
            catch (Exception e)
            {

                throw new Exception(e.Message, e);
            }

        }

        //选择图元(单选)
        public virtual void SelectFeature()
        {
            // Any failure, such as m_Shape not matching m_ShapeType for the cast, is swallowed, so
            // selecting never throws.
            try
            {
                //判断输入参数，地图控件和选择集是否为空
                if (m_Map == null || m_GeoSelector == null)
                {
                    return;
                }
                //根据ESRI对象类型进行选中数据
                if (m_ShapeType == EnumOIMSShapeType.OIMSPoint)
                {//点对象
                    SelectPoint((Point)m_Shape);
                }
                else
                {
                    if (m_ShapeType == EnumOIMSShapeType.OIMSLine)
                    {//线对象
                        FunClearSelect();
                        // The previous highlight is removed first, then the line is added with the
                        // selected symbol (0 for normal, 40 for selected by default); a selector
                        // failure stores null.
                        m_SelectShapeEvent = SelectLine((Line)m_Shape, m_SelecttedSymbolIndex);
                    }
                    else
                    {//按多面体对待
                        SelectPolygon((Polygon)m_Shape);
                    }
                }
            }
            catch
            {
            }
        }

        //清除选中状态
        public virtual void FunClearSelect()
        {
            try
            {
                //判断选择集是否为空
                if (m_GeoSelector == null)
                {
                    return;
                }
                if (m_SelectShapeEvent == null)
                {
                    return;
                }

                // Events are only removed from the selector; the array is not reset, so a later
                // call walks the same events again.
                for (int i = 0; i < m_SelectShapeEvent.Length; i++)
                {
                    GeoEvent geoEvent = m_SelectShapeEvent[i];
                    if (geoEvent != null)
                    {
                        m_GeoSelector.RemoveEvent(geoEvent);
                    }
                }
            }
            catch
            {
            }
        }

        //绘制形状
        public virtual void DrawToMap()
        {
            try
            {
                //判断输入参数,地图
                if (m_Map == null)
                {
                    throw (new Exception("没有给FeaBase地图控件赋值,不能进行绘制!"));
                }
                // A null shape returns quietly, unlike a missing map which throws.
                if (m_Shape == null)
                {
                    return;
                }
                // Once an event exists, drawing only swaps its shape, so no second event is added;
                // a changed ProSymbolIndex is not applied on this path.
                if (m_ShapeEvent != null)
                {
                    ((IMoGeoEvent)m_ShapeEvent).shape = m_Shape;
                }
                else
                {
                    if (m_ShapeType == EnumOIMSShapeType.OIMSPoint)
                    {//点对象
                        m_ShapeEvent = this.DrawPoint((Point)m_Shape, m_SysmbolIndex);
                    }
                    else
                        if (m_ShapeType == EnumOIMSShapeType.OIMSLine)
                        {//线对象
                            // A line is drawn by adding it to the selector with the normal symbol,
                            // and the returned event is kept as m_ShapeEvent.
                            m_ShapeEvent = this.DrawLine(ref m_GeoSelector, (Line)m_Shape, m_SysmbolIndex);
                        }
                        else
                            if (m_ShapeType == EnumOIMSShapeType.OIMSPolygon)
                            {//多边形对象
                                m_ShapeEvent = this.DrawPolygon((Polygon)m_Shape, m_SysmbolIndex);
                            }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }

        //刷新显示
        public virtual void FunRefreshShapeDraw()
        {
            try
            {
                // Does nothing until DrawToMap has created the event; afterwards it pushes the
                // current m_Shape, even a null one, into that event.
                if (this.m_ShapeEvent != null)
                {
                    ((IMoGeoEvent)m_ShapeEvent).shape = m_Shape;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }
        /// <summary>
        /// Returns MapObjects DistanceTo from the shape to (X, Y), casting by m_ShapeType with
        /// anything not point or line treated as a polygon; -1 means failure, for example a null
        /// shape or one whose type disagrees with m_ShapeType. Example: a point shape at (0, 0) and
        /// input (3, 4) give 5.
        /// </summary>
        public double FunIsPntNearShape(double X, double Y)
        {
            try
            {
                double retVal = -1;
                Point tPoint = new PointClass();
                tPoint.X = X;
                tPoint.Y = Y;

                if (m_ShapeType == EnumOIMSShapeType.OIMSPoint)
                {
                    Point m_OShape = (Point)m_Shape;
                    retVal = m_OShape.DistanceTo(tPoint);
                }
                else
                    if (m_ShapeType == EnumOIMSShapeType.OIMSLine)
                    {
                        Line m_OShape = (Line)m_Shape;
                        retVal = m_OShape.DistanceTo(tPoint);
                    }
                    else
                    {
                        Polygon m_OShape = (Polygon)m_Shape;
                        retVal = m_OShape.DistanceTo(tPoint);
                    }
                return retVal;
            }
            catch
            {
                return -1;
            }


        }
        /// <summary>
        /// Equal only when both objects have the same runtime type name, that type is Line, and
        /// parts and coordinates match; other geometries give false, and a null argument or null
        /// m_Shape ends in false through the catch.
        /// </summary>
        public bool FunIsShapeEqule(object ParainputShape)
        {
            try
            {
                //目前仅提供逆向工具，逆向现状管线进行编辑，故先做线的判断
                if (ParainputShape.GetType().Name == m_Shape.GetType().Name)
                {
                    if (m_Shape is ESRI.MapObjects2.Core.Line)
                    {
                        bool blIsEqule = false;
                        blIsEqule = this.FunIsLineEqule((ESRI.MapObjects2.Core.Line)m_Shape, (ESRI.MapObjects2.Core.Line)ParainputShape);

                        return blIsEqule;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Only lines are copied; points and polygons give null, as do a null shape and a failed
        /// copy.
        /// </summary>
        public object FunGetCopyShape()
        {
            try
            {
                object retObject;
                if (m_Shape == null)
                {
                    return null;
                }
                retObject = null;
                if (m_Shape is ESRI.MapObjects2.Core.Line)
                {
                    retObject = this.FunCopyLine((ESRI.MapObjects2.Core.Line)m_Shape);

                }
                return retObject;
            }
            catch
            {
                return null;
            }
        }

        //获取ESRIShape对象
        private void GetGeoInfo()
        {
            try
            {

                m_Shape = ConvertBytesToESRIShape(this.m_GeoByts);
            }
            catch
            {
            }
        }

        //将ESRI的Shape对象转化为存储的字节
        private byte[] ConvertESRIObjToBytes(object objParESRIShape)
        {
            // The Line check runs first and uses the OIMS line form plus the inherited encoder,
            // while polygons and points use their own converters; unknown types and conversion
            // errors give null.
            try
            {
                byte[] retBytes = null;
                if (objParESRIShape is Line)
                {
                    OIMSGeometeryLine tOIMSLine = OIMSGeometryConvert.ConvertESRILineToOIMSLine((Line)objParESRIShape);
                    retBytes = base.FunCodeForOIMSLine(tOIMSLine);
                }
                else if (objParESRIShape is Polygon)
                {
                    retBytes = OIMSGeometryConvert.ConvertMoPolygonToBytes((Polygon)objParESRIShape);
                }
                else if (objParESRIShape is Point)
                {
                    retBytes = OIMSGeometryConvert.ConvertMoPntToBytes((Point)objParESRIShape);
                }
                else
                {

                    return null;
                }
                return retBytes;
            }
            catch
            {
                return null;
            }
        }

        //将数据库存的字节转化为ESRI的Shape对象
        private object ConvertBytesToESRIShape(byte[] ObjBytes)
        {

            // The inherited decoder is applied whatever the geometry kind, and the result type
            // picks both the ESRI conversion and m_ShapeType; an unrecognised or null result
            // returns null and leaves m_ShapeType unchanged.
            try
            {

                object tOIMSGeometry = base.FunUnCodeOIMSGeometryLine(ObjBytes);
                object retObject = null;
                // A null result also shows a message box before falling through to return null.
                if (tOIMSGeometry == null)
                {
                    System.Windows.Forms.MessageBox.Show("OIMSGeometry Is null");
                }
                if (tOIMSGeometry is OIMSPoint)
                {
                    m_ShapeType = EnumOIMSShapeType.OIMSPoint;
                    retObject = OIMSGeometryConvert.ConvertOIMSPntToESRIPoint((OIMSPoint)tOIMSGeometry);
                }
                else if (tOIMSGeometry is OIMSGeometeryLine)
                {
                    m_ShapeType = EnumOIMSShapeType.OIMSLine;
                    retObject = OIMSGeometryConvert.ConvertOIMSLineToESRILine((OIMSGeometeryLine)tOIMSGeometry);
                }
                else if (tOIMSGeometry is OIMSGeometeryPolygon)
                {
                    m_ShapeType = EnumOIMSShapeType.OIMSPolygon;
                    retObject = ((OIMSGeometeryPolygon)tOIMSGeometry).GetESRIPoglygon();
                }
                else
                {

                    return null;
                }
                return retObject;
            }
            catch
            {
                return null;
            }
        }



        //绘制点图元
        private GeoEvent DrawPoint(Point pPnt, int SysmbolIndex)
        {

            return null;
        }

        //绘制线图元
        private GeoEvent DrawLine(ref MOGeometrySelector pGeoSelector, Line pLine, int SymIndex)
        {
            // The selector is passed by reference but not reassigned here; the event it returns is
            // what DrawToMap keeps.
            try
            {
                //在选择集中添加图元
                GeoEvent tShapeGeoEvent = pGeoSelector.AddSelectLine(pLine, SymIndex);

                return tShapeGeoEvent;

            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }

        //绘制多边形图元
        private GeoEvent DrawPolygon(Polygon pPlg, int SymIndex)
        {
            return null;
        }

        //选择线图元
        protected GeoEvent[] SelectLine(Line pLine, int SysIndex)
        {
            // The single event is wrapped in a one-element array so FunClearSelect can iterate it;
            // a selector failure, including a null m_GeoSelector, returns null.
            try
            {
                GeoEvent[] tRetGeoEvents = new GeoEvent[1];

                GeoEvent tGeoEvent = m_GeoSelector.AddSelectLine(pLine, SysIndex);
                tRetGeoEvents[0] = tGeoEvent;


                return tRetGeoEvents;

            }
            catch
            {
                return null;
            }
        }

        //选择多边形图元
        protected GeoEvent[] SelectPolygon(Polygon pPlg)
        {
            try
            {

                return null;

            }
            catch
            {
                return null;
            }
        }

        //选择点图元
        protected GeoEvent[] SelectPoint(Point pPnt)
        {
            try
            {

                return null;

            }
            catch
            {
                return null;
            }
        }

       /// <summary>
       /// Rebuilds the line part by part and point by point, copying X, Y and Z into newly created
       /// Point, Points and Line objects; any failure returns null rather than a partial line.
       /// </summary>
       protected Line FunCopyLine(Line pLine)
        {
            try
            {
                Line retLine = new LineClass();
                for (int i = 0; i < ((IMoParts)((IMoLine)pLine).Parts).Count; i++)
                {
                    Points tPoints = (Points)((IMoParts)((IMoLine)pLine).Parts).Item(i);
                    Points retPoints = new PointsClass();
                    for (int j = 0; j < ((IMoPoints)tPoints).Count; j++)
                    {
                        Point tempPnt = ((IMoPoints)tPoints).Item(j);
                        Point retPnt = new PointClass();
                        retPnt.X = tempPnt.X;
                        retPnt.Y = tempPnt.Y;
                        retPnt.Z = tempPnt.Z;
                        ((IMoPoints)retPoints).Add(retPnt);
                    }
                    ((IMoParts)((IMoLine)retLine).Parts).Add(retPoints);

                }
                return retLine;
               
            }
            catch
            {
                return null;
            }
        }

       /// <summary>
       /// Compares part counts, then point counts per part, then X, Y and Z of each point in order
       /// with exact floating-point equality, so the same vertices in another order, or coordinates
       /// differing by 1e-12, count as unequal; errors give false.
       /// </summary>
       protected bool FunIsLineEqule(Line pInputLine, Line pInputLine2)
        {
            try
            {
                if (((IMoParts)((IMoLine)pInputLine).Parts).Count != ((IMoParts)((IMoLine)pInputLine2).Parts).Count)
                {
                    return false;
                }
                for (int i = 0; i < ((IMoParts)((IMoLine)pInputLine).Parts).Count; i++)
                {
                    ESRI.MapObjects2.Core.Points tPoints = (ESRI.MapObjects2.Core.Points)((IMoParts)((IMoLine)pInputLine).Parts).Item(i);
                    ESRI.MapObjects2.Core.Points tPoints2 = (ESRI.MapObjects2.Core.Points)((IMoParts)((IMoLine)pInputLine2).Parts).Item(i);
                    if (((IMoPoints)tPoints).Count != ((IMoPoints)tPoints2).Count)
                    {
                        return false;
                    }
                    for (int j = 0; j < ((IMoPoints)tPoints).Count; j++)
                    {
                        ESRI.MapObjects2.Core.Point tempPnt = ((IMoPoints)tPoints).Item(j);
                        ESRI.MapObjects2.Core.Point tempPnt2 = ((IMoPoints)tPoints2).Item(j);
                        if (tempPnt.X != tempPnt2.X || tempPnt.Y != tempPnt2.Y || tempPnt.Z != tempPnt2.Z)
                        {
                            return false;
                        }
                    }

                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        //处理图元保存后的事件
        protected override void ON_OIMSFeatureSaved(IOIMSShape SaveShape)
        {
            // Highlight events are removed and the feature redrawn; once m_ShapeEvent exists, the
            // redraw only refreshes its shape. Errors, including a missing map, are ignored here.
            try
            {
                //清除绘制符号
                FunClearSelect();
                //重新绘制图元
                this.DrawToMap();

            }
            catch
            {
            }
        }
        //处理图元删除事件
        protected override void ON_ShapeDelete(IOIMSShape pShape)
        {
            // Clears every selection held by the selector, not only this feature's events; a null
            // selector is ignored through the catch.
            try
            {
                m_GeoSelector.ClearAllSelect();

            }
            catch
            {
            }

        }
    }
}
