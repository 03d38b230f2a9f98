/*
 * Links the feature being edited on a drawing to the drawing's current work face as its wind
 * tunnel, machine tunnel, cut line, design tunnel or bottom tunnel. Each link is saved on the work
 * face, and the face is then assigned back to the drawing. The constructor stores the drawing and
 * map, and ProModifyFea must be set before a linking method runs, because each one reads the
 * feature's ObjID. Tunnel and cut-line links also record which side of the cut line a tunnel lies
 * on. FunIsRightSideByCutLine works this out from the two tunnel vertices nearest the cut line,
 * which FunGetToLineNearPnt finds. Tunnel IDs on a coal face are kept as strings, where an empty
 * string means not linked, and are parsed back to int for feature lookups.
 */
using System;
using utilities;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.BLL;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class CustomToolTunnlEdit
    {
        private IXVOTEC.OIMS.Base.IOIMSDrawing m_Drawing = null;
        private ESRI.MapObjects2.Core.AxMap m_Map = null;
        /// <summary>
        /// The feature to link, set through ProModifyFea; every linking method takes its ObjID (and
        /// most take its GeoName) from here.
        /// </summary>
        private IOIMSFeature m_EditFeature = null;

        public IOIMSFeature ProModifyFea
        {
            set
            {
                this.m_EditFeature = value;
            }
            get
            {
                return this.m_EditFeature;
            }
        }

        /// <summary>
        /// 方法名：CustomToolTunnlEdit 
        /// 功能：初始化部分参数
        /// 输入参数：IXVOTEC.OIMS.Base.IOIMSDrawing pDrawing
        /// 输出参数：无
        /// </summary>
        public CustomToolTunnlEdit(IXVOTEC.OIMS.Base.IOIMSDrawing pDrawing, ref ESRI.MapObjects2.Core.AxMap pMap)
        {
            try
            {
            // The drawing supplies the current work face, its code and the feature lookup that the
            // linking methods use.
            this.m_Drawing = pDrawing;
            // The map arrives by ref but only the reference is stored, so reassigning the caller's
            // variable later does not change this field.
            this.m_Map = pMap;

            }
            catch (Exception ex)
            {
                throw ex;
            }
          
           
        }

        /// <summary>
        /// 方法名：InitParameter
        /// 功能：初始化参数
        /// 输入参数：无
        /// 输出参数：无
        /// </summary>
        public void InitParameter()
        {
            try
            {


            }
            catch
            {
            }
          
        }


        /// <summary>
        /// 方法名：FunRelationASWindTunn 
        /// 功能：更新当前回采工作面属性，在联系风巷的时候使用的
        /// 输入参数：无
        /// </summary>
        public void FunRelationASWindTunn()
        {
            try
            {
                // Only coal faces carry tunnel and cut-line fields; any other face type returns
                // without saving anything.
                if (m_Drawing.ProWorkFace.WorkFaceType != EnumWorkFaceType.CoalFace)
                {
                    return;
                }

                OIMSCoalBaseInfo pWorkFace = (OIMSCoalBaseInfo)m_Drawing.ProWorkFace;
                
                int iCodeDrawing = Convert.ToInt32(m_Drawing.DrawingCode);
                

                pWorkFace.WindTunID = m_EditFeature.ObjID.ToString(); //系统保存时候全部存储为str
                pWorkFace.WindTunnlName = m_EditFeature.GeoName;

                if (pWorkFace.WindTunID != "")
                {
                    // With no cut line linked there is no geometry to compare, so the wind tunnel
                    // defaults to Right (the machine tunnel defaults to Left in
                    // FunRelationASMachineTunn).
                    if (pWorkFace.CutLineID == "")
                    {
                        pWorkFace.WindTunnlSide = EnumSide.Right;
                    }
                    else
                    {
                        IOIMSFeature pFeaMT = (IOIMSFeature)this.m_EditFeature;

                        // The stored cut-line ID is parsed back to int for the lookup; a
                        // non-numeric value throws, and the empty catch below swallows it, so the
                        // face is not saved.
                        IOIMSFeature pFeaCL = (IOIMSFeature)m_Drawing.FunGetFeature(Convert.ToInt32(pWorkFace.CutLineID), EnumOIMSElementType.Tunnel);
                        if (pFeaCL == null)
                        {
                            // A missing cut-line feature exits before Save, so the new ID and name
                            // are not persisted.
                            return;
                        }

                        // The cut line is the reference line and the edited tunnel is tested
                        // against it; a true result is recorded as Left and false as Right, the
                        // same mapping every linking method uses.
                        bool bIsRight = FunIsRightSideByCutLine((Line)pFeaCL.Shape, (Line)pFeaMT.Shape);
                        if (bIsRight == false)
                            pWorkFace.WindTunnlSide = EnumSide.Right;
                        if (bIsRight == true)
                            pWorkFace.WindTunnlSide = EnumSide.Left;
                    }
                    
                }

                ((WorkFaceBase)pWorkFace).Save();

                // Assigning the saved face back keeps the drawing's current work face in step with
                // what was stored.
                m_Drawing.ProWorkFace = pWorkFace;
            }
            catch
            {
                
            }
          
        }

        /// <summary>
        /// 方法名：FunRelationASMachineTunn 
        /// 功能：更新当前回采工作面属性，在联系巷道的时候使用的
        /// 输入参数：无
        /// </summary>
        public void FunRelationASMachineTunn()
        {
            try
            {
                // This method checks the edited feature's type instead of the face type, so a work
                // face that is not an OIMSCoalBaseInfo fails the cast below and the exception
                // reaches the caller.
                if (m_EditFeature == null || m_EditFeature.ProApplyType != EnumOIMSElementType.Tunnel)
                {
                    return;
                }

                OIMSCoalBaseInfo pWorkFace = (OIMSCoalBaseInfo)m_Drawing.ProWorkFace;
                int iCodeDrawing = Convert.ToInt32(m_Drawing.DrawingCode);
                
                pWorkFace.MachineTunID = m_EditFeature.ObjID.ToString(); ;
                pWorkFace.MachineTunnName = m_EditFeature.GeoName;



                if (pWorkFace.MachineTunID != "")
                {
                    if (pWorkFace.CutLineID == "")
                    {
                        pWorkFace.MachineTunnlSide = EnumSide.Left;
                    }
                    else
                    {
                        IOIMSFeature pFeaMT = (IOIMSFeature)this.m_EditFeature;

                        // Unlike the wind-tunnel link, parse or lookup failures here are rethrown
                        // to the caller rather than swallowed.
                        IOIMSFeature pFeaCL = (IOIMSFeature)m_Drawing.FunGetFeature(Convert.ToInt32(pWorkFace.CutLineID), EnumOIMSElementType.Tunnel);
                        if (pFeaCL == null)
                        {
                            return;
                        }

                        bool bIsRight = FunIsRightSideByCutLine((Line)pFeaCL.Shape, (Line)pFeaMT.Shape);
                        if (bIsRight == false)
                            pWorkFace.MachineTunnlSide = EnumSide.Right;
                        if (bIsRight == true)
                            pWorkFace.MachineTunnlSide = EnumSide.Left;
                    }

                }

                ((WorkFaceBase)pWorkFace).Save();

                m_Drawing.ProWorkFace = pWorkFace;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 方法名：FunRelationASCutTun 
        /// 功能：更新当前回采工作面属性，在联系切眼的时候使用的
        /// 输入参数：无
        /// </summary>
        public void FunRelationASCutTun()
        {
            try
            {
                if (m_Drawing.ProWorkFace.WorkFaceType != EnumWorkFaceType.CoalFace)
                {
                    return;
                }

                OIMSCoalBaseInfo pWorkFace = (OIMSCoalBaseInfo)m_Drawing.ProWorkFace;
                // The cut-line ID is set first; both already linked tunnels then have their sides
                // recomputed against this new cut line.
                pWorkFace.CutLineID = m_EditFeature.ObjID.ToString();

                IOIMSFeature pFeaCT = (IOIMSFeature)m_EditFeature;
                if (pWorkFace.WindTunID != "")
                {
                    IOIMSFeature pFeaWT = (IOIMSFeature)m_Drawing.FunGetFeature(Convert.ToInt32(pWorkFace.WindTunID), EnumOIMSElementType.Tunnel);
                    if (pFeaWT == null)
                    {
                        // A missing wind-tunnel feature returns before the machine tunnel is
                        // checked and before Save.
                        return;
                    }
                    bool bIsRight = FunIsRightSideByCutLine((Line)pFeaCT.Shape, (Line)pFeaWT.Shape);


                    if (bIsRight == false)
                    {
                        pWorkFace.WindTunnlSide = EnumSide.Right;
                    }
                    else
                    {
                        pWorkFace.WindTunnlSide = EnumSide.Left;
                    }
                }

                if (pWorkFace.MachineTunID != "")
                {
                    IOIMSFeature pFeaMT = (IOIMSFeature)m_Drawing.FunGetFeature(Convert.ToInt32(pWorkFace.MachineTunID), EnumOIMSElementType.Tunnel);

                    if (pFeaMT == null)
                    {
                        // A missing machine-tunnel feature returns before Save, so a wind-tunnel
                        // side updated above is not saved.
                        return;
                    }

                    bool bIsRight = FunIsRightSideByCutLine((Line)pFeaCT.Shape, (Line)pFeaMT.Shape);

                    if (bIsRight == false)
                    {
                        pWorkFace.MachineTunnlSide = EnumSide.Right;
                    }
                    else
                    {
                        pWorkFace.MachineTunnlSide = EnumSide.Left;
                    }
                }

                ((WorkFaceBase)pWorkFace).Save();

                m_Drawing.ProWorkFace = pWorkFace;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 方法名：FunRelationASConstractTunn 
        /// 功能：更新当前掘进工作面属性，在联系设计巷道的时候使用的
        /// 输入参数：无
        /// </summary>
        public void FunRelationASConstractTunn()
        {
            try
            {
                // Design tunnels belong to footage (driving) faces, which store the ID as the
                // object ID itself rather than a string.
                if (m_Drawing.ProWorkFace.WorkFaceType != EnumWorkFaceType.Footage)
                {
                    return;
                }

                OIMSDugFaceInfo pWorkFace = (OIMSDugFaceInfo)m_Drawing.ProWorkFace;
                pWorkFace.DesignTunnID = m_EditFeature.ObjID;
                pWorkFace.DesignTunName = m_EditFeature.GeoName;


                ((WorkFaceBase)pWorkFace).Save();

                m_Drawing.ProWorkFace = pWorkFace;
            }
            catch
            {

            }
        }

        /// <summary>
        /// 方法名：FunRelationAsBottomTunn 
        /// 功能：更新当前回采工作面属性，在联系底抽巷的时候使用的
        /// 输入参数：无
        /// </summary>
        public void FunRelationAsBottomTunn()
        {
            try
            {
                if (m_Drawing.ProWorkFace.WorkFaceType != EnumWorkFaceType.CoalFace)
                {
                    return;
                }

                OIMSCoalBaseInfo pWorkFace = (OIMSCoalBaseInfo)m_Drawing.ProWorkFace;

                // A bottom tunnel is added through AddRelationBottomTunnl rather than assigned to
                // a single field, and no side is computed for it.
                pWorkFace.AddRelationBottomTunnl(m_EditFeature.ObjID.ToString());

                ((WorkFaceBase)pWorkFace).Save();

                m_Drawing.ProWorkFace = pWorkFace;
            }
            catch
            {

            }
        }

        /// <summary>
        /// 方法：判断一个巷道所在的位置是切眼的左侧还是右侧
        /// </summary>
        /// <param name="CutLineTun"></param>
        /// <param name="RelTun"></param>
        private bool FunIsRightSideByCutLine( Line CutLineTun,Line RelTun)
        {
            try
            {
                Line pLineCut = CutLineTun;
                Line pRelLine = RelTun;

                Points pPntsCut = new PointsClass();
                Points pPntsLine = new PointsClass();

                bool bIsRight = false;
                if (pLineCut != null)
                {
                    // Only the first part of each polyline is used; vertices in any later part are
                    // ignored.
                    pPntsCut = (Points)((IMoLine)pLineCut).Parts.Item(0);
                }

                if (pRelLine != null)
                {
                    pPntsLine = (Points)((IMoLine)pRelLine).Parts.Item(0);
                }

                Point posPnt = new PointClass();
                // posPnt becomes whichever cut-line endpoint lies closer to the tunnel, i.e. the
                // end where the tunnel meets the cut line.
                if (((IMoLine)pRelLine).DistanceTo(pPntsCut.Item(0)) < ((IMoLine)pRelLine).DistanceTo(pPntsCut.Item(pPntsCut.Count - 1)))
                {
                    posPnt = pPntsCut.Item(0);
                }
                else
                {
                    posPnt = pPntsCut.Item(pPntsCut.Count - 1);
                }

                ((IMoLine)pRelLine).SetMeasuresAsLength();

                Point pPnt = null;
                Point preZuoBiao = null;
                // pPnt is the tunnel vertex nearest the cut line, and preZuoBiao is the
                // next-nearest vertex, which gives the tunnel's direction away from the cut line.
                FunGetToLineNearPnt(CutLineTun, pRelLine, out pPnt, out preZuoBiao);

                // The blocks can both apply, for example when pPnt is left of and below posPnt;
                // the second block then decides. Within a block the later test wins when both
                // hold. If neither block applies, the result stays false. Example: posPnt (0,0),
                // pPnt (-1,5), preZuoBiao (-1,8): the first block applies because -1<0, and 8>5
                // gives true. The second block is skipped because -1>0 and 5<0 are both false, so
                // the result is true (Left).
                if (pPnt.X < posPnt.X || pPnt.Y > posPnt.Y)
                { 
                    if ((preZuoBiao.Y > pPnt.Y) || (preZuoBiao.X > pPnt.X))
                        bIsRight = true;
                    if ((preZuoBiao.Y < pPnt.Y) || (preZuoBiao.X < pPnt.X))
                        bIsRight = false;
                }
                if (pPnt.X > posPnt.X || pPnt.Y < posPnt.Y)
                {
                    if ((preZuoBiao.Y > pPnt.Y) || (preZuoBiao.X > pPnt.X))
                        bIsRight = false;
                    if ((preZuoBiao.Y < pPnt.Y) || (preZuoBiao.X < pPnt.X))
                        bIsRight = true;
                }
               
                return bIsRight;

            }
            catch (Exception ex)
            {
                // If the helper returned null points, the NullReferenceException from pPnt.X is
                // wrapped here with the original as inner exception.
                throw new Exception("计算巷道和切眼的位置关系时出错:" + ex.Message, ex);
            }
           
        }

        /// <summary>
        /// 方法：获取两条线之间最近的点
        /// </summary>
        /// <param name="pLineTarget"></param>
        /// <param name="pLine"></param>
        /// <param name="Pnt1"></param>
        /// <param name="outPnt2"></param>
        private void FunGetToLineNearPnt(Line pLineTarget, Line pLine, out Point Pnt1, out Point outPnt2)
        {
            try
            {
                // Only the first part of pLine is scanned, and distances are measured to the whole
                // target line.
                Points pPoints1 = (Points)((IMoLine)pLine).Parts.Item(0);

                //找一个最近点
                double DistCurrent = 0;
                int num = 0;

                outPnt2 = null;
                // The first vertex seeds the search; the strict < below keeps the earlier vertex
                // on ties. Example: distances 5, 2, 3 give Pnt1 at index 1 and outPnt2 at index 2.
                Pnt1 = pPoints1.Item(0);
                DistCurrent = Pnt1.DistanceTo(pLineTarget);

                for (int i = 1; i < pPoints1.Count; i++)
                {
                    Point pPnt = pPoints1.Item(i);
                    double Dist = pPnt.DistanceTo(pLineTarget);

                    if (Dist < DistCurrent)
                    {
                        DistCurrent = Dist;
                        Pnt1 = pPnt;
                        num = i;
                    }
                }


                // -1 marks "no candidate yet", which is safe because real distances are never
                // negative.
                DistCurrent = -1;

                for (int i = 0; i < pPoints1.Count; i++)
                {
                    // The nearest vertex is skipped so the second result is always a different
                    // vertex index; with a single vertex, outPnt2 stays null.
                    if (i == num)
                        continue;

                    Point pPnt = pPoints1.Item(i);
                    double Dist = pPnt.DistanceTo(pLineTarget);

                    if (DistCurrent == -1)
                    {
                        DistCurrent = Dist;
                        outPnt2 = pPnt;
                    }

                    if (Dist < DistCurrent)
                    {
                        outPnt2 = pPnt;
                        DistCurrent = Dist;
                    }

                }

            }
            catch
            {
                // On any failure both outputs are null, which makes the caller's coordinate reads
                // throw.
                Pnt1 = null;
                outPnt2 = null;
            }
        }
    }
}
