/*
 * Drawing tool for designed tunnels on an ESRI MapObjects map. UseTool builds a
 * DesignTunnlPlanformElement over all map layers, but only in a planform view. Selection, saving
 * and disposal then act on that element when it exists, and ControlDraw hands its center line to
 * TunLinePlanformViewElement to finish. In planform view, Save and DisposeTool also drive the
 * CtlVerticModify parameter control created in the constructor. Private helpers gather layers by
 * name, query the smallest EleID over SQL and redraw layers by index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.MetadataLib;
using IXVOTEC.OIMS.Base;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.OIMS.Drawing
{
    public class DrawingToolDesignTunnl : DrawingBaseTool
    {
        /// <summary>
        /// Stays null unless UseTool ran in planform view, which is why the selection, save and
        /// dispose overrides test it.
        /// </summary>
        private IElementView m_ElementView;
        private CtlVerticModify m_CtlVerticModify;
        private bool m_IsCreateNew=true;
        private string m_strEleID="";
        public DrawingToolDesignTunnl(string strEleID,ref ESRI.MapObjects2.Core.AxMap pMap, IOIMSDrawing pDrawing, IViewBase pView,bool IsCreateNew)
            : base(ref pMap, pDrawing, pView, EnumOIMSDrawingToolType.MonDM_DrawingTool_DesignTunnl)
        {
            // Built once here, so GetParameterControl hands back this same instance on every call.
            m_CtlVerticModify = new CtlVerticModify();
            m_IsCreateNew = IsCreateNew;
            m_strEleID = strEleID;
        }
        public override void UseTool()
        {
            // Every map layer is gathered by name for the element to draw into; see
            // GetTunnlDrawingLayer for what a repeated name does.
            SortedList<string,MapLayer> m_TunlLayerList = GetTunnlDrawingLayer();
            // m_ElementView is set only in planform view. The later methods that use it check it
            // for null.
            if (m_View.DrawingViewType == EnumDrawingViewType.PlanformView)
            {
                m_ElementView = new DesignTunnlPlanformElement(-1, m_View, m_TunlLayerList, ref m_Map,m_IsCreateNew);
                EleVieProp = m_ElementView;
            }
        }
        public override void ControlDraw()
        {
            // The cast needs the planform element that UseTool creates; outside planform view
            // m_ElementView is null and CenterLine cannot be read.
            Line tmpLine=((DesignTunnlPlanformElement)(m_ElementView)).CenterLine;
            TunLinePlanformViewElement.Instance.FunToFinishMLine(tmpLine, m_Map);
        }
        public override void SetDrawingSelected()
        {
            if (m_ElementView != null)
            {
                m_ElementView.SelectThis();
            }
        }
        public override void ClearSelected()
        {
            if (m_ElementView != null)
            {
                m_ElementView.ClearSelect();
            }
        }
        public override void Save()
        {
            // Order: the parameter info is saved first, then its feature edit through ProEditFea,
            // then the element. Outside planform view only the element is saved, and only if one
            // exists.
            if (m_View.DrawingViewType == EnumDrawingViewType.PlanformView)
            {
                ((CtlVerticModify)(this.ParameterControl)).SaveInfo();
                ((CtlVerticModify)(this.ParameterControl)).ProEditFea.Save();
            }
            if (m_ElementView != null)
                m_ElementView.Save();
        }
        public override void DisposeTool()
        {
            if (m_View.DrawingViewType == EnumDrawingViewType.PlanformView)
                ((CtlVerticModify)(this.ParameterControl)).ClearSelectting();
            if (m_ElementView != null)
            {
                // The flag is copied before DisposeObj so the element's disposal sees whether the
                // selection should remain.
                m_ElementView.IsRemainSele = IsRemainSele;
                m_ElementView.DisposeObj();
            }
        }
        protected override Control GetParameterControl()
        {
            try
            {
                // Reading CenterLine casts m_ElementView to the planform element, so this throws
                // when UseTool created none. Both branches return the control built in the
                // constructor.
                if (((Line)((DesignTunnlPlanformElement)m_ElementView).CenterLine).Parts.Count > 0)
                {
                    Points tmpPnts = (Points)((Line)((DesignTunnlPlanformElement)m_ElementView).CenterLine).Parts.Item(0);
                    return m_CtlVerticModify;
                }
                else
                {
                    return m_CtlVerticModify;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        private SortedList<string,MapLayer> GetTunnlDrawingLayer()
        {
            // Keyed by layer name, so keys come back in name order, not map order. SortedList.Add
            // throws ArgumentException on a repeated key, so two layers with the same name make
            // this method throw.
            SortedList<string,MapLayer> maplayerlist = new SortedList<string,MapLayer>(0);
            for (int i = 0; i < m_Map.Layers.Count; i++)
            {
                MapLayer pmaplayer = (MapLayer)m_Map.Layers.Item(i);
                maplayerlist.Add(pmaplayer.Name,pmaplayer);
            }
            return maplayerlist;
        }
        private int GetNewDesignTunnlID()
        {
            try
            {
                // ORDER BY EleID without DESC sorts ascending, so TOP 1 yields the smallest EleID.
                // An empty table gives a null scalar whose int cast throws; that and any
                // connection error return -1.
                SqlConnection conn = new SqlConnection(MSRP.SystemConfig.MSRPBaseConfig.Instance.MSRPSdeDBConnString);
                SqlCommand comm = conn.CreateCommand();
                string strsql = "SELECT TOP 1 EleID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.DS_GDS_1_4_TunnelDesign) +
                    " ORDER BY EleID";
                int newid = 0;
                using (conn)
                {
                    comm.CommandText = strsql;
                    conn.Open();
                    newid = (int)comm.ExecuteScalar();
                    conn.Close();
                }
                return newid;
            }
            catch
            {
                return -1;
            }
        }
        private void RefreshMap()
        {
            try
            {
                // Select gives the map control focus before each layer is redrawn over its own
                // extent. Convert.ToInt16 caps indexes at 32767, and any exception silently stops
                // the remaining refreshes.
                m_Map.Select();
                for (int n = 0; n < m_Map.Layers.Count; n++)
                {
                    MapLayer TempLayer = (MapLayer)m_Map.Layers.Item(n);
                    m_Map.RefreshLayer(Convert.ToInt16(n), TempLayer.Extent);
                }
            }
            catch
            {
            }
        }
        private void RefreshLayer(MapLayer pLayer)
        {
            try
            {
                for (int i = 0; i < m_Map.Layers.Count; i++)
                {
                    MapLayer pmaplayer = (MapLayer)m_Map.Layers.Item(i);
                    // Matches by name rather than by reference, so every layer sharing pLayer's
                    // name is redrawn.
                    if (pmaplayer.Name == pLayer.Name)
                    {
                        m_Map.RefreshLayer(Convert.ToInt16(i), pmaplayer.Extent);
                    }
                }
            }
            catch
            { }
        }
    }
}
