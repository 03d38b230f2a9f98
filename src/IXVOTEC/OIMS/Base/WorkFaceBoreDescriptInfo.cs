/*
 * Two holders of a bore's maximum K1 and S values share one interface. The dug-face holder starts
 * at zero and is filled through its setters, while the coal-face holder takes both values in its
 * constructor. Both expose the values as read-write properties.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 工作面钻孔描述信息接口：钻孔的K1、S最大值
    /// </summary>
    public interface IWorkFaceBoreDescriptInfo
    {
        double CalcMaxK1 { get; set; }
        double CalcMaxS { get; set; }
    }

    /// <summary>
    /// 掘进工作面钻孔描述信息
    /// </summary>
    public class OIMSDugFaceBoreDescriptInfo : IWorkFaceBoreDescriptInfo
    {
        /// <summary>
        /// Both values read as 0 until a setter runs.
        /// </summary>
        private double m_CalcMaxK1 = 0;
        private double m_CalcMaxS = 0;

        public double CalcMaxK1
        {
            get { return m_CalcMaxK1; }
            set { m_CalcMaxK1 = value; }
        }

        public double CalcMaxS
        {
            get { return m_CalcMaxS; }
            set { m_CalcMaxS = value; }
        }
    }

    /// <summary>
    /// 回采工作面钻孔描述信息：某工作面某钻孔在某时刻计算的K1、S最大值
    /// </summary>
    public class OIMSCoalFaceBoreDescriptInfo : IWorkFaceBoreDescriptInfo
    {
        private double m_CalcMaxK1;
        private double m_CalcMaxS;

        public OIMSCoalFaceBoreDescriptInfo(IWorkFace pWorkFace, SortedList<int, IDrill> DrillList, EnumBoreUseType BoreUseType, DateTime RecordTime, double MaxK1, double MaxS)
        {
            // The two maxima come straight from the arguments, and the setters can replace them
            // afterwards.
            m_CalcMaxK1 = MaxK1;
            m_CalcMaxS = MaxS;
        }

        public double CalcMaxK1
        {
            get { return m_CalcMaxK1; }
            set { m_CalcMaxK1 = value; }
        }

        public double CalcMaxS
        {
            get { return m_CalcMaxS; }
            set { m_CalcMaxS = value; }
        }
    }
}
