/*
 * Gives a read-only view of a measure group's drill-site depth, width and height. Each getter
 * reads the owning FVCMeaInfo's property at the moment of the call, so edits to the owner show
 * through here without any copy or save.
 */
using System;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 测量措施的钻场尺寸（深、宽、高），随所属措施的值变化
    /// </summary>
    public class FVCMeaBoreFyInfo
    {
        private FVCMeaInfo m_MeaInfo;

        internal FVCMeaBoreFyInfo(FVCMeaInfo pMeaInfo)
        {
            m_MeaInfo = pMeaInfo;
        }

        /// <summary>
        /// 钻场深度
        /// </summary>
        public double BoreFyDepth
        {
            get { return m_MeaInfo.BoreFyDepth; }
        }

        /// <summary>
        /// 钻场宽度
        /// </summary>
        public double BoreFyWidth
        {
            get { return m_MeaInfo.BoreFyWidth; }
        }

        /// <summary>
        /// 钻场高度
        /// </summary>
        public double BoreFyHeight
        {
            get { return m_MeaInfo.BoreFyHeight; }
        }
    }
}
