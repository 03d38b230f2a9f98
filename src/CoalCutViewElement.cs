/*
 * Builds a coal-seam cross-section outline as a closed five-point MapObjects line centred on a
 * base point, then zooms the map to it and saves it to a shape layer. One constructor rebuilds the
 * outline for an existing element from the work face's stored coal and dug-face data and draws it
 * on the tracking layer. The other two take coal data, a base point and optionally an explicit
 * angle, and register the outline with a geometry selector. The save overrides either append a
 * record to the "CutViewLine" layer or overwrite the shape of a record found by its line type.
 */
using System;
using System.Collections.Generic;

using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    public class CoalCutViewElement : ElementCutView
    {

        private MapLayer m_CurrLyr = null;
        private OIMSCoalBaseInfo m_OIMSCoalBaseInfo = null;
        private Line m_CoalCutViewLine = null;
        private OIMSDugFaceInfo m_OIMSDugFaceInfo = null;

        public CoalCutViewElement(string strElementID, IViewBase pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.COALCUTVIEW, pView, LayerCol, ref pMap, IsCreateNew)
        {
            // The SortedList indexer throws KeyNotFoundException when the collection has no
            // "CutViewLine" layer. This is the only place m_CurrLyr is set, and both save
            // overrides read it.
            m_CurrLyr = LayerCol["CutViewLine"];
            //添加煤层剖面图
            if (m_isNew == false)
            {
                m_OIMSCoalBaseInfo = new OIMSCoalBaseInfo(this.m_ViewBase.WorkFaceID, false);
                m_OIMSDugFaceInfo = new OIMSDugFaceInfo(this.m_ViewBase.WorkFaceID);
                // The dug face's StartX/StartY become the outline's centre, and CoalObliquity is
                // passed as the direction angle in degrees.
                m_CoalCutViewLine = FunAddCoalCutViewLine(m_OIMSDugFaceInfo.StartX, m_OIMSDugFaceInfo.StartY, m_OIMSCoalBaseInfo.CoalObliquity);
                // The outline's extent is enlarged by a factor of 1.2 before it is applied, so the
                // map shows a margin around the outline.
                Rectangle TempRect = m_CoalCutViewLine.Extent;
                TempRect.ScaleRectangle(1.2);
                m_Map.Extent = TempRect;
                // An existing element is drawn as a tracking-layer event with symbol index 0,
                // whereas the constructors for new elements hand the line to the geometry
                // selector.
                m_Map.TrackingLayer.AddEvent(m_CoalCutViewLine, 0);
            }
        }

        public CoalCutViewElement(ref OIMSCoalBaseInfo pCoalFace, IViewBase pView, ref AxMap pMap, double BaseXValue, double BaseYValue)
            : base("", EnumOIMSElementType.COALCUTVIEW, pView, null, ref pMap, true)
        {
            m_OIMSCoalBaseInfo = pCoalFace;
            m_GeoSelector = new MOGeometrySelector(ref pMap);
            //添加煤层剖面图
            m_CoalCutViewLine = FunAddCoalCutViewLine(BaseXValue, BaseYValue, m_OIMSCoalBaseInfo.CoalObliquity);
            m_GeoSelector.AddSelectLine(m_CoalCutViewLine);
            Rectangle TempRect = m_CoalCutViewLine.Extent;
            TempRect.ScaleRectangle(1.2);
            m_Map.Extent = TempRect;
        }

        /// <summary>
        /// Same as the constructor above, except that the outline's direction comes from Angle in
        /// degrees rather than from the coal data's CoalObliquity.
        /// </summary>
        public CoalCutViewElement(ref OIMSCoalBaseInfo pCoalFace, IViewBase pView, ref AxMap pMap, double BaseXValue, double BaseYValue,double Angle)
            : base("", EnumOIMSElementType.COALCUTVIEW, pView, null, ref pMap, true)
        {
            m_OIMSCoalBaseInfo = pCoalFace;
            m_GeoSelector = new MOGeometrySelector(ref pMap);
            //添加煤层剖面图
            m_CoalCutViewLine = FunAddCoalCutViewLine(BaseXValue, BaseYValue, Angle);
            m_GeoSelector.AddSelectLine(m_CoalCutViewLine);
            Rectangle TempRect = m_CoalCutViewLine.Extent;
            TempRect.ScaleRectangle(1.2);
            m_Map.Extent = TempRect;
        }

        /// <summary>
        /// Multiplies FaceHeight to give the drawn thickness. Only FunAddCoalCutViewLine reads it,
        /// and each constructor calls that before the setter can run, so those outlines use 1, and
        /// a later change doesn't redraw them.
        /// </summary>
        private double m_ScalHeight = 1;

        public double ScalHigh
        {
            get { return m_ScalHeight; }
            set { m_ScalHeight = value; }
        }
        private MOGeometrySelector m_GeoSelector;
        #region "Map事件"
        /// <summary>
        /// Button 2 (right) starts an interactive pan; button 1 (left) lets the user drag a
        /// rectangle, which becomes the map's full extent.
        /// </summary>
        private void pMap_MouseDownEvent(object sender, MouseDownEventArgs e)
        {
            if (e.button == 2)
                m_Map.Pan();
            else if (e.button == 1)
                m_Map.FullExtent = m_Map.TrackRectangle();
        }
        #endregion
        /// <summary>
        /// 添加煤层剖面线
        /// </summary>
        private Line FunAddCoalCutViewLine(double x, double y, double Angle)
        {

            double CoalThickness = m_OIMSCoalBaseInfo.FaceHeight * m_ScalHeight; //煤层的厚度
            double CoalStrapLength = m_OIMSCoalBaseInfo.FaceWidth; //煤层揭露长度
            double CoalObliquity = m_OIMSCoalBaseInfo.BevelLength; //煤层倾角
            double CoalInclination = Angle; //煤层方位角

            Point[] pt = new Point[5];
            Points ps = new PointsClass();
            Line line = new LineClass();
            for (int i = 0; i < pt.Length; i++)
            {
                pt[i] = new PointClass();
            }
            // θ = atan(T/L) is the diagonal's angle against the long side, so CA is 90° − (Angle +
            // θ). Its sine and cosine below therefore equal the cosine and sine of Angle + θ, the
            // diagonal's direction.
            double CA = (90 - CoalInclination) - (180 / Math.PI) * Math.Atan(CoalThickness / CoalStrapLength);

            double acd = (CA * Math.PI) / 180;

            // T/2 divided by sin θ equals half the diagonal, sqrt(T² + L²)/2, so pt[3] is the
            // corner reached by going back half a diagonal from the centre. A thickness of 0 makes
            // this 0/0, and every point becomes NaN.
            double ca = (CoalThickness / 2) / Math.Sin(Math.Atan(CoalThickness / CoalStrapLength));

            double ba = (CoalInclination * Math.PI) / 180;

            // Worked example with x = y = 0, Angle = 0, T = 2 and L = 4: θ ≈ 26.57° and ca ≈
            // 2.236, giving pt[3] = (−2, −1), pt[2] = (2, −1), pt[1] = (2, 1) and pt[0] = (−2, 1).
            pt[3].X = x - (ca * (Math.Sin(acd)));
            pt[3].Y = y - (ca * (Math.Cos(acd)));
            // pt[2] is pt[3] moved L along the long side. pt[1] and pt[0] are pt[2] and pt[3]
            // moved T along the perpendicular (−sin, cos), so points 0-1-2-3 go round the
            // rectangle.
            pt[2].X = x - (ca * (Math.Sin(acd))) + (CoalStrapLength * (Math.Cos(ba)));
            pt[2].Y = y - (ca * (Math.Cos(acd))) + (CoalStrapLength * (Math.Sin(ba)));
            pt[1].X = (x - (ca * (Math.Sin(acd))) + (CoalStrapLength * (Math.Cos(ba))) - (CoalThickness * (Math.Sin(ba))));
            pt[1].Y = (y - (ca * (Math.Cos(acd))) + (CoalStrapLength * (Math.Sin(ba))) + (CoalThickness * (Math.Cos(ba))));
            pt[0].X = (x - (ca * (Math.Sin(acd))) - (CoalThickness * (Math.Sin(ba))));
            pt[0].Y = (y - (ca * (Math.Cos(acd))) + (CoalThickness * (Math.Cos(ba))));
            // The fifth point comes back to within 1e-8 of pt[0] on each axis, so the line draws
            // closed while its last vertex is not an exact copy of its first.
            pt[4].X = pt[0].X - 0.00000001;
            pt[4].Y = pt[0].Y - 0.00000001;

            for (int i = 0; i < pt.Length; i++)
            {
                ps.Add(pt[i]);
            }
            line.Parts.Add(ps);
            return line;
        }

        #region "保存信息"
        /// <summary>
        /// 根据画图内容保存当前绘图对象的相关信息
        /// </summary>
        /// <param name="EditLine"></param>
        private void FunSaveEditLine(Line EditLine, EnumOIMSElmentShapeType EleShpType)
        {

            // The expression matches on the line-type field alone, and Edit and Update act on the
            // recordset's current row. If the recordset isn't updatable, nothing is written and no
            // error is raised.
            Recordset CurrRec = m_CurrLyr.SearchExpression(IXVOTEC.OIMS.MetadataLib.ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.SfrLineType) + "=" + (int)EleShpType);

            if (CurrRec.Updatable)
            {
                CurrRec.Edit();
                CurrRec.Fields["Shape"].Value = EditLine;
                CurrRec.Update();
                CurrRec.StopEditing();
            }
        }

        /// <summary>
        /// Appends one row holding the shape and its drawing, element, work-face, view and type
        /// tags. Like FunSaveEditLine, it writes nothing when the recordset can't be updated.
        /// </summary>
        private void FunSaveNewObjInfo(Recordset CurrRec, object NewObj
            , string strDrawingID, EnumOIMSElmentShapeType EleShpType, string strEleID
            , string strWKFaceID, EnumDrawingViewType DViewType, EnumOIMSElementType EleType, EnumDrawingType DType)
        {
            if (CurrRec.Updatable)
            {
                CurrRec.AddNew();
                CurrRec.Fields[IXVOTEC.OIMS.MetadataLib.ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.ShapeField)].Value = NewObj;
                CurrRec.Fields[IXVOTEC.OIMS.MetadataLib.ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.DrawingIndex)].Value = strDrawingID;
                CurrRec.Fields[IXVOTEC.OIMS.MetadataLib.ZipOIMSLayerFieldsName.Instance.GetLayerFieldName(EnumShpLayerField.SfrLineType)].Value = EleShpType;
                CurrRec.Fields["ElementID"].Value = strEleID;
                CurrRec.Fields["WKFaceID"].Value = strWKFaceID;
                CurrRec.Fields["ViewType"].Value = DViewType;
                CurrRec.Fields["EleType"].Value = (int)EleType;
                CurrRec.Fields["DWType"].Value = DType;
                CurrRec.Update();
                CurrRec.StopEditing();
            }
        }

        protected override void SaveNewInfo()
        {
            Recordset CurrRec = m_CurrLyr.Records;
            // CELP is the same shape type that FunSaveEditLine later searches on when an existing
            // outline is modified.
            FunSaveNewObjInfo(CurrRec, m_CoalCutViewLine, m_ViewBase.DrawingID, EnumOIMSElmentShapeType.CELP, base.strElementID
                    , m_ViewBase.WorkFaceID, EnumDrawingViewType.COALCUTLINEVIEW, EnumOIMSElementType.COALCUTVIEW, EnumDrawingType.OTHER);
        }

        protected override void SaveModifyInfo()
        {
            Recordset CurrRec = m_CurrLyr.Records;
            // Edits the existing outline record in place.
            FunSaveEditLine(m_CoalCutViewLine, EnumOIMSElmentShapeType.CELP);

        }
        #endregion
    }
}
