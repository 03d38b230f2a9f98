/*
 * Sets up the drawing editor with the bore group's drawing and, only when the flag is set, also
 * hands the group itself to ProFVCInfo.
 */
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 钻孔参数: 一组钻孔的参数表和汇总表, 与钻孔图的预览
    /// </summary>
    public class CtlBorePare : CtlDrawingEditor
    {
        /// <param name="IsLoadBorePare">是否装入该组钻孔的参数表</param>
        public CtlBorePare(IWorkFace pWorkFace, FVCInfo pFVCInfo, bool IsLoadBorePare)
        {
            InitParameter(pWorkFace, pFVCInfo.OIMSDrawing);
            if (IsLoadBorePare)
                ProFVCInfo = pFVCInfo;
        }
    }
}
