/*
 * Wraps a map control, a drawing and a view so the current map can be saved with the view.
 * SaveView exports the map to a fixed temporary file in the view's workspace, copies the map
 * extent into the view envelope, stores the exported image as the view preview and saves the view.
 * SaveViewTo only exports to a file name the caller gives.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using System.IO;
using System.Drawing;

namespace IXVOTEC.OIMS.Drawing
{
    public class CustomToolDrawingEdit
    {
        #region 类定义
        private AxMap m_Map;
        IOIMSDrawing m_Drawing;
        IViewBase m_ViewBase;
        IMessageChannel m_MessageChannel = null;

        /// <summary>
        /// 图层属性字典
        /// </summary>
        protected SortedList<string, MapLayer> m_LayerCol = new SortedList<string, MapLayer>(0);

        /// <summary>
        /// Returns the channel passed to SetCtlMessagChannel, or null until that method is called.
        /// </summary>
        public IMessageChannel MesxsageChannel
        {
            get { return m_MessageChannel; }
        }
        #endregion

        public CustomToolDrawingEdit(ref AxMap pMap, IOIMSDrawing pDrawing,IViewBase pView)
        {
            m_Map = pMap;
            m_Drawing = pDrawing;
            m_ViewBase = pView;

        }

        public void SaveView()
        {
            // The file name is appended to WorkSpacePath with no separator inserted, so the path
            // is used exactly as the view supplies it.
            string pPath = m_ViewBase.WorkSpacePath;
            string strSaveFileName = pPath + "TempViewPreView.bmp";
            if (File.Exists(strSaveFileName))
            {
                File.Delete(strSaveFileName);
            }
            // Any earlier file is deleted first so each export writes a new file; the export is
            // written in EMF format.
            m_Map.ExportMap(ExportMapConstants.moExportEMF, strSaveFileName, 1);
            //更新范围
            Image mImage = new Bitmap(strSaveFileName);
            ((ViewEnv)m_ViewBase.ViewEnvelope).MinX = m_Map.Extent.Left;
            ((ViewEnv)m_ViewBase.ViewEnvelope).MaxX = m_Map.Extent.Right;
            ((ViewEnv)m_ViewBase.ViewEnvelope).MinY = m_Map.Extent.Bottom;
            ((ViewEnv)m_ViewBase.ViewEnvelope).MaxY = m_Map.Extent.Top;
            //更新图像
            m_ViewBase.PreView = mImage;
            // Save runs before the image is disposed, so the preview image is still valid while
            // the view is saved.
            m_ViewBase.Save();

            mImage.Dispose();
        }

        /// <summary>
        /// Returns the full path of the exported file, or an empty string if deleting or exporting
        /// throws any exception.
        /// </summary>
        public string SaveViewTo(string strSaveFileName)
        {
            try
            {
                string pPath = m_ViewBase.WorkSpacePath;              
                string strSaveFilePath = pPath + strSaveFileName;
                if (File.Exists(strSaveFilePath))
                {
                    File.Delete(strSaveFilePath);
                }
                m_Map.ExportMap(ExportMapConstants.moExportEMF, strSaveFilePath, 1);
                return strSaveFilePath;
            }
            catch
            {
                return "";
            }
        }


        public void SetCtlMessagChannel( IMessageChannel pMessageChannel)
        {
            m_MessageChannel = pMessageChannel;
        }

        /// <summary>
        /// Keys the map's layers by name; SortedList.Add throws on a duplicate key, so two layers
        /// with the same name make this throw.
        /// </summary>
        private SortedList<string, MapLayer> GetMapLayers(ref AxMap pMap)
        {
            SortedList<string, MapLayer> LayerCol = new SortedList<string, MapLayer>(0);
            for (int i = 0; i < pMap.Layers.Count; ++i)
            {
                MapLayer pMapLayer = (MapLayer)pMap.Layers.Item(i);
                LayerCol.Add(pMapLayer.Name, pMapLayer);
            }
            return LayerCol;
        }
    }
}
