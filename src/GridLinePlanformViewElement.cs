/*
 * Draws a grid over a planform view as tracking-layer events on the map, built from the last line
 * in the PlanformViewReferenceLine layer. FunModifyPlanformGridLine is the entry point: it removes
 * the events recorded by the previous run and, when grid display is on, redraws both families of
 * lines; when display is off it only removes them. The two adding methods read points 0, 1 and 3
 * of the reference line, space the lines GridDist apart, and record each new event under keys 0,
 * 1, 2… so that removal can look them up by position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
  public   class GridLinePlanformViewElement : ElementPlanformView
    {
      #region 类定义

      /// <summary>
      /// Changing this or GridDistProp has no visible effect until FunModifyPlanformGridLine is
      /// called again.
      /// </summary>
      public bool IsShowGridLineProp
      {
          set { m_IsShowGridLine = value; }
          get { return m_IsShowGridLine; }
      }
      public double GridDistProp
      {
          set { m_GridDist = value; }
          get { return m_GridDist; }
      }
      

      #region 成员变量
       /// <summary>
       /// Spacing between neighbouring grid lines in map units; it also divides a side of the
       /// reference line to give the line count.
       /// </summary>
       private  double m_GridDist=200.0;
       private bool m_IsShowGridLine = true;

      MapLayer m_CurrLyr=null;
      /// <summary>
      /// Events for the lines drawn by each adding method, keyed 0, 1, 2… in the order they were
      /// added.
      /// </summary>
      SortedList<int, GeoEvent> m_HorGridLineEventCol = new SortedList<int, GeoEvent>(0);
      SortedList<int, GeoEvent> m_VertGridLineEventCol = new SortedList<int, GeoEvent>(0);
      #endregion

      /// <summary>
      /// The LayerCol indexer throws KeyNotFoundException if there is no entry named
      /// PlanformViewReferenceLine.
      /// </summary>
      public GridLinePlanformViewElement
          (string strElementID, IViewBase pView, SortedList<string, MapLayer> LayerCol, 
          ref AxMap pMap, bool IsCreateNew):
          base (strElementID, EnumOIMSElementType.GridLine, pView, LayerCol, ref pMap, IsCreateNew)
      {
          //默认值
          m_CurrLyr = LayerCol["PlanformViewReferenceLine"];
          // Only eFace and eProfile set the spacing, and to 200, the field's initial value, so
          // every drawing type starts with 200.
          switch (m_ViewBase.DrawingType)
          {
              case EnumDrawingType.eFace:
                  m_GridDist=200;
                  break;
              case EnumDrawingType.eProfile:
                  m_GridDist=200;
                  break;
              case EnumDrawingType.eField:
                  break;
              case EnumDrawingType.eLog:
                  break;
              case EnumDrawingType.ePlanform:
                  break;
              case EnumDrawingType.eSection:
                  break;
              case EnumDrawingType.eTest:
                  break;
          };
      }

      /// <summary>
      /// 更新水平和垂直网格线
      /// </summary>
      public void FunModifyPlanformGridLine()
      {
          //清理网格线
          if (m_IsShowGridLine == true)
          {
              // Keys run from 0 with no gaps, so indexing by i reads the i-th event; clearing
              // afterwards lets the adding methods restart their keys at 0 without a duplicate-key
              // exception from SortedList.Add.
              if (m_HorGridLineEventCol.Count != 0 || m_VertGridLineEventCol.Count != 0)
              {
                  for (int i = 0; i < m_HorGridLineEventCol.Count; ++i)
                  {
                      m_Map.TrackingLayer.RemoveEvent(m_HorGridLineEventCol[i].index);
                  }
                  for (int i = 0; i < m_VertGridLineEventCol.Count; ++i)
                  {
                      m_Map.TrackingLayer.RemoveEvent(m_VertGridLineEventCol[i].index);
                  }
                  m_HorGridLineEventCol.Clear();
                  m_VertGridLineEventCol.Clear();
              }

              //显示网格线

              FunAddHorGridLines();
              FunAddVertGridLines();
          }
          //清理网格线
          else
          {
              for (int i = 0; i < m_HorGridLineEventCol.Count; ++i)
              {
                  m_Map.TrackingLayer.RemoveEvent(m_HorGridLineEventCol[i].index);
              }
              for (int i = 0; i < m_VertGridLineEventCol.Count; ++i)
              {
                  m_Map.TrackingLayer.RemoveEvent(m_VertGridLineEventCol[i].index);
              }
              m_HorGridLineEventCol.Clear();
              m_VertGridLineEventCol.Clear();
          }

      }

      /// <summary>
      /// Returns the points of the first part of the last record's Shape line, or an empty Points
      /// when Records is null or the line has no parts.
      /// </summary>
      private Points FunGetRefLinePts()
      {
          Recordset pRec = m_CurrLyr.Records;
          Line mlnshape = new LineClass();
          Points mPoints = new PointsClass();
          if (pRec!=null)
          {
              // If the layer has no records, the loop never runs and the line stays empty, so no
              // points are read.
              pRec.MoveFirst(); 

             // Each pass overwrites mlnshape, so only the last record's line is kept.
             while (!pRec.EOF)
              { 
                  mlnshape = (Line)pRec.Fields.Item("Shape").Value;
                  pRec.MoveNext();
              }
              if (mlnshape.Parts.Count > 0)
                  mPoints = (Points)mlnshape.Parts.Item(0);
          }

          return mPoints;
      }

      private void FunAddHorGridLines()
      {
          Points pPoints = new PointsClass();
          Line mline = new LineClass();
          Point BottomLeftPt = new PointClass();
          Point TopLeftPt = new PointClass();
          Point BottomRightPt = new PointClass();

          // The reference line is re-read from the recordset for each call below; indices 0, 1 and
          // 3 are used, so it needs at least four points.
          if (FunGetRefLinePts().Count > 0)
          {
              BottomLeftPt = FunGetRefLinePts().Item(0);
              TopLeftPt = FunGetRefLinePts().Item(3);
              BottomRightPt = FunGetRefLinePts().Item(1);
              pPoints.Add(BottomLeftPt);
              pPoints.Add(BottomRightPt);
              mline.Parts.Add(pPoints);
          }

          //求取水平和竖直网格线个数
          int iHor = Convert.ToInt32(mline.Length / m_GridDist);
          int iCnt = 0;

          Point[] mHorPoints = new Point[iHor];
          Point[] mHorEndPoints = new Point[iHor];
          Points[] mHorPointss = new Points[iHor];
          for (int i = 0; i < iHor; ++i)
          {
              Line mHorlnshape = new LineClass();
              mHorPointss[i] = new PointsClass();
              mHorPoints[i] = new PointClass();
              mHorEndPoints[i] = new PointClass();

              mHorPoints[i].X = BottomLeftPt.X;
              // Each line copies the segment from point 0 to point 3 and moves it down by GridDist
              // times i.
              mHorPoints[i].Y = BottomLeftPt.Y  - m_GridDist * i;

              mHorEndPoints[i].X = TopLeftPt.X;
              mHorEndPoints[i].Y = TopLeftPt.Y  - m_GridDist * i;

              mHorPointss[i].Add(mHorPoints[i]);
              mHorPointss[i].Add(mHorEndPoints[i]);
              mHorlnshape.Parts.Add(mHorPointss[i]);
              // i = 0 matches neither branch, so no line is added on the reference edge itself;
              // every fifth line gets the red icon and the rest yellow. With 6 lines, i = 1 to 4
              // are yellow and i = 5 is red.
              if (i > 0 && i % 5 == 0)
              {
                  GeoEvent f = m_Map.TrackingLayer.AddEvent(mHorlnshape, (int)EnumIconType.iPlanformReferenceRedLine);
                  m_HorGridLineEventCol.Add(iCnt, f);
                  ++iCnt;
              }
              else if (i >= 1 && i < iHor)
              {
                  GeoEvent f = m_Map.TrackingLayer.AddEvent(mHorlnshape, (int)EnumIconType.iPlanformReferenceYellowLine);
                  m_HorGridLineEventCol.Add(iCnt, f);
                  ++iCnt;
              }
          }

      }

      private void FunAddVertGridLines()
      {
          Points pPoints = new PointsClass();
          Line mline = new LineClass();
          Point BottomLeftPt = new PointClass();
          Point TopLeftPt = new PointClass();
          Point BottomRightPt = new PointClass();

          // Here point 1 ends each drawn line and point 3 ends the base side, the reverse of the
          // horizontal method, so the count comes from the side from point 0 to point 3.
          if (FunGetRefLinePts().Count > 0)
          {
              BottomLeftPt = FunGetRefLinePts().Item(0);
              TopLeftPt = FunGetRefLinePts().Item(1);
              BottomRightPt = FunGetRefLinePts().Item(3);
              pPoints.Add(BottomLeftPt);
              pPoints.Add(BottomRightPt);
              mline.Parts.Add(pPoints);
          }

          //求取水平和竖直网格线个数
          int iVert = Convert.ToInt32(mline.Length / m_GridDist);

          int iCnt = 0;

          Point[] mVertPoints = new Point[iVert];
          Point[] mVertEndPoints = new Point[iVert];
          Points[] mVertPointss = new Points[iVert];
          for (int i = 0; i < iVert; ++i)
          {
              Line mVertlnshape = new LineClass();
              mVertPointss[i] = new PointsClass();
              mVertPoints[i] = new PointClass();
              mVertEndPoints[i] = new PointClass();

              mVertPoints[i].Y = BottomLeftPt.Y;
              // Each line copies the segment from point 0 to point 1 and moves it right by
              // GridDist times i.
              mVertPoints[i].X = BottomLeftPt.X + m_GridDist * i;

              mVertEndPoints[i].Y = TopLeftPt.Y ;
              mVertEndPoints[i].X = TopLeftPt.X + m_GridDist * i;

              mVertPointss[i].Add(mVertPoints[i]);
              mVertPointss[i].Add(mVertEndPoints[i]);
              mVertlnshape.Parts.Add(mVertPointss[i]);
              // Same choice as for the horizontal lines: i = 0 is skipped, multiples of 5 are red,
              // the rest yellow.
              if (i > 0 && i % 5 == 0)
              {
                  GeoEvent f = m_Map.TrackingLayer.AddEvent(mVertlnshape, (int)EnumIconType.iPlanformReferenceRedLine);
                  m_VertGridLineEventCol.Add(iCnt, f);
                  ++iCnt;
              }
              else if (i >= 1 && i < iVert)
              {
                  GeoEvent f = m_Map.TrackingLayer.AddEvent(mVertlnshape, (int)EnumIconType.iPlanformReferenceYellowLine);
                  m_VertGridLineEventCol.Add(iCnt, f);
                  ++iCnt;
              }
          }

      }

    #endregion

  }
}
