/*
 * A user control that hosts a MapObjects map, loads a view's layers and drawing shapes into it,
 * and adds editing toolstrips and a parameter panel around it. InitParameter is the entry point.
 * It stores the drawing and view and builds a WorkFaceBase from the view's work face id. It then
 * calls LoadLayersToMap to fill the map and m_LayerCol, InitMap to set tracking symbols, extent
 * and rotation and to draw cut or planform content, and InitControl to build the parameter tabs
 * and toolstrips. All loaders and drawing tools share m_AxMap, m_View, m_Drawing, m_WorkFace and
 * m_LayerCol. The FVC drill methods therefore need InitParameter to have run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IXVOTEC.OIMS.Drawing
{
    public class OIMSViewLoader : System.Windows.Forms.UserControl, IOIMSViewLoader
    {

        /// <summary>
        /// The current view. InitParameter sets it and SetContent replaces it; InitControl, InitMap
        /// and the drill tools all read it.
        /// </summary>
        private IXVOTEC.OIMS.Base.IViewBase m_View;
        /// <summary>
        /// Set only by InitParameter. strDrawingID and DrawingType dereference it, so they throw
        /// until InitParameter has run.
        /// </summary>
        private IXVOTEC.OIMS.Base.IOIMSDrawing m_Drawing;

        /// <summary>
        /// Only stored and returned through MessageChannel in this class.
        /// </summary>
        private IXVOTEC.OIMS.Base.IMessageChannel m_MessageChannel;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripContainer tscDrawingEdit;
        private System.Windows.Forms.SplitContainer spcContent;
        private System.Windows.Forms.TableLayoutPanel tbpContent;
        private System.Windows.Forms.Button btnParaModify;
        /// <summary>
        /// The designer-created map in the table layout. m_AxMap normally refers to this same
        /// instance.
        /// </summary>
        private ESRI.MapObjects2.Core.AxMap OIMSMap;
        private System.Windows.Forms.Label lblCoordinate;


        public bool IsLoadDefaultDrawing
        {
            get { return m_IsLoadDefaultDrawing; }
            set { m_IsLoadDefaultDrawing = value; }
        }

        /// <summary>
        /// InitControl sets this to the parameter TabControl for planform Tunnl or WorkFace views
        /// and passes it to LoadParameterControl; it stays null for other views unless a caller
        /// sets it.
        /// </summary>
        public System.Windows.Forms.Control ProUserControl
        {
            get { return m_CurrentUserControl; }
            set { m_CurrentUserControl = value; }
        }

        public IXVOTEC.OIMS.Base.IViewBase ProView
        {
            get { return m_View; }
        }

        /// <summary>
        /// The map that every loader, tool and static helper here works on. The constructor and
        /// InitParameter point it at OIMSMap. A reference set through OIMSMapControl lasts only
        /// until the next InitParameter, which points it back at OIMSMap.
        /// </summary>
        private ESRI.MapObjects2.Core.AxMap m_AxMap;

        /// <summary>
        /// Built in InitParameter from pView.WorkFaceID. InitMap reads its WorkFaceType to pick the
        /// cut-view branch, and the drill tools receive it.
        /// </summary>
        private IXVOTEC.OIMS.Base.IWorkFace m_WorkFace;
        private Control m_CurrentUserControl = null;

        private bool m_IsLoadDefaultDrawing = true;
        /// <summary>
        /// Layers keyed by MapLayer.Name. The list is cleared and refilled rather than replaced, so
        /// the instance handed out by LayerCol stays current. SortedList.Add throws on a duplicate
        /// key, so two datasets giving the same layer name abort the load.
        /// </summary>
        private System.Collections.Generic.SortedList<string, ESRI.MapObjects2.Core.MapLayer> m_LayerCol = new System.Collections.Generic.SortedList<string, ESRI.MapObjects2.Core.MapLayer>(0);

        /// <summary>
        /// InitializeComponent must run first, because OIMSMap is null before it and the
        /// MouseMoveEvent hookup needs it.
        /// </summary>
        public OIMSViewLoader()
        {
            InitializeComponent();

            m_AxMap = this.OIMSMap;
            m_AxMap.MouseMoveEvent += new ESRI.MapObjects2.Core.MouseMoveEventHandler(Map_MouseMoveEvent);
        }

        /// <summary>
        /// Converts the mouse pixel position to map units with ToMapPoint, which follows the
        /// current extent and rotation, and shows it in lblCoordinate. The format "##0.00#" keeps
        /// two or three decimals: 1234.5 becomes "1234.50" and 0.1234 becomes "0.123". Any
        /// exception is swallowed, so the label keeps its last text.
        /// </summary>
        private void Map_MouseMoveEvent(object sender, ESRI.MapObjects2.Core.MouseMoveEventArgs e)
        {

            try
            {
                ESRI.MapObjects2.Core.Point pPoint = m_AxMap.ToMapPoint(e.x, e.y);

                this.lblCoordinate.Text = "X:" + pPoint.X.ToString("##0.00#") + "  Y:" + pPoint.Y.ToString("##0.00#");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the full setup in a fixed order: store state, collapse the parameter panel, clear
        /// tracking events, load layers, InitMap, refresh, then InitControl. Layers must come
        /// before InitMap, because its cut and planform loaders draw with m_LayerCol on the filled
        /// map.
        /// </summary>
        public void InitParameter(IXVOTEC.OIMS.Base.IOIMSDrawing pDrawing, IXVOTEC.OIMS.Base.IViewBase pView)
        {
            try
            {
                m_Drawing = pDrawing;
                m_View = pView;
                m_AxMap = OIMSMap;
                IXVOTEC.OIMS.Base.WorkFaceBase pWorkClass = new IXVOTEC.OIMS.Base.WorkFaceBase(pView.WorkFaceID);
                m_WorkFace = pWorkClass;

                // Hides the bottom parameter panel so the map takes the full height. btnParaModify
                // toggles it back.
                this.spcContent.Panel2Collapsed = true;
                // Drops tracking-layer graphics left from an earlier load before new content is
                // drawn.
                this.OIMSMap.TrackingLayer.ClearEvents();

                LoadLayersToMap(ref OIMSMap, pView);
                InitMap(m_View, ref OIMSMap);

                this.OIMSMap.Refresh();

                // Comes last so that the SaveView call inside InitControl records the extent and
                // rotation InitMap has just set.
                InitControl();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 加载图层到每个视图中
        /// </summary>
        /// <param name="pMap"></param>
        /// <param name="pView"></param>
        private void LoadLayersToMap(ref ESRI.MapObjects2.Core.AxMap pMap, IXVOTEC.OIMS.Base.IViewBase pView)
        {
            // Empties the map and m_LayerCol first, so repeated calls such as SetContent do not
            // stack layers. Each key of pView.LayersPath is treated as a dataset name in
            // WorkSpacePath and wrapped in a new MapLayer. Any failure is rethrown with a prefixed
            // message and the original as inner exception; layers added before the failure stay on
            // the map.
            try
            {
                ESRI.MapObjects2.Core.DataConnection pDB = new ESRI.MapObjects2.Core.DataConnectionClass();

                m_LayerCol.Clear();

                //保证数据加载
                if (pMap.Layers.Count > 0)
                {
                    pMap.Layers.Clear();
                }

                for (int i = 0; i < pView.LayersPath.Count; i++)
                {
                    string pPath = pView.LayersPath.Keys[i];

                    // The database path is assigned on every pass, and the connection is
                    // disconnected once each dataset has been found.
                    pDB.Database = pView.WorkSpacePath;

                    ESRI.MapObjects2.Core.GeoDataset pGeoDataset = pDB.FindGeoDataset(pPath);

                    pGeoDataset.AllowSharing = true;

                    if (pDB.Connected == true)
                    {
                        pDB.Disconnect();
                    }

                    ESRI.MapObjects2.Core.MapLayerClass pMapLayers = new ESRI.MapObjects2.Core.MapLayerClass();

                    pMapLayers.GeoDataset = pGeoDataset;

                    pMap.Layers.Add(pMapLayers);

                    // The key is the layer's Name, read after the GeoDataset is assigned.
                    m_LayerCol.Add(pMapLayers.Name, pMapLayers);
                }
            }
            catch (Exception Err)
            {
                throw new Exception("在加载图层过程中出错:" + Err.Message, Err);
            }
        }


        private void CreateBitMapImage()
        {

        }
        /// <summary>
        /// 加载参数控制界面
        /// </summary>
        /// <param name="pControl">参数控制界面</param>
        public void LoadParameterControl(ref Control pControl)
        {
            // Replaces whatever was in the bottom panel with pControl, filled to its size. The
            // panel's collapsed state is not changed, so the control stays hidden until the button
            // opens it.
            pControl.Dock = DockStyle.Fill;
            spcContent.Panel2.Controls.Clear();
            spcContent.Panel2.Controls.Add(pControl);
        }

        public void DisposeControl()
        {
            // Removes only the map's layers; the control, toolstrips and tools remain.
            m_AxMap.Layers.Clear();
        }

        /// <summary>
        /// 获取预览图
        /// </summary>
        /// <returns></returns>
        public Image GetMapPreView()
        {
            try
            {
                return null;
            }
            catch (Exception err)
            {
                throw new Exception("获取预览图失败:" + err.Message, err);
            }
        }

        /// <summary>
        /// Returns the stored drawing's DrawingCode; it throws before InitParameter because
        /// m_Drawing is null.
        /// </summary>
        public string strDrawingID
        {
            get
            {
                return m_Drawing.DrawingCode;
            }
        }

        public ElementViewSearcher ElementViewSearcher
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IXVOTEC.OIMS.MetadataLib.EnumDrawingType DrawingType
        {
            get { return m_Drawing.DrawingType; }
        }

        /// <summary>
        /// Comes from the view, while DrawingType comes from the drawing.
        /// </summary>
        public IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType ViewType
        {
            get { return m_View.DrawingViewType; }
        }

        /// <summary>
        /// The same instance LoadLayersToMap clears and fills, so callers holding it see each
        /// reload.
        /// </summary>
        public System.Collections.Generic.SortedList<string, ESRI.MapObjects2.Core.MapLayer> LayerCol
        {
            get
            {
                return m_LayerCol;
            }
        }

        public IXVOTEC.OIMS.Base.IMessageChannel MessageChannel
        {
            get
            {
                return m_MessageChannel;
            }
            set
            {
                m_MessageChannel = value;
            }
        }

        /// <summary>
        /// Reloads layers and rebuilds the parameter panel and tools for a new view. It does not
        /// call InitMap or Refresh, and it does not update m_Drawing or m_WorkFace. Extent,
        /// rotation, tracking symbols and cut or planform content therefore stay as the last
        /// InitParameter left them.
        /// </summary>
        public void SetContent(IXVOTEC.OIMS.Base.IViewBase pViewBase)
        {
            m_View = pViewBase;
            LoadLayersToMap(ref m_AxMap, m_View);
            InitControl();
        }

        /// <summary>
        /// The setter redirects later loads and tools to another map. OIMSMap stays in the layout,
        /// and InitParameter resets this reference.
        /// </summary>
        public ESRI.MapObjects2.Core.AxMap OIMSMapControl
        {
            get
            {
                return m_AxMap;
            }
            set { m_AxMap = value; }
        }

        /// <summary>
        /// 显示或隐藏参数修改面板
        /// </summary>
        private void btnParaModify_Click(object sender, EventArgs e)
        {
            // Flips the bottom panel between collapsed and shown. That panel holds whatever
            // LoadParameterControl last placed there.
            if (!spcContent.Panel2Collapsed)
            {
                spcContent.Panel2Collapsed = true;
            }
            else
            {
                spcContent.Panel2Collapsed = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a toolstrip container filling the control, holding a horizontal split. The
        /// split's top panel has a one-column table: the map in a 100% row, the coordinate label in
        /// a 13-pixel row and the parameter button in a 27-pixel row. The bottom panel starts
        /// collapsed. The map's ActiveX state comes from the resource "OIMSMap.OcxState", and
        /// BeginInit/EndInit bracket its setup.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OIMSViewLoader));
            this.tscDrawingEdit = new System.Windows.Forms.ToolStripContainer();
            this.spcContent = new System.Windows.Forms.SplitContainer();
            this.tbpContent = new System.Windows.Forms.TableLayoutPanel();
            this.btnParaModify = new System.Windows.Forms.Button();
            this.OIMSMap = new ESRI.MapObjects2.Core.AxMap();
            this.lblCoordinate = new System.Windows.Forms.Label();
            this.tscDrawingEdit.ContentPanel.SuspendLayout();
            this.tscDrawingEdit.SuspendLayout();
            this.spcContent.Panel1.SuspendLayout();
            this.spcContent.SuspendLayout();
            this.tbpContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OIMSMap)).BeginInit();
            this.SuspendLayout();
            // 
            // tscDrawingEdit
            // 
            this.tscDrawingEdit.ContentPanel.Controls.Add(this.spcContent);
            this.tscDrawingEdit.ContentPanel.Size = new System.Drawing.Size(541, 370);
            this.tscDrawingEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscDrawingEdit.Location = new System.Drawing.Point(0, 0);
            this.tscDrawingEdit.Name = "tscDrawingEdit";
            this.tscDrawingEdit.Size = new System.Drawing.Size(541, 395);
            this.tscDrawingEdit.TabIndex = 0;
            this.tscDrawingEdit.Text = "toolStripContainer1";
            // 
            // spcContent
            // 
            this.spcContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcContent.Location = new System.Drawing.Point(0, 0);
            this.spcContent.Name = "spcContent";
            this.spcContent.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.spcContent.Panel1.Controls.Add(this.tbpContent);
            this.spcContent.Panel2Collapsed = true;
            this.spcContent.Size = new System.Drawing.Size(541, 370);
            this.spcContent.SplitterDistance = 218;
            this.spcContent.SplitterIncrement = 2;
            this.spcContent.SplitterWidth = 1;
            this.spcContent.TabIndex = 0;
            // 
            // tbpContent
            // 
            this.tbpContent.ColumnCount = 1;
            this.tbpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbpContent.Controls.Add(this.btnParaModify, 0, 2);
            this.tbpContent.Controls.Add(this.OIMSMap, 0, 0);
            this.tbpContent.Controls.Add(this.lblCoordinate, 0, 1);
            this.tbpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbpContent.Location = new System.Drawing.Point(0, 0);
            this.tbpContent.Margin = new System.Windows.Forms.Padding(1);
            this.tbpContent.Name = "tbpContent";
            this.tbpContent.RowCount = 3;
            this.tbpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tbpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tbpContent.Size = new System.Drawing.Size(541, 370);
            this.tbpContent.TabIndex = 3;
            // 
            // btnParaModify
            // 
            this.btnParaModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnParaModify.BackColor = System.Drawing.SystemColors.Desktop;
            this.btnParaModify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnParaModify.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.btnParaModify.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnParaModify.Location = new System.Drawing.Point(3, 346);
            this.btnParaModify.Name = "btnParaModify";
            this.btnParaModify.Size = new System.Drawing.Size(535, 21);
            this.btnParaModify.TabIndex = 10;
            this.btnParaModify.Text = "参数修改";
            this.btnParaModify.UseVisualStyleBackColor = false;
            this.btnParaModify.Click += new System.EventHandler(this.btnParaModify_Click);
            // 
            // OIMSMap
            // 
            this.OIMSMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OIMSMap.Location = new System.Drawing.Point(3, 3);
            this.OIMSMap.Name = "OIMSMap";
            this.OIMSMap.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("OIMSMap.OcxState")));
            this.OIMSMap.Size = new System.Drawing.Size(535, 324);
            this.OIMSMap.TabIndex = 7;
            // 
            // lblCoordinate
            // 
            this.lblCoordinate.AutoSize = true;
            this.lblCoordinate.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.lblCoordinate.Location = new System.Drawing.Point(3, 330);
            this.lblCoordinate.Name = "lblCoordinate";
            this.lblCoordinate.Size = new System.Drawing.Size(0, 13);
            this.lblCoordinate.TabIndex = 9;
            // 
            // OIMSViewLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tscDrawingEdit);
            this.Name = "OIMSViewLoader";
            this.Size = new System.Drawing.Size(541, 395);
            this.tscDrawingEdit.ContentPanel.ResumeLayout(false);
            this.tscDrawingEdit.ResumeLayout(false);
            this.tscDrawingEdit.PerformLayout();
            this.spcContent.Panel1.ResumeLayout(false);
            this.spcContent.ResumeLayout(false);
            this.tbpContent.ResumeLayout(false);
            this.tbpContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OIMSMap)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Read by InitControl, so it must be set before InitParameter or SetContent to take
        /// effect.
        /// </summary>
        private bool m_isLoadEleDrawingToolStrip = true;

        /// <summary>
        /// Read by InitControl, so it must be set before InitParameter or SetContent to take
        /// effect. When false, the edit tool is still created, just without its toolstrip.
        /// </summary>
        private bool m_isLoadDrawingEditToolStrip = true;

        #region 工具条

        /// <summary>
        /// 图形绘制工具条
        /// </summary>
        private ToolStripElementDrawing m_tspElementDraw = null;
        /// <summary>
        /// 图形绘制工具条类
        /// </summary>
        private CustomtoolStripElementDrawig m_CustomToolEleDrawing = null;
        /// <summary>
        /// 图件编辑工具条
        /// </summary>
        private ToolStripDrawingControl m_ToolStrip = null;
        /// <summary>
        /// 图形编辑工具条
        /// </summary>
        private CustomToolDrawingEdit m_CustomToolDrawingEdit = null;
        #region 属性
        /// <summary>
        /// 编辑工具
        /// </summary>
        public CustomToolDrawingEdit CsToolDrawingEdit
        {
            // Null until InitControl runs; each InitControl call replaces it with a new instance.
            get
            {
                return m_CustomToolDrawingEdit;
            }
        }
        /// <summary>
        /// 图形绘制工具
        /// </summary>
        public CustomtoolStripElementDrawig CsToolEleDrawing
        {
            // Null until InitControl runs; each InitControl call replaces it with a new instance.
            get
            {
                return m_CustomToolEleDrawing;
            }
        }
        /// <summary>
        /// 是否加载图元绘制条
        /// </summary>
        public bool IsLoadEleDrawingToolStrip
        {
            get { return m_isLoadEleDrawingToolStrip; }

            set { m_isLoadEleDrawingToolStrip = value; }
        }
        /// <summary>
        /// 是否加载图形编辑条
        /// </summary>
        public bool IsLoadDrawingEditToolStrip
        {
            get { return m_isLoadDrawingEditToolStrip; }

            set { m_isLoadDrawingEditToolStrip = value; }
        }

        #endregion
        /// <summary>
        /// Builds the parameter tabs only for planform views whose view DrawingType is Tunnl or
        /// WorkFace. It then creates new element-drawing and drawing-edit tools on m_AxMap,
        /// attaches the toolstrips the flags allow and saves the initial view. If
        /// FunCreateParaControlLoader returns null, reading its TabPages throws, and that exception
        /// reaches the caller.
        /// </summary>
        private void InitControl()
        {
            try
            {
                //加载子界面
                System.Windows.Forms.Control m_ParaControlLoaded = null;
                if (m_View.DrawingViewType == OIMS.MetadataLib.EnumDrawingViewType.Planform)
                {
                    if (m_View.DrawingType == OIMS.MetadataLib.EnumDrawingType.Tunnl || m_View.DrawingType == OIMS.MetadataLib.EnumDrawingType.WorkFace)
                    {
                        //巷道平面图
                        TabControl pMPS = FunCreateParaControlLoader(m_View, ref m_AxMap);
                        this.m_CurrentUserControl = pMPS;
                        // The first control of the first tab is the CtlVerticModify that
                        // FunCreateParaControlLoader adds first. Reordering the tabs there changes
                        // what the element tool receives.
                        m_ParaControlLoaded = pMPS.TabPages[0].Controls[0];
                        //加载参数修改框
                        this.LoadParameterControl(ref m_CurrentUserControl);
                    }
                }

                //加载子界面工具
                m_CustomToolEleDrawing = new CustomtoolStripElementDrawig(ref m_AxMap, m_View, m_Drawing, m_WorkFace);
                // Stays null for views that skip the branch above.
                m_CustomToolEleDrawing.ProDrawingLoader = m_ParaControlLoaded;
                System.Windows.Forms.Panel CurrentLoader = spcContent.Panel2;

                // Created before LoadViewEditToolStrip, which binds the strip to this field by
                // ref.
                m_CustomToolDrawingEdit = new CustomToolDrawingEdit(ref m_AxMap, m_Drawing, m_View);
                if (m_isLoadDrawingEditToolStrip)
                    LoadViewEditToolStrip();

                if (m_isLoadEleDrawingToolStrip)
                    LoadElementDrawTool();

                //保存初始视图
                m_CustomToolDrawingEdit.SaveView();
            }
            catch (System.Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// 创建参数控制器面板
        /// </summary>
        /// <param name="pView"></param>
        /// <returns></returns>
        private TabControl FunCreateParaControlLoader(IXVOTEC.OIMS.Base.IViewBase pView, ref ESRI.MapObjects2.Core.AxMap pMap)
        {
            // Builds two tabs. The first holds a CtlVerticModify filling the page, initialized
            // with the map and pView.OIMSDrawing, which is the view's drawing rather than
            // m_Drawing. The second holds an undocked CtlMapSetting at the page origin, bound to
            // the same map. Any exception returns null instead of a partial TabControl.
            try
            {
                TabControl p = new TabControl();

                CtlVerticModify pMPS = new CtlVerticModify();

                pMPS.InitParameter(ref pMap, pView.OIMSDrawing);

                pMPS.Dock = System.Windows.Forms.DockStyle.Fill;
                TabPage tabpage = new TabPage();
                tabpage.Text = "图形编辑";
                tabpage.Name = "DrawingEdit";
                tabpage.Controls.Add(pMPS);
                p.TabPages.Add(tabpage);

                CtlMapSetting mapPropertySetter = new CtlMapSetting();
                mapPropertySetter.Location = new System.Drawing.Point(0, 0);
                mapPropertySetter.InitParameter(pView);
                mapPropertySetter.Dock = DockStyle.None;
                mapPropertySetter.ProMap = pMap;
                TabPage tabpage1 = new TabPage();
                tabpage1.Name = "ViewEdit";
                tabpage1.Text = "视图控制";
                tabpage1.Controls.Add(mapPropertySetter);
                p.TabPages.Add(tabpage1);


                return p;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 加载视图相关工具
        /// </summary>
        private void LoadViewEditToolStrip()
        {
            // Removes the previous edit strip from the left panel before adding a new one, so
            // repeated calls leave one strip. Errors during removal are ignored. The new strip is
            // bound to the current m_CustomToolDrawingEdit.
            try
            {
                //先移出再加载
                if (m_ToolStrip != null)
                {
                    try
                    {
                        this.tscDrawingEdit.LeftToolStripPanel.Controls.Remove(m_ToolStrip);
                    }
                    catch
                    {
                    }
                }
                //创建Tool
                ToolStripDrawingControl tspDrawing = new ToolStripDrawingControl();
                tspDrawing.Name = "tspDrawingControl";
                tspDrawing.InitParameter(ref m_CustomToolDrawingEdit);
                this.m_ToolStrip = tspDrawing;
                this.tscDrawingEdit.LeftToolStripPanel.Controls.Add(m_ToolStrip);
            }
            catch (Exception err)
            {
                throw new Exception("在加载图件编辑工具条中发生错误:" + err.Message, err);
            }
        }


        /// <summary>
        /// 加载图形绘制工具条
        /// </summary>
        private void LoadElementDrawTool()
        {
            // Unlike the edit strip, this strip is created once and reused. Later calls only
            // rebind it through FunInitParameter to the newly created element tool, then return
            // before Add so it is not placed in the right panel twice. Errors are rethrown with
            // their message and Source.
            try
            {
                bool isLoaded = false;
                if (m_tspElementDraw != null)
                {
                    try
                    {
                        isLoaded = true;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    m_tspElementDraw = new ToolStripElementDrawing();
                    m_tspElementDraw.Name = "tspElementDraw";
                }

                //初始化工具
                this.m_tspElementDraw.FunInitParameter(ref m_CustomToolEleDrawing);

                if (isLoaded)
                {
                    return;
                }

                this.tscDrawingEdit.RightToolStripPanel.Controls.Add(m_tspElementDraw);
            }
            catch (Exception err)
            {
                throw new Exception("在加载图形绘制工具中发生错误:" + err.Message + "  代码地址:" + err.Source, err);
            }
        }
        #endregion


        #region 静态方法
        /// <summary>
        /// 按名称获取图层
        /// </summary>
        /// <param name="strLayerName"></param>
        /// <param name="pMap"></param>
        public static ESRI.MapObjects2.Core.MapLayer stcGetLayerByName(string strLayerName, ref ESRI.MapObjects2.Core.AxMap pMap)
        {
            // Scans the map's layers in index order and returns the first whose Name equals
            // strLayerName exactly (case-sensitive). It returns null when none match or when any
            // step throws, for example a layer that will not cast to MapLayer.
            try
            {
                for (int i = 0; i < pMap.Layers.Count; i++)
                {
                    ESRI.MapObjects2.Core.MapLayer pLay = (ESRI.MapObjects2.Core.MapLayer)pMap.Layers.Item(i);
                    if (pLay.Name == strLayerName)
                    {
                        return pLay;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public static System.Collections.Generic.SortedList<string, ESRI.MapObjects2.Core.MapLayer> stcGetLayerCol(ESRI.MapObjects2.Core.AxMap pMap)
        {
            try
            {
                return null;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        public void LoadFVCInfo()
        {
        }


        #region 加载视图
        //加载视图

        private void LoadCutView(IXVOTEC.OIMS.MetadataLib.EnumWorkFaceType WorkFaceType,IXVOTEC.OIMS.Base.IViewBase pView, System.Collections.Generic.SortedList<string, ESRI.MapObjects2.Core.MapLayer> Layers)
        {
            // For a Tunnel work face with a WorkFace or Tunnl drawing, it runs a tunnel-shape tool
            // and disposes it right after use. For a CoalFace work face it constructs a
            // CoalCutViewElement, only when the drawing is Tunnl. A cut-view grid follows in every
            // case. Errors are shown in a warning box rather than thrown, so InitMap goes on.
            try
            {
                IXVOTEC.OIMS.Drawing.GridLineCutViewElement pUserGridEle;
                if (WorkFaceType == IXVOTEC.OIMS.MetadataLib.EnumWorkFaceType.Tunnel)
                {
                    // Tests m_Drawing here, while LoadPlanformView tests pView.OIMSDrawing.
                    if (m_Drawing.DrawingType == IXVOTEC.OIMS.MetadataLib.EnumDrawingType.WorkFace ||m_Drawing.DrawingType == IXVOTEC.OIMS.MetadataLib.EnumDrawingType.Tunnl)
                    {
                        //加载巷道形状
                        DrawingBaseTool pParaObjTunnlTool = new DrawingToolConstractTunnl("", ref m_AxMap, m_Drawing, pView, true);
                        pParaObjTunnlTool.UseTool();
                        pParaObjTunnlTool.DisposeTool();

                    }
                }
                else if (WorkFaceType == IXVOTEC.OIMS.MetadataLib.EnumWorkFaceType.CoalFace)
                {
                    if (m_Drawing.DrawingType == IXVOTEC.OIMS.MetadataLib.EnumDrawingType.Tunnl)
                    {
                        IXVOTEC.OIMS.Base.IElementView pCutViewEle = new CoalCutViewElement("004", m_View, m_LayerCol, ref m_AxMap, false);
                    }
                }

                // Reached for every work face type, including types that match neither branch
                // above.
                pUserGridEle = new OIMS.Drawing.GridLineCutViewElement("004", m_View, m_LayerCol, ref m_AxMap, true);
                // The grid spacing is fixed at 20 before FunModifyCutViewGridLine runs.
                pUserGridEle.GridDistProp = 20;
                pUserGridEle.FunModifyCutViewGridLine();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("加载断面形状出错:" + e.Message, "防突管理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

        }
        /// <summary>
        /// 加载工作面平面图
        /// </summary>
        /// <param name="WorkFaceType"></param>
        /// <param name="pView"></param>
        /// <param name="Layers"></param>
        private void LoadPlanformView(IXVOTEC.OIMS.MetadataLib.EnumWorkFaceType WorkFaceType,IXVOTEC.OIMS.Base.IViewBase pView, System.Collections.Generic.SortedList<string, ESRI.MapObjects2.Core.MapLayer> Layers)
        {
            // Draws the work face shapes when the view's drawing is WorkFace or Tunnl, then adds
            // the planform grid. Unlike LoadCutView, errors are wrapped and rethrown to InitMap.
            try
            {
                //加载视图元素
                if (pView.OIMSDrawing.DrawingType == IXVOTEC.OIMS.MetadataLib.EnumDrawingType.WorkFace || pView.OIMSDrawing.DrawingType == IXVOTEC.OIMS.MetadataLib.EnumDrawingType.Tunnl)
                {
                    LoadWorkFaceDrawing(pView.OIMSDrawing, ref m_AxMap);
                }

                GridLinePlanformViewElement pUserGridEle = new OIMS.Drawing.GridLinePlanformViewElement("04", m_View, m_LayerCol, ref m_AxMap, true);
                pUserGridEle.FunModifyPlanformGridLine();
            }
            catch (Exception e)
            {
                throw new Exception("加载平面图遇到错误:" + e.Message, e);
            }
        }

        /// <summary>
        /// 加载工作面图形
        /// </summary>
        /// <param name="pParaDrawing">图件</param>
        /// <param name="pParaMap"></param>
        private void LoadWorkFaceDrawing(IXVOTEC.OIMS.Base.IOIMSDrawing pParaDrawing, ref ESRI.MapObjects2.Core.AxMap pParaMap)
        {
            // Loads the ShapeLayer elements first and the Tunnel elements second, so tunnels are
            // drawn after them.
            try
            {
                System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape> pDuanCengCol = LoadGouZhao(pParaDrawing, ref pParaMap);

                System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape> pWFaceCol = LoadTunnl(pParaDrawing, ref pParaMap);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// For each ShapeLayer id, creates an OIMSFeaDuanCeng with DrawingCode parsed by
        /// Convert.ToInt32, draws it, registers it with the drawing and collects it by ObjID. A
        /// non-numeric code or a repeated ObjID throws, and any exception returns an empty list.
        /// Shapes drawn before the failure stay on the map and in the drawing.
        /// </summary>
        private System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape> LoadGouZhao(IXVOTEC.OIMS.Base.IOIMSDrawing pParaDrawing, ref ESRI.MapObjects2.Core.AxMap pParaMap)
        {
            try
            {
                List<int> pObjIDCol = pParaDrawing.FunGetShapeListBy(IXVOTEC.OIMS.MetadataLib.EnumOIMSElementType.ShapeLayer);
                System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape> pOthers = new System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape>(0);
                for (int i = 0; i < pObjIDCol.Count; i++)
                {
                    int pObjID = pObjIDCol[i];

                    OIMSFeaDuanCeng pBFeaFault = new OIMSFeaDuanCeng(ref pParaMap, System.Convert.ToInt32(pParaDrawing.DrawingCode), pObjID);
                    pBFeaFault.DrawToMap();
                    pParaDrawing.FunAddShape(pBFeaFault);
                    pOthers.Add(pBFeaFault.ObjID, pBFeaFault);
                }
               
                return pOthers;
            }
            catch
            {
                return new System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape>(0);
            }
        }

        /// <summary>
        /// Works the same way as LoadGouZhao, for Tunnel element ids with FeaTunnl objects. A
        /// failure returns an empty list and leaves the shapes already drawn in place.
        /// </summary>
        private System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape> LoadTunnl(IXVOTEC.OIMS.Base.IOIMSDrawing pParaDrawing, ref ESRI.MapObjects2.Core.AxMap pParaMap)
        {
            try
            {
                List<int> pObjIDCol = pParaDrawing.FunGetShapeListBy(IXVOTEC.OIMS.MetadataLib.EnumOIMSElementType.Tunnel);
                System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape> pOthers = new System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape>(0);
                for (int i = 0; i < pObjIDCol.Count; i++)
                {
                    int pObjID = pObjIDCol[i];

                    FeaTunnl pBFeaFault = new FeaTunnl(ref pParaMap, System.Convert.ToInt32(pParaDrawing.DrawingCode), pObjID);
                    pBFeaFault.DrawToMap();
                    pParaDrawing.FunAddShape(pBFeaFault);
                    pOthers.Add(pBFeaFault.ObjID, pBFeaFault);
                }

                return pOthers;
            }
            catch
            {
                return new System.Collections.Generic.SortedList<int, IXVOTEC.OIMS.Base.IOIMSShape>(0);
            }
        }
        #endregion

        #region"FVC钻孔录入控制"

        /// <summary>
        /// Runs the drill tool on the shared map, then saves the view if InitControl has created
        /// the edit tool. Exceptions propagate here, while LoadDiBanDrill and LoadFVCDaYang swallow
        /// them.
        /// </summary>
        public void LoadFVCDrillInput(ref IXVOTEC.OIMS.Base.FVCInfo pFVCInfo)
        {
            IXVOTEC.OIMS.Drawing.DrawingToolDrill pTool1 = new IXVOTEC.OIMS.Drawing.DrawingToolDrill("", ref m_AxMap, m_Drawing, m_View, ref pFVCInfo);
            pTool1.UseTool();
            if (m_CustomToolDrawingEdit != null)
            {
                m_CustomToolDrawingEdit.SaveView();
            }
        }

        public void LoadFVCMeaDrillInput(ref IXVOTEC.OIMS.Base.FVCMeaInfo pFVCMeaInfo)
        {
            // Sends JieKouMianHang, ChuoSiHangBangSheJi and JiejiemianDiBan to LoadHangBangDrill,
            // ChuoSiChaoQianKong and ChuoSiHangBangYuBao to LoadCaoqianDrillLine, and
            // ChuoSiDiBanKong to LoadDiBanDrill. JiejiemianChuosiKong and any other value draw
            // nothing.
            switch (pFVCMeaInfo.MeasureType)
            {
                case IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType.JieKouMianHang:
                    LoadHangBangDrill(ref  pFVCMeaInfo);
                    break;
                case IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType.ChuoSiChaoQianKong:
                    LoadCaoqianDrillLine(ref  pFVCMeaInfo);
                    break;
                case IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType.ChuoSiDiBanKong:
                    LoadDiBanDrill(ref pFVCMeaInfo);
                    break;
                case IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType.ChuoSiHangBangSheJi:
                    LoadHangBangDrill(ref  pFVCMeaInfo);
                    break;
                case IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType.ChuoSiHangBangYuBao:
                    LoadCaoqianDrillLine(ref  pFVCMeaInfo);
                    break;
                case IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType.JiejiemianChuosiKong:
                    break;
                case IXVOTEC.OIMS.MetadataLib.EnumBoreMeaType.JiejiemianDiBan:
                    LoadHangBangDrill(ref  pFVCMeaInfo);
                    break;

            }
        }

        public void LoadCaoqianDrillLine(ref IXVOTEC.OIMS.Base.FVCMeaInfo pMeaInfo)
        {
            // The tool takes the measure info and map by ref; the view is saved afterwards only
            // when the edit tool exists.
            IXVOTEC.OIMS.Drawing.DrawinToolChuoSiChaoqianKong pTool2 = new IXVOTEC.OIMS.Drawing.DrawinToolChuoSiChaoqianKong(ref pMeaInfo, ref m_AxMap, m_Drawing, m_View);
            pTool2.UseTool();
            if (m_CustomToolDrawingEdit != null)
            {
                m_CustomToolDrawingEdit.SaveView();
            }
        }

        public void LoadHangBangDrill(ref IXVOTEC.OIMS.Base.FVCMeaInfo pFvcMeaInfo)
        {
            // This tool receives m_WorkFace but not m_Drawing, unlike the other drill tools.
            IXVOTEC.OIMS.Drawing.DrawingToolChuoSiHangBangKong pTool = new IXVOTEC.OIMS.Drawing.DrawingToolChuoSiHangBangKong(ref pFvcMeaInfo, m_View, m_WorkFace, ref m_AxMap);
            pTool.UseTool();
            if (m_CustomToolDrawingEdit != null)
            {
                m_CustomToolDrawingEdit.SaveView();
            }
        }

        public void LoadDiBanDrill(ref IXVOTEC.OIMS.Base.FVCMeaInfo pFvcMeaInfo)
        {
            try
            {
                // Any exception from the tool or from SaveView is swallowed, so the caller gets no
                // signal of failure.
                Drawing.DrawingToolChuoSiDiBanKong pTool = new IXVOTEC.OIMS.Drawing.DrawingToolChuoSiDiBanKong(ref m_AxMap, ref pFvcMeaInfo, m_WorkFace, m_View);
                pTool.UseTool();
                if (m_CustomToolDrawingEdit != null)
                {
                    m_CustomToolDrawingEdit.SaveView();
                }
            }
            catch
            { }
        }

        public void LoadFVCDaYang()
        {
            try
            {
                // Draws from the work face alone; any exception is swallowed.
                IXVOTEC.OIMS.Drawing.DrawingToolFVCMulti pTool1 = new IXVOTEC.OIMS.Drawing.DrawingToolFVCMulti(m_WorkFace, ref m_AxMap);
                pTool1.UseTool();
                if (m_CustomToolDrawingEdit != null)
                {
                    m_CustomToolDrawingEdit.SaveView();
                }
            }
            catch
            { }
        }
        #endregion

        #region 旋转地图

        #region"变量定义"
        /// <summary>
        /// Gates only the rotation InitMap applies from the view angle; FunRotateMap ignores it.
        /// </summary>
        private bool m_IsRot = true;
        /// <summary>
        /// Tracks the angle last applied through InitMap or FunRotateMap, not changes made directly
        /// on the map.
        /// </summary>
        private double m_RotateAngle = 0;
        #endregion

        /// <summary>
        /// 地图旋转角度
        /// </summary>
        public double RotateAngle
        {
            get
            {
                return m_RotateAngle;
            }
        }
        /// <summary>
        /// Sets the map first and the field second, so a setter that throws leaves the field at its
        /// old angle. The error is swallowed.
        /// </summary>
        public void FunRotateMap(double Angle)
        {
            try
            {
                this.m_AxMap.RotationAngle = Angle;
                m_RotateAngle = Angle;
            }
            catch
            { }
        }
        /// <summary>
        /// 控制视图是否旋转
        /// </summary>
        public bool IsRotat
        {
            get { return m_IsRot; }
            set { m_IsRot = value; }
        }
        #endregion

        #region 初始化视图

        /// <summary>
        /// 初始化视图
        /// </summary>
        /// <param name="pView"></param>
        /// <param name="pMap"></param>
        public void InitMap(IXVOTEC.OIMS.Base.IViewBase pView, ref ESRI.MapObjects2.Core.AxMap pMap)
        {
            // Sets tracking symbols, then the extent from the view envelope, with Top taking MaxY
            // because map y grows upward. It centers on the midpoint: MinX 0, MaxX 100, MinY 0,
            // MaxY 50 centers at (50, 25). A null envelope skips this; a non-ViewEnv envelope
            // throws on the cast. Rotation follows for WorkFace or Tunnl views when m_IsRot is
            // set. Cut and Planform views then load their content, and other view types get
            // neither. Type and angle checks read m_View while the envelope and view type come
            // from pView.
            try
            {
                InitMapTrackLayerSysmbol();

                ESRI.MapObjects2.Core.Rectangle pRect = new ESRI.MapObjects2.Core.RectangleClass();
                IXVOTEC.OIMS.Base.ViewEnv pViewEnv = (IXVOTEC.OIMS.Base.ViewEnv)pView.ViewEnvelope;
                if (pViewEnv != null)
                {
                    pRect.Left = pViewEnv.MinX;
                    pRect.Right = pViewEnv.MaxX;
                    pRect.Top = pViewEnv.MaxY;
                    pRect.Bottom = pViewEnv.MinY;

                    pMap.Extent = pRect;
                    double x = (pViewEnv.MinX + pViewEnv.MaxX) / 2;
                    double y = (pViewEnv.MinY + pViewEnv.MaxY) / 2;
                    pMap.CenterAt(x, y);
                }
                if (m_View.DrawingType == IXVOTEC.OIMS.MetadataLib.EnumDrawingType.WorkFace || m_View.DrawingType==IXVOTEC.OIMS.MetadataLib.EnumDrawingType.Tunnl)
                {
                    //根据视图类型控制视图角度的初始状态
                    if (m_IsRot)
                    {
                        pMap.RotationAngle = m_View.ViewAngle;
                        m_RotateAngle = m_View.ViewAngle;
                    }
                }
                if (pView.DrawingViewType == IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.Cut)
                {
                    //加载断面视图
                    LoadCutView(m_WorkFace.WorkFaceType, pView, m_LayerCol);
                }
                else if (pView.DrawingViewType == IXVOTEC.OIMS.MetadataLib.EnumDrawingViewType.Planform)
                {
                    //加载平面视图
                    LoadPlanformView(m_WorkFace.WorkFaceType, pView, m_LayerCol);
                }




            }
            catch (Exception err)
            {
                throw new Exception("在设置地图显示属性时出错:" + err.Message + " 代码地址:" + err.Source, err);
            }
        }

        #region 可用于匿名的参数设置

        private void InitMapTrackLayerSysmbol()
        {
            // Setting the count first makes the slots indexed below exist, the highest being 50.
            // Tracking events use these indices, so renumbering a slot changes how the events
            // using it look.
            m_AxMap.TrackingLayer.SymbolCount = 99;


            //白色顶点
            this.m_AxMap.TrackingLayer.get_Symbol(0).Color = 0xFFFFFF;
            this.m_AxMap.TrackingLayer.get_Symbol(0).Style = 1;
            this.m_AxMap.TrackingLayer.get_Symbol(0).Size = 6;
            this.m_AxMap.TrackingLayer.get_Symbol(0).CharacterIndex = 88;

            //黑色虚线顶点
            this.m_AxMap.TrackingLayer.get_Symbol(1).Color = 0x000000;
            this.m_AxMap.TrackingLayer.get_Symbol(1).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(1).Size = 5;
            this.m_AxMap.TrackingLayer.get_Symbol(1).CharacterIndex = 88;

            //灰色虚线点
            this.m_AxMap.TrackingLayer.get_Symbol(2).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(2).Color = 12639424;
            this.m_AxMap.TrackingLayer.get_Symbol(2).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(2).Size = 1;

            //灰色实线点
            this.m_AxMap.TrackingLayer.get_Symbol(3).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(3).Color = 12639424;
            this.m_AxMap.TrackingLayer.get_Symbol(3).Style = 1;
            this.m_AxMap.TrackingLayer.get_Symbol(3).Size = 1;
            //深绿色实线点
            this.m_AxMap.TrackingLayer.get_Symbol(4).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(4).Color = 8404992;
            this.m_AxMap.TrackingLayer.get_Symbol(4).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(4).Size = 2;
            //空心点几何图元顶点

            this.m_AxMap.TrackingLayer.get_Symbol(5).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moFillSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(5).Color = 0xFFFFFF;
            this.m_AxMap.TrackingLayer.get_Symbol(5).OutlineColor = 0xFFFFFF;
            this.m_AxMap.TrackingLayer.get_Symbol(5).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(5).Size = 2;


            //橡皮袋顶点
            this.m_AxMap.TrackingLayer.get_Symbol(6).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(6).Color = 0xFFFFFF;
            this.m_AxMap.TrackingLayer.get_Symbol(6).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(6).Size = 2;

            //光标顶点+
            this.m_AxMap.TrackingLayer.get_Symbol(7).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(7).Color = 0x00FFFF;
            this.m_AxMap.TrackingLayer.get_Symbol(7).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(7).Size = 2;


            this.m_AxMap.TrackingLayer.get_Symbol(8).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(8).Color = 8404992;
            this.m_AxMap.TrackingLayer.get_Symbol(8).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(8).Size = 2;

            this.m_AxMap.TrackingLayer.get_Symbol(9).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(9).Color = 255;
            this.m_AxMap.TrackingLayer.get_Symbol(9).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(9).Size = 2;

            this.m_AxMap.TrackingLayer.get_Symbol(10).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(10).Color = 65280;
            this.m_AxMap.TrackingLayer.get_Symbol(10).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(10).Size = 2;

            // Slot 16 is configured out of numeric order; its place here has no effect on the
            // result.
            this.m_AxMap.TrackingLayer.get_Symbol(16).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(16).Color = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(16).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(16).Size = 2;

            //虚框
            this.m_AxMap.TrackingLayer.get_Symbol(11).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moFillSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(11).Color = 0xFFFFFF;
            this.m_AxMap.TrackingLayer.get_Symbol(11).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(12).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moFillSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(12).Color = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(12).Style = 0;

            //十字交叉线
            this.m_AxMap.TrackingLayer.get_Symbol(13).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(13).Color = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(13).Style = 3;
            this.m_AxMap.TrackingLayer.get_Symbol(13).Size = 1;

            this.m_AxMap.TrackingLayer.get_Symbol(14).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(14).Color = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(14).Style = 1;
            this.m_AxMap.TrackingLayer.get_Symbol(14).Size = 1;

            this.m_AxMap.TrackingLayer.get_Symbol(14).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(14).Color = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(14).Style = 1;
            this.m_AxMap.TrackingLayer.get_Symbol(14).Size = 1;


            this.m_AxMap.TrackingLayer.get_Symbol(15).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(15).Color = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(15).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(15).Size = 2;





            // Slots 40 and 50 sit apart from the 0–16 block and are the last ones configured.
            this.m_AxMap.TrackingLayer.get_Symbol(40).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(40).Color = 0xFF;
            this.m_AxMap.TrackingLayer.get_Symbol(40).Style = 0;
            this.m_AxMap.TrackingLayer.get_Symbol(40).Size = 2;

            this.m_AxMap.TrackingLayer.get_Symbol(50).SymbolType = ESRI.MapObjects2.Core.SymbolTypeConstants.moLineSymbol;
            this.m_AxMap.TrackingLayer.get_Symbol(50).Color = 0xFF0000;
            this.m_AxMap.TrackingLayer.get_Symbol(50).Style = 3;
            this.m_AxMap.TrackingLayer.get_Symbol(50).Size = 2;

        }
        #endregion

        #endregion

    }
}
