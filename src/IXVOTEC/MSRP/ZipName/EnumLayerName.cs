namespace IXVOTEC.MSRP.ZipName
{
    /// <summary>
    /// 数据表(图层)名称. ZipClassName.GetLayerFullName gives the table of each member.
    /// </summary>
    public enum EnumLayerName : int
    {
        // 钻孔 (bores)
        OIMSDrillBore,
        钻孔信息层,
        钻孔数据,
        OIMSDrilling,
        工作面测量布置钻孔位置,
        DrillSite,
        剪切钻孔,
        // 循环, 钻孔组, 措施 (cycles, bore groups, measures)
        FVCManage,
        CirInfo,
        TransLog,
        CoalPlateFaceInfo,
        RequestSurveyBoe,
        剪切信息数据,
        // 进尺 (face advance)
        AirPath,
        Footpath,
        DS_GDS_1_4_TunnelDesign,
        // 预测报告 (forecast reports)
        EOutburstDugGeneralInfo,
        e_UIOrderGeneralReport,
        EOutburstDugSheet,
        e_SaftyFVCReportSheet,
        EOutburstDraftInfo,
        e_DraftSaftyFVC,
        EOutburstDraftSheet,
        e_DraftSaftyFVCSheet,
        EOutburstDugRoadValue,
        e_UIBorePointGuiData,
        钻孔瓦斯指标数据,
        e_UIGuiData,
        e_UIBoreGuiData,
        VALL_OutburstSheet,
        VALL_OutburstDetailSheet,
        VALL_OutburstSheetDraft,
        VALL_OutburstDetailDraft,
        VALL_OutSetTemplet,
        UserDefine,
        enumSpatialRelationTable,
        // 工作面, 指标, 图件 (tables of the Base classes)
        WorkFace,
        WorkFaceBottomTunnel,
        Gui,
        WorkFaceGui,
        WorkFaceGuiAlert,
        WorkClass,
        FVCMultiImage,
        TunnelProfile,
        Shape,
        Drawing,
        DrawingView,
    }
}
