/*
 * Converts a MapObjects polygon into nested lists of plain points that can be serialized, and
 * rebuilds a new polygon from them. The constructor copies every vertex, keyed by part index and
 * then point index. GetESRIPoglygon walks those lists in key order to create new parts and points.
 */
using IXVOTEC.OIMS.Base;
using System;
using System.Collections.Generic;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// MapObject裏的polygon對象
    /// </summary>
        [Serializable]
    internal class OIMSGeometeryPolygon
    {
        /// <summary>
        /// The outer key is the part index and the inner key is the vertex index. Both start at 0
        /// and have no gaps, so Values[i] is the entry with key i.
        /// </summary>
        private SortedList<int, SortedList<int, OIMSPoint>> m_OIMSPolygonPnts = new SortedList<int, SortedList<int, OIMSPoint>>(0);

        public OIMSGeometeryPolygon(ESRI.MapObjects2.Core.Polygon pPolygon)
        {
            ConvertESRIPolygonToOIMSPolgygon(pPolygon);
        }

        private void ConvertESRIPolygonToOIMSPolgygon(ESRI.MapObjects2.Core.Polygon pPolygon)
        {
            // Clearing first prevents Add from throwing on duplicate part keys if the conversion
            // runs again.
            m_OIMSPolygonPnts.Clear();
            for (int iPart = 0; iPart < pPolygon.Parts.Count;iPart ++)
            {
                ESRI.MapObjects2.Core.Points pEPnts =(ESRI.MapObjects2.Core.Points)pPolygon.Parts.Item(iPart);
                SortedList<int,OIMSPoint> pOPnts = new SortedList<int,OIMSPoint>(0);
                for (int iPnt = 0; iPnt < pEPnts.Count; iPnt ++)
                {
                    ESRI.MapObjects2.Core.Point pEPnt = pEPnts.Item(iPnt);
                    OIMSPoint pOPnt = new OIMSPoint(pEPnt.X, pEPnt.Y, pEPnt.Z);
                    // Keying by loop index keeps the source vertex order, so a three-vertex part
                    // gets keys 0, 1 and 2.
                    pOPnts.Add(iPnt, pOPnt);
                }
                m_OIMSPolygonPnts.Add(iPart, pOPnts);
            }
        }

        public ESRI.MapObjects2.Core.Polygon  GetESRIPoglygon()
        {
            try
            {
                if (m_OIMSPolygonPnts == null) return null;
                ESRI.MapObjects2.Core.Polygon pESRIPolygon = new ESRI.MapObjects2.Core.PolygonClass();
                for (int iPart = 0; iPart < m_OIMSPolygonPnts.Count;iPart ++)
                {
                    ESRI.MapObjects2.Core.Points pESRIPnts = new ESRI.MapObjects2.Core.PointsClass();
                    // Reading by position relies on the contiguous keys, so parts come back in
                    // their original order.
                    SortedList<int,OIMSPoint> OIMSPnts = m_OIMSPolygonPnts.Values[iPart];                
                   for (int iPnt = 0; iPnt < OIMSPnts.Count; iPnt ++)
                   {
                       OIMSPoint pOIMSPnt = OIMSPnts.Values[iPnt];
                       ESRI.MapObjects2.Core.Point pESRIPnt = new ESRI.MapObjects2.Core.PointClass();
                       pESRIPnt.X = pOIMSPnt.XValue;
                       pESRIPnt.Y = pOIMSPnt.YValue;
                       pESRIPnt.Z = pOIMSPnt.ZValue;
                       pESRIPnts.Add(pESRIPnt);
                   }
                   pESRIPolygon.Parts.Add(pESRIPnts);
               }            
                return pESRIPolygon;
            }
            catch
            {
                // Any exception while building the polygon returns null, so callers get either a
                // finished polygon or null.
                return null;
            }
        }
    }
}
