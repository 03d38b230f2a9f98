/*
 * Builds closed five-point Line outlines and hands each one to a MOGeometrySelector through
 * AddSelectLine. The constructors mainly store the work face, bore dimensions, base point and
 * side. The first one (when IsCreateNew is false) and the Height/Width one draw at once; the
 * others wait for Draw. For a roadway work face (WFT_ZF) the outline is attached beside the
 * roadway section, on the left or right wall; otherwise a BoreFyWidth by BoreFyHeight rectangle is
 * centred on the base point. Failures inside Draw, DrawProCutZC and the Height/Width constructor
 * land in empty catch blocks, so nothing is added and no error surfaces.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Resource;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class ZuanChCutViewElement : ElementCutView
    {
        /// <summary>
        /// Read from the "CutViewLine" entry of LayerCol; the SortedList indexer throws
        /// KeyNotFoundException if that key is absent, so the first constructor needs it.
        /// </summary>
        private MapLayer m_CurrLyr = null;
        /// <summary>
        /// Set only by the first constructor when IsCreateNew is false; otherwise it stays -1.
        /// </summary>
        private int m_TunnShpType = -1;
        /// <summary>
        /// Replaced with a new Line on every FunCreateZuanChLine call, so it holds only the latest
        /// outline.
        /// </summary>
        private Line m_ZuanChLine = null;
        /// <summary>
        /// Its WorkFaceType picks the branch in Draw and FunCreateZuanChLine;
        /// FunCreateCoalZuanChang casts it to OIMSCoalBaseInfo.
        /// </summary>
        private IWorkFace m_WorkFace;
        /// <summary>
        /// Roadway section sizes (BottomWith, TopWidth, LeftHeiht, RightHeiht, FaceCutType) for the
        /// WFT_ZF branch; it must exist before FunCreateZuanChLine runs there, which is why the
        /// first constructor and Draw create it.
        /// </summary>
        private OIMSDugFaceInfo m_OIMSDugFaceInfo = null;
        /// <summary>
        /// Supplies BoreFyWidth and BoreFyHeight for the non-roadway rectangle, and m_Hgt and
        /// m_BotWid in the second constructor.
        /// </summary>
        private FVCMeaBoreFyInfo m_FVCBoreByInfo;
        private FVCMeaInfo m_MeaInfo;
        /// <summary>
        /// Outline width beside a roadway; 2.0 unless the second constructor copies BoreFyWidth.
        /// </summary>
        private double m_BotWid = 2.0;
        /// <summary>
        /// Outline height beside a roadway; 2.1 unless the second constructor copies BoreFyHeight.
        /// </summary>
        private double m_Hgt = 2.1;
        /// <summary>
        /// Base point that Draw passes on: the roadway centre for WFT_ZF, the rectangle centre
        /// otherwise.
        /// </summary>
        private double m_BaseXValue = 0.0;
        private double m_BaseYValue = 0.0;
        /// <summary>
        /// Selects the left or right roadway wall; only the second constructor can change it from
        /// true.
        /// </summary>
        private bool m_isInLeft = true;
        /// <summary>
        /// Every constructor creates this selector from the map, and each finished outline goes to
        /// it.
        /// </summary>
        private MOGeometrySelector m_GeoSelector;
        /// <summary>
        /// 是否在左侧
        /// </summary>
        public bool IsInLeft
        {
            get
            {
                return m_isInLeft;
            }
        }
        /// <summary>
        /// 高度
        /// </summary>
        public double Hgt
        {
            get
            {
                return m_Hgt;
            }
        }    
        /// <summary>
        /// 宽度
        /// </summary>
        public double BWdt
        {
            get
            {
                return m_BotWid;
            }
        }
        /// <summary>
        /// Chooses the vertex order of the non-roadway rectangle; set only by the third and fourth
        /// constructors.
        /// </summary>
        EnumSide m_Side;
        /// <summary>
        /// Bounding rectangle of the outline drawn by the Height/Width constructor; the other
        /// constructors leave it null.
        /// </summary>
        Rectangle m_Extend;
        /// <summary>
        /// When IsCreateNew is false, this loads the roadway by the view's WorkFaceID and draws at
        /// once at its StartX/StartY, using the default 2.0 by 2.1 size on the left wall. The call
        /// is not inside a try, so its exceptions reach the caller.
        /// </summary>
        public ZuanChCutViewElement(string strElementID, IViewBase pView, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, int TunnShpType, bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.IT_ZCWXW, pView, LayerCol, ref  pMap, IsCreateNew)
        {
            m_CurrLyr = LayerCol["CutViewLine"];
            m_GeoSelector = new MOGeometrySelector(ref pMap);
            if (!IsCreateNew)
            {
                m_ZuanChLine = new LineClass();
                m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_ViewBase.WorkFaceID);
                m_TunnShpType = TunnShpType;
               m_WorkFace = m_OIMSDugFaceInfo;
                FunCreateZuanChLine(m_OIMSDugFaceInfo.StartX, m_OIMSDugFaceInfo.StartY);
            }
        }
        /// <summary>
        /// Takes the outline size from the bore info and the wall from InLeft; nothing is drawn
        /// until Draw is called.
        /// </summary>
        public ZuanChCutViewElement(IViewBase pView, ref AxMap pMap, IWorkFace pWorkFace, ref FVCMeaBoreFyInfo pFVCBoreByInfo, double BaseX, double BaseY, bool InLeft)
            : base("", EnumOIMSElementType.IT_ZCWXWVIEW, pView, null, ref  pMap, true)
        {
            m_WorkFace = pWorkFace;
            m_FVCBoreByInfo = pFVCBoreByInfo;
            m_Hgt =pFVCBoreByInfo.BoreFyHeight;
            m_BotWid = pFVCBoreByInfo.BoreFyWidth;
            m_isInLeft = InLeft;
            m_BaseXValue = BaseX;
            m_BaseYValue = BaseY;
            m_GeoSelector = new MOGeometrySelector(ref pMap);
        }
        /// <summary>
        /// Keeps m_Side for the non-roadway rectangle; m_Hgt, m_BotWid and m_isInLeft keep their
        /// defaults, so a roadway work face gets the 2.0 by 2.1 outline on the left wall.
        /// </summary>
        public ZuanChCutViewElement(IViewBase pView, ref AxMap pMap, ref OIMSCoalBaseInfo pCoalFace, ref FVCMeaBoreFyInfo pBoreBy, EnumSide Side, double BaseX, double BaseY)
            : base("", EnumOIMSElementType.IT_ZCWXWVIEW, pView, ref  pMap, true)
        {
            m_WorkFace = pCoalFace;
            m_ViewBase = pView;
            m_Map = pMap;
            m_BaseXValue = BaseX;
            m_BaseYValue = BaseY;
            m_FVCBoreByInfo = pBoreBy;
            m_Side = Side;
            m_GeoSelector = new MOGeometrySelector(ref pMap);
        }
        /// <summary>
        /// Same as the previous constructor but without a view: the base gets null, and m_ViewBase
        /// is not set here.
        /// </summary>
        public ZuanChCutViewElement(ref AxMap pMap,ref OIMSCoalBaseInfo pCoalFace, ref FVCMeaBoreFyInfo pBoreBy, EnumSide Side, double BaseX, double BaseY)
           : base("", EnumOIMSElementType.IT_ZCWXWVIEW,null, ref  pMap, true)
        {
            m_WorkFace = pCoalFace;
            m_Map = pMap;
            m_BaseXValue = BaseX;
            m_BaseYValue = BaseY;
            m_FVCBoreByInfo = pBoreBy;
            m_Side = Side;
            m_GeoSelector = new MOGeometrySelector(ref pMap);
        }
        /// <summary>
        /// Draws a free-standing rectangle at once; m_Extend starts as an empty RectangleClass, so
        /// GetExtend returns that, not null, if drawing throws.
        /// </summary>
        public ZuanChCutViewElement(ref AxMap pMap,double Height,double Width,double CenterX ,double CenterY)
            : base("", EnumOIMSElementType.IT_ZCWXWVIEW, null, ref  pMap, true)
        {
            try
            {
                m_GeoSelector = new MOGeometrySelector(ref pMap);
                m_Extend = new RectangleClass();
                DrawProCutZC(ref pMap, Height, Width, CenterX, CenterY);
            }
            catch
            {
            }
        }
        //绘制施工剖面的钻场
        private void DrawProCutZC(ref AxMap pMap, double Height, double Width, double CenterX, double CenterY)
        {
            try
            {
                // Corners run clockwise from top-left: with centre (10,5), Width 4 and Height 2
                // they are (8,6), (12,6), (12,4) and (8,4), and P1 is added again to close the
                // ring.
                Point P1 = new PointClass();
                Point P2 = new PointClass();
                Point P3 = new PointClass();
                Point P4 = new PointClass();
                P1.X = CenterX - Width / 2;
                P1.Y = CenterY + Height / 2;
                P2.X = P1.X + Width;
                P2.Y = P1.Y;
                P3.X = P2.X;
                P3.Y = P2.Y - Height;
                P4.X = P3.X - Width;
                P4.Y = P3.Y;
                Line l = new LineClass();
                Points ps = new PointsClass();
                ps.Add(P1);
                ps.Add(P2);
                ps.Add(P3);
                ps.Add(P4);
                ps.Add(P1);
                l.Parts.Add(ps);
                // The extent of the closed line is exactly the rectangle; it is cached for
                // GetExtend.
                m_Extend = l.Extent;
                m_GeoSelector.AddSelectLine(l);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取扩展域
        /// </summary>
        public Rectangle GetExtend()
        {
            try
            {
                // Null for every constructor except the Height/Width one.
                return m_Extend;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 绘制
        /// </summary>
        public void Draw()
        {
            try {
                // The roadway branch reloads m_OIMSDugFaceInfo by WorkFaceCode because only the
                // first constructor creates it and FunCreateZuanChLine reads it in that branch;
                // the other branch relies on m_FVCBoreByInfo instead.
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.WFT_ZF)
                {
                    m_OIMSDugFaceInfo = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                    FunCreateZuanChLine(m_BaseXValue, m_BaseYValue);
                }
                else
                {
                    FunCreateZuanChLine(m_BaseXValue, m_BaseYValue);
                }
            }
            catch {
            }
        }
        #region //钻场图形
        //绘制一个平面钻场 
        private  Line FunCreateCoalZuanChang(double BaseXValue, double BaseYValue, double pangle)
        {
            try
            {
                // The cast throws for a work face that is not an OIMSCoalBaseInfo, and the catch
                // then returns null.
                OIMSCoalBaseInfo pInfo = (OIMSCoalBaseInfo)m_WorkFace;
                double Height = m_FVCBoreByInfo.BoreFyHeight;
                double Width = m_FVCBoreByInfo.BoreFyWidth;
                double Depth = m_FVCBoreByInfo.BoreFyDepth;
                double angle = pangle;
                Point[] pPs = new Point[5];
                Points pPSMax = new PointsClass();
                Line pLine = new LineClass();
                for (int i = 0; i < pPs.Length; i++)
                {
                    pPs[i] = new PointClass();
                }
                //计算角度
                double dDeg = 90 - angle - (180 / System.Math.PI) * System.Math.Atan(Height / Width);
                double dRad = dDeg * System.Math.PI / 180;
                // (Height/2)/sin(θ) equals half the diagonal, sqrt(H²+W²)/2.
                double dLen = (Height / 2) / System.Math.Sin(System.Math.Atan(Height / Width));
                double angleRad = angle * System.Math.PI / 180;

                // Stepping back half a diagonal along angle+θ reaches the corner behind the base
                // point, which makes the base point the rectangle's centre; with angle 0 and H = W
                // = 2, θ is 45°, dLen is about 1.414 and this corner is base minus (1, 1).
                pPs[3].X = BaseXValue - dLen * System.Math.Sin(dRad);
                pPs[3].Y = BaseYValue - dLen * System.Math.Cos(dRad);

                // Width along the angle direction gives the next corner, base + (1, -1) in the
                // example.
                pPs[2].X = BaseXValue - dLen * System.Math.Sin(dRad) + Width * System.Math.Cos(angleRad);
                pPs[2].Y = BaseYValue - dLen * System.Math.Cos(dRad) + Width * System.Math.Sin(angleRad);

                // Adding Height along the perpendicular (-sin, cos) gives the opposite corner,
                // base + (1, 1).
                pPs[1].X = BaseXValue - dLen * System.Math.Sin(dRad) + Width * System.Math.Cos(angleRad) - Height * System.Math.Sin(angleRad);
                pPs[1].Y = BaseYValue - dLen * System.Math.Cos(dRad) + Width * System.Math.Sin(angleRad) + Height * System.Math.Cos(angleRad);

                // Height along the perpendicular from the first corner gives base + (-1, 1) in the
                // example.
                pPs[0].X = BaseXValue - dLen * System.Math.Sin(dRad) - Height * System.Math.Sin(angleRad);
                pPs[0].Y = BaseYValue - dLen * System.Math.Cos(dRad) + Height * System.Math.Cos(angleRad);

                // The fifth point sits 1e-8 below and left of pPs[0] rather than on it, so the
                // ring ends just short of its start.
                pPs[4].X = BaseXValue - dLen * System.Math.Sin(dRad) - Height * System.Math.Sin(angleRad) - 0.00000001;
                pPs[4].Y = BaseYValue - dLen * System.Math.Cos(dRad) + Height * System.Math.Cos(angleRad) - 0.00000001;

                for (int i = 0; i < pPs.Length; i++)
                {
                    pPSMax.Add(pPs[i]);
                }

                pLine.Parts.Add(pPSMax);

                return pLine;
            }
            catch
            {
                return null;
            }

        }

        //创建钻场线
        private void FunCreateZuanChLine(double BasePosX, double BasePosY)
        {
            Point[] pPs = new Point[5];
            Points pPsMax = new PointsClass();
            // A fresh Line is created on each call, so repeated Draw calls pass a new object to
            // the selector rather than extending the old one.
            m_ZuanChLine = new LineClass();

            for (int i = 0; i < pPs.Length; i++)
            {
                pPs[i] = new PointClass();
            }
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.WFT_ZF)//巷道作为钻场
            {
                if (m_isInLeft)
                {
                    // Left wall, with base (0,0), BottomWith 4, LeftHeiht 3 and the default 2.0 by
                    // 2.1 size: pPs[0] is (-2,-1.5) at the roadway's bottom corner, pPs[1]
                    // (-4,-1.5), pPs[2] (-4,0.6), and for a right-angled section pPs[3] (-2,0.6).
                    pPs[0].X = BasePosX - m_OIMSDugFaceInfo.BottomWith / 2;
                    pPs[0].Y = BasePosY - m_OIMSDugFaceInfo.LeftHeiht / 2;

                    pPs[1].X = BasePosX - m_OIMSDugFaceInfo.BottomWith / 2 - m_BotWid;
                    pPs[1].Y = BasePosY - m_OIMSDugFaceInfo.LeftHeiht / 2;

                    pPs[2].X = BasePosX - m_OIMSDugFaceInfo.BottomWith / 2 - m_BotWid;
                    pPs[2].Y = BasePosY - m_OIMSDugFaceInfo.LeftHeiht / 2 + m_Hgt;

                    // The top edge returns to the roadway's top corner: straight above the bottom
                    // corner for a right-angled section, otherwise at half the top width, so a
                    // trapezoidal roadway closes the outline against its sloping wall.
                    if (m_OIMSDugFaceInfo.FaceCutType == EnumDugFaceCutType.DFCT_ZJ)//直角断面
                    {
                        pPs[3].X = BasePosX - m_OIMSDugFaceInfo.BottomWith / 2;
                    }
                    else
                    {
                        pPs[3].X = BasePosX - m_OIMSDugFaceInfo.TopWidth / 2;
                    }
                    pPs[3].Y = BasePosY - m_OIMSDugFaceInfo.LeftHeiht / 2 + m_Hgt;
                    // The last point is the same object as pPs[0], so the ring closes exactly.
                    pPs[4] = pPs[0];
                }
                else
                {
                    // Mirror of the left case on the right wall, measured from RightHeiht instead
                    // of LeftHeiht.
                    pPs[0].X = BasePosX + m_OIMSDugFaceInfo.BottomWith / 2;
                    pPs[0].Y = BasePosY - m_OIMSDugFaceInfo.RightHeiht / 2;

                    pPs[1].X = BasePosX + m_OIMSDugFaceInfo.BottomWith / 2 + m_BotWid;
                    pPs[1].Y = BasePosY - m_OIMSDugFaceInfo.RightHeiht / 2;

                    pPs[2].X = pPs[1].X;
                    pPs[2].Y = pPs[1].Y + m_Hgt;

                    if (m_OIMSDugFaceInfo.FaceCutType == EnumDugFaceCutType.DFCT_ZJ)//直角断面
                    {
                        pPs[3].X = BasePosX + m_OIMSDugFaceInfo.BottomWith / 2;
                    }
                    else
                    {
                        pPs[3].X = BasePosX + m_OIMSDugFaceInfo.TopWidth / 2;
                    }
                    pPs[3].Y = BasePosY - m_OIMSDugFaceInfo.RightHeiht / 2 + m_Hgt;
                    pPs[4] = pPs[0];
                }
            }
            else
            {
                OIMSCoalBaseInfo pWFace = new OIMSCoalBaseInfo(m_WorkFace.WorkFaceCode);
                // Both sides give the same rectangle centred on the base point, and only the
                // vertex order differs: with width 3 and height 2 at (0,0), WZ_R runs (1.5,-1),
                // (1.5,1), (-1.5,1), (-1.5,-1) counterclockwise, while the other side starts at
                // (1.5,1) and runs clockwise.
                if (m_Side == EnumSide.WZ_R)
                {
                    pPs[0].X = BasePosX + m_FVCBoreByInfo.BoreFyWidth / 2;
                    pPs[0].Y = BasePosY - m_FVCBoreByInfo.BoreFyHeight / 2;
                    pPs[1].X = pPs[0].X;
                    pPs[1].Y = pPs[0].Y + m_FVCBoreByInfo.BoreFyHeight;
                    pPs[2].X = pPs[1].X - m_FVCBoreByInfo.BoreFyWidth;
                    pPs[2].Y = pPs[1].Y;
                    pPs[3].X = pPs[2].X;
                    pPs[3].Y = pPs[2].Y - m_FVCBoreByInfo.BoreFyHeight;
                    pPs[4] = pPs[0];
                }
                else
                {
                    pPs[0].X = BasePosX + m_FVCBoreByInfo.BoreFyWidth / 2;
                    pPs[0].Y = BasePosY + m_FVCBoreByInfo.BoreFyHeight / 2;
                    pPs[1].X = pPs[0].X;
                    pPs[1].Y = pPs[0].Y - m_FVCBoreByInfo.BoreFyHeight;
                    pPs[2].X = pPs[1].X - m_FVCBoreByInfo.BoreFyWidth;
                    pPs[2].Y = pPs[1].Y;
                    pPs[3].X = pPs[2].X;
                    pPs[3].Y = pPs[2].Y + m_FVCBoreByInfo.BoreFyHeight;
                    pPs[4] = pPs[0];
                }
            }
            for (int i = 0; i < pPs.Length; i++)
            {
                pPsMax.Add(pPs[i]);
            }

            // All five points form one part, and the finished outline goes to the selector.
            m_ZuanChLine.Parts.Add(pPsMax);
            m_GeoSelector.AddSelectLine(m_ZuanChLine);
        }
        #endregion
    }
}
