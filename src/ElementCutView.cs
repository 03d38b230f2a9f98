/*
 * Base for cut-view drawing elements, holding the map control and, when one is given, a named
 * layer collection alongside what ElementView keeps. Derived elements such as DrillCutViewElement
 * override CopyElementCutViewToLayers to write their geometry into those layers.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.ProduceCode;
using IXVOTEC.OIMS.DataBase;
using System.Data.SqlClient;
using IXVOTEC.OIMS.BaseEnum;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.CommonApplication;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using ESRI.MapObjects2.Core;
namespace IXVOTEC.OIMS.Drawing
{
	public class ElementCutView : ElementView, IElementCutView
	{
		/// <summary>
		/// Null when the constructor without a layer collection is used.
		/// </summary>
		protected SortedList<string, MapLayer> m_LayerCol;
		protected AxMap m_Map;
		protected SortedList<int, object> m_CutViewMoFeatures = new SortedList<int, object>(0);
		/// <summary>
		/// Passes ID, type, view and new-element flag on to ElementView, and keeps the map for
		/// drawing.
		/// </summary>
		public ElementCutView(string strElementID,EnumOIMSElementType ElementType, IViewBase pViewBase, SortedList<string, MapLayer> LayerCol, ref AxMap pMap, bool isCreateNew)
			: base(strElementID, ElementType, pViewBase, isCreateNew)
		{
			this.m_LayerCol = LayerCol;
			this.m_Map = pMap;
		}
		public ElementCutView(string strElementID, EnumOIMSElementType ElementType, IViewBase pViewBase, ref AxMap pMap, bool isCreateNew)
			: base(strElementID, ElementType, pViewBase, isCreateNew)
		{
			this.m_Map = pMap;
		}
		public new SortedList<int, object> CutViewMoFeatures
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}
		public new SortedList<string, MapLayer> CutViewLayer
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}
		/// <summary>
		/// Overrides look layers up by name, for example "CutViewPolygon".
		/// </summary>
		public virtual void CopyElementCutViewToLayers(SortedList<string, MapLayer> Layers)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
