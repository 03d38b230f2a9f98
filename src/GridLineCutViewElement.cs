/*
 * Draws a reference grid over a cut-view drawing as tracking-layer events on the map, based on the
 * last line stored in the "CutViewReferenceLine" layer. FunModifyCutViewGridLine is the entry
 * point: it removes the events recorded in the two sorted lists and, when showing is on, rebuilds
 * horizontal and vertical lines GridDistProp apart from the corners of that line's first part.
 * Each list's keys run 0, 1, 2 in insertion order, which lets the removal loops index them by
 * position. Changing the spacing or the visibility flag draws nothing until
 * FunModifyCutViewGridLine is called again.
 */
using System;
using System.Collections.Generic;

using IXVOTEC.MSRP.ZipName;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 剖面图参考网格线类
    /// </summary>
    public class GridLineCutViewElement:ElementCutView
    {
        //private properties
        private double m_GridDist = 100;
        /// <summary>
        /// When false, FunModifyCutViewGridLine only removes the existing lines and draws none.
        /// </summary>
        private bool m_IsShowGridLine = true;

        private MapLayer m_CurrLyr = null;

        /// <summary>
        /// Keys are the order in which events were added, starting at 0 with no gaps; both lists
        /// are cleared together after their events leave the tracking layer.
        /// </summary>
        private SortedList<int, GeoEvent> m_HorGridLineEventCol = new SortedList<int, GeoEvent>(0);
        private SortedList<int, GeoEvent> m_VertGridLineEventCol = new SortedList<int, GeoEvent>(0);

        private ViewEnv m_ViewEnv = null;

        //constrctors
        public GridLineCutViewElement(string strElementID, IViewBase pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.GridLineInCutView, pView, LayerCol, ref  pMap, IsCreateNew)
        {
            // The SortedList indexer throws KeyNotFoundException if the layer collection lacks
            // this key.
            m_CurrLyr = (MapLayer)LayerCol["CutViewReferenceLine"];
          switch (m_ViewBase.DrawingType)
	{
    case EnumDrawingType.IncDrillEH:
        break;

    case EnumDrawingType.IncDrillSH:
        break;

    case EnumDrawingType.IncDrillX:

        break;

    case EnumDrawingType.IncDrillY:

        break;

    case EnumDrawingType.SurvDrillXYPoint:
            


        break;

    case EnumDrawingType.SurvDrillXZ:


        break;

    case EnumDrawingType.SurvDrillYZ:



        break;
}
    
  

        }

        //public methods
        public void FunModifyCutViewGridLine()
        {
            if (m_IsShowGridLine == true )
            {
                // The old lines are cleared when either list holds entries, before new ones are
                // added.
                if (m_HorGridLineEventCol.Count > 0 || m_VertGridLineEventCol.Count > 0)
                {
                    for (int i = 0; i < m_HorGridLineEventCol.Count; i++)
                    {
                        m_Map.TrackingLayer.RemoveEvent(((IMoGeoEvent)m_HorGridLineEventCol[i]).index);
                    }
                    for (int j = 0; j < m_VertGridLineEventCol.Count; j++)
                    {
                        m_Map.TrackingLayer.RemoveEvent(((IMoGeoEvent)m_VertGridLineEventCol[j]).index);
                    }
                    m_HorGridLineEventCol.Clear();
                    m_VertGridLineEventCol.Clear();
                }
                FunAddHorGridLines();
                FunAddVertGridLines();

            }
            else
            {
                for (int i = 0; i < m_HorGridLineEventCol.Count; i++)
                {
                    m_Map.TrackingLayer.RemoveEvent(((IMoGeoEvent)m_HorGridLineEventCol[i]).index);
                }
                for (int j = 0; j < m_VertGridLineEventCol.Count; j++)
                {
                    m_Map.TrackingLayer.RemoveEvent(((IMoGeoEvent)m_VertGridLineEventCol[j]).index);
                }
                m_HorGridLineEventCol.Clear();
                m_VertGridLineEventCol.Clear();
            }
            
        }


        public double GridDistProp
        {
            get { return m_GridDist; }
            // A spacing of zero makes the line count infinite, and Convert.ToInt32 then throws
            // OverflowException on the next redraw.
            set { m_GridDist = value; }
        }


        public bool IsShowGridLineProp
        {
            get { return m_IsShowGridLine; }
            set { m_IsShowGridLine = value; }
        }

        //private methods
        private Points FunGetRefLinePts()
        {
            // Walks every record and keeps only the last record's Shape, so with several lines in
            // the layer the final one wins; when Records is null an empty Points is returned.
            Recordset rs = m_CurrLyr.Records;
            Line _Line = new Line();
            Points _Points = new Points();

            if (rs != null)
            {
                rs.MoveFirst();
                while (!rs.EOF)
                {
                    _Line = (Line)rs.Fields["Shape"].Value;
                    rs.MoveNext();
                }

                // Only the first part is used; the grid builders read its points 0, 1 and 3, so
                // that part must hold at least four points.
                _Points = (Points)((IMoParts)_Line.Parts).Item(0);

            }

            return _Points;
        }
        /// <summary>
        /// 生成图元上的网格
        /// </summary>
        private void FunAddHorGridLines()
        {

            Points refPoints = new Points();
            Line refLine = new Line();
            Point p1 = new Point();
            Point p2 = new Point();
            Point p3 = new Point();

            if (FunGetRefLinePts() != null)
            {
                // Horizontal lines run from point 1 to point 0 and are stepped in Y; the span from
                // point 1 to point 3 sets how many are made.
                p1 = FunGetRefLinePts().Item(1);
                p2 = FunGetRefLinePts().Item(0);
                p3 = FunGetRefLinePts().Item(3);

                refPoints.Add(p1);
                refPoints.Add(p3);

                refLine.Parts.Add(refPoints);
            }

            // Convert.ToInt32 rounds to the nearest integer, so a span of 1234 with spacing 100
            // gives 12.34, rounded to 12 lines indexed 0 to 11.
            int GridCounts = Convert.ToInt32(refLine.Length / m_GridDist);
            int validIndex = 0;
            Point[] p1s = new Point[GridCounts];
            Point[] p2s = new Point[GridCounts];
            Points[] PointsArray = new Points[GridCounts];

            for (int i = 0; i < GridCounts; i++)
            {
                //创建新数组实例 绑定对象
                Line _Line = new Line();
                PointsArray[i] = new Points();
                p1s[i] = new Point();
                p2s[i] = new Point();
                p1s[i].X = p1.X;
                p1s[i].Y = p1.Y + m_GridDist * i;

                p2s[i].X = p2.X;
                p2s[i].Y = p2.Y + m_GridDist * i;

                PointsArray[i].Add(p1s[i]);
                PointsArray[i].Add(p2s[i]);

                _Line.Parts.Add(PointsArray[i]);

                // Index 0 is never drawn. Every tenth index uses symbol 2; other indices up to
                // GridCounts - 13 use symbol 3, and the rest are skipped. With GridCounts 30,
                // indices 10 and 20 get symbol 2, 1 to 17 except 10 get symbol 3, and 18, 19 and
                // 21 to 29 are left out.
                if (i > 0 && (i % 10) == 0)//大段
                {
                    GeoEvent myGeoEvent45 = m_Map.TrackingLayer.AddEvent(_Line, 2);
                    m_HorGridLineEventCol.Add(validIndex, myGeoEvent45);
                    validIndex++;
                }

                else if (i >= 1 && i <= GridCounts - 13)//小段
                {
                    GeoEvent myGeoEvent5 = m_Map.TrackingLayer.AddEvent(_Line, 3);
                    m_HorGridLineEventCol.Add(validIndex, myGeoEvent5);
                    validIndex++;
                }


            }



        }

        /// <summary>
        /// 生成图元上的网格
        /// </summary>
        private void FunAddVertGridLines()
        {
            Points refPoints = new Points();
            Line refLine = new Line();
            Point p1 = new Point();
            Point p2 = new Point();
            Point p3 = new Point();

            if (FunGetRefLinePts() != null)
            {
                // Vertical lines run from point 0 to point 3 and are stepped in X; the span from
                // point 0 to point 1 sets their count.
                p1 = FunGetRefLinePts().Item(0);
                p2 = FunGetRefLinePts().Item(3);
                p3 = FunGetRefLinePts().Item(1);

                refPoints.Add(p1);
                refPoints.Add(p3);

                refLine.Parts.Add(refPoints);
            }

            int GridCounts = Convert.ToInt32(refLine.Length / m_GridDist);
            int validIndex = 0;
            Point[] p1s = new Point[GridCounts];
            Point[] p2s = new Point[GridCounts];
            Points[] PointsArray = new Points[GridCounts];

            for (int i = 0; i < GridCounts; i++)
            {
                //创建新数组实例 绑定对象
                Line _Line = new Line();
                PointsArray[i] = new Points();
                p1s[i] = new Point();
                p2s[i] = new Point();
                p1s[i].Y = p1.Y;
                p1s[i].X = p1.X + m_GridDist * i;

                p2s[i].Y = p2.Y;
                p2s[i].X = p2.X + m_GridDist * i;

                PointsArray[i].Add(p1s[i]);
                PointsArray[i].Add(p2s[i]);

                _Line.Parts.Add(PointsArray[i]);

                // Unlike the horizontal set, every index from 1 to GridCounts - 1 is drawn, with
                // tenth indices using symbol 2 and the others symbol 3. With GridCounts 30 that is
                // 29 lines: 2 with symbol 2 and 27 with symbol 3.
                if (i > 0 && (i % 10) == 0)
                {
                    GeoEvent myGeoEvent1 = m_Map.TrackingLayer.AddEvent(_Line, 2);//大段
                    m_VertGridLineEventCol.Add(validIndex, myGeoEvent1);
                    validIndex++;
                }

                else if (i >= 1 && i < GridCounts)
                {
                    GeoEvent myGeoEvent51 = m_Map.TrackingLayer.AddEvent(_Line, 3);//小段
                    m_VertGridLineEventCol.Add(validIndex, myGeoEvent51);
                    validIndex++;
                }

            }



        }

        private void FunSaveNewObjInfo(Object NewObj, EnumOIMSElementType ElemType)
        {
            Recordset rs = m_CurrLyr.Records;

            // Nothing is written when the recordset is not updatable. Otherwise one record is
            // appended with the given shape and the element type stored as its integer value, then
            // committed before editing ends.
            if (rs.Updatable == true)
            {
                rs.AddNew();
                rs.Fields[ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.Shape)].Value = NewObj;
                rs.Fields["ElemType"].Value = (int)ElemType;
                rs.Update();
                rs.StopEditing();
            }
        }
    }
}
