using System;

namespace IXVOTEC.OIMS.MetadataLib
{
    // Enum values are stored in int columns, shapefile fields and the web page's int parameters.
    // Members that are other names for one thing share a value.

    /// <summary>钻孔用途</summary>
    public enum EnumBoreUseType : int
    {
        // 预测 (forecast); the cycle bore groups are types 0 and 1.
        YuCe = 0, 预测 = 0, MethaneBore = 0,
        // 效检 (effect check); drawn with the forecast groups in the detail drawing.
        XiaoJian = 1, 效检 = 1, PreBore = 1, Drainage = 1,
        // 抽放 (gas drainage); regional measures.
        ChouFang = 2, 抽放 = 2, ExtractBore = 2, Extraction = 2, 瓦斯抽放钻孔 = 2, FVCBore = 2,
        // 排放 (release); local measures, the measure bores of the detail drawing.
        PaiFang = 3, 排放 = 3, ReleBore = 3, FDCBore = 3, Meal = 3,
        前探打钻 = 4, ForewardDetect = 4,
        Goaf = 5,
        ContraryPenetration = 6,
    }

    /// <summary>措施类型</summary>
    public enum EnumBoreMeaType : int
    {
        JieKouMianHang = 0,
        ChuoSiChaoQianKong = 1, One_QianPuKong = 1,
        ChuoSiDiBanKong = 2,
        ChuoSiHangBangSheJi = 3, One_HangBang = 3,
        ChuoSiHangBangYuBao = 4,
        JiejiemianChuosiKong = 5,
        JiejiemianDiBan = 6,
        FVC_BoreType_YuFang = 7,
        FVC_BoreType_FangDian = 8,
        // the two cross-measure types
        FVC_BoreType_ChuanCeng = 9, ChuanCengDoc = 9,
        FDC_UNDERROOF_BOREARRAY = 10, ChuanCengDocF = 10,
        FVC_BoreType_TaiJiao = 11,
        DrillCrem = 12,
        // bores placed from the tunnel midline / from the drill site
        Position = 13, 不隐蔽 = 13,
        Extend = 14, 隐蔽 = 14, Beam = 14,
        PositionFY = 15,
        ExtendFY = 16,
        ShuMeiCaiBeam = 17,
        WindSpeed = 18,
        ManMeal = 19,
        GasConcentration = 20,
        GasTension = 21,
        CPRatio = 22,
        GHRatio = 23,
        HuanFeng = 24,
    }

    /// <summary>视图类型</summary>
    public enum EnumDrawingViewType : int
    {
        // 平面图 (plan)
        Planform = 0, PlanformView = 0, Plan = 0, PlaneView = 0, 平面图 = 0, 主视图 = 0,
        enuTunlPlanView = 0, enumPlanView = 0, eDVTPlanform = 0, TunnelPlan = 0, pfView = 0, ePlanViewOl = 0,
        // 断面图 (cross-section, the loader's cut view)
        Cut = 1, TunnelLongitude = 1, NewCutView = 1, enuCutTunlView = 1, eDVTCutaway = 1, 截面视图 = 1,
        COALCUTLINEVIEW = 1, CutPlan = 1, Drill = 1, pcView = 1, EFrontView = 1,
        // 剖面图 (section along the tunnel)
        SectionView = 2, TunnelSection = 2, eDVTSection = 2, CutView = 2, 剖面图 = 2, 切眼剖面视图 = 2,
        SmView = 2, eSectionView = 2, ESplitView = 2,
        平剖面视图 = 3,
        溜槽位置剖面图 = 4,
        XDView = 5,
        SysView = 6,
        edvtBoreHoleSketchMap = 7,
        // the bore-group report's detail plan (beside the overall plan ePlanViewOl)
        ePlanViewCut = 8,
    }

    /// <summary>图件类型</summary>
    public enum EnumDrawingType : int
    {
        WorkFace = 0,
        Tunnl = 1,
        OTHER = 2,
        eFace = 3, eProfile = 4, eField = 5, eLog = 6, ePlanform = 7, eSection = 8, eTest = 9,
        IncDrillEH = 10, IncDrillSH = 11, IncDrillX = 12, IncDrillY = 13,
        SurvDrillXYPoint = 14, SurvDrillXZ = 15, SurvDrillYZ = 16,
    }

    /// <summary>图元类型</summary>
    public enum EnumOIMSElementType : int
    {
        None = 0,
        // 施工巷道 (tunnels)
        Tunnel = 1, enumTunnel = 1, TunLinePlanformTunnel = 1, ConstractTunnelPlanform = 1,
        // 设计巷道 (design tunnels)
        ProDesignRoadway = 2, DesignTunnelPlanform = 2,
        // 钻孔 (bores)
        Drill = 3, 钻孔设计图 = 3, 钻孔布置图 = 3,
        // 钻场 (drill sites)
        ZuanCh = 4, BoreFy = 4, IT_ZCWXW = 4, IT_ZCWXWVIEW = 4, enumBoreFyInfo = 4,
        // 采煤工作面 (coal face)
        Coalface = 5, CoalfacePlanform = 5, COALCUTVIEW = 5,
        GridLine = 6, GridLineInCutView = 6,
        CutView = 7,
        // 构造 (faults and other shapes)
        ShapeLayer = 8, Plan = 8,
    }

