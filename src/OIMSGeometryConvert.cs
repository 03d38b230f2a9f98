/*
 * Static helpers that move geometry between ESRI MapObjects types (Line, Polygon, Point) and the
 * OIMS geometry types. The OIMS form is serialized to bytes through OIMSAPI.ConvertObjToByts and
 * read back through OIMSAPI.ConvertBytesToObj. Line and point byte methods convert and then
 * serialize, or deserialize and then convert, mostly through the converters in the region below.
 * Polygons convert through the OIMSGeometeryPolygon constructor and GetESRIPoglygon instead. Every
 * static method catches exceptions and returns null; ConvertMoLineToBytes also shows the message
 * in a MessageBox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 用于将ESRI几何图形和 OIMSGeometry 几何图形相互转换
    /// </summary>
    class OIMSGeometryConvert
    {
        /// <summary>
        /// All members are static; an instance holds no state.
        /// </summary>
        public OIMSGeometryConvert()
        { }
        /// <summary>
        /// 将 ESRI的Line 转换为 OIMS的LineSegment类型，然后再将数据进行二进制序列化成byte[]
        /// </summary>
        /// <param name="pLine"></param>
        /// <returns></returns>
        public static byte[] ConvertMoLineToBytes(ESRI.MapObjects2.Core.Line pLine)
        {
            try
            {
                // The fresh instance is replaced by the converter's result, which is null when the
                // line cannot be read. Z values travel along with X and Y.
                OIMS.Base.OIMSGeometeryLine pLineSegment = new  OIMS.Base.OIMSGeometeryLine();
                pLineSegment = ConvertESRILineToOIMSLine(pLine);
                byte[] result = OIMSAPI.ConvertObjToByts(pLineSegment);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 将byte[]反序列化为OIMS的LineSegment类型后，将OIMS几何图形解析成ESRI几何图形
        /// </summary>
        /// <param name="Bytes"></param>
        /// <returns></returns>
        public static ESRI.MapObjects2.Core.Line ConvertBytesToMoLine(byte[] Bytes)
        {
            try
            {
                // Bytes holding any other serialized type fail this cast with
                // InvalidCastException, which is caught like any deserialize error and gives null.
                OIMSGeometeryLine pLineSegament = (OIMSGeometeryLine)OIMSAPI.ConvertBytesToObj(Bytes);
                Line result = (Line)ConvertOIMSLineToESRILine(pLineSegament);
                return result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将ESRI Polygon 转换为OIMSPolygon，然后再为byte[]序列化
        /// </summary>
        /// <param name="pPlg"></param>
        /// <returns></returns>
        public static byte[] ConvertMoPolygonToBytes(ESRI.MapObjects2.Core.Polygon pPlg)
        {
            try
            {
                 // The OIMSGeometeryPolygon constructor does the ESRI-to-OIMS conversion itself,
                 // unlike the line path, which goes through ConvertESRILineToOIMSLine.
                 OIMSGeometeryPolygon pOIMSPolygon = new  OIMSGeometeryPolygon(pPlg);
                byte[] result = OIMSAPI.ConvertObjToByts(pOIMSPolygon);
                return result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将byte[]反系列化为OIMSPolygon，然后再将OIMS几何图形转换为ESRI几何图形
        /// </summary>
        /// <param name="Bytes"></param>
        /// <returns></returns>
        public static ESRI.MapObjects2.Core.Polygon ConvertBytesToPolygon(byte[] Bytes)
        {
            try
            {
                OIMSGeometeryPolygon pOIMSPolygon = (OIMSGeometeryPolygon)OIMSAPI.ConvertBytesToObj(Bytes);
                // GetESRIPoglygon rebuilds the ESRI polygon from the deserialized object; a failed
                // cast or read gives null.
                return pOIMSPolygon.GetESRIPoglygon();
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将byte[]反系列化为OIMSPoint，然后再将OIMS几何图形转换为ESRI几何图形
        /// </summary>
        /// <param name="Bytes"></param>
        /// <returns></returns>
        public static ESRI.MapObjects2.Core.Point ConvertBytesToMoPoint(byte[] Bytes)
        {
            try
            {
                // The bytes must hold a serialized OIMSPoint, as ConvertMoPntToBytes writes them;
                // anything else fails the cast and yields null.
                OIMS.Base.OIMSPoint pOIMSPoint = (OIMS.Base.OIMSPoint)OIMSAPI.ConvertBytesToObj(Bytes);
                ESRI.MapObjects2.Core.Point result = ConvertOIMSPntToESRIPoint(pOIMSPoint);
                return result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将ESRI Point 转换为OIMSPoint，然后在将其FtrsByte
        /// </summary>
        /// <param name="pPnt"></param>
        /// <returns></returns>
        public static byte[] ConvertMoPntToBytes(ESRI.MapObjects2.Core.Point pPnt)
        {
            try
            {
                // Builds the OIMSPoint straight from X, Y and Z, the same values
                // ConvertESRIPointToOIMSPoint copies.
                OIMS.Base.OIMSPoint pOIMSPnt = new  OIMS.Base.OIMSPoint(pPnt.X, pPnt.Y, pPnt.Z);
                byte[] result = OIMSAPI.ConvertObjToByts(pOIMSPnt);
                return result;
            }
            catch
            {
                return null;
            }
        }
        #region ESRI几何图形 和 OIMS几何图形的互动转换模块
        /// <summary>
        /// 将ESRI的Line转换为OIMS的LineSegment.
        /// </summary>
        /// <param name="pLine"></param>
        /// <returns></returns>
        public static  OIMS.Base.OIMSGeometeryLine ConvertESRILineToOIMSLine(ESRI.MapObjects2.Core.Line pLine)
        {
            try
            {
                 OIMS.Base.OIMSGeometeryLine pLineSegment = new  OIMS.Base.OIMSGeometeryLine();
                // The outer key is the part index and the inner key the vertex index within that
                // part. A line with parts of 3 and 2 points becomes {0:{0,1,2}, 1:{0,1}}, each
                // value an OIMSPoint with X, Y and Z. A null pLine throws at Parts and is caught,
                // returning null.
                System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<int, OIMS.Base.OIMSPoint>> PlgVertics = new System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<int, OIMS.Base.OIMSPoint>>(0);
                for (int k = 0; k < pLine.Parts.Count; k++)
                {
                    Points pExtPnts = (Points)pLine.Parts.Item(k);
                    System.Collections.Generic.SortedList<int, OIMSPoint> ExtPnts = new System.Collections.Generic.SortedList<int, OIMSPoint>(0);
                    for (int extpnti = 0; extpnti < pExtPnts.Count; extpnti++)
                    {
                        Point pPnt = pExtPnts.Item(extpnti);
                        OIMSPoint pOIMSpnt = new OIMSPoint();
                        pOIMSpnt.XValue = pPnt.X;
                        pOIMSpnt.YValue = pPnt.Y;
                        pOIMSpnt.ZValue = pPnt.Z;
                        ExtPnts.Add(extpnti, pOIMSpnt);
                    }
                    PlgVertics.Add(k, ExtPnts);
                }
                pLineSegment.ProVertics = PlgVertics;
                return pLineSegment;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将OIMS的LineSegment转换为ESRI的Line.
        /// </summary>
        /// <param name="ParaOIMSLine"></param>
        /// <returns></returns>
        public static ESRI.MapObjects2.Core.Line ConvertOIMSLineToESRILine(OIMS.Base.OIMSGeometeryLine ParaOIMSLine)
        {
            try
            {
                // Null input returns null directly rather than through the catch.
                if (ParaOIMSLine == null) return null;
                Line pLine = new LineClass();
                // Parts and points are read by position through Values, so they come out in
                // ascending key order. For lists written by ConvertESRILineToOIMSLine, keyed 0 to
                // n-1, that is their original order. An empty ProVertics yields a Line with no
                // parts.
                for (int k = 0; k < ParaOIMSLine.ProVertics.Count; k++)
                {
                    Points pPnts = new PointsClass();
                    System.Collections.Generic.SortedList<int, OIMSPoint> pPntSL = ParaOIMSLine.ProVertics.Values[k];
                    for (int pPntSLI = 0; pPntSLI < pPntSL.Count; pPntSLI++)
                    {
                        OIMS.Base.OIMSPoint pThePoint = pPntSL.Values[pPntSLI];
                        Point pPnt = new PointClass();
                        pPnt.X = pThePoint.XValue;
                        pPnt.Y = pThePoint.YValue;
                        pPnt.Z = pThePoint.ZValue;
                        pPnts.Add(pPnt);
                    }
                    // Each part is added only after all its points, so every OIMS part becomes
                    // exactly one ESRI part.
                    pLine.Parts.Add(pPnts);
                }
                return pLine;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将ESRIPoint转换为OIMSPoint
        /// </summary>
        /// <param name="pPnt"></param>
        /// <returns></returns>
        public static  OIMS.Base.OIMSPoint ConvertESRIPointToOIMSPoint(ESRI.MapObjects2.Core.Point pPnt)
        {
            try
            {
                // A null pPnt throws when its coordinates are read and is caught, returning null;
                // ConvertOIMSPntToESRIPoint behaves the same way for a null ParaPnt.
                OIMS.Base.OIMSPoint pOIMSPnt = new  OIMS.Base.OIMSPoint(pPnt.X, pPnt.Y, pPnt.Z);
                return pOIMSPnt;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将OIMSPoint转换为ESRIPoint
        /// </summary>
        /// <param name="ParaPnt"></param>
        /// <returns></returns>
        public static ESRI.MapObjects2.Core.Point ConvertOIMSPntToESRIPoint(OIMS.Base.OIMSPoint ParaPnt)
        {
            try
            {
                 ESRI.MapObjects2.Core.Point pPnt = new  ESRI.MapObjects2.Core.PointClass();
                 pPnt.X = ParaPnt.XValue;
                 pPnt.Y = ParaPnt.YValue;
                 pPnt.Z = ParaPnt.ZValue;
                return pPnt;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
