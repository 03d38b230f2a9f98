namespace IXVOTEC.MSRP.ZipName
{
    /// <summary>
    /// 表名. A table is named after its EnumLayerName member; members that stand for one table
    /// give that table's name.
    /// </summary>
    public static class ZipClassName
    {
        public static string GetLayerFullName(EnumLayerName pLayer)
        {
            switch (pLayer)
            {
                // 钻孔表: one row per bore (Drill writes it, the drawings and inputs read it).
                case EnumLayerName.钻孔信息层:
                case EnumLayerName.钻孔数据:
                case EnumLayerName.OIMSDrilling:
                case EnumLayerName.工作面测量布置钻孔位置:
                case EnumLayerName.DrillSite:
                case EnumLayerName.剪切钻孔:
                    return "OIMSDrillBore";
                // 措施记录: measure groups (FVCMeaInfo).
                case EnumLayerName.CoalPlateFaceInfo:
                    return "TransLog";
                // 图件所属循环: drawing to operation log.
                case EnumLayerName.剪切信息数据:
                    return "RequestSurveyBoe";
                // 预测报告: the dug-face and coal-face reports share their tables.
                case EnumLayerName.e_UIOrderGeneralReport:
                    return "EOutburstDugGeneralInfo";
                case EnumLayerName.e_SaftyFVCReportSheet:
                    return "EOutburstDugSheet";
                case EnumLayerName.e_DraftSaftyFVC:
                    return "EOutburstDraftInfo";
                case EnumLayerName.e_DraftSaftyFVCSheet:
                    return "EOutburstDraftSheet";
                // 钻孔指标值: per bore and depth.
                case EnumLayerName.e_UIBorePointGuiData:
                case EnumLayerName.钻孔瓦斯指标数据:
                    return "EOutburstDugRoadValue";
                default:
                    return pLayer.ToString();
            }
        }
    }
}
