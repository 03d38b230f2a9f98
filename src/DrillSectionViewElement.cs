/*
 * Builds a section-view line for one bore record loaded by its ID and zooms the map to it. The
 * constructors copy the bore's fields from Drill and ask FunGetUseDistFromBase for the summed
 * spacing of the bores so far. FunAddDrill then picks the start point from the work face type and
 * the bore use type. FunCreateDrillLine runs a two-point line from that start along the bore
 * angle, in degrees, for the bore depth. The first constructor puts the line on the tracking
 * layer, and the others register it with m_GeoSelector. FunDrawDrillWithPara draws the same kind
 * of line from any start point, pointing right or left.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using System.Data;

using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class DrillSectionViewElement : ElementSectionView
    { 
        /// <summary>
        /// Copied from the bore record by the constructors and tested by FunAddDrill to choose how
        /// the start point is computed.
        /// </summary>
        private EnumBoreUseType m_BoreUseType;
        /// <summary>
        /// Created by every constructor except the first; it collects the lines built here and by
        /// FunDrawDrillWithPara so they can be selected on the map.
        /// </summary>
        private MOGeometrySelector m_GeoSelector;

        /// <summary>
        /// Angle in radians, fed straight to Math.Sin in FunAddDrill; the constructors never set
        /// it, so it is 0 while they run and the spacing term then adds nothing.
        /// </summary>
        public double AngelProp
        {
            get { return m_Angle; }
            set { m_Angle = value; }
        }
        public double BaseXValue           //X基础值，界面上左下角为正；
        {
            get { return m_BaseXValue; }
            set { m_BaseXValue = value; }
        }
        public double BaseYValue           //y基础值，以界面上矿层中线为0，向上为正；
        {
            get { return m_BaseYValue; }
            set { m_BaseYValue = value; }
        }

        /// <summary>
        /// Set only by the first constructor, from the SectionViewPolyline entry of the layer
        /// collection.
        /// </summary>
        private ESRI.MapObjects2.Core.MapLayer m_CurrLyr = null;

        private Base.Drill m_Drill = null;
        private IWorkFace m_WorkFace = null;

        private ESRI.MapObjects2.Core.Line m_DrillLine = null;

        private ESRI.MapObjects2.Core.Symbol m_LineSym = new ESRI.MapObjects2.Core.SymbolClass();

        private double m_BoreSpace = 0;
        private double m_BoreDept = 0;
        private double m_BoreQJ = 0;
        private double m_BoreWZ3 = 0;
        private double m_Angle = 0;
        private int m_OpLogID = -1;
        /// <summary>
        /// Sum of BoreSpace over this bore and the lower-numbered bores of the same operation log,
        /// as returned by FunGetUseDistFromBase.
        /// </summary>
        private double m_UseBoreSpace = 0;
        /// <summary>
        /// Kept by the first and fourth constructors; the second and third replace it with their
        /// BaseX argument.
        /// </summary>
        private double m_BaseXValue = 39514930;
        private double m_BaseYValue = 0;
        //******钻孔主界面调用的构造函数 
        public DrillSectionViewElement(string strElementID, IViewBase pView, SortedList<string, ESRI.MapObjects2.Core.MapLayer> LayerCol, IWorkFace pWorkFace, ref AxMap pMap,bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.Drill, pView, LayerCol, ref pMap,IsCreateNew)               
        {
            // The collection must hold the key SectionViewPolyline, or the SortedList indexer
            // throws KeyNotFoundException.
            m_CurrLyr = LayerCol["SectionViewPolyline"];
            m_WorkFace = pWorkFace;
            // When IsCreateNew is false, only the layer and work face are stored, and no bore is
            // loaded or drawn.
            if (IsCreateNew)
            {
                // strElementID must be an integer string, or Convert.ToInt32 throws
                // FormatException.
                m_Drill = new Drill(Convert.ToInt32(strElementID));
                m_DrillLine = new LineClass();
               
                m_BoreUseType = m_Drill.UseType;
                m_BoreDept = m_Drill.BoreDepth;
                m_BoreQJ = m_Drill.BoreQJ;
                m_BoreWZ3 = m_Drill.BoreWZ3;
                m_BoreSpace = m_Drill.BoreSpace;
                m_OpLogID = m_Drill.OperationLogID;

                // Must run before FunAddDrill, because the start Y there is computed from
                // m_UseBoreSpace.
                m_UseBoreSpace = FunGetUseDistFromBase(Convert.ToInt32(strElementID), m_OpLogID);
                // Replaces m_DrillLine only for Plane work faces with one of the four handled use
                // types; otherwise the empty LineClass from above stays.
                FunAddDrill(m_BoreUseType);
                // Shows the line as a tracking event with symbol index 0, rather than registering
                // it with m_GeoSelector.
                m_Map.TrackingLayer.AddEvent(m_DrillLine, 0);

                // Scaling the line's extent by 1.2 before assigning it to the map leaves a margin
                // around the bore.
                Rectangle bxt = this.m_DrillLine.Extent;
                bxt.ScaleRectangle(1.2);
                m_Map.Extent = bxt;
            }
        }
        //******第二个构造函数
        public DrillSectionViewElement(string strElementID, IViewBase pView, SortedList<string, ESRI.MapObjects2.Core.MapLayer> LayerCol, IWorkFace pWorkFace,
                                       ref AxMap pMap, double BaseX,double BaseY,bool IsCreateNew)
            : base(strElementID, EnumOIMSElementType.Drill, pView, LayerCol, ref pMap,IsCreateNew)
        {
            m_WorkFace = pWorkFace;
            m_BaseXValue = BaseX;
            m_BaseYValue = BaseY;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);

             if (IsCreateNew)
             {
                 m_Drill = new Drill(Convert.ToInt32(strElementID));
                 m_DrillLine = new LineClass();
               
                 m_BoreUseType = m_Drill.UseType;
                 m_BoreDept = m_Drill.BoreDepth;
                 m_BoreQJ = m_Drill.BoreQJ;

                 // On a Plane face the bore offset is moved relative to the base Y by half of
                 // LeftHeiht; for example, with BaseY 0, LeftHeiht 3 and BoreWZ3 1, the result is
                 // 0 - 1.5 + 1 = -0.5.
                 if (m_WorkFace.WorkFaceType == EnumWorkFaceType.Plane)
                 {
                     OIMSDugFaceInfo dugFaceInfo = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                     m_BoreWZ3 = m_BaseYValue - dugFaceInfo.LeftHeiht / 2 + m_Drill.BoreWZ3;
                 }
                 else
                     m_BoreWZ3 = m_Drill.BoreWZ3;
                 m_BoreSpace = m_Drill.BoreSpace;
                 m_OpLogID = m_Drill.OperationLogID;

                 m_UseBoreSpace = FunGetUseDistFromBase(Convert.ToInt32(strElementID), m_OpLogID);
                 FunAddDrill(m_BoreUseType);

                 // Registered with the selector instead of being placed on the tracking layer as
                 // in the first constructor.
                 m_GeoSelector.AddSelectLine(m_DrillLine);

                 Rectangle bxt = this.m_DrillLine.Extent;
                 bxt.ScaleRectangle(1.2);
                 m_Map.Extent = bxt;
             }
        }

        /// <summary>
        /// Does the same work as the second constructor, but with no layer collection and
        /// IsCreateNew fixed to true, so the bore is always loaded and drawn.
        /// </summary>
        public DrillSectionViewElement(string strElementID, IViewBase pView, IWorkFace pWorkFace,
                                       ref AxMap pMap, double BaseX, double BaseY)
            : base(strElementID, EnumOIMSElementType.Drill, pView, null, ref pMap, true)
        {
            m_WorkFace = pWorkFace;

            m_BaseXValue = BaseX;
            m_BaseYValue = BaseY;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);

            m_Drill = new Drill(Convert.ToInt32(strElementID));
            m_DrillLine = new LineClass();
           
            m_BoreUseType = m_Drill.UseType;
            m_BoreDept = m_Drill.BoreDepth;
            m_BoreQJ = m_Drill.BoreQJ;

            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.Plane)
            {
                OIMSDugFaceInfo dugFaceInfo = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                m_BoreWZ3 = m_BaseYValue - dugFaceInfo.LeftHeiht / 2 + m_Drill.BoreWZ3;
            }
            else
                m_BoreWZ3 = m_Drill.BoreWZ3;
            m_BoreSpace = m_Drill.BoreSpace;
            m_OpLogID = m_Drill.OperationLogID;

            m_UseBoreSpace = FunGetUseDistFromBase(Convert.ToInt32(strElementID), m_OpLogID);
            FunAddDrill(m_BoreUseType);

            m_GeoSelector.AddSelectLine(m_DrillLine);

            Rectangle bxt = this.m_DrillLine.Extent;
            bxt.ScaleRectangle(1.2);
            m_Map.Extent = bxt;
        }

        /// <summary>
        /// Only loads the bore record and creates the selector; no line is built, which leaves
        /// FunDrawDrillWithPara to draw one from a start point the caller chooses.
        /// </summary>
        public DrillSectionViewElement(string strElementID, IViewBase pView, 
                                       IWorkFace pWorkFace, ref AxMap pMap)
            : base(strElementID, EnumOIMSElementType.Drill, pView, null, ref pMap, true)
        {
            m_WorkFace = pWorkFace;
            m_GeoSelector = new MOGeometrySelector(ref m_Map);
            m_Drill = new Drill(Convert.ToInt32(strElementID));
        }

        /// <summary>
        /// Returns the total BoreSpace of the rows with this operation log ID whose BoreID is less
        /// than or equal to the given ID; for bores 1, 2 and 3 with spacings 2, 3 and 4, ID 3 gives
        /// 9.
        /// </summary>
        private double FunGetUseDistFromBase(int BoreID, int OpLogID)
        {
            string strBoreSQL;
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
            System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand();
            strBoreSQL = "";
            try
            {
                // The using block disposes the connection on every path, including when the query
                // throws.
                using (conn)
                {
                    strBoreSQL = "SELECT SUM(BoreSpace) AS UseDist FROM " + 
                                 IXVOTEC.MSRP.ZipName.ZipClassName.GetLayerFullName(IXVOTEC.MSRP.ZipName.EnumLayerName.OIMSDrilling) + 
                                 " WHERE OperationLogID=@OperationLogID AND BoreID <= @BoreID";
                    cmd.Parameters.Add("@OperationLogID", SqlDbType.Int).Value = OpLogID;
                    cmd.Parameters.Add("@BoreID", SqlDbType.Int).Value = BoreID;
                    conn.Open();
                    cmd.CommandText = strBoreSQL;

                    double UseDist = 0;
                    // SUM yields DBNull when no rows match, and that case is mapped to a distance
                    // of 0.
                    if (cmd.ExecuteScalar() is DBNull) UseDist = 0;
                    else UseDist = (double)(cmd.ExecuteScalar());
                    conn.Close();
                    return UseDist;
                }
            }
            catch (Exception ex)
            {
                // Rethrows with only the message, so the original exception type and stack trace
                // are lost to callers.
                throw new Exception(ex.Message);
            }
        }

        private void FunAddDrill(EnumBoreUseType BoreUseType)
        {
            // Only Plane work faces produce a line; GasChamber, RetroDrift and Other leave
            // m_DrillLine unchanged.
            switch (m_WorkFace.WorkFaceType)
            {
                case EnumWorkFaceType.Plane :                                                                                                //绘制工作面内瓦斯钻孔；

                    if (m_BoreUseType == EnumBoreUseType.Extraction)                                               //抽采钻孔；
                    {
                        // X is the base X, and Y is m_BoreWZ3 plus m_UseBoreSpace times
                        // sin(m_Angle); with m_BoreWZ3 -0.5, spacing 9 and angle 0, Y is -0.5.
                        m_DrillLine = FunCreateDrillLine(m_BaseXValue, m_BoreWZ3 + m_UseBoreSpace * Math.Sin(m_Angle),
                                                         m_BoreQJ, m_BoreDept);
                    }
                    if (m_BoreUseType == EnumBoreUseType.Goaf)                                                                                  //采空区抽采；
                    {
                        m_DrillLine = FunCreateDrillLine(m_BaseXValue, m_BoreWZ3 + m_UseBoreSpace * Math.Sin(m_Angle),
                                                         m_BoreQJ, m_BoreDept);
                    }
                    if (m_BoreUseType == EnumBoreUseType.ForewardDetect)
                    {
                        if (m_WorkFace.WorkFaceType == EnumWorkFaceType.Plane)
                        {
                            OIMSDugFaceInfo dugFaceInfo = new OIMSDugFaceInfo(m_WorkFace.WorkFaceCode);
                            // This start Y leaves out the spacing term: it is the base Y minus
                            // half of LeftHeiht plus the record's own BoreWZ3, and the angle and
                            // depth come straight from the record.
                            m_DrillLine = FunCreateDrillLine(m_BaseXValue, 
                                                             m_BaseYValue - (dugFaceInfo.LeftHeiht / 2 - m_Drill.BoreWZ3),
                                                             m_Drill.BoreQJ, m_Drill.BoreDepth);
                        }
                        else
                        {
                            m_DrillLine = FunCreateDrillLine(m_BaseXValue,
                                                             m_BoreWZ3 + m_UseBoreSpace * Math.Sin(m_Angle),
                                                             m_BoreQJ, m_BoreDept);
                        }
                    }
                    if (m_BoreUseType == EnumBoreUseType.ContraryPenetration)                                
                    {
                        m_DrillLine = FunCreateDrillLine(m_BaseXValue, m_BoreWZ3 + m_UseBoreSpace * Math.Sin(m_Angle),
                                                         m_BoreQJ, m_BoreDept);
                    }
                    break;

                case EnumWorkFaceType.GasChamber :                                                   
                    break;
                case EnumWorkFaceType.RetroDrift:
                    break;
                case EnumWorkFaceType.Other:
                    break;
            }
        }
        
        //**********辅助函数*********
        private Line FunCreateDrillLine(double PosX, double PosY, double BoreQJ,double BoreDept)
        {
             Point m_Pnt = new PointClass();
            Point m_Pnt2 = new PointClass();
             Points m_Pnts = new PointsClass();
             Line m_DrillLine = new LineClass();
             m_Pnt.X = PosX;
             m_Pnt.Y = PosY;
             // BoreQJ is in degrees and is converted to radians here.
             m_Pnt2.X = PosX + BoreDept * Math.Cos(BoreQJ / 180 * Math.PI);
             m_Pnt2.Y = PosY + BoreDept * Math.Sin(BoreQJ / 180 * Math.PI);
            m_Pnts.Add(m_Pnt);
             m_Pnts.Add(m_Pnt2);
         
            m_DrillLine.Parts.Add(m_Pnts);
          
             return m_DrillLine;
        }
        /// <summary>
        /// Reads the angle and depth from the bore record and ignores the base values; a Right bore
        /// at 30 degrees with depth 10 from (100, 0) ends near (108.66, 5).
        /// </summary>
        public Line FunDrawDrillWithPara(double StartX, double StartY, EnumSide SideInfo)
        {

            try
            {
                double BoreAngle = Math.PI * m_Drill.BoreQJ / 180;

                Point StartPnt = new PointClass();
                Point EndPnt = new PointClass();
                StartPnt.X = StartX;
                StartPnt.Y = StartY;
                // Stays at (0, 0) when SideInfo is neither Right nor Left.
                EndPnt.X = 0;
                EndPnt.Y = 0;
                if (SideInfo == EnumSide.Right)
                {
                    EndPnt.X = StartX + m_Drill.BoreDepth * Math.Cos(BoreAngle);
                    EndPnt.Y = StartY + m_Drill.BoreDepth * Math.Sin(BoreAngle);
                }
                else if (SideInfo == EnumSide.Left)
                {
                    // Left mirrors the horizontal run, so the X offset is subtracted while Y still
                    // rises with the sine.
                    EndPnt.X = StartX - m_Drill.BoreDepth * Math.Cos(BoreAngle);
                    EndPnt.Y = StartY + m_Drill.BoreDepth * Math.Sin(BoreAngle);
                }

                ESRI.MapObjects2.Core.Points points = new PointsClass();
                points.Add(StartPnt);
                points.Add(EndPnt);

                ESRI.MapObjects2.Core.Line DrillLine = new LineClass();
                DrillLine.Parts.Add(points);

                // The new line is added to the selector before it is returned, so the caller gets
                // a line that can already be selected.
                m_GeoSelector.AddSelectLine(DrillLine);
                return DrillLine;
            }
            catch
            {
                // Any exception, such as a selector that was never created, makes the method
                // return null instead of throwing.
                return null;
            }


        }	
    }
    
}
