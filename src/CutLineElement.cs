using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.GISCore;
using IXVOTEC.OIMS.GuiAnalysis;

using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
	/// <summary>
	/// 绘制切割线图元
	/// </summary>
	public class CutLineElement : ElementPlanformView
	{
		/// <summary>
		/// 基本构造器
		/// </summary>
		/// <param name="EleType">图元类型</param>
		/// <param name="pView">视图</param>
		/// <param name="pMap">地图控件</param>
		public CutLineElement(EnumOIMSElementType EleType, IViewBase pView, ref AxMap pMap)
			: base(EleType, pView, ref pMap)
		{

		}
	}
}
