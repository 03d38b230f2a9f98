namespace IXVOTEC.OIMS.MetadataLib
{
    /// <summary>
    /// 图层字段名: the field and layer names of the map workspace's shapefile layers.
    /// </summary>
    public class ZipOIMSLayerFieldsName
    {
        private static readonly ZipOIMSLayerFieldsName m_Instance = new ZipOIMSLayerFieldsName();

        private ZipOIMSLayerFieldsName() { }

        public static ZipOIMSLayerFieldsName Instance
        {
            get { return m_Instance; }
        }

        public string GetLayerFieldName(EnumShpLayerField pField)
        {
            switch (pField)
            {
                case EnumShpLayerField.Shape:
                    return "Shape";
                case EnumShpLayerField.DrawingID:
                    return "DrawingID";
                case EnumShpLayerField.ElementShapeType:
                    return "ShapeType";
                default:
                    return "EleType";
            }
        }

        public static string GetOIMSLayerName(EnumOIMSLayer pLayer)
        {
            // 钻孔布置图层: bore lines share the plan-view line layer with the tunnels.
            return "PlanformViewLine";
        }
    }
}
