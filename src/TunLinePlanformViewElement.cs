/*
 * Draws tunnel outlines and the marks where two tunnel bands overlap, as events on a MapObjects
 * map's tracking layer. An outline is built from a centerline: the line is buffered into a band,
 * the band is cut across at both ends, and the boundary is closed and added as an event stored in
 * m_GeoEvCol under the tunnel's object ID. For overlaps, each pair of centerlines has its outline
 * polygons intersected and its Z values interpolated at the crossings. Each overlap part then
 * becomes either a shared area with centerline pieces, when the levels are within 0.1, or marks on
 * the lower tunnel through FunProcTunXiaoYin. Every overlap event goes into m_IntsectAreaCol under
 * a key that starts with "idA-idB:k". FunKeyHasEID parses that key so the modify and delete paths
 * can find every entry involving one tunnel, and removal uses the GeoEvent index stored in each
 * entry.
 */
using System;
using System.Collections.Generic;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    #region 属性和声明

    public partial class TunLinePlanformViewElement
    {
        /// <summary>
        /// Set once by the static constructor; the tables are per-instance, so callers that go
        /// through Instance share one set of drawn events.
        /// </summary>
        public static TunLinePlanformViewElement Instance = null;
        public SortedList<string, DrawingBaseTool> m_CurrSeleToolCol = new SortedList<string, DrawingBaseTool>(0);

        //属性
        double m_TunWid = 4;//轮廓线宽

        //属性
        private SortedList<string, GeoEvent> m_GeoEvCol = new SortedList<string, GeoEvent>(0);//图元存储表//

        /// <summary>
        /// Keys are "idA-idB:k" for a shared area, the same key plus "-id" for a centerline piece,
        /// and plus " XiaoYin" for a lower-outline mark, where k is the overlap part index.
        /// </summary>
        private SortedList<string, GeoEvent> m_IntsectAreaCol = new SortedList<string, GeoEvent>(0);// Intersect的修饰区事件 

        /// <summary>
        /// The only keys used in this class are "moveMLine" and "ToFinishMLine", each holding at
        /// most one event.
        /// </summary>
        public SortedList<string, GeoEvent> m_GeoCurrMLine = new SortedList<string, GeoEvent>(0);
        MapLayer m_CurrLyr;

        #endregion


        #region 构造和析构函数
        static TunLinePlanformViewElement()
        {
            Instance = new TunLinePlanformViewElement();
        }

        public TunLinePlanformViewElement()
        {
        }

        #endregion

        //地计线
        public void FunAddTunLineFromMLine(ref SortedList<int, OIMSShapeBase> ShapeCol, ref AxMap pMap, SortedList<string, MapLayer> Layers)
        {
            // Each value must be a FeaTunnl with a Line shape, or the cast throws and the loop
            // stops, keeping the entries added before it.
            for (int i = 0; i < ShapeCol.Count; i++)
            {
                FeaTunnl tempTunnl = (FeaTunnl)ShapeCol.Values[i];
                Line tempLine = (Line)tempTunnl.Shape;
                if (tempLine != null)
                {
                    string tempstr = tempTunnl.ObjID.ToString();
                    // An ID already in the table is skipped, so calling this again does not add a
                    // second layer event for the same tunnel.
                    if (!this.m_GeoEvCol.ContainsKey(tempstr))
                        this.m_GeoEvCol.Add(tempstr, this.FunCreateTunLine(tempLine,pMap));
                }
            }
        }

        /// <summary>
        /// Only the ID-to-event table is emptied, so a later FunAddTunLineFromMLine call creates
        /// outline events for every tunnel again.
        /// </summary>
        public void FunClearTunLine(AxMap pMap)
        {
            if (this.m_GeoEvCol != null)
            {
                this.m_GeoEvCol.Clear();
            }
        }
        /// <summary>
        /// The caller gets the table object itself, so changes made through it change this
        /// instance's outline state.
        /// </summary>
        public SortedList<string, GeoEvent> FunReturnGeoTunLine()
        {
            if (m_GeoEvCol != null)
                return m_GeoEvCol;
            else
                return null;
        }

        /// <summary>
        /// 添加显示地计线通过ID
        /// </summary>
        /// <param name="LineID"></param>

        /// <param name="pDrawing"></param>
        /// <param name="pMap"></param>
        public void FunAddTunLineByID(int LineID, IXVOTEC.OIMS.Base.IOIMSDrawing pDrawing, AxMap pMap)
        {
            try
            {
                // DrawingCode must convert to an int; Convert.ToInt32 throws otherwise, and the
                // catch below absorbs it.
                FeaTunnl tunnl = new FeaTunnl(ref pMap, Convert.ToInt32(pDrawing.DrawingCode), LineID);
                // SortedList.Add throws for an ID that is already present; because the catch is
                // empty, any failure in this block returns normally with no new table entry.
                this.m_GeoEvCol.Add(tunnl.ObjID.ToString(), FunCreateTunLine(((Line)tunnl.Shape), pMap));
            }
            catch
            {
            }
        }

        public void FunRemoveTunLineByID(int EID,AxMap pMap)
        {
            if (this.m_GeoEvCol.ContainsKey(EID.ToString()))
            {
                // The layer event is removed through its stored index before the entry is dropped;
                // an unknown ID does nothing.
                pMap.TrackingLayer.RemoveEvent(this.m_GeoEvCol[EID.ToString()].index);
                this.m_GeoEvCol.Remove(EID.ToString()); 
            }
        }

        /// <summary>
        /// 中线创建地轮廓面
        /// </summary>
        /// <param name="MLine"></param>
        /// <param name="pMap"></param>
        /// <returns></returns>
        private Polygon FunCreateTunPoly(Line MLine, AxMap pMap)
        {
            Polygon p_Bl, p_Er;
            // The buffer distance is half the width, so with m_TunWid 4 the band reaches 2 units
            // on each side of the centerline.
            p_Bl = (Polygon)MLine.Buffer(this.m_TunWid / 2, pMap.FullExtent);
            Points points = (Points)MLine.Parts.Item(0);
            // This is the slope of the first segment. A vertical segment gives an infinite slope,
            // Math.Atan turns it into ±π/2, and the cross line built from it comes out horizontal.
            double tempAngle = (points.Item(1).Y - points.Item(0).Y) / (points.Item(1).X - points.Item(0).X);
            // The cross line is m_TunWid+1 long (5 units) and centred on the start vertex, so it
            // reaches 0.5 past each edge of the 4-unit band.
            Line startLine = this.FunGetTempLine(tempAngle, points.Item(0));
            // The cross line is thickened by 0.0001 into a thin polygon so that it can take part
            // in a polygon Xor.
            p_Er = (Polygon)startLine.Buffer(0.0001, pMap.FullExtent);
            // Xor removes the part of the strip inside the band and adds the parts outside it,
            // leaving a narrow cut across the band at the start point.
            p_Bl = (Polygon)p_Bl.Xor(p_Er, pMap.FullExtent);
            double endAngle = 0;
            // With three or more vertices the end cut follows the last segment; a two-point line
            // has one segment, so the start slope is reused.
            if (points.Count >= 3)
            {
                endAngle = (points.Item(points.Count - 1).Y - points.Item(points.Count - 2).Y) / (points.Item(points.Count - 1).X - points.Item(points.Count - 2).X);
            }
            else
                endAngle = tempAngle;
            Line endLine = this.FunGetTempLine(endAngle, points.Item(points.Count - 1));

            p_Er = (Polygon)endLine.Buffer(0.0001, pMap.FullExtent);
            // The same cut is made at the last vertex.
            p_Bl = (Polygon)p_Bl.Xor(p_Er, pMap.FullExtent);
            return p_Bl;
        }

        /// <summary>
        /// 添加地轮廓线
        /// </summary>
        /// <param name="pLine"></param>
        /// <param name="pMap"></param>
        private GeoEvent FunCreateTunLine(Line pLine,AxMap pMap)
        {
            Line fixLine = pLine;
            // Only the first part of the outline polygon is used as the ring.
            Points inst = (Points)this.FunCreateTunPoly(fixLine,pMap).Parts.Item(0);
            Line extent = new LineClass();
            // If the ring's last point is more than 0.1 from its first, a point 1e-7 below and to
            // the left of the first is appended, so the line ends almost where it starts.
            if (inst.Item(inst.Count - 1).DistanceTo(inst.Item(0)) > 0.1)
            {
                Point tempPtA = new PointClass();
                tempPtA.X = inst.Item(0).X - 0.0000001;
                tempPtA.Y = inst.Item(0).Y - 0.0000001;
                inst.Add(tempPtA);
            }
            extent.Parts.Add(inst);
            // The event uses tracking-layer symbol 8, and the index of the returned GeoEvent is
            // what FunRemoveTunLineByID uses later.
            GeoEvent pEvent = (GeoEvent)pMap.TrackingLayer.AddEvent(extent, 8);
            return pEvent;
        }

        /// <summary>
        /// 处理中线的自身交线
        /// </summary>
        /// <param name="MLine"></param>
        /// <returns></returns>
        private Line FunProcLineSelfInst(Line MLine,AxMap pMap)
        {
            Point InstPt = new PointClass();
            Points MPoint = (Points)MLine.Parts.Item(0);
            // Keys join the two vertex indexes as text, for example "01" and "12", and the list
            // orders them as strings.
            SortedList<string,Line> lines = new SortedList<string,Line>(0);//添加0.0001的偏差
            for (int i = 0; i < MPoint.Count-1; i++)
            {
                Line line = new LineClass();
                Points pts = new PointsClass();
                pts.Add(MPoint.Item(i));
                Point temPt = new PointClass();
                // Each segment ends 1e-7 short of the next vertex in X and Y, so neighbouring
                // segments do not share an exact endpoint.
                temPt.X = MPoint.Item(i + 1).X - 0.0000001;
                temPt.Y = MPoint.Item(i + 1).Y - 0.0000001;
                pts.Add(temPt);
                line.Parts.Add(pts);
                lines.Add(i.ToString() + (i + 1).ToString(), line);
            }
            for (int i = 0; i < lines.Count; i++)
            {
                Line templine = lines.Values[i];
                // Each segment is intersected with the next one, and the last segment with the
                // first.
                if ((i + 1 < lines.Count))
                    InstPt = (Point)templine.Intersect(lines.Values[i + 1], pMap.FullExtent);
                else
                    InstPt = (Point)templine.Intersect(lines.Values[0], pMap.FullExtent);
                if (InstPt != null)
                {
                    MLine.SetMeasuresAsLength();
                     for (int j = 0; j < MPoint.Count; j++)
                     {
                         if (MLine.ReturnMeasure(InstPt) < MLine.ReturnMeasure(MPoint.Item(j)))
                         {
                             MPoint.Insert(j, InstPt);
                             MLine.Parts.Add(MPoint);
                             j++;
                         }
                     }
                }
               
            }
            return MLine;
        }

        //最好是封闭的短线
        private Line FunGetTempLine(double k, Point MPt)
        {
            Line pLine = new LineClass();
            Point L_Temp = FunGetLTunPt(k, MPt);
            Point R_Temp = FunGetRTunPt(k, MPt);
            Points ptscol = new PointsClass();
            ptscol.Add(L_Temp);
            ptscol.Add(R_Temp);
            pLine.Parts.Add(ptscol);
            return pLine;
        }

        /// <summary>
        /// 获取地计右线上一点
        /// </summary>
        /// <param name="k"></param>
        /// <param name="MPoint"></param>
        /// <returns></returns>
        private Point FunGetRTunPt(double k, Point MPoint)
        {
            Point pt = new PointClass();
            double alpha = Math.Atan(k);
            pt.X = MPoint.X + (this.m_TunWid + 1) * Math.Sin(alpha) / 2;
            pt.Y = MPoint.Y - (this.m_TunWid + 1) * Math.Cos(alpha) / 2;
            return pt;
        }
        /// <summary>
        /// 获取地计左线上一点
        /// </summary>
        /// <param name="k"></param>
        /// <param name="MPoint"></param>
        /// <returns></returns>
        private Point FunGetLTunPt(double k, Point MPoint)
        {
            Point pt = new PointClass();
            double alpha = Math.Atan(k);
            pt.X = MPoint.X - (this.m_TunWid + 1) * Math.Sin(alpha) / 2;
            pt.Y = MPoint.Y + (this.m_TunWid + 1) * Math.Cos(alpha) / 2;
            return pt;
        }
    
    }



    #region 交集操作

    public partial class TunLinePlanformViewElement
    {
        /// <summary>
        /// 建立交集
        /// </summary>
        /// <param name="TunFeaCol"></param>

        /// <param name="pMap"></param>
        public void FunAddAllTunInsectProc(ref SortedList<int, IOIMSShape> TunFeaCol, ref AxMap pMap)
        {
            try
            {
                FunAddTunIntsectProc(ref TunFeaCol, ref pMap);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        //获取所有交集
        public void FunAddTunIntsectProc(ref SortedList<int, IOIMSShape> TunFeaCol, ref AxMap pMap)
        {
            try
            {
                // Tunnels are keyed by ObjID text, so pairs are visited in the string order of the
                // IDs; a duplicate ID makes Add throw, and that is rethrown below.
                SortedList<string, Line> EyeCol = new SortedList<string, Line>(0);
                for (int i = 0; i < TunFeaCol.Count; i++)
                {
                    FeaTunnl Tunel = (FeaTunnl)TunFeaCol.Values[i];
                    EyeCol.Add(Tunel.ObjID.ToString(), (Line)Tunel.Shape);
                }

                Line CurrLine = new LineClass();
                if (EyeCol.Count != 0 )
                {
                    for (int i = 0; i < EyeCol.Count; i++)
                    {
                        CurrLine = EyeCol.Values[i];
                     
                        // Starting j at i+1 visits each unordered pair once.
                        for (int j = i + 1; j < EyeCol.Count; j++)
                        {
                            Line TeamLine = EyeCol.Values[j];
                            // Returns, for each of the two IDs, the Z values of that line at the
                            // crossing points.
                            SortedList<string, SortedList<int, double>> tempinstPtCol = FunGetInstPtsZVal(CurrLine, EyeCol.Keys[i], TeamLine, EyeCol.Keys[j]);//交点值集合
                            // This is the overlap of the two outline bands, and it is null when
                            // the bands do not meet.
                            Polygon TempPolygon = (Polygon)this.FunCreateTunPoly(CurrLine, pMap).Intersect(this.FunCreateTunPoly(TeamLine,pMap), pMap.FullExtent);
                            if (TempPolygon != null)
                            {
                                for (int k = 0; k < TempPolygon.Parts.Count; k++)
                                {
                                    // Overlap part k is paired by position with the k-th Z entry
                                    // of each line.
                                    Points instPts = (Points)TempPolygon.Parts.Item(k);//求交面的边线坐标和Z值
                                    //获取z值
                                    double currZ = 0;//currz-当前中线Z值
                                    double refZ = 0;//refz-另一地计线z值
                                    // A Z list with no entry for part k leaves the value at 0, so
                                    // a pair without crossings is compared as 0 against 0 and falls
                                    // into the shared-area branch.
                                    if (tempinstPtCol[EyeCol.Keys[i]].Count > k)
                                        currZ = tempinstPtCol[EyeCol.Keys[i]].Values[k];//z值初值为0
                                    if (tempinstPtCol[EyeCol.Keys[j]].Count > k)
                                        refZ = tempinstPtCol[EyeCol.Keys[j]].Values[k];
                                    //获取消阴线---
                                    if ((Math.Abs(currZ - refZ) > 0.1) && (currZ > refZ))
                                        FunProcTunXiaoYin(instPts, EyeCol.Keys[i].ToString(), EyeCol.Keys[j].ToString(), TeamLine, k, pMap);
                                    else if ((Math.Abs(currZ - refZ) > 0.1) && (currZ < refZ))
                                        FunProcTunXiaoYin(instPts, EyeCol.Keys[j].ToString(), EyeCol.Keys[i].ToString(), CurrLine, k, pMap);
                                    //交集
                                    else if ((Math.Abs(currZ - refZ) < 0.1))
                                    {
                                        Polygon eintersect = new PolygonClass();
                                        eintersect.Parts.Add(instPts);
                                        //添加公共修饰区
                                        string ms = EyeCol.Keys[i] + "-" + EyeCol.Keys[j] + ":" + k;
                                        string ms2 = EyeCol.Keys[j] + "-" + EyeCol.Keys[i] + ":" + k;
                                        // Both key orders are checked, because
                                        // FunModiTunIntsectProc writes keys with the edited ID
                                        // first.
                                        if ((!m_IntsectAreaCol.ContainsKey(ms))&&(!m_IntsectAreaCol.ContainsKey(ms2)))
                                        {
                                            // The shared area is drawn with symbol 5; the
                                            // centerline pieces below use symbol 4.
                                            GeoEvent tempGeoEvU = pMap.TrackingLayer.AddEvent(eintersect, 5);
                                            m_IntsectAreaCol.Add(ms, tempGeoEvU);
                                        }
                                        //a部分
                                        Line CurrPa = (Line)CurrLine.Intersect(eintersect, pMap.FullExtent);
                                        if (CurrPa != null)
                                        {
                                            ms = EyeCol.Keys[i] + "-" + EyeCol.Keys[j] + ":" + k + "-" + EyeCol.Keys[i];//a
                                            ms2 = EyeCol.Keys[j] + "-" + EyeCol.Keys[i] + ":" + k + "-" + EyeCol.Keys[i];//c
                                            if ((!m_IntsectAreaCol.ContainsKey(ms))&&(!m_IntsectAreaCol.ContainsKey(ms2)))
                                            {
                                                GeoEvent tempGeoEvU = pMap.TrackingLayer.AddEvent(CurrPa, 4);
                                                m_IntsectAreaCol.Add(ms, tempGeoEvU);
                                            }
                                        }
                                        //b
                                        Line ForePa = (Line)TeamLine.Intersect(eintersect, pMap.FullExtent);
                                        if (ForePa != null)
                                        {
                                            ms = EyeCol.Keys[i] + "-" + EyeCol.Keys[j] + ":" + k + "-" + EyeCol.Keys[j];//b
                                            ms2 = EyeCol.Keys[j] + "-" + EyeCol.Keys[i] + ":" + k + "-" + EyeCol.Keys[j];//b
                                            if ((!m_IntsectAreaCol.ContainsKey(ms))&&(!m_IntsectAreaCol.ContainsKey(ms2)))
                                            {
                                                GeoEvent tempGeoEvU = pMap.TrackingLayer.AddEvent(ForePa, 4);
                                                m_IntsectAreaCol.Add(ms, tempGeoEvU);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The new exception keeps only the original message with a fixed suffix, and the
                // original is not attached as an inner exception.
                throw new Exception(ex.Message + "边线处理错误");
            }
        }

        /// <summary>
        /// Rebuilds every overlap mark involving EID, using CurrMLine as EID's shape and CurrRec to
        /// look up the other lines. Only tunnels that already had a mark with EID are checked
        /// again.
        /// </summary>
        public void FunModiTunIntsectProc(Line CurrMLine, string EID, Recordset CurrRec, ref AxMap pMap)
        {
            //-删除当前中线-=所有交集（修饰区）
            List<string> TunelList = new List<string>(0);
            // j moves forward only when nothing was removed, because Remove shifts the following
            // keys into slot j.
            for (int j = 0; j < this.m_IntsectAreaCol.Keys.Count; )
            {
                string str = "";
                string temp = this.m_IntsectAreaCol.Keys[j];
                // Matches a key whose ID pair before ":" holds EID as a whole ID; keys from every
                // add path carry the tunnel IDs joined by "-".
                if (FunKeyHasEID(temp, EID, out str))//如果该交集包含EID
                {
                    // The text before ":" is "idA-idB"; the ID that is not EID is the other
                    // tunnel's ID. For "7-12:0" with EID "7", this gives "12".
                    if (!TunelList.Contains(str))
                        TunelList.Add(str);//地计线面有ID
                    // XiaoYin and centerline-piece keys are removed here too, since their text
                    // before ":" is still "idA-idB".
                    pMap.TrackingLayer.RemoveEvent(this.m_IntsectAreaCol[temp].index);
                    this.m_IntsectAreaCol.Remove(temp);
                }
                else
                    j++;
            }
            //对每一条线求交集
            foreach (string OtherEID in TunelList)
            {
                Line TempLine = new LineClass();
                // The whole recordset is scanned and the last matching record wins; if no record
                // matches, TempLine stays an empty new LineClass.
                CurrRec.MoveFirst();
                while (!CurrRec.EOF)
                {
                    if (CurrRec.Fields.Item("ElementID").ValueAsString == OtherEID)
                        TempLine = (Line)CurrRec.Fields.Item("shape").Value;
                    CurrRec.MoveNext();
                }
                SortedList<string, SortedList<int, double>> tempinstPtCol = FunGetInstPtsZVal(CurrMLine, EID, TempLine, OtherEID);//交点值集合
                Polygon TempPolygon = (Polygon)this.FunCreateTunPoly(CurrMLine, pMap).Intersect(this.FunCreateTunPoly(TempLine, pMap), pMap.FullExtent);
                // A Z list with no entry for polygon part k gives 0 for it, as in
                // FunAddTunIntsectProc.
                for (int k = 0; TempPolygon != null && k < TempPolygon.Parts.Count; k++)
                {
                    Points instPts = (Points)TempPolygon.Parts.Item(k);//求交面的边线坐标和Z值
                    double tempcurrz = tempinstPtCol[EID].Count > k ? tempinstPtCol[EID].Values[k] : 0;
                    double temprefz = tempinstPtCol[OtherEID].Count > k ? tempinstPtCol[OtherEID].Values[k] : 0;
                    // There is no ContainsKey check here; the Adds rely on the removal pass having
                    // dropped every key with EID, and a key that is still present makes
                    // SortedList.Add throw.
                    if (Math.Abs(tempcurrz - temprefz) < 0.1)
                    {
                        Polygon eintersect = new PolygonClass();
                        eintersect.Parts.Add(instPts);
                        //添加公共修饰区
                        GeoEvent tempGeoEvU = pMap.TrackingLayer.AddEvent(eintersect, 5);
                        m_IntsectAreaCol.Add(EID + "-" + OtherEID + ":" + k, tempGeoEvU);
                        //b部分
                        Line fore = (Line)CurrMLine.Intersect(eintersect, pMap.FullExtent);
                        string ms = EID + "-" + OtherEID + ":" + k.ToString() + "-" + EID;
                        GeoEvent tempGeoEve = pMap.TrackingLayer.AddEvent(fore, 4);
                        m_IntsectAreaCol.Add(ms, tempGeoEve);
                        //c部分
                        ms = EID + "-" + OtherEID + ":" + k.ToString() + "-" + OtherEID;
                        Line c = (Line)TempLine.Intersect(eintersect, pMap.FullExtent);
                        GeoEvent tempGeoEv = pMap.TrackingLayer.AddEvent(c, 4);
                        m_IntsectAreaCol.Add(ms, tempGeoEv);
                    }
                    //获取z值
                    //获取消阴线---
                    else if ((Math.Abs(tempcurrz - temprefz) > 0.1) && (tempcurrz > temprefz))
                    {
                        FunProcTunXiaoYin(instPts, EID, OtherEID, TempLine, k, pMap);
                    }
                    else if ((Math.Abs(tempcurrz - temprefz) > 0.1) && (tempcurrz < temprefz))
                        FunProcTunXiaoYin(instPts, OtherEID, EID, CurrMLine, k, pMap);
                }
            }//end of 对每一条线求交集
        }

        /// <summary>
        /// The IDs are compared as whole strings, so "1" does not match "12". For "7-12:0-7" and
        /// EID "12", this returns true with other "7". A key without ":" or an ID containing "-"
        /// does not give exactly two pieces and is not matched.
        /// </summary>
        private static bool FunKeyHasEID(string key, string EID, out string other)
        {
            other = "";
            int idx = key.IndexOf(":");
            if (idx < 0) return false;
            string[] ids = key.Substring(0, idx).Split('-');
            if (ids.Length != 2) return false;
            if (ids[0] == EID) { other = ids[1]; return true; }
            if (ids[1] == EID) { other = ids[0]; return true; }
            return false;
        }

        public void FunDelTunInsectProc(string EID, AxMap pMap)
        {
            // After a removal, j-- cancels the j++ below, so the key that moved into slot j is
            // checked next.
            for (int j = 0; j < this.m_IntsectAreaCol.Count; )
            {
                string temp = this.m_IntsectAreaCol.Keys[j];
                string other;
                if (FunKeyHasEID(temp, EID, out other))//如果该交集包含EID
                {
                    pMap.TrackingLayer.RemoveEvent(this.m_IntsectAreaCol[temp].index);
                    this.m_IntsectAreaCol.Remove(temp);
                    j--;
                }
                j++;
            }//end 删除包含EID的并集
        }

        public void FunClearInsectTunProc(AxMap pMap)
        {
            //清除图元显示-------------------------
            try
            {
                // Only the table is emptied; afterwards the ContainsKey checks in the add paths
                // find nothing, so the next pass adds events for every overlap.
                if (this.m_IntsectAreaCol.Count != 0)
                {
                    this.m_IntsectAreaCol.Clear() ;
                }

            }
            catch (Exception ex)
            {
                // Only the message is carried over to the new exception.
                throw new Exception(ex.Message);
            }
        }

        //获取两线的交集和位置值
        private SortedList<string, SortedList<int, double>> FunGetInstPtsZVal(Line RefLine, string RefEID, Line anotherLine, string anthEID)
        {
            // Only the first part of each line supplies the vertices for Z interpolation.
            Points RefPts = (Points)RefLine.Parts.Item(0);
            Points anotherPts = (Points)anotherLine.Parts.Item(0);
            // Each list below gets at most one entry per crossing, keyed by the crossing's index.
            Points InstPts = RefLine.GetCrossings(anotherLine);
            SortedList<string, SortedList<int, double>> tempSortsort = new SortedList<string, SortedList<int, double>>(0);
            SortedList<int, double> tempUpZvalCol = new SortedList<int, double>(0);
            SortedList<int, double> tempDownZvalCol = new SortedList<int, double>(0);
            SortedList<string, double> tempStZvalCol = new SortedList<string, double>(0);
            for (int i = 0; i < InstPts.Count; i++)
            {
                // Measures become distances from the line's start, so the measure of a crossing
                // can be compared with the measures of the vertices.
                RefLine.SetMeasuresAsLength();
                for (int k = 0; k < RefPts.Count; k++)
                {
                    //搜索溶沟（ZValue=0和非0）相交位置处的Z值
                    double InstPtpostion = RefLine.ReturnMeasure(InstPts.Item(i));//当前交点的距离
                    double RPPtpostion = RefLine.ReturnMeasure(RefPts.Item(k));

                    // The first vertex lying farther along than the crossing ends the segment that
                    // holds it.
                    if (InstPtpostion < RPPtpostion)
                    {
                        double tempz = 0;
                        // When k is 0, the crossing measures before the first vertex and its Z
                        // stays 0.
                        if (k - 1 >= 0)
                        {
                            double RPtemppostion = RefLine.ReturnMeasure(RefPts.Item(k - 1));                       //当前点的前一点的距离
                            // Linear interpolation of Z between vertices k-1 and k.
                            // Measures 10 and 20, a crossing at 15, and Zs 2 and 6 give
                            // 2+4*(5/10)=4.
                            tempz = RefPts.Item(k - 1).Z + (RefPts.Item(k).Z - RefPts.Item(k - 1).Z) * (InstPtpostion - RPtemppostion) / (RPPtpostion - RPtemppostion);
                        }
                        // If no vertex lies beyond the crossing, crossing i gets no entry, so a
                        // list can be shorter than the crossing count; this is why callers check
                        // Count.
                        tempUpZvalCol.Add(i, tempz);
                        break;
                    }
                }

                // The same search is done along the other line, using that line's own measures.
                anotherLine.SetMeasuresAsLength();
                for (int k = 0; k < anotherPts.Count; k++)
                {
                    //搜索溶沟（ZValue=0和非0）相交位置处的Z值
                    double InstPtpostion2 = anotherLine.ReturnMeasure(InstPts.Item(i));
                    double RPPtpostion2 = anotherLine.ReturnMeasure(anotherPts.Item(k));
                    if (InstPtpostion2 < RPPtpostion2)
                    {
                        //搜索溶沟（ZValue=0和非0）相交位置处的Z值
                        double tempz = 0;
                        if (k - 1 >= 0)
                        {
                            double RPtemppostion = anotherLine.ReturnMeasure(anotherPts.Item(k - 1));                       //当前点的前一点的距离
                            tempz = anotherPts.Item(k - 1).Z + (anotherPts.Item(k).Z - anotherPts.Item(k - 1).Z) * (InstPtpostion2 - RPtemppostion) / (RPPtpostion2 - RPtemppostion);
                        }
                        tempDownZvalCol.Add(i, tempz);
                        break;
                    }
                }
            }
            // The two IDs are the keys, so equal IDs would make the second Add throw.
            tempSortsort.Add(RefEID, tempUpZvalCol);
            tempSortsort.Add(anthEID, tempDownZvalCol);
            return tempSortsort;
        }        
    }

    #endregion

    #region 消阴线
    public partial class TunLinePlanformViewElement
    {

        //处理消阴线 strUpEID-上层地计线ID strDownEID-下层地计线ID DownLine-下层地计线 InstPts-相交区域边线，areaidx-第k个相交区域
        private void FunProcTunXiaoYin(Points InstPts, string strUpEID, string strDownEID, Line DownLine, int areaidx, AxMap pMap)
        {
            // Closes the overlap boundary as in FunCreateTunLine, but with a 1e-11 offset; this
            // adds a point to the Points object passed in by the caller.
            if (InstPts.Item(InstPts.Count - 1).DistanceTo(InstPts.Item(0)) > 0.1)
            {
                Point temppt = new PointClass();
                temppt.X = InstPts.Item(0).X - 0.00000000001;
                temppt.Y = InstPts.Item(0).Y - 0.00000000001;
                InstPts.Add(temppt);
            }

            Line tempLin = new LineClass();
            tempLin.Parts.Add(InstPts);//地计线

            // The lower tunnel's outline is rebuilt, and only its first part is used as a line.
            Polygon leftTunpolygon = this.FunCreateTunPoly(DownLine,pMap);
            Line SeleTunelLine = new LineClass();

            SeleTunelLine.Parts.Add(leftTunpolygon.Parts.Item(0));
            // This intersects the lower outline with the overlap boundary, and the result is drawn
            // with symbol 6.
            Line xyl = (Line)SeleTunelLine.Intersect(tempLin, pMap.FullExtent);
            // The text before ":" is still "up-down", so FunKeyHasEID matches this key for either
            // tunnel; the " XiaoYin" suffix keeps it apart from the shared-area keys.
            string Key = strUpEID + "-" + strDownEID + ":" + areaidx + " XiaoYin";
            if (!this.m_IntsectAreaCol.ContainsKey(Key))
            {                
                GeoEvent tempGeoEve = pMap.TrackingLayer.AddEvent(xyl, 6);
                m_IntsectAreaCol.Add(Key, tempGeoEve);
            }

            Polygon xyintersectpolygon = new PolygonClass();
            xyintersectpolygon.Parts.Add(InstPts);
            // This is the part of the lower centerline inside the overlap, keyed with the lower ID
            // at the end and drawn with symbol 6 rather than 4.
            Line xyl2 = (Line)DownLine.Intersect(xyintersectpolygon, pMap.FullExtent);
            string Key2 = strUpEID + "-" + strDownEID + ":" + areaidx + "-" + strDownEID;
            if (!this.m_IntsectAreaCol.ContainsKey(Key2))
            {                
                GeoEvent tempGeoEve = pMap.TrackingLayer.AddEvent(xyl2, 6);
                m_IntsectAreaCol.Add(Key2, tempGeoEve);
            }
        }

        //处理中线合理性
        public void FunToFinishMLine(Line CurrMLine, AxMap pMap)
        {
            try
            {
                //防止重复
                if (this.m_GeoCurrMLine.ContainsKey("moveMLine"))
                {
                    // An index of -1 is treated as not on the layer, so only the table entry is
                    // removed.
                    if (this.m_GeoCurrMLine["moveMLine"].index != -1) pMap.TrackingLayer.RemoveEvent(this.m_GeoCurrMLine["moveMLine"].index);
                    this.m_GeoCurrMLine.Remove("moveMLine");
                }
                // A line with no parts returns with nothing drawn once any "moveMLine" event has
                // been removed.
                if (CurrMLine.Parts.Count > 0)
                {
                    Points inst = (Points)CurrMLine.Parts.Item(0);
                    // The first part is added to CurrMLine again, which changes the caller's line
                    // object before it is drawn.
                    CurrMLine.Parts.Add(inst);
                    if (!this.m_GeoCurrMLine.ContainsKey("ToFinishMLine"))
                    {
                        GeoEvent tempGeoEvC = pMap.TrackingLayer.AddEvent(CurrMLine, 4);
                        this.m_GeoCurrMLine.Add("ToFinishMLine", tempGeoEvC);
                    }
                    // This block always runs after the one above. It removes whatever
                    // "ToFinishMLine" event exists and adds a new one, so one event showing the
                    // current line is left.
                    if (this.m_GeoCurrMLine.ContainsKey("ToFinishMLine"))
                    {
                        if (this.m_GeoCurrMLine["ToFinishMLine"].index != -1) pMap.TrackingLayer.RemoveEvent(this.m_GeoCurrMLine["ToFinishMLine"].index);
                        this.m_GeoCurrMLine.Remove("ToFinishMLine");

                        GeoEvent tempGeoEvC = pMap.TrackingLayer.AddEvent(CurrMLine, 4);
                        this.m_GeoCurrMLine.Add("ToFinishMLine", tempGeoEvC);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure is replaced by an exception with a fixed message, and the original
                // error is not kept.
                throw new Exception("中线处理错误");
            }
        }
    }
    #endregion
}
