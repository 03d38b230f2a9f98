/*
 * Draws the bore records of one work face onto a map control. It reads them from SQL Server tables
 * and hands each record to a drawing tool, along with base X and Y values. UseFVCTool takes bore
 * use types and a date range, reads the operation log IDs in that range, and for each type draws
 * either bore groups per log or measurement records. The drawn collections are cached in
 * m_FVCInfoList and m_FVCMeaInfoList. UseTool reads the logs bounded by MinTime and MaxTime, draws
 * each log's bore groups and the measurements inside that log's time span, and caches the groups
 * in m_FVCInfoCol. Each query opens its own connection, and each cache is filled with Add and
 * never cleared here, so a key can be stored only once per instance.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections;
using ESRI.MapObjects2.Core;

using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 钻孔与抽放 顺序显示 支持多班画图
    /// </summary>
    public class DrawingToolFVCMulti
    {
        #region Fields
        private AxMap m_Map;
        private IWorkFace m_WorkFace;
        /// <summary>
        /// Replaced wholesale on each UseTool call by GetFVCCol's result, which is keyed by
        /// operation log ID.
        /// </summary>
        private SortedList<int, FVCManager> m_FVCMCol = new SortedList<int, FVCManager>(0);//抽放管理列表
        /// <summary>
        /// Filled only by UseTool, as log ID to (group ID to FVCInfo); the inner list is sorted by
        /// group ID, not by query order.
        /// </summary>
        private SortedList<int, SortedList<int, FVCInfo>> m_FVCInfoCol = new SortedList<int, SortedList<int, FVCInfo>>();//抽放列表
        /// <summary>
        /// Key: 抽放钻孔使用类型; Value: 钻孔集合(钻孔集合的key: operationlogID ; value : 钻孔集合list)
        /// </summary>
        private SortedList<EnumBoreUseType, SortedList<int, List<FVCInfo>>> m_FVCInfoList = new SortedList<EnumBoreUseType, SortedList<int, List<FVCInfo>>>();
        /// <summary>
        /// Filled only by UseFVCTool's Meal branch; the key is the use type the list was drawn for,
        /// not the measurement type it holds.
        /// </summary>
        private SortedList<EnumBoreUseType, List<FVCMeaInfo>> m_FVCMeaInfoList = new SortedList<EnumBoreUseType, List<FVCMeaInfo>>();
        /// <summary>
        /// 时间最大值
        /// </summary>
        private DateTime m_MaxTime = WFPDataType.CErrorDate;
        /// <summary>
        /// 时间最小值
        /// </summary>
        private DateTime m_MinTime = WFPDataType.CErrorDate;
        private bool m_IsDrawYuCe = true;
        private bool m_IsDrawXiaoJian = true;
        private bool m_IsDrawMeal = false;
        #endregion

        #region Properties
        /// <summary>
        /// Together with MinTime this bounds the logs UseTool reads, inclusive at both ends with
        /// the time of day kept; if either is left at WFPDataType.CErrorDate, GetFVCCol drops the
        /// date filter and reads every log of the face.
        /// </summary>
        public DateTime MaxTime
        {
            get { return m_MaxTime; }
            set { m_MaxTime = value; }
        }
        public DateTime MinTime
        {
            get { return m_MinTime; }
            set { m_MinTime = value; }
        }
        /// <summary>
        /// 当前抽放孔集合
        /// </summary>
        public SortedList<int, SortedList<int, FVCInfo>> ProFVCInfoList
        {
            get {

                return m_FVCInfoCol; 
            }
        }
        /// <summary>
        /// Returns the field itself, so callers see and can change the live cache that UseFVCTool
        /// fills.
        /// </summary>
        public SortedList<EnumBoreUseType, SortedList<int, List<FVCInfo>>> ProGetFVCInfoList
        {
            get { return m_FVCInfoList; }
        }
        public SortedList<EnumBoreUseType, List<FVCMeaInfo>> ProFVCMeaInfoList
        {
            get { return m_FVCMeaInfoList; }
        }
        #endregion

        #region Cons
        /// <summary>
        /// The map is taken by ref, but only its current reference is stored; assigning a new map
        /// to the caller's variable later does not reach this instance.
        /// </summary>
        public DrawingToolFVCMulti(IWorkFace pWorkFace, ref AxMap pMap)
        {
            try
            {
                m_WorkFace = pWorkFace;
                m_Map = pMap;
            }
            catch { }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 顺序画钻孔
        /// </summary>
        /// <param name="pBoreUseList">钻孔使用类型列表</param>
        /// <param name="pMaxTime"></param>
        /// <param name="pMinTime"></param>
        public void UseFVCTool(List<EnumBoreUseType> pBoreUseList, DateTime pMaxTime, DateTime pMinTime)
        {
            // One log query serves every requested type, so all bore types are drawn against the
            // same set of logs.
            List<int> _FVCOperLogList = FunGetFVCManageList(pMaxTime, pMinTime);
            for (int i = 0; i < pBoreUseList.Count; i++)
            {
                EnumBoreUseType _BoreUseType = pBoreUseList[i];
                // YuCe and Drainage share the bore-group path, Meal takes the measurement path,
                // and any other use type draws nothing.
                switch (_BoreUseType)
                {
                    case EnumBoreUseType.YuCe:
                    case EnumBoreUseType.Drainage:
                        {
                            SortedList<int, List<FVCInfo>> _FVCInfoList = new SortedList<int, List<FVCInfo>>();
                            _FVCInfoList = FunGetFVCInfoList(_FVCOperLogList, _BoreUseType);
                            // Drawing comes before caching, so an exception while drawing leaves
                            // the type uncached and escapes this method, which has no catch of its
                            // own.
                            if (!FunDrawFVCInfo(_FVCInfoList)) continue;
                            // SortedList.Add throws if this type is already cached, for example
                            // when it appears twice in pBoreUseList or on a second call with the
                            // same type.
                            m_FVCInfoList.Add(_BoreUseType, _FVCInfoList);
                        }
                        break;
                    case EnumBoreUseType.Meal:
                        {
                            List<FVCMeaInfo> _FVCMeaInfoList = new List<FVCMeaInfo>();
                            // Only one measurement type is read per call: ManMeal for a HuanFengYa
                            // face, WindSpeed for any other face type.
                            EnumBoreMeaType _MeaType = EnumBoreMeaType.WindSpeed;
                            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.HuanFengYa)
                                _MeaType = EnumBoreMeaType.ManMeal;
                            else _MeaType = EnumBoreMeaType.WindSpeed;
                            _FVCMeaInfoList = FunGetFVCMeaInfoList(_MeaType, pMaxTime, pMinTime);
                            if (!FunDrawFVCMeaInfo(_FVCMeaInfoList)) continue;
                            m_FVCMeaInfoList.Add(_BoreUseType, _FVCMeaInfoList);
                        }
                        break;
                    default:
                        break;
                }
            }

        }
        /// <summary>
        /// 画测量钻孔
        /// </summary>
        /// <param name="pFVCMeaListInfo">测量钻孔集合</param>
        /// <returns></returns>
        private bool FunDrawFVCMeaInfo(List<FVCMeaInfo> pFVCMeaListInfo)
        {
            // Each record starts again from these fixed values, so, unlike FunDrawFVCInfo, offsets
            // here do not accumulate from one record to the next.
            double _BaseX = 39516000;
            double _BaseY = 3712885;
            for (int i = 0; i < pFVCMeaListInfo.Count; i++)
            {
                FVCMeaInfo _FVCMeaInfo = pFVCMeaListInfo[i];
                IViewBase _ViewBase = _FVCMeaInfo.OIMSDrawing.GetView(EnumDrawingViewType.XDView);
                IOIMSDrawing _OIMSDrawing = _FVCMeaInfo.OIMSDrawing;
                // ManMeal raises the Y base by half the sum of the two tunnel totals of the log
                // named by CirLogID; with MTunTotalLenth 120 and WTunTotalLenth 80 the Y offset is
                // 100.
                if (_FVCMeaInfo.MeasureType == EnumBoreMeaType.ManMeal)
                {
                    FVCManager _FVCMManager = new FVCManager(_FVCMeaInfo.CirLogID, (WorkFaceBase)m_WorkFace);
                    DrawinToolChuoSiChaoqianKong _ChuoSiXiaoQian = new DrawinToolChuoSiChaoqianKong(ref _FVCMeaInfo, ref m_Map, _OIMSDrawing, _ViewBase);
                    _ChuoSiXiaoQian.ProBaseX = _BaseX;
                    _ChuoSiXiaoQian.ProBaseY = _BaseY + ((double)(_FVCMManager.MTunTotalLenth + _FVCMManager.WTunTotalLenth) / 2);
                    _ChuoSiXiaoQian.UseTool();
                }
                // WindSpeed shifts the X base by the log's TotalLength and keeps the Y base.
                if (_FVCMeaInfo.MeasureType == EnumBoreMeaType.WindSpeed)
                {
                    FVCManager _FVCMManager = new FVCManager(_FVCMeaInfo.CirLogID, (WorkFaceBase)m_WorkFace);
                    DrawinToolChuoSiChaoqianKong _ChuoSiXiaoQian = new DrawinToolChuoSiChaoqianKong(ref _FVCMeaInfo, ref m_Map, _OIMSDrawing, _ViewBase);
                    _ChuoSiXiaoQian.ProBaseX = _BaseX + ((double)_FVCMManager.TotalLength);
                    _ChuoSiXiaoQian.ProBaseY = _BaseY;
                    _ChuoSiXiaoQian.UseTool();
                }
                // The checks are independent ifs; HuanFeng is drawn at the unshifted base, and
                // types matching no branch, such as CPRatio or GHRatio, draw nothing.
                if (_FVCMeaInfo.MeasureType == EnumBoreMeaType.HuanFeng)
                {
                    DrawingToolChuoSiHangBangKong _ChuoSiHBK = new DrawingToolChuoSiHangBangKong(ref _FVCMeaInfo, _ViewBase, m_WorkFace, ref m_Map);
                    _ChuoSiHBK.ProBaseX = _BaseX;
                    _ChuoSiHBK.ProBaseY = _BaseY;
                    _ChuoSiHBK.UseTool();
                }
                if (_FVCMeaInfo.MeasureType == EnumBoreMeaType.GasConcentration || _FVCMeaInfo.MeasureType == EnumBoreMeaType.GasTension)
                {
                    DrawingToolChuoSiHangBangKong _ChuoSiHBK = new DrawingToolChuoSiHangBangKong(ref _FVCMeaInfo, _ViewBase, m_WorkFace, ref m_Map);
                    //顺序抽放开采工作面中,测量钻孔打在当天打钻前的工作面煤壁
                    _ChuoSiHBK.ProBaseX = _BaseX;
                    // A bore at TunnelTun is lifted by the face's furthest length up to its gauger
                    // day; any other position stays at the base Y.
                    if (_FVCMeaInfo.MeaPosition == EnumMeaPosition.TunnelTun)
                    {
                        _ChuoSiHBK.ProBaseY = _BaseY + FunGetWorkFaceMaxLenght(_FVCMeaInfo.GaugerDate);
                    }
                    else _ChuoSiHBK.ProBaseY = _BaseY;
                    _ChuoSiHBK.UseTool();
                }
            }
            return true;
        }
        /// <summary>
        /// 获取工作面最远距离
        /// </summary>
        /// <returns></returns>
        private double FunGetWorkFaceMaxLenght(DateTime pDateTime)
        {
            double _MaxLenGht = 0;
            string _WorkFaceName = "";
            string _sqlstate = "";
            // The date moves to the next midnight and the query uses <=, so every row of the
            // gauger day counts. For a gauger time of 14:00 on day D, rows up to and including
            // midnight at the start of D+1 are read.
            pDateTime = pDateTime.AddDays(1).Date;
            if (m_WorkFace.WorkFaceType == EnumWorkFaceType.HuanFengYa)
            {
                _WorkFaceName = MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.AirPath);
                // Each max is taken over its own column, so the two lengths may come from
                // different rows.
                _sqlstate = "Select max(TotalMLength),max(TotalWLength) From " + _WorkFaceName + " where CoalFaceID=@FaceID And CoalDate<=@Date";
            }
            else
            {
                _WorkFaceName = MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.Footpath);
                _sqlstate = "Select max(TotalLength) From " + _WorkFaceName + " Where DugFaceID=@FaceID And DugDate<=@Date";
            }
            // A failed query, no row, or a NULL column all leave the result at 0 for that value.
            try
            {
                using (SqlConnection _conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    _conn.Open();
                    SqlCommand _com = new SqlCommand(_sqlstate, _conn);
                    _com.Parameters.AddWithValue("@FaceID", m_WorkFace.WorkFaceCode);
                    _com.Parameters.AddWithValue("@Date", pDateTime);
                    SqlDataReader _reader = _com.ExecuteReader();
                    if (_reader.Read())
                    {
                        if (m_WorkFace.WorkFaceType == EnumWorkFaceType.HuanFengYa)
                        {
                            double _MLength = _reader.IsDBNull(0) ? 0 : _reader.GetDouble(0);
                            double _WLength = _reader.IsDBNull(1) ? 0 : _reader.GetDouble(1);
                            // Averages the two maxima; for 300 and 260 the result is 280.
                            _MaxLenGht = (_MLength + _WLength) / 2;
                        }
                        else
                        {
                            _MaxLenGht = _reader.IsDBNull(0) ? 0 : _reader.GetDouble(0);
                        } 
                    }
                    _conn.Close();
                }
            }
            catch
            { }
            return _MaxLenGht;
        }
        /// <summary>
        /// 获取measure list
        /// </summary>
        /// <param name="pBoreMeaType">测量钻孔类型</param>
        /// <param name="pMaxTime"></param>
        /// <param name="pMinTime"></param>
        /// <returns></returns>
        private List<FVCMeaInfo> FunGetFVCMeaInfoList(EnumBoreMeaType pBoreMeaType, DateTime pMaxTime, DateTime pMinTime)
        {
            // The list lives outside the try, so an error partway through reading returns the
            // records built before it rather than an empty list.
            List<FVCMeaInfo> _MeaInfoList = new List<FVCMeaInfo>();
            string _Condition = "";
            // Both bounds are cut to midnight. The upper bound is the next midnight, exclusive, so
            // rows stamped at any time on the max day stay inside the range.
            pMaxTime = pMaxTime.Date;
            pMinTime = pMinTime.Date;
            // When both dates fall on the same day, or are reversed, no date filter is added and
            // every record of this type for the face is returned.
            if (pMaxTime > pMinTime)
            {
                _Condition = " And GaugerDate>=@MinTime And GaugerDate<@MaxTime";
            }
            string _TabeleName = MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.TransLog);
            // The measurement type enters the SQL text as its integer value; the face and the
            // dates go in as parameters.
            string _sqlstate = "Select MeaGroupID From " + _TabeleName + " Where FaceID=@FaceID And MeaType=" + Convert.ToInt32(pBoreMeaType) + _Condition;
            try
            {
                using (SqlConnection _conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    _conn.Open();
                    SqlCommand _com = new SqlCommand(_sqlstate, _conn);
                    _com.Parameters.AddWithValue("@FaceID", m_WorkFace.WorkFaceCode);
                    if (_Condition != "")
                    {
                        _com.Parameters.AddWithValue("@MinTime", pMinTime);
                        _com.Parameters.AddWithValue("@MaxTime", pMaxTime.AddDays(1));
                    }
                    SqlDataReader _reader = _com.ExecuteReader();
                    while (_reader.Read())
                    {
                        int _MeaGroupID = Convert.ToInt32(_reader["MeaGroupID"].ToString());
                        // Each record gets the requested type, not a type read from the row;
                        // MeaGroupID goes through ToString, so a NULL becomes an empty string,
                        // fails conversion, and ends the read with the records built so far.
                        FVCMeaInfo _FVCMeaInfo = new FVCMeaInfo(m_WorkFace, pBoreMeaType, _MeaGroupID);
                        _MeaInfoList.Add(_FVCMeaInfo);
                    }
                }
            }
            catch { }
            return _MeaInfoList;
        }
        /// <summary>
        /// 画抽放钻孔
        /// </summary>
        /// <param name="pFVCInfoList">抽放钻孔集合</param>
        /// <returns></returns>
        private bool FunDrawFVCInfo(SortedList<int, List<FVCInfo>> pFVCInfoList)
        {
            double _BaseX = 39516000;
            double _BaseY = 3712885;
            // Logs are walked in ascending log ID order because the input is a SortedList,
            // whatever order the query returned them in.
            for (int i = 0; i < pFVCInfoList.Count; i++)
            {
                List<FVCInfo> _FVCInfoList = pFVCInfoList.Values[i];
                int _OperLogID = pFVCInfoList.Keys[i];

                FVCManager _FVCManager = new FVCManager(_OperLogID, (WorkFaceBase)m_WorkFace);
                // The base accumulates across logs. A HuanFengYa face adds half of each log's two
                // tunnel lengths to Y, and other faces add each log's DugLength to X; with
                // DugLength 5 then 3, the first log's bores sit 5 past the base and the second's 8
                // past it.
                if (m_WorkFace.WorkFaceType == EnumWorkFaceType.HuanFengYa)
                {
                    _BaseY += ((_FVCManager.MTunLength + _FVCManager.WTunLength) / 2);
                }
                else
                {
                    _BaseX += _FVCManager.DugLength;
                }
                // Every bore of one log is drawn at that log's shifted base, and a log with no
                // bores still shifts the base for later logs.
                for (int j = 0; j < _FVCInfoList.Count; j++)
                {
                    FVCInfo _FVCInfo = _FVCInfoList[j];
                    IViewBase _ViewBase = _FVCInfo.OIMSDrawing.GetView(EnumDrawingViewType.XDView);
                    DrawingToolDrill _ZuanKong = new DrawingToolDrill("", ref m_Map, _FVCInfo.OIMSDrawing, _ViewBase, ref _FVCInfo);

                    _ZuanKong.ProIsDrawBangXian = false;
                    _ZuanKong.ProBaseX = _BaseX;
                    _ZuanKong.ProBaseY = _BaseY;
                    _ZuanKong.UseTool();
                    
                }
            }
            return true;
        }
        /// <summary>
        /// 获取抽放列表
        /// </summary>
        /// <param name="pOperLogIDList"></param>
        /// <param name="pBoreUseType"></param>
        /// <returns></returns>
        private SortedList<int, List<FVCInfo>> FunGetFVCInfoList(List<int> pOperLogIDList, EnumBoreUseType pBoreUseType)
        {
            // Each log ID gets an entry even when it has no bores; a log ID repeated in the input
            // makes Add throw, which is not caught here.
            SortedList<int, List<FVCInfo>> _FVCList = new SortedList<int, List<FVCInfo>>();
            for (int i = 0; i < pOperLogIDList.Count; i++)
            {
                int _OperLogID = pOperLogIDList[i];
                List<FVCInfo> _FVCInfoList = FunGetFVCInfoList(_OperLogID, pBoreUseType);
                _FVCList.Add(_OperLogID, _FVCInfoList);
            }
            return _FVCList;
        }
        /// <summary>
        /// 获取钻孔信息集合
        /// </summary>
        /// <param name="pOperLogID">钻孔信息集合的key</param>
        /// <param name="pBoreUseType">抽放类型</param>
        /// <returns></returns>
        private List<FVCInfo> FunGetFVCInfoList(int pOperLogID, EnumBoreUseType pBoreUseType)
        {
            List<FVCInfo> _FVCInfoList = new List<FVCInfo>();
            string _TableName = MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.CirInfo);
            // The log ID and use type are concatenated into the SQL as integers, so only rows of
            // that one use type are returned.
            string _sqlstate = "Select GroupID From " + _TableName + " Where FaceID=@FaceID And OperationLogID=" + pOperLogID.ToString() + " And BoreUseType=" + Convert.ToInt32(pBoreUseType);

            try
            {
                using (SqlConnection _conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    _conn.Open();
                    SqlCommand _com = new SqlCommand(_sqlstate, _conn);
                    _com.Parameters.AddWithValue("@FaceID", m_WorkFace.WorkFaceCode);
                    SqlDataReader _reader = _com.ExecuteReader();
                    while (_reader.Read())
                    {
                        int _GroupID = Convert.ToInt32(_reader[0].ToString());
                        // A failure after some rows are read returns the bores built so far,
                        // because the list is declared outside the try.
                        FVCInfo _FVCInfo = new FVCInfo(_GroupID, pOperLogID, m_WorkFace);
                        _FVCInfoList.Add(_FVCInfo);
                    }
                    _conn.Close();
                }
            }
            catch { }
            return _FVCInfoList;
        }
        /// <summary>
        /// 获取作业日志列表
        /// </summary>
        /// <param name="pMaxTime"></param>
        /// <param name="pMinTime"></param>
        /// <returns></returns>
        private List<int> FunGetFVCManageList(DateTime pMaxTime, DateTime pMinTime)
        {
            pMinTime = pMinTime.Date;
            pMaxTime = pMaxTime.Date;
            string _Condition = "";
            // The range covers both days in full, the upper bound being the next midnight, and it
            // applies only when the max date is a later day than the min date. Equal or reversed
            // dates return every log for the face.
            if (pMaxTime > pMinTime)
            {
                _Condition = " And ProDate>=@MinTime And ProDate<@MaxTime";
            }
            // Declared outside the try, so a connection or conversion failure returns whatever IDs
            // were read before it, possibly none.
            List<int> _OperLogID = new List<int>();
            try
            {
                string _TableName = MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.FVCManage);
                string _sqlstate = "Select OperLogID From " + _TableName + " Where FaceID=@FaceID" + _Condition;
                using (SqlConnection _conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    _conn.Open();
                    SqlCommand _com = new SqlCommand(_sqlstate, _conn);
                    _com.Parameters.AddWithValue("@FaceID", m_WorkFace.WorkFaceCode);
                    if (_Condition != "")
                    {
                        _com.Parameters.AddWithValue("@MinTime", pMinTime);
                        _com.Parameters.AddWithValue("@MaxTime", pMaxTime.AddDays(1));
                    }
                    SqlDataReader _reader = _com.ExecuteReader();
                    while (_reader.Read())
                    {
                        int _OperLog = Convert.ToInt32(_reader[0].ToString());
                        _OperLogID.Add(_OperLog);
                    }
                    _conn.Close();
                }
            }
            catch { }
            return _OperLogID;
        }
        /// <summary>
        /// 时序显示抽放信息
        /// </summary>
        public void UseMeaTool()
        {

        }
        /// <summary>
        /// 显示所有频次的抽放钻孔
        /// </summary>
        public void UseTool()
        {
            // Every failure below is swallowed. If GetFVCCol returns null, the Count access throws
            // at once and nothing is drawn.
            try
            {
                m_FVCMCol = GetFVCCol();
                for (int i = 0; i < m_FVCMCol.Count; i++)
                {
                    FVCManager _Manage = m_FVCMCol[m_FVCMCol.Keys[i]];
                    int _OperLogID = m_FVCMCol.Keys[i];

                    List<int> _FVCInfoCol = GetFVCListColByOperLog(_OperLogID);

                    // The base is reset for each log rather than accumulated. A ChouFeng face adds
                    // TotalLength to X, and any other face adds half the two tunnel totals to Y;
                    // with 200 and 180 the Y offset is 190.
                    double _BaseX = 39516000;
                    double _BaseY = 3712885;
                    if (m_WorkFace.WorkFaceType == EnumWorkFaceType.ChouFeng)
                        _BaseX += _Manage.TotalLength;
                    else _BaseY += ((_Manage.MTunTotalLenth + _Manage.WTunTotalLenth) / 2);

                    SortedList<int, FVCInfo> _InfoOrder = new SortedList<int, FVCInfo>();
                    
                    for (int m = 0; m < _FVCInfoCol.Count; m++)
                    {
                        int _FVCInfoID = _FVCInfoCol[m];
                        FVCInfo _OneInfo = new FVCInfo(_FVCInfoID, _OperLogID, m_WorkFace);
                        // Keyed by group ID, so a group ID returned twice throws and, through the
                        // outer catch, stops all remaining logs.
                        _InfoOrder.Add(_FVCInfoID, _OneInfo);
                        IViewBase _ViewBase=_OneInfo.OIMSDrawing.GetView(EnumDrawingViewType.XDView);
                        DrawingToolDrill _ZuanKong = new DrawingToolDrill("", ref m_Map, _OneInfo.OIMSDrawing, _ViewBase, ref _OneInfo);
                        _ZuanKong.ProIsDrawBangXian = false;
                        _ZuanKong.ProBaseX = _BaseX;
                        _ZuanKong.ProBaseY = _BaseY;
                        _ZuanKong.UseTool();
                    }
                    // Add throws when this log is already cached, for example on a second UseTool
                    // call on the same instance, and the catch then ends the whole drawing run at
                    // this log.
                    m_FVCInfoCol.Add(_OperLogID, _InfoOrder);//添加到抽放列表中
                    // Measurements are selected by the log's own start and end times, both
                    // inclusive, and are drawn at the same base as that log's bores.
                    List<FVCMeaInfo> _MealList= GetMealColByOperLog(_Manage.OperTime, _Manage.OperEndTime, m_WorkFace);
                    for (int k = 0; k < _MealList.Count; k++)
                    {
                        FVCMeaInfo _OneInfo = _MealList[k];
                        IViewBase _ViewBase = _OneInfo.OIMSDrawing.GetView(EnumDrawingViewType.XDView);
                        IOIMSDrawing _OIMSDrawing = _OneInfo.OIMSDrawing;
                        // GasConcentration, CPRatio and HuanFeng use the HangBangKong tool, and
                        // ManMeal and WindSpeed use the ChaoqianKong tool; GasTension, GHRatio and
                        // any other type are skipped.
                        if (_OneInfo.MeasureType == EnumBoreMeaType.GasConcentration)
                        {
                            DrawingToolChuoSiHangBangKong _ChuoSiHBK = new DrawingToolChuoSiHangBangKong(ref _OneInfo, _ViewBase, m_WorkFace, ref m_Map);
                            _ChuoSiHBK.ProBaseX = _BaseX;
                            _ChuoSiHBK.ProBaseY = _BaseY;
                            _ChuoSiHBK.UseTool();
                        }
                        else if (_OneInfo.MeasureType == EnumBoreMeaType.ManMeal)
                        {
                            DrawinToolChuoSiChaoqianKong _ChuoSiXiaoQian = new DrawinToolChuoSiChaoqianKong(ref _OneInfo, ref m_Map, _OIMSDrawing, _ViewBase);
                            _ChuoSiXiaoQian.ProBaseX = _BaseX;
                            _ChuoSiXiaoQian.ProBaseY = _BaseY;
                            _ChuoSiXiaoQian.UseTool();
                        }
                        else if (_OneInfo.MeasureType == EnumBoreMeaType.CPRatio)
                        {
                            DrawingToolChuoSiHangBangKong _ChuoSiHBK = new DrawingToolChuoSiHangBangKong(ref _OneInfo, _ViewBase, m_WorkFace, ref m_Map);
                            _ChuoSiHBK.ProBaseX = _BaseX;
                            _ChuoSiHBK.ProBaseY = _BaseY;
                            _ChuoSiHBK.UseTool();
                        }
                        else if (_OneInfo.MeasureType == EnumBoreMeaType.WindSpeed)
                        {
                            DrawinToolChuoSiChaoqianKong _ChuoSiXiaoQian = new DrawinToolChuoSiChaoqianKong(ref _OneInfo, ref m_Map, _OIMSDrawing, _ViewBase);
                            _ChuoSiXiaoQian.ProBaseX = _BaseX;
                            _ChuoSiXiaoQian.ProBaseY = _BaseY;
                            _ChuoSiXiaoQian.UseTool();
                        }
                        else if (_OneInfo.MeasureType == EnumBoreMeaType.GasTension)
                        {
                            continue;
                        }
                        else if (_OneInfo.MeasureType == EnumBoreMeaType.GHRatio)
                        {
                            continue;
                        }
                        else if (_OneInfo.MeasureType == EnumBoreMeaType.HuanFeng)
                        {
                            DrawingToolChuoSiHangBangKong _ChuoSiHBK = new DrawingToolChuoSiHangBangKong(ref _OneInfo, _ViewBase, m_WorkFace, ref m_Map);
                            _ChuoSiHBK.ProBaseX = _BaseX;
                            _ChuoSiHBK.ProBaseY = _BaseY;
                            _ChuoSiHBK.UseTool();
                        }
                        else continue;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// FVCCol
        /// </summary>
        /// <returns>SortedList</returns>
        private SortedList<int, FVCManager> GetFVCCol()
        {
            try
            {
                SortedList<int, FVCManager> _ResultCol = new SortedList<int, FVCManager>(0);
                SqlConnection _Con = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                SqlCommand _Com = _Con.CreateCommand();
                SqlDataReader _Read;
                string _sqlstate = "";
                // The filter applies only when both bounds have been set away from CErrorDate;
                // BeginWorkDate is compared with times intact, inclusive at both ends.
                if (m_MaxTime != WFPDataType.CErrorDate && m_MinTime != WFPDataType.CErrorDate)
                {
                    _sqlstate = "SELECT * FROM " + MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.FVCManage) + " WHERE FaceID=@FaceID AND BeginWorkDate>=@MinTime AND BeginWorkDate<=@MaxTime";
                    _Com.Parameters.AddWithValue("@MinTime", m_MinTime);
                    _Com.Parameters.AddWithValue("@MaxTime", m_MaxTime);
                }
                else _sqlstate = "SELECT * FROM " + MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.FVCManage) + " WHERE FaceID=@FaceID";
                _Com.Parameters.AddWithValue("@FaceID", m_WorkFace.WorkFaceCode);

                using (_Con)
                {
                    _Com.CommandText = _sqlstate;
                    _Con.Open();
                    _Read = _Com.ExecuteReader();
                    while (_Read.Read())
                    {
                        // A direct cast, so the column must hold an int; any other SQL type
                        // throws, and the whole result becomes null.
                        int _T = (int)(_Read["OperLogID"]);
                        // Built from the face code here, whereas the drawing methods build
                        // FVCManager from the log ID and the work face object.
                        FVCManager _FVCMTemp = new FVCManager(_T, m_WorkFace.WorkFaceCode);
                        // A repeated OperLogID throws from Add, which also turns the whole result
                        // into null.
                        _ResultCol.Add(_T, _FVCMTemp);
                    }
                    _Con.Close();
                }
                return _ResultCol;
            }
            catch
            {
                // Null rather than an empty list, so the caller's Count access throws, and
                // UseTool's catch then draws nothing.
                return null;
            }
        }
        /// <summary>
        /// 备份Get抽放钻孔
        /// </summary>
        /// <param name="OperLogID">操作日志ID</param>
        /// <returns>List<int></returns>
        private List<int> GetFVCListColByOperLog(int OperLogID)
        {
            try
            {
                List<int> _ResultCol = new List<int>(0);
                SqlConnection _Con = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                SqlCommand _Com = _Con.CreateCommand();
                SqlDataReader _Read;
                // Only rows whose BoreUseType is 0 or 1 are read; the log ID is concatenated into
                // the text while the face goes in as a parameter.
                string _sqlstate = "SELECT GroupID FROM " + MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.CirInfo) + " WHERE FaceID=@FaceID AND OperationLogID=" + OperLogID + " And (BoreUseType=0 or BoreUseType=1)";
                _Com.Parameters.AddWithValue("@FaceID", m_WorkFace.WorkFaceCode);
                using (_Con)
                {
                    _Com.CommandText = _sqlstate;
                    _Con.Open();
                    _Read = _Com.ExecuteReader();
                    while (_Read.Read())
                    {
                        int _T = (int)(_Read["GroupID"]);
                        _ResultCol.Add(_T);
                    }
                    _Con.Close();
                }
                return _ResultCol;
            }
            catch
            {
                // An empty list on failure lets UseTool go on and cache an empty group set for
                // this log.
                return new List<int>(0);
            }
        }
        /// <summary>
        /// 测量钻孔
        /// </summary>
        /// <param name="MinTime"></param>
        /// <param name="MaxTime"></param>
        /// <param name="pWorkFace"></param>
        /// <returns></returns>
        private List<FVCMeaInfo> GetMealColByOperLog(DateTime MinTime, DateTime MaxTime, IWorkFace pWorkFace)
        {
            try
            {
                List<FVCMeaInfo> _ResultCol = new List<FVCMeaInfo>(0);
                SqlConnection _Con = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                SqlCommand _Com = _Con.CreateCommand();
                // Both time bounds are inclusive and compared with time of day intact; unlike
                // FunGetFVCMeaInfoList, every measurement type is read, and each row's own type is
                // kept.
                string _sqlstate = "SELECT * FROM " + MSRP.ZipName.ZipClassName.GetLayerFullName(MSRP.ZipName.EnumLayerName.TransLog) + " WHERE GaugerDate>=@MinTime AND GaugerDate<=@MaxTime AND FaceID=@FaceID";
                _Com.Parameters.AddWithValue("@MinTime", MinTime);
                _Com.Parameters.AddWithValue("@MaxTime", MaxTime);
                _Com.Parameters.AddWithValue("@FaceID", pWorkFace.WorkFaceCode);
                SqlDataReader _Read;
                int _ID;
                EnumBoreMeaType _MeaType;
                FVCMeaInfo _MeaInfo;
                using (_Con)
                {
                    _Com.CommandText = _sqlstate;
                    _Con.Open();
                    _Read = _Com.ExecuteReader();
                    while (_Read.Read())
                    {
                        _ID = (int)_Read["MeaGroupID"];
                        // Unboxed straight to the enum, so MeaType must come back as the enum's
                        // underlying type; anything else throws, and the method returns an empty
                        // list.
                        _MeaType = (EnumBoreMeaType)_Read["MeaType"];
                        _MeaInfo = new FVCMeaInfo(pWorkFace, _MeaType, _ID);
                        _ResultCol.Add(_MeaInfo);
                    }
                    _Con.Close();
                }
                return _ResultCol;
            }
            catch
            {
                return new List<FVCMeaInfo>(0);
            }
        }
        #endregion
    }
}
