/*
 * Represents a DuanCeng feature on the map, tied to a drawing and optionally to an object ID, with
 * its relation data read from the spatial relation table. Its one computation finds the construct
 * tunnel linked to the drawing's work face. It measures the distance from this feature's line to
 * that tunnel's first vertex, stores the result under DisToCut and returns it. It returns -1
 * whenever the distance cannot be found.
 */
using System;
using IXVOTEC.MSRP.ZipName;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 段层要素
    /// </summary>
    public class OIMSFeaDuanCeng : FeatureBase
    {
        public OIMSFeaDuanCeng(ref AxMap pMap, int ParaIntDrawingID, int ParaIntOID)
            : base(ParaIntDrawingID, ParaIntOID)
        {
            ProMap = pMap;
            // Both constructors set symbol index 50 and then load the table info. They differ only
            // in whether an object ID is passed to the base.
            m_SysmbolIndex = 50;
            SetProTableInfo();
        }

        public OIMSFeaDuanCeng(ref AxMap pMap, int ParaIntDrawingID)
            : base(ParaIntDrawingID)
        {
            ProMap = pMap;
            m_SysmbolIndex = 50;
            SetProTableInfo();
        }

        public override void SelectFeature()
        {
            base.SelectFeature();
        }

        private void SetProTableInfo()
        {
            // Any failure while setting the table name, the key fields or the field info is
            // swallowed. The feature is then left without relation info instead of failing
            // construction.
            try
            {

                this.ProRelationTableName = ZipClassName.GetLayerFullName(EnumLayerName.enumSpatialRelationTable);
                //设置外键
                FunSetKey("DrawingID", "ObjectID");
                //获取字段信息
                FunGetRelationInfo();
            }
            catch
            {
            }
        }

        public double FunCaculateToCutDis()
        {
            try
            {
                IOIMSDrawing pDrawing = new OIMSDrawing(this.m_DrawingID.ToString());
                IWorkFace pWKFace = new WorkFaceBase(pDrawing.WKFaceID);
                double pdDis = -1;
                // Only enumZuanChuan work faces continue. Any other type returns -1 before any
                // tunnel lookup.
                if (pWKFace.WorkFaceType == EnumWorkFaceType.enumZuanChuan)
                {
                    pWKFace = new OIMSDugFaceInfo(pDrawing.WKFaceID);
                }
                else
                {
                    return -1;
                }
                if (((OIMSDugFaceInfo)pWKFace).ConstructTunID == 0)
                {
                    // The catch below handles this throw, so an unset tunnel ID of 0 also ends as
                    // -1.
                    throw new Exception("尚未定义关联施工巷,计算到开口距离失败!");
                }
                else
                {
                    AxMap pMap = this.ProMap;
                    FeaTunnl pFea = new FeaTunnl(ref pMap, this.m_DrawingID, ((OIMSDugFaceInfo)pWKFace).ConstructTunID);
                    Line pLine=(Line)this.m_Shape;
                    Line pLineTun = (Line)pFea.Shape;
                    // The distance runs from the whole of this feature's line to the first point
                    // of the tunnel line's first part. For example, if the tunnel starts at (10,0)
                    // and this line runs from (0,0) to (0,5), the result is 10.
                    Point pStartPnt =((Points)pLineTun.Parts.Item(0)).Item(0);

                    pdDis =pLine.DistanceTo(pStartPnt);
                    this.m_ValueCol["DisToCut"]=pdDis;
                    return pdDis;
                }
            }
            catch
            {
                return -1;
            }
        }
    }
}
