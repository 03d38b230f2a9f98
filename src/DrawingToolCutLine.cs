/*
 * Split-line drawing tool built on DrawingBaseTool. It fixes the tool type to CutLine, records
 * whether a new element should be created on splitting, and marks itself as not conflicting with
 * other tools.
 */
using System.Windows.Forms;
using IXVOTEC.OIMS.Base;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.MSRP.ZipName;
using System.Data.SqlClient;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 剥煤与割煤立面的分割线工具
    /// </summary>
    class DrawingToolCutLine : DrawingBaseTool
    {
        private IElementView m_EleView;
        /// <summary>
        /// 分割时是否创建一个新的Element
        /// </summary>
        private bool m_IsCreateNew = false;

        public DrawingToolCutLine(ref AxMap pMap, IOIMSDrawing pDrawing, IViewBase pView, bool IsCreateNew)
            : base(ref pMap, pDrawing, pView, EnumOIMSDrawingToolType.CutLine)
        {
            m_IsCreateNew = IsCreateNew;
            // Clears the inherited flag, so IsToolConflict reports false for this tool.
            m_IsConflictWithOther = false;
        }

        public override void UseTool()
        {
            base.UseTool();
        }
    }
}