    /// <summary>工作面类型</summary>
    public enum EnumWorkFaceType : int
    {
        Null = -1,
        // 掘进工作面 (tunnelling face)
        DugFace = 0, TunnellingFace = 0, 掘进工作面 = 0, 巷道掘进工作面 = 0, DriveFace = 0, Footage = 0,
        DuGongMian = 0, WorkFaceTunnl = 0, Tunnel = 0, MTunnel = 0, Exploitation = 0, Plane = 0,
        ChouFeng = 0, CoalFaceInfo = 0,
        // 开切眼 (opening cut)
        OpeningWorkFace = 1, 开切眼 = 1,
        // 回采工作面 (coal face)
        CoalFace = 2, 回采工作面 = 2, 综采工作面 = 2, Mining = 2, Working = 2, GasChamber = 2,
        HuanFengYa = 2, DraftFace = 2,
        井下机电硐室 = 3,
        // 钻场 (drill chamber)
        enumZuanChuan = 4, WFT_ZF = 4,
        Development = 5,
        RetroDrift = 6,
        CODE_GZMLX = 7,
        Other = 9, Others = 9,
    }

    /// <summary>工作面状态</summary>
    public enum EnumWorkFaceState : int
    {
    }

    /// <summary>方位</summary>
    public enum EnumSide : int
    {
        不区分 = 0,
        Left = 1, 左 = 1, 左帮 = 1, eSLeft = 1,
        Right = 2, 右 = 2, 右帮 = 2, eSRight = 2, WZ_R = 2,
        上 = 3,
        下 = 4,
        中 = 5,
        机道 = 6,
        钻机 = 7,
        通风机牌坊1 = 8,
    }

    /// <summary>预测报告单类型 (SheetType column)</summary>
    public enum EnumOutburstSheetType : int
    {
        // the single sheet of a dug-face report is stored as type 1
        UnStealOutburstSheet = 1,
        UnStealBeltRecord = 2,
        UnStealBeltRecordMap = 3,
        OHeadSheet = 4,
        HeadSheet = 5,
        MidSheet = 6,
        FootSheet = 7,
    }

    /// <summary>图层字段 (ZipOIMSLayerFieldsName.GetLayerFieldName)</summary>
    public enum EnumShpLayerField : int
    {
        Shape = 0, ShapeField = 0, enumShape = 0, AreaShpFieldName = 0,
        DrawingID = 1, DrawingIndex = 1, enumDrawingID = 1,
        ElementShapeType = 2, SfrLineType = 2, enumShapeType = 2, EleShpType = 2,
        EleType = 3, enumEleType = 3, ElementType = 3,
    }

    /// <summary>措施地点</summary>
    public enum EnumMeaPosition : int
    {
        // 工作面 (at the face; the dug face's construction roadway)
        WorkFace = 0, WorkFacePos = 0, FM_DriveWay = 0,
        // 机巷 (machine roadway)
        MTunn = 1, MTunnel = 1, FM_Machine = 1,
        // 风巷 (wind roadway)
        FTunn = 2, WTunnel = 2, FM_Wind = 2,
        // 切眼 (cut hole)
        CutHole = 3, FM_SeamCer = 3,
        FM_UnderRoof = 4,
        TunnTable = 5,
        TunnelTun = 6,
        HSDisePos = 7,
        FSDisePos = 8,
        Top = 9,
        Bottom = 10,
    }

    /// <summary>几何类型</summary>
    public enum EnumOIMSShapeType : int
    {
        OIMSPoint = 0,
        OIMSLine = 1, LineZX = 1, Section = 1,
        OIMSPolygon = 2,
    }

    /// <summary>图元组成部分 (ShapeType field)</summary>
    public enum EnumOIMSElmentShapeType : int
    {
        Point = 0,
        线 = 1,
        Area = 2,
        enumTuLeft = 3,
        enumTuRight = 4,
        enumTuCenterMLine = 5,
        CELP = 6,
        CutView = 7,
    }

    /// <summary>巷道断面形状</summary>
    public enum EnumDugFaceCutType : int
    {
        Rect = 0, DFCT_ZJ = 0,
        Trap = 1,
        Young = 2,
    }

    /// <summary>绘图工具类型</summary>
    public enum EnumOIMSDrawingToolType : int
    {
        OIMSDrawingTool_Error = 0,
        CalBase = 1,
        CutLine = 2,
        MonDM_DrawingTool_DesignTunnl = 3,
        enumConstuctTunlTool = 4,
        drawingChuoSiDiBanKong = 5,
        钻孔 = 6,
        钻孔超前曲线 = 7,
    }

    /// <summary>捕捉类型</summary>
    public enum EnumSnapPointType : int
    {
        enumMouse = 0,
        PointSnap = 1,
        VertexSnap = 2,
        EdgeSnap = 3,
        EndSnap = 4,
    }

    /// <summary>跟踪层符号序号 (OIMSViewLoader.InitMapTrackLayerSysmbol)</summary>
    public enum EnumIconType : int
    {
        iPlanformReferenceYellowLine = 7,
        iPlanformReferenceRedLine = 9,
    }

    /// <summary>跟踪层选择符号序号</summary>
    public enum SymbPrepertyTen : int
    {
        // 空心点几何图元顶点
        Hollow = 5,
    }

    /// <summary>地图图层 (ZipOIMSLayerFieldsName.GetOIMSLayerName)</summary>
    public enum EnumOIMSLayer : int
    {
        钻孔布置图层 = 0,
    }

    /// <summary>数据常量</summary>
    public static class WFPDataType
    {
        /// <summary>无效日期: a time filter still holding it is not applied.</summary>
        public static readonly DateTime CErrorDate = new DateTime(1900, 1, 1);
    }
}
