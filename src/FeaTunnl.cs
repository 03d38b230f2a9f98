/*
 * Stores two MapObjects lines on top of the geometry handling inherited from FeatureBase and binds
 * a map control when constructed; the lines are only kept and returned through their properties.
 */
using System.Windows.Forms;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    public class FeaTunnl : FeatureBase
    {
        //左直线
        private Line m_LeftLine;
        public Line ProLeftLine
        {
            get
            {
                return m_LeftLine;
            }
            set
            {
                m_LeftLine = value;
            }
        }

        //右直线
        private Line m_RightLine;
        public Line ProRightLine
        {
            get
            {
                return m_RightLine;
            }
            set
            {
                m_RightLine = value;
            }
        }

        //构造函数
        public FeaTunnl(ref AxMap pParaMap, int ParaIntDrawingID, int ParaintOID)
            : base(ParaIntDrawingID, ParaintOID)
        {
            // Going through ProMap rather than the field builds the geometry selector that drawing
            // and selecting need.
            this.ProMap = pParaMap;
        }

        public FeaTunnl(ref AxMap pParaMap, int ParaIntDrawingID)
            : base(ParaIntDrawingID)
        {
            this.ProMap = pParaMap;
        }
    }
}
