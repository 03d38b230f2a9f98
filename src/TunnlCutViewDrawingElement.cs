/*
 * Draws one tunnel cross-section outline as a rotated rectangle centred on a base point, and
 * passes it to an MOGeometrySelector on the shared AxMap. The constructor stores the centre, the
 * angle in degrees, the drawing id and the FID, and builds a TunnlProInfo from the id and FID.
 * CreateTunCutLine reads the rectangle's height (LeftHgt) and width (BottomWidthValue) from that
 * object, and Draw adds the resulting line to the selector.
 */
using System;
using System.Drawing;
using IXVOTEC.OIMS;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 描述：TunnlCutViewDrawingElement 的摘要说明。
    /// </summary>
    public class TunnlCutViewDrawingElement
    {
        #region Class Members
        private ESRI.MapObjects2.Core.AxMap m_Map;
        private Base.TunnlProInfo m_TunProInfo;
        private int m_FID;
        private double m_BaseXValue = 0.0;
        private double m_BaseYValue = 0.0;
 
        private string m_DrawingID = "";
        private double m_Angle = 0.0;
        private MOGeometrySelector m_GeoSelector;
        #endregion
        #region Instance Properities
        public double CenterX
        {
            get
            {
                return m_BaseXValue;
            }
        }

        public double CenterY
        {
            get
            {
                return m_BaseYValue;
            }
        }

        public Base.TunnlProInfo TunnProInfo
        {
            get
            {
                return m_TunProInfo;
            }
        }
        #endregion

        

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pMap"></param>
        public TunnlCutViewDrawingElement(ref ESRI.MapObjects2.Core.AxMap pMap, double BaseX, double BaseY,
            double Angle,string strDrawingID,int FID)
        {
            m_Map = pMap;
            
            m_BaseXValue = BaseX;         
            m_BaseYValue = BaseY;
            m_DrawingID = strDrawingID;
            m_FID = FID;
            m_Angle = Angle;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
            // Height and width are read from this object each time CreateTunCutLine runs, not
            // stored in this class.
            m_TunProInfo = new IXVOTEC.OIMS.Base.TunnlProInfo(strDrawingID, FID);
          
        }
        #endregion 构造函数

        #region 画巷道断面
        /// <summary>
        /// 画实体图:角度从X正向以顺时针为正
        /// </summary>
        public void Draw()
        {
            // Each call builds a fresh outline and adds it again.
            ESRI.MapObjects2.Core.Line pCutViewLine = CreateTunCutLine();
            m_GeoSelector.AddSelectLine(pCutViewLine);

        }

        private ESRI.MapObjects2.Core.Line CreateTunCutLine()
        {
            ESRI.MapObjects2.Core.Line pCutViewLine = new ESRI.MapObjects2.Core.LineClass();
            // dLHgt is the edge perpendicular to the angle direction; dTopWidth is the edge along
            // it.
            double dLHgt =this.m_TunProInfo.LeftHgt;
            double dTopWidth = this.m_TunProInfo.BottomWidthValue;
            double dTuneAngle = m_Angle;
            
            //first create and point
            ESRI.MapObjects2.Core.Point[] pPoints = new ESRI.MapObjects2.Core.Point[5];
            for (int i = 0; i < pPoints.Length; i++)
            {
                pPoints[i] = new ESRI.MapObjects2.Core.PointClass();
            }

            ESRI.MapObjects2.Core.Points pTempPoints = new ESRI.MapObjects2.Core.PointsClass();

            ///基准点
            ///首先计算出角分线的方向与长度、上下边的长度和方向
            ///设定角度从Y正向逆时针偏转为正
            double dAngleBisect = ((90.0 - dTuneAngle)-180.0/Math.PI*Math.Atan(dLHgt/dTopWidth))*Math.PI/180.0;
            // With α = atan(h/w), the angle 90° − θ − α (converted to radians) gives the direction
            // of the half-diagonal, and h/2/sin α is half the diagonal length. Stepping back along
            // it from the base point reaches corner pPoints[3], so the base point is the
            // rectangle's centre. Example: h 3, w 4, θ 0 and base (0,0) give α ≈ 36.87°,
            // half-diagonal 2.5 and corner (−2, −1.5). A LeftHgt of zero gives 0/0 here, so every
            // coordinate becomes NaN.
            double dHypotenuse = dLHgt / 2 / Math.Sin(Math.Atan(dLHgt / dTopWidth));
            // From pPoints[3], the width edge runs along (cos θ, sin θ) and the height edge along
            // (−sin θ, cos θ). For the example this gives [2] (2, −1.5), [1] (2, 1.5) and [0] (−2,
            // 1.5). [4] is [0] moved 1e-8 down and left, so the path ends beside its start without
            // repeating that point.
            double dTopWidthAngle = dTuneAngle * Math.PI / 180;
            ///计算实际坐标
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[3]).X=this.m_BaseXValue-dHypotenuse*Math.Sin(dAngleBisect);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[3]).Y = this.m_BaseYValue - dHypotenuse * Math.Cos(dAngleBisect);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[2]).X = this.m_BaseXValue - dHypotenuse * Math.Sin(dAngleBisect) + dTopWidth * Math.Cos(dTopWidthAngle);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[2]).Y = this.m_BaseYValue - dHypotenuse * Math.Cos(dAngleBisect) + dTopWidth * Math.Sin(dTopWidthAngle);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[1]).X = this.m_BaseXValue - dHypotenuse * Math.Sin(dAngleBisect) + dTopWidth * Math.Cos(dTopWidthAngle) - dLHgt * Math.Sin(dTopWidthAngle);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[1]).Y = this.m_BaseYValue - dHypotenuse * Math.Cos(dAngleBisect) + dTopWidth * Math.Sin(dTopWidthAngle) + dLHgt * Math.Cos(dTopWidthAngle);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[0]).X = this.m_BaseXValue - dHypotenuse * Math.Sin(dAngleBisect) - dLHgt * Math.Sin(dTopWidthAngle);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[0]).Y = this.m_BaseYValue - dHypotenuse * Math.Cos(dAngleBisect) + dLHgt * Math.Cos(dTopWidthAngle);
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[4]).X = this.m_BaseXValue - dHypotenuse * Math.Sin(dAngleBisect) - dLHgt * Math.Sin(dTopWidthAngle)-0.00000001;
            ((ESRI.MapObjects2.Core.IMoPoint)pPoints[4]).Y = this.m_BaseYValue - dHypotenuse * Math.Cos(dAngleBisect) + dLHgt * Math.Cos(dTopWidthAngle)-0.00000001;
    

            // The five points go in index order into a single part, tracing [0]→[1]→[2]→[3]→[4].
            for (int i = 0; i < pPoints.Length; i++)
            {
                pTempPoints.Add(pPoints[i]);
            }
            ((ESRI.MapObjects2.Core.IMoParts)((ESRI.MapObjects2.Core.IMoLine)pCutViewLine).Parts).Add(pTempPoints);
            return pCutViewLine;
        }
        #endregion
    }
}
