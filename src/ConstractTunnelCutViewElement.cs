using System;
using System.Collections.Generic;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
	/// <summary>
	/// 新设计截面隧道几何图形及属性编辑
	/// </summary>
    public class ConstractTunnelCutViewElement : ElementCutView 
    {
        #region 成员变量

        private ESRI.MapObjects2.Core.Point m_inputPt = null;  //鼠标所在位置
        private ESRI.MapObjects2.Core.Point m_NearPt = new PointClass();   //最近点
        private ESRI.MapObjects2.Core.MapLayer m_CurrLyr = new MapLayerClass();   //当前要素所在图层
        private ESRI.MapObjects2.Core.Point m_VertexPt = new PointClass(); //顶点
        private ESRI.MapObjects2.Core.Line m_NewTunnCutViewLine = null;
        private int m_NodePartIdx = -1;              //最近点标志 -1为不在范围内
        private int m_NodePtIdx = -1;                //最近点标志 -1为不在范围内
        private bool m_IsNearPt = false;          //是否靠近节点标志
        private ESRI.MapObjects2.Core.Points m_EditLinePts = new PointsClass();   //编辑要素坐标集
        private ESRI.MapObjects2.Core.Recordset m_SeleTunnEleRec = null;
        private double m_BaseXValue = 0; //添加第一个元素基础起点X值，当完成第1个施工段编辑后修改
        private double m_BaseYValue = 0; //添加第一个元素基础起点Y值，当完成第1个施工段编辑后修改
        private OIMSDugFaceInfo m_OIMSDugFaceInfo = null;

        #endregion

        /// <summary>
        /// 选择的施工段
        /// </summary>
        public ESRI.MapObjects2.Core.Recordset SeleTunnEleRec
        {
            get { return m_SeleTunnEleRec; }
            set { m_SeleTunnEleRec = value; }
        }

        #region 构造函数
        /// <summary>
        /// Constructor that draws from the layer collection. Only for a new element does it read
        /// the face record and start the outline at the face's stored start point.
        /// </summary>
        public ConstractTunnelCutViewElement(string strElementID, IViewBase pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.CutView, pView, LayerCol, ref pMap, IsCreateNew)
        {
            if (m_LayerCol != null)
            {
                // Throws if the collection has no "CutViewLine" layer.
                m_CurrLyr = m_LayerCol["CutViewLine"];
            }

            if (m_isNew)
            {
                m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);

                m_BaseXValue = m_OIMSDugFaceInfo.StartX;
                m_BaseYValue = m_OIMSDugFaceInfo.StartY;

                m_NewTunnCutViewLine = new LineClass();

                // Must run after the face info and base point are set, because the builders read
                // both and write the defaulted dimensions back to the face info.
                FunAddNewCutViewConstTunn();

                m_Map.TrackingLayer.AddEvent(m_NewTunnCutViewLine, 0x04);


                if (m_NewTunnCutViewLine != null)
                {
                    ESRI.MapObjects2.Core.Rectangle LineExt = m_NewTunnCutViewLine.Extent;

                    // Enlarges the outline extent by 20% about its centre so the shape is not
                    // drawn against the view border. A 3-wide outline gives a 3.6-wide view.
                    LineExt.ScaleRectangle(1.2);

                    // The enlarged extent is stored as the view envelope and saved before the map
                    // is zoomed to it. Later redraws of the cut-view layer use this envelope.
                    m_ViewBase.ViewEnvelope.MaxX = LineExt.Right;
                    m_ViewBase.ViewEnvelope.MaxY = LineExt.Top;
                    m_ViewBase.ViewEnvelope.MinX = LineExt.Left;
                    m_ViewBase.ViewEnvelope.MinY = LineExt.Bottom;
                    m_ViewBase.Save();

                    m_Map.Extent = LineExt;
                }
            }
        }

        /// <summary>
        /// Constructor for a caller-supplied base point. It always builds, shows and fits a new
        /// outline, whatever IsCreateNew says.
        /// </summary>
        public ConstractTunnelCutViewElement(string strElementID, IViewBase pView, ref AxMap pMap,double BaseXValue,double BaseYValue, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.CutView, pView, null, ref pMap, IsCreateNew)
        {
            m_BaseXValue = BaseXValue;
            m_BaseYValue = BaseYValue;

            m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);


            m_NewTunnCutViewLine = new LineClass();

            FunAddNewCutViewConstTunn();

            m_Map.TrackingLayer.AddEvent(m_NewTunnCutViewLine, 0x04);

            if (m_NewTunnCutViewLine != null)
            {
                ESRI.MapObjects2.Core.Rectangle LineExt = m_NewTunnCutViewLine.Extent;

                LineExt.ScaleRectangle(1.2);

                    m_ViewBase.ViewEnvelope.MaxX = LineExt.Right;
                    m_ViewBase.ViewEnvelope.MaxY = LineExt.Top;
                    m_ViewBase.ViewEnvelope.MinX = LineExt.Left;
                    m_ViewBase.ViewEnvelope.MinY = LineExt.Bottom;
                    m_ViewBase.Save();

                m_Map.Extent = LineExt;
            }
        }
        #endregion

        #region 事件
        #region 地图MouseUpEvent
        private void ConTunnCutViewEle_pMap_MouseUpEvent(object sender, MouseUpEventArgs e)
        {
            // The map is redrawn only when a vertex was being dragged. Releasing the mouse always
            // ends the drag.
            if (m_IsNearPt == true)
                m_Map.Refresh();

            m_IsNearPt = false;

        }
        #endregion

        #region 地图MouseMoveEvent

        private void ConTunnCutViewEle_pMap_MouseMoveEvent(object sender, MouseMoveEventArgs e)
        {
            ESRI.MapObjects2.Core.Point pt = m_Map.ToMapPoint((float)e.x, (float)e.y);

            // While dragging, the grabbed vertex follows the cursor in map coordinates.
            if (m_IsNearPt == true)
            {
                ESRI.MapObjects2.Core.Points nodePts= (Points)m_NewTunnCutViewLine.Parts.Item(m_NodePartIdx);
                nodePts.Set(m_NodePtIdx,pt);

                m_NewTunnCutViewLine.Parts.Set(m_NodePartIdx, nodePts);

            }

        }

        #endregion

        #region 地图MouseDownEvent

        private void ConTunnCutViewEle_pMap_MouseDownEvent(object sender, MouseDownEventArgs e)
        {
            // Existing elements only redraw the cut-view layer within the saved envelope. New
            // elements test whether the press landed on an outline vertex.
            if (m_isNew == false)
            {
                m_Map.RefreshLayer((short)m_LayerCol.IndexOfKey("CutViewLine"), m_ViewBase.ViewEnvelope);
            }

            if (m_isNew == true)
            {
                m_inputPt = m_Map.ToMapPoint((float)e.x, (float)e.y);
                m_IsNearPt = FunIsNearPoint(m_NewTunnCutViewLine, m_inputPt, out m_NodePartIdx, out m_NodePtIdx, out m_NearPt);
            }
        }

        #endregion

        #endregion

        #region 添加廊道要素
        /// <summary>
        /// Builds the 16-point arch outline as one Line part, centred on (PosX, PosY).
        /// </summary>
        private Line FunAddNewYGLine(double PosX, double PosY, double downwid, double hgt,double tolerance)
        {

            Point[] ptPoly = new Point[16];   //存储点

            //声明Points对象
            Points polyPts = new PointsClass();
            Line polyLine = new LineClass();

            for (int i = 0; i < 16; i++)
            {
                ptPoly[i] = new PointClass();
            }
            // A zero width or height is replaced by a default. The value actually used is written
            // back to the face info, so the saved dimensions always match the drawn shape.
            if (downwid == 0)
                downwid =3;
            if (hgt == 0)
                hgt = 1 ;

            m_OIMSDugFaceInfo.BottomWith = downwid;
            m_OIMSDugFaceInfo.TopWidth = downwid;
            m_OIMSDugFaceInfo.LeftHeiht= hgt;
            m_OIMSDugFaceInfo.RightHeiht=hgt;



            // Arch outline: a rectangle of width downwid and height hgt topped by a semicircle of
            // radius downwid/2 centred at (PosX, PosY + hgt/2). Points 3 to 15 walk that
            // semicircle in 15° steps from the right springing to the left one. For example,
            // (√6+√2)/4 is cos 15°, so point 14 sits at 165°. With downwid 3 and hgt 1, the crown
            // (point 9) is at PosY + 0.5 + 1.5 = PosY + 2.
            ptPoly[15].X = PosX - (downwid / 2);
            ptPoly[15].Y = PosY + hgt / 2;
            ptPoly[14].X = PosX - (Math.Sqrt(6) + Math.Sqrt(2)) * downwid / 8;
            ptPoly[14].Y = PosY + hgt / 2 + (Math.Sqrt(6) - Math.Sqrt(2)) * downwid / 8;
            ptPoly[10].X = PosX - (Math.Sqrt(6) - Math.Sqrt(2)) * downwid / 8; ;
            ptPoly[10].Y = PosY + hgt / 2 + (Math.Sqrt(6) + Math.Sqrt(2)) * downwid / 8;
            ptPoly[13].X =PosX - Math.Sqrt(3) * downwid / 4;
            ptPoly[13].Y =PosY + hgt / 2 + downwid / 4;
            ptPoly[12].X =PosX - Math.Sqrt(2) * downwid / 4;
            ptPoly[12].Y = PosY + hgt / 2 + Math.Sqrt(2) * downwid / 4;
            ptPoly[11].X =PosX - downwid / 4;
            ptPoly[11].Y =PosY + hgt / 2 + Math.Sqrt(3) * downwid / 4;
            ptPoly[9].X =PosX;
            ptPoly[9].Y =PosY + hgt / 2 + downwid / 2;
            ptPoly[8].X =PosX  + (Math.Sqrt(6) - Math.Sqrt(2)) * downwid / 8;
            ptPoly[8].Y =PosY + hgt / 2 + (Math.Sqrt(6) + Math.Sqrt(2)) * downwid / 8;
            ptPoly[4].X =PosX  + (Math.Sqrt(6) + Math.Sqrt(2)) * downwid / 8;
            ptPoly[4].Y =PosY  + hgt / 2 + (Math.Sqrt(6) - Math.Sqrt(2)) * downwid / 8;
            ptPoly[7].X =PosX + downwid / 4;
            ptPoly[7].Y =PosY +hgt/2+ Math.Sqrt(3) * downwid / 4;
            ptPoly[6].X =PosX  + Math.Sqrt(2) * downwid / 4;
            ptPoly[6].Y =PosY + hgt / 2 + Math.Sqrt(2) * downwid / 4;
            ptPoly[5].X =PosX + Math.Sqrt(3) * downwid / 4;
            ptPoly[5].Y =PosY + hgt / 2 + downwid / 4;
            ptPoly[3].X =PosX+ (downwid / 2);
            ptPoly[3].Y =PosY + hgt / 2;
            ptPoly[2].X = PosX + (downwid / 2);
            ptPoly[2].Y = PosY - (hgt / 2);
            ptPoly[1].X = PosX - (downwid / 2);
            ptPoly[1].Y = PosY - hgt / 2;
            // The start point is pulled back by tolerance from point 15 on both axes, so the open
            // Line ends almost where it starts and reads as a closed outline without repeating a
            // vertex.
            ptPoly[0].X = PosX - (downwid / 2) - tolerance;
            ptPoly[0].Y = PosY + hgt / 2 - tolerance;

            //操作Points对象
            for (int i = 0; i < 16; i++)
            {
                polyPts.Add(ptPoly[i]);
            }
            //Points对象做为Line的一个部分
            polyLine.Parts.Add(polyPts);

            //返回绘制的多边形
            return polyLine;
        }
        /// <summary>
        /// Builds the rectangular outline clockwise from the top-left corner, centred on (PosX,
        /// PosY). The fifth point is the top-left corner offset by tolerance, which nearly closes
        /// the ring.
        /// </summary>
        private Line FunAddNewRectanle(double PosX, double PosY, double downwid, double hgt,double tolerance)
        {
            Point[] ptPoly = new Point[5];   //存储点

            //声明Points对象
            Points polyPts = new PointsClass();
            Line polyLine = new LineClass();

            for (int i = 0; i < 5; i++)
            {
                ptPoly[i] = new PointClass();
            }
            // Zero dimensions fall back to 3 by 2.5. The values actually used are stored on the
            // face info.
            if (downwid == 0)
                downwid =3;
            if (hgt == 0)
                hgt = 2.5;

            m_OIMSDugFaceInfo.BottomWith = downwid;
            m_OIMSDugFaceInfo.TopWidth = downwid;
            m_OIMSDugFaceInfo.LeftHeiht= hgt;
            m_OIMSDugFaceInfo.RightHeiht=hgt;

            //点
            ptPoly[0].X = PosX - (downwid / 2); ;
            ptPoly[0].Y = PosY + hgt / 2;
            ptPoly[1].X = PosX + downwid  / 2;
            ptPoly[1].Y = PosY + hgt / 2;
            ptPoly[2].X = PosX + (downwid / 2);
            ptPoly[2].Y = PosY - hgt / 2;
            ptPoly[3].X = PosX - (downwid / 2);
            ptPoly[3].Y = PosY - hgt / 2;
            ptPoly[4].X = PosX - (downwid / 2) - tolerance;
            ptPoly[4].Y = PosY + hgt / 2 - tolerance;

            //操作Points对象
            for (int i = 0; i < 5; i++)
            {
                polyPts.Add(ptPoly[i]);
            }
            //Points对象做为Line的一个部分
            polyLine.Parts.Add(polyPts);

            //返回绘制的多边形
            return polyLine;
        }
        /// <summary>
        /// Builds the trapezoid outline clockwise from the top-left corner. Both widths are centred
        /// on PosX. The left edge spans lhgt and the right edge spans rhgt, each centred on PosY.
        /// For example, upwid 2, downwid 3 and lhgt = rhgt = 2.5 give a top from X-1 to X+1 at
        /// Y+1.25 and a bottom from to X+1.5 at Y-1.25.
        /// </summary>
        private Line FunAddNewTiXing(double PosX, double PosY, double upwid, double downwid, double lhgt, double rhgt,double tolerance) 
        {
            Point[] ptPoly = new Point[5];   //存储点

            //声明Points对象
            Points polyPts = new PointsClass();
            Line polyLine = new LineClass();

            for (int i = 0; i < 5; i++)
            {
                ptPoly[i] = new PointClass();
            }
            // Each zero dimension gets its own default, and the values actually used are stored on
            // the face info.
            if (upwid == 0)
                upwid = 2;
            if (downwid == 0)
                downwid = 3;
            if (lhgt == 0)
                lhgt = 2.5;
            if (rhgt == 0)
                rhgt = 2.5;
            m_OIMSDugFaceInfo.BottomWith = downwid;
            m_OIMSDugFaceInfo.TopWidth = upwid;
            m_OIMSDugFaceInfo.LeftHeiht= lhgt;
            m_OIMSDugFaceInfo.RightHeiht=rhgt;
            ptPoly[0].X = PosX - (upwid / 2);
            ptPoly[0].Y = PosY + lhgt / 2;
            ptPoly[1].X = PosX + (upwid  / 2);
            ptPoly[1].Y = PosY + rhgt / 2;
            ptPoly[2].X =PosX + (downwid  / 2);
            ptPoly[2].Y =PosY- rhgt / 2;
            ptPoly[3].X =PosX - (downwid  / 2);
            ptPoly[3].Y =PosY- lhgt / 2;
            ptPoly[4].X =PosX - (upwid  / 2)-tolerance;
            ptPoly[4].Y =PosY+ lhgt / 2-tolerance;
            for (int i = 0; i < 5; i++)
            {
                polyPts.Add(ptPoly[i]);
            }
            polyLine.Parts.Add(polyPts);

            //返回绘制的直线
            return polyLine;
        }
        /// <summary>
        /// 按断面类型生成截面线
        /// </summary>
        private void FunAddNewCutViewConstTunn()
        {

            // The outline type comes from the face info. For any type not listed, the line stays
            // the empty LineClass created by the caller. Every shape is given a 1e-9 closing
            // offset.
            switch (m_OIMSDugFaceInfo.FaceCutType)   //面切割线型
            {
                case EnumDugFaceCutType.Young:
                    m_NewTunnCutViewLine = FunAddNewYGLine(m_BaseXValue, m_BaseYValue, m_OIMSDugFaceInfo.BottomWith, m_OIMSDugFaceInfo.LeftHeiht,1e-9);
                    break;
                case EnumDugFaceCutType.Rect:
                    m_NewTunnCutViewLine = FunAddNewRectanle(m_BaseXValue, m_BaseYValue, m_OIMSDugFaceInfo.BottomWith, m_OIMSDugFaceInfo.LeftHeiht,1e-9);
                    break;
                case EnumDugFaceCutType.Trap:
                    m_NewTunnCutViewLine = FunAddNewTiXing(m_BaseXValue, m_BaseYValue, m_OIMSDugFaceInfo.TopWidth, m_OIMSDugFaceInfo.BottomWith, m_OIMSDugFaceInfo.LeftHeiht, m_OIMSDugFaceInfo.RightHeiht,1e-9);
                    break;
            }

        }
        #endregion

        #region 保存要素每个图层中
        /// <summary>
        /// 添加几何元素信息到各个图层中
        /// </summary>
        /// <param name="CurrRec">当前图层记录集</param>
        /// <param name="NewObj">新建几何要素</param>
        /// <param name="strDrawingID">几何要素所在图ID</param>
        /// <param name="EleShpType">几何要素类型</param>
        /// <param name="strEleID">几何要素ID</param>
        /// <param name="strWKFaceID">几何要素所在掌子面ID</param>
        /// <param name="DViewType">视图类型</param>
        /// <param name="EleType">要素几何类型</param>
        /// <param name="DType">图类型</param>
        private void FunSaveNewObjInfo(Recordset CurrRec, object NewObj, string strDrawingID,
            EnumOIMSElmentShapeType EleShpType, string strEleID, string strWKFaceID, EnumDrawingViewType DViewType,
            EnumOIMSElementType EleType, EnumDrawingType DType)
        {
            // Nothing is written when the recordset is read-only. Otherwise a single record is
            // added with the shape, drawing, face and type fields, and editing is closed straight
            // after Update.
            if (CurrRec.Updatable == true)
            {
                CurrRec.AddNew();
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.Shape)).Value = NewObj;
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.DrawingID)).Value = strDrawingID;
                CurrRec.Fields.Item(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.ElementShapeType)).Value = EleShpType;
                CurrRec.Fields.Item("ElementID").Value = strEleID;
                CurrRec.Fields.Item("WKFaceID").Value = strWKFaceID;
                CurrRec.Fields.Item("ViewType").Value = DViewType;
                // The element type is stored as its integer value.
                CurrRec.Fields.Item("EleType").Value = (int)EleType;
                CurrRec.Fields.Item("DWType").Value = DType;
                CurrRec.Update();
                CurrRec.StopEditing();
            }
        }

        /// <summary>
        /// 修改要素中的内容
        /// </summary>
        /// <param name="EditLine"></param>
        private void FunSaveEditLine(Line EditLine, EnumOIMSElmentShapeType EleShpType)
        {
            // Selects records by shape type only, so the edit goes to whichever record the search
            // positions on.
            Recordset EditRec = m_CurrLyr.SearchExpression(ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.ElementShapeType) + "=" + (int)EleShpType);

            if (EditRec.Updatable == true)
            {
                EditRec.Edit();
                EditRec.Fields.Item("Shape").Value = EditLine;
                EditRec.Update();
                EditRec.StopEditing();
            }
        }

        /// <summary>
        /// 判断当前点是否在要素附近
        /// </summary>
        /// <param name="CurrLine">当前要素</param>
        /// <param name="CurrPt">点</param>
        /// <param name="NodePartIdx">所在部分（返回）</param>
        /// <param name="NodePointIdx">所在部分的点集中的下表（返回）</param>
        /// <param name="NearPt">输出点</param>
        /// <returns></returns>
        private bool FunIsNearPoint(Line CurrLine, Point CurrPt, out int NodePartIdx, out int NodePointIdx, out Point NearPt)
        {
            // Outputs start as "not found" so callers see -1, -1 and null whenever no vertex
            // matches or an exception occurs.
            NodePartIdx = -1;
            NodePointIdx = -1;
            NearPt = null;

            try
            {
                for (int i = 0; i < CurrLine.Parts.Count; i++)
                {
                    Points EditParts = (Points)CurrLine.Parts.Item(i);

                    for (int j = 0; j < EditParts.Count; j++)
                    {
                        Point CurrPoint = (Point)EditParts.Item(j);
                        // The snap radius is 1/200 of the full map width. The first vertex within
                        // it wins, scanning part by part and then point by point.
                        if (CurrPoint.DistanceTo(CurrPt) < (m_Map.FullExtent.Width / 200))
                        {
                            NodePartIdx = i;
                            NodePointIdx = j;
                            NearPt = CurrPoint;

                            return true;
                        }
                    }
                }

                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 复制要素到图层集合中
        /// </summary>
        /// <param name="Layers"></param>
        public override void CopyElementCutViewToLayers(SortedList<string, MapLayer> Layers)
        {

            // Writes the new outline into the "CutViewLine" layer of the supplied collection
            // rather than this element's own layer.
            Recordset CurrRec = ((IMoMapLayer)Layers["CutViewLine"]).Records;

            FunSaveNewObjInfo(CurrRec, m_NewTunnCutViewLine, m_ViewBase.DrawingID, EnumOIMSElmentShapeType.CutView, m_ElementID, m_ViewBase.WorkFaceID,
               EnumDrawingViewType.NewCutView, EnumOIMSElementType.CutView, m_ViewBase.DrawingType);

        }
        #endregion

        #region 基类虚拟保存方法

        /// <summary>
        /// Saves the new outline to the current cut-view layer as a new-cut-view record of this
        /// drawing and face.
        /// </summary>
        protected override void SaveNewInfo()
        {
            Recordset FirstGYInfoPtRec = ((IMoMapLayer)m_CurrLyr).Records;
            FunSaveNewObjInfo(FirstGYInfoPtRec, m_NewTunnCutViewLine, m_ViewBase.DrawingID, EnumOIMSElmentShapeType.CutView, m_ElementID, m_ViewBase.WorkFaceID,
                EnumDrawingViewType.NewCutView, EnumOIMSElementType.CutView, m_ViewBase.DrawingType);

        }

        protected override void SaveModifyInfo()
        {
        }


        #endregion

        #region 释放内存对象
        public override void DisposeObj()
        {

        }
        #endregion
    }
}
