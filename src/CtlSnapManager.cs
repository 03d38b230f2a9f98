/*
 * A snapping panel for a map, with one list row for each map layer. Checking a row adds that
 * layer's shapes to a 4 by 4 grid laid over the map extent, and three floating checkboxes turn on
 * vertex, edge and end point snapping for that row. A caller then passes a cursor point to Snap,
 * which looks only at the shapes in the grid cell under the cursor. Snap keeps the nearest
 * candidate within 50 pixels across all checked layers and moves the cursor point onto it. The
 * modes are stored as the text "True" in each row's sub items, and SnapOneLayer reads them back
 * from there. The constructor that takes a map must be used, because it fills the list and wires
 * the checkbox handlers.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;


#endregion

namespace IXVOTEC.OIMS.Drawing
{
    public class CtlSnapManager : System.Windows.Forms.UserControl
    {
        #region Variables

        /// <summary>
        /// Snap radius in screen pixels. SnapOneLayer turns it into map units with ToMapDistance,
        /// so the radius covers less ground as the user zooms in.
        /// </summary>
        private const float const_minDist = 50;

        SortedList<string, MapLayer> m_LyrCol = new SortedList<string, MapLayer>(0);
        /// <summary>
        /// Layers whose rows are checked, keyed by layer name. Snap walks them in sorted key order,
        /// and lvSnapManager_ItemCheck adds or removes each layer together with its shapes in the
        /// grid.
        /// </summary>
        SortedList<string, MapLayer> m_SnapLyrCol = new SortedList<string, MapLayer>(0);

        private AxMap m_Map;
        /// <summary>
        /// Best snap point of the current Snap call. It is reset to null when the call starts and
        /// shared across the SnapOneLayer calls, so a later layer only wins if it has a closer
        /// point than an earlier layer.
        /// </summary>
        private Point m_SnapPt;

        //初次设置的当前选中行索引
        private int m_SeleItemIdx = -1;

        //顶点、边线、端点的选择状态
        protected bool m_IsVertexChecked = false;
        protected bool m_IsEdgeChecked = false;
        protected bool m_IsEndPtChecked = false;

        //将控件占用的Map平均划分为4*4的网格，则每小区域的网格长度
        private double m_GridLen = 0;

        /// <summary>
        /// Column 0 holds the layer name, which is also the row key; columns 1 to 3 hold "True" or
        /// nothing for vertex, edge and end point snapping.
        /// </summary>
        private System.Windows.Forms.ListView lvSnapManager;
        private System.Windows.Forms.ColumnHeader Layers;
        private System.Windows.Forms.ColumnHeader Vertex;
        private System.Windows.Forms.ColumnHeader Edge;
        private System.Windows.Forms.ColumnHeader EndPt;
        /// <summary>
        /// There is one set of three checkboxes, not one set per row: PlaceControls moves them over
        /// the row last checked, and each box hides itself again after use.
        /// </summary>
        private System.Windows.Forms.CheckBox cboxVertex;
        private System.Windows.Forms.CheckBox cboxEdge;
        private System.Windows.Forms.CheckBox cboxEndPt;
        private System.Windows.Forms.Button btnClose;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        public CtlSnapManager()
        {
            //该调用是 Windows.Forms 窗体设计器所必需的。

            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets m_Map and wires the three checkbox handlers; the
        /// parameterless one leaves both undone.
        /// </summary>
        public CtlSnapManager(ref AxMap pMap)
        {
            //该调用是 Windows.Forms 窗体设计器所必需的。

            InitializeComponent();
            m_Map = pMap;

            AddMapLayersToSnapMngr(pMap);
            FunGetSnapMngrStage(pMap);
        }

        private void AddMapLayersToSnapMngr(AxMap pMap)    
        {
            try
            {
                // Clearing first means a repeated call rebuilds the list from the current layers
                // instead of appending to it.
                lvSnapManager.Items.Clear();//清空列表控件

                //将当前地图控件中地图图层加入捕捉管理控件容器
                for (int i = 0; i < pMap.Layers.Count; i++)
                {
                    MapLayer pLayer = (MapLayer)pMap.Layers.Item(i);

                    // Rows are keyed by layer name, so a second layer with the same name gets no
                    // row of its own.
                    if (!lvSnapManager.Items.ContainsKey(pLayer.Name))
                    {
                        lvSnapManager.Items.Add(pLayer.Name, pLayer.Name, "");

                        ListViewItem lvItem = lvSnapManager.Items[pLayer.Name];
                        // Three empty sub items give every row its Vertex, Edge and EndPt cells,
                        // so SubItems[1] to [3] can later be read and written without an index
                        // error.
                        lvItem.SubItems.Add("");
                        lvItem.SubItems.Add("");
                        lvItem.SubItems.Add("");
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception thrown here keeps only the message text, not the original
                // exception type or stack.
                throw new Exception(ex.Message);
            }
        }

        //blnFeatToGrid：是否将图层要素加入网格
        private void DistributeFeatsToGrid(MapLayer SeleLyr, bool blnFeatToGrid)
        {
            // Walks the layer's records until EOF. Each shape's extent picks the grid cells it is
            // added to or removed from, so a removal must see the same shape extent and map extent
            // as the earlier add to reach the same cells.
            Recordset SeleLyrRecd = SeleLyr.Records;

            while (!SeleLyrRecd.EOF)
            {
                object objFeat = ((Field)(SeleLyrRecd.Fields.Item("shape"))).Value;
                Rectangle CurrFeatExt = new RectangleClass();

                // Only line and polygon layers get a real extent; for a point layer CurrFeatExt
                // stays a new empty rectangle, and the cells are chosen from that.
                if (SeleLyr.shapeType == ShapeTypeConstants.moShapeTypeLine) CurrFeatExt = ((Line)objFeat).Extent;
                else if (SeleLyr.shapeType == ShapeTypeConstants.moShapeTypePolygon) CurrFeatExt = ((Polygon)objFeat).Extent;

                GridForSnap[][] GridForSnapCol;
                // 将Map划分4*4的网格。
                m_GridLen = m_Map.Extent.Width / 4;
                // The grid is fetched again for every record, using the current extent and cell
                // size.
                GridForSnapCol = GridForSnap.FunGetMapGridCol(m_Map.Extent, m_GridLen);

                if (blnFeatToGrid) FeatToGrid(objFeat, ref GridForSnapCol, CurrFeatExt, m_GridLen);
                else RemoveFeatFromGrid(objFeat, ref GridForSnapCol, CurrFeatExt, m_GridLen);

                // MoveNext must run on every pass, or the loop never reaches EOF.
                SeleLyrRecd.MoveNext();
            }
        }
    
        //将要素扔到相应的网格中
        //描述：这里没有判断Map上的目标地物是否可见才扔到网格类中，这样做的缺点是耗费内存，优点是在点击Map屏幕时，
        //找捕捉点的速度很快（在找到离当前光标指针最近的目标地物时，省去了很多空间判断）。
        private void FeatToGrid(object CurrFeat, ref GridForSnap[][] GridForSnapCol, Rectangle CurrFeatExt, double GridLen)
        {
            int iMinX, iMaxX, iMinY, iMaxY;

            // FunGetFeatGridMN returns the inclusive column and row range the extent covers, and
            // that range can go past the grid. For example, columns -1 to 5 on a 4 column grid are
            // cut to 0 to 3 by the loop bounds below.
            GridForSnap.FunGetFeatGridMN(CurrFeatExt, m_Map.Extent, GridLen, out iMinX, out iMaxX, out iMinY, out iMaxY);

            // Only the cells of the grid are walked: the part of a feature outside the map extent
            // has no cell.
            for (int i = Math.Max(iMinX, 0); i <= Math.Min(iMaxX, GridForSnapCol.Length - 1); i++)
            {
                for (int j = Math.Max(iMinY, 0); j <= Math.Min(iMaxY, GridForSnapCol[i].Length - 1); j++)
                {
                    GridForSnapCol[i][j].FunDistributeShapeToGrid(CurrFeat);
                }
            }
        }

        /// <summary>
        /// Mirror of FeatToGrid with the same clamped range, so for the same extents a shape is
        /// removed from exactly the cells it was added to.
        /// </summary>
        private void RemoveFeatFromGrid(object CurrFeat, ref GridForSnap[][] GridForSnapCol, Rectangle CurrFeatExt, double GridLen)
        {
            int iMinX, iMaxX, iMinY, iMaxY;

            GridForSnap.FunGetFeatGridMN(CurrFeatExt, m_Map.Extent, GridLen, out iMinX, out iMaxX, out iMinY, out iMaxY);

            for (int i = Math.Max(iMinX, 0); i <= Math.Min(iMaxX, GridForSnapCol.Length - 1); i++)
            {
                for (int j = Math.Max(iMinY, 0); j <= Math.Min(iMaxY, GridForSnapCol[i].Length - 1); j++)
                {
                    GridForSnapCol[i][j].FunRemoveShpFromGrid(CurrFeat);
                }
            }
        }

        private void FunGetSnapMngrStage(AxMap pMap)
        {
            // The three mode checkboxes start hidden; they are shown only when a row is being
            // checked.
            lvSnapManager.CheckBoxes = true;    //添加图层列表文本各行前的选择框
            cboxVertex.Visible = false;
            cboxEdge.Visible = false;
            cboxEndPt.Visible = false;

            // Each call subscribes the handlers again, so this must run only once per control, or
            // each click would be handled more than once.
            cboxVertex.CheckStateChanged += new EventHandler(cboxVertex_CheckStateChanged);
            cboxEdge.CheckStateChanged += new EventHandler(cboxEdge_CheckStateChanged);
            cboxEndPt.CheckStateChanged += new EventHandler(cboxEndPt_CheckStateChanged);
        }

        private void PlaceControls(ItemCheckEventArgs e)
        {
            ListViewItem SeleLvItem = lvSnapManager.Items[e.Index];

            // x1, x2 and x3 are the left edges of columns 1, 2 and 3 plus 2 pixels. With the list
            // at Left 7, a 208 pixel name column and 60 pixel mode columns, they come to 217, 277
            // and 337.
            int x1 = lvSnapManager.Left + lvSnapManager.Columns[0].Width + 2;
            int x2 = lvSnapManager.Left + lvSnapManager.Columns[0].Width + lvSnapManager.Columns[1].Width + 2;
            int x3 = lvSnapManager.Left + lvSnapManager.Columns[0].Width + lvSnapManager.Columns[1].Width + lvSnapManager.Columns[2].Width + 2;
            // Item bounds are relative to the list, so the list's Top is added to place the boxes
            // in this control's coordinates.
            int y = lvSnapManager.Top + SeleLvItem.Bounds.Top + 1;
            int width = cboxVertex.Width;
            int height = SeleLvItem.Bounds.Height;

            cboxVertex.Bounds = new System.Drawing.Rectangle(x1, y, width, height);
            cboxEdge.Bounds = new System.Drawing.Rectangle(x2, y, width, height);
            cboxEndPt.Bounds = new System.Drawing.Rectangle(x3, y, width, height);
        }

        /// <summary>
        /// ItemCheck fires before the row's check state changes, so lvItem.Checked below still
        /// holds the old state: false means the row is being checked now.
        /// </summary>
        private void lvSnapManager_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // Stored so the checkbox handlers, which fire later, know which row to write their
            // mode into.
            m_SeleItemIdx = e.Index;
            PlaceControls(e);

            ListViewItem lvItem = lvSnapManager.Items[e.Index];
            string strLyrName = lvItem.SubItems[0].Text;
            // Row text and layer name are the same string, so the layer is looked up by that name
            // in the map.
            MapLayer SeleLyr = (MapLayer)m_Map.Layers.Item(strLyrName);//当前Map中的目标图层

            // 如果当前图层没有处于勾选状态
            if (!lvItem.Checked)
            {
                cboxVertex.Visible = true;
                cboxEdge.Visible = true;
                cboxEndPt.Visible = true;

                // The key check keeps a layer's shapes from being added to the grid twice.
                if (!m_SnapLyrCol.ContainsKey(strLyrName))
                {
                    m_SnapLyrCol.Add(strLyrName, SeleLyr);
                    DistributeFeatsToGrid(SeleLyr, true);
                }
            }
            else
            {
                // Unchecking a row clears all three modes, so checking it again starts with no
                // mode set.
                lvItem.SubItems[1].Text = "";
                lvItem.SubItems[2].Text = "";
                lvItem.SubItems[3].Text = "";

                if (m_SnapLyrCol.ContainsKey(strLyrName))
                {
                    m_SnapLyrCol.Remove(strLyrName);
                    DistributeFeatsToGrid(SeleLyr, false);
                }
            }
        }

        /// <summary>
        /// Each mode checkbox works as a one-shot button. It hides itself on any change, writes
        /// "True" into its column for the row at m_SeleItemIdx, then unchecks itself. That uncheck
        /// raises this handler again, which only hides the box because Checked is then false.
        /// </summary>
        private void cboxEndPt_CheckStateChanged(object sender, EventArgs e)
        {
            cboxEndPt.Visible = false;

            if (cboxEndPt.Checked)
            {
                // A mode written here stays "True" until the row is unchecked in
                // lvSnapManager_ItemCheck.
                lvSnapManager.Items[m_SeleItemIdx].SubItems[3].Text = "True";
                cboxEndPt.Checked = false;
            }
        }

        /// <summary>
        /// Same pattern as the end point box, but writing the Edge column, sub item 2.
        /// </summary>
        private void cboxEdge_CheckStateChanged(object sender, EventArgs e)
        {
            cboxEdge.Visible = false;

            if (cboxEdge.Checked)
            {
                lvSnapManager.Items[m_SeleItemIdx].SubItems[2].Text = "True";
                cboxEdge.Checked = false;
            }
        }

        /// <summary>
        /// Same pattern as the end point box, but writing the Vertex column, sub item 1.
        /// </summary>
        private void cboxVertex_CheckStateChanged(object sender, EventArgs e)
        {
            cboxVertex.Visible = false;

            if (cboxVertex.Checked)
            {
                lvSnapManager.Items[m_SeleItemIdx].SubItems[1].Text = "True";
                cboxVertex.Checked = false;
            }
        }

        #region Public Functions

        //currPos：鼠标当前点
        public void Snap(AxMap pMap, Point CurrPos)
        {
            // Resetting here starts each call fresh. Within the call the point carries from one
            // layer to the next, so the result is the nearest point across all layers.
            m_SnapPt = null;
            foreach (MapLayer CurrLyr in m_SnapLyrCol.Values)
            {
                SnapOneLayer(pMap, CurrLyr, CurrPos);
            }
            // Point is a reference to a map object, so setting X and Y moves the caller's point.
            // When nothing was in range, the caller's point is left as it was.
            if (m_SnapPt != null) { CurrPos.X = m_SnapPt.X; CurrPos.Y = m_SnapPt.Y; }
        }

        /// <summary>
        /// The search starts with the pixel tolerance as a map distance, or with the distance to an
        /// earlier layer's snap point if that is closer. Each hit shrinks dblPPD,
        /// so later candidates must be closer than the best one found so far, and the last one
        /// written wins.
        /// </summary>
        private void SnapOneLayer(AxMap pMap, MapLayer CurrLyr, Point CurrPos)
        {
            // Each flag turns on only when its cell holds exactly the string "True".
            bool isVertexSnap = false;
            bool isEdgeSnap = false;
            bool isEndSnap = false;

            //获得当前捕捉控件上相应图层行的选择状态
            if (lvSnapManager.Items[CurrLyr.Name].SubItems[1].Text == "True") isVertexSnap = true;
            if (lvSnapManager.Items[CurrLyr.Name].SubItems[2].Text == "True") isEdgeSnap = true;
            if (lvSnapManager.Items[CurrLyr.Name].SubItems[3].Text == "True") isEndSnap = true;

            // For example, at a scale where one pixel spans 2 map units, the starting radius is
            // 100 map units.
            double dblPPD = pMap.ToMapDistance(const_minDist);          // 将屏幕像素距离转换为地图距离。
            // The cell size is recomputed from the current extent, so the cursor maps to the same
            // cells the shapes were put in as long as the extent has not changed since. Only the
            // shapes listed in the cell returned for the cursor are candidates.
            m_GridLen = m_Map.Extent.Width / 4;

            //CurrFeat表示，将鼠标当前指针位置扔到m_GridForSnapCol[、][]中，m_GridForSnapCol[、][]中所有的点、线、面
            List<Object> CurrFeat = GridForSnap.FunGetCurrPosGrid(CurrPos, m_Map.Extent, m_GridLen).GridObjCol;

            Recordset resultCallRcd = CurrLyr.SearchByDistance(CurrPos, dblPPD, "");  //返回满足查询条件的目标图层的要素集合
            // Starting from the earlier layer's distance means this layer can only replace a
            // strictly closer point; all comparisons below use strict less-than, so a tie keeps
            // the earlier point.
            if (m_SnapPt != null) dblPPD = Math.Min(dblPPD, CurrPos.DistanceTo(m_SnapPt));
            int locateT = (int)(IXVOTEC.OIMS.MetadataLib.EnumSnapPointType.VertexSnap);
            int i = 0;

            // On a point layer every Point object in the cell is tested, whatever its mode flags
            // say.
            if (CurrLyr.shapeType == ShapeTypeConstants.moShapeTypePoint)   //若当前图层是点图层
            {
                #region 点
                while (i < CurrFeat.Count)
                {
                    Point objPt = CurrFeat[i] as Point;
                    if (objPt != null && CurrPos.DistanceTo(objPt) < dblPPD)
                    {
                        dblPPD = CurrPos.DistanceTo(objPt);  //将2个逻辑点之间距离赋值给dblPPD
                        m_SnapPt = objPt;
                        locateT = (int)(IXVOTEC.OIMS.MetadataLib.EnumSnapPointType.PointSnap);
                    }
                    i++;
                }
                #endregion
            }
            else if (CurrLyr.shapeType == ShapeTypeConstants.moShapeTypeLine || CurrLyr.shapeType == ShapeTypeConstants.moShapeTypePolygon)    //若为线图层或面图层
            {
                #region 线或面
                while (i < CurrFeat.Count)
                {
                    object Feature = CurrFeat[i];

                    // Each candidate becomes one line: a Line is used as it is, while a polygon
                    // contributes only its first ring, as a new line part.
                    Line CurrLine = new LineClass();
                    if (Feature is Line)
                    {
                        CurrLine = (Line)Feature;
                    }
                    else if (Feature is Polygon)
                    {
                        Points SelePts = (Points)((Polygon)Feature).Parts.Item(0);
                        CurrLine.Parts.Add(SelePts);
                    }

                    Point ptSnap = new PointClass();
                    Point ptLeft = new PointClass();
                    Point ptRight = new PointClass();

                    // Edge snap takes the foot of the perpendicular on the line, measured along
                    // its length. It sets dblPPD to that distance only when it is closer than the
                    // current best, so the vertex and end checks below must be closer than the
                    // edge to replace it.
                    if (isEdgeSnap)
                    {
                        CurrLine.SetMeasuresAsLength();
                        // With measures set to lengths, ReturnMeasure gives how far along the line
                        // the point nearest the cursor lies, and ReturnPointEvents turns that
                        // measure back into the point.
                        double dblMeasureAlongLine = CurrLine.ReturnMeasure(CurrPos);

                        ptSnap = ((Points)CurrLine.ReturnPointEvents(dblMeasureAlongLine)).Item(0);

                        double dblDistance = CurrPos.DistanceTo(CurrLine);
                        if (dblDistance < dblPPD)
                        {
                            dblPPD = dblDistance;
                            m_SnapPt = ptSnap;

                            locateT = (int)(IXVOTEC.OIMS.MetadataLib.EnumSnapPointType.EdgeSnap);
                        }
                    }

                    // The vertex and end point checks below walk only the first part of the line.
                    Points LinePts = (Points)CurrLine.Parts.Item(0);
                    int j = 1;

                    // Each pass looks at the segment from point j-1 to point j; a line of 4 points
                    // gives segments for j = 1, 2 and 3.
                    while (j < LinePts.Count)
                    {
                        double tempDis = CurrPos.DistanceToSegment(LinePts.Item(j), LinePts.Item(j - 1));

                        // The distance to a segment is never more than the distance to either of
                        // its end points, so skipping a segment farther away than dblPPD cannot
                        // miss a closer vertex.
                        if (tempDis < dblPPD)
                        {
                            if (isVertexSnap)	
                            {
                                // Both end points of the segment are tested. Inner points get
                                // tested twice, once from each neighbouring segment, but the
                                // second test changes nothing because it is not strictly closer.
                                double disToForward = CurrPos.DistanceTo(LinePts.Item(j - 1));
                                if (disToForward < dblPPD)
                                {
                                    dblPPD = disToForward;//将当前点到线点间距离赋给dblPPD
                                    m_SnapPt = LinePts.Item(j - 1);
                                    locateT = (int)(IXVOTEC.OIMS.MetadataLib.EnumSnapPointType.VertexSnap);
                                }

                                double disToBack = CurrPos.DistanceTo(LinePts.Item(j));
                                if (disToBack < dblPPD)
                                {
                                    dblPPD = disToBack;
                                    m_SnapPt = LinePts.Item(j);
                                    locateT = (int)(IXVOTEC.OIMS.MetadataLib.EnumSnapPointType.VertexSnap);
                                }
                            }

                            if (isEndSnap)	
                            {
                                double forwardDist = 0;
                                // The line's first point is tested only on the first segment and
                                // its last point only on the final segment; on a two-point line
                                // both tests happen at j = 1.
                                if (j == 1)
                                {
                                    forwardDist = CurrPos.DistanceTo(LinePts.Item(j - 1));
                                    if (forwardDist < dblPPD)
                                    {
                                        dblPPD = forwardDist;
                                        m_SnapPt = LinePts.Item(j - 1);
                                        locateT = (int)(IXVOTEC.OIMS.MetadataLib.EnumSnapPointType.EndSnap);
                                    }
                                }

                                if (j == LinePts.Count - 1)
                                {
                                    forwardDist = CurrPos.DistanceTo(LinePts.Item(j));
                                    if (forwardDist < dblPPD)
                                    {
                                        dblPPD = forwardDist;
                                        m_SnapPt = LinePts.Item(j);
                                        locateT = (int)(IXVOTEC.OIMS.MetadataLib.EnumSnapPointType.EndSnap);
                                    }
                                }
                            }
                        }
                        j++;
                    }
                    i++;
                }
                #endregion
            }

            // CurrPos is a parameter passed by value, so changing it here has no effect for the
            // caller; Snap copies m_SnapPt into the caller's point after all layers.
            if (m_SnapPt != null) CurrPos = (Point)m_SnapPt;	//m_SnapPt：捕捉到的点
        }

        public void DrawSnapPtSymbol(AxMap pMap, Point SnapPt, IXVOTEC.OIMS.MetadataLib.EnumSnapPointType SnapPtType)
        {
        }

        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Hiding keeps the control and all its state, so the checked layers and their modes
            // stay in place and Snap still uses them.
            this.Visible = false;
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Designer code that wires ItemCheck and the close button; the three mode checkbox
        /// handlers are attached in FunGetSnapMngrStage instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvSnapManager = new System.Windows.Forms.ListView();
            this.Layers = new System.Windows.Forms.ColumnHeader();
            this.Vertex = new System.Windows.Forms.ColumnHeader();
            this.Edge = new System.Windows.Forms.ColumnHeader();
            this.EndPt = new System.Windows.Forms.ColumnHeader();
            this.cboxVertex = new System.Windows.Forms.CheckBox();
            this.cboxEdge = new System.Windows.Forms.CheckBox();
            this.cboxEndPt = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvSnapManager
            // 
            this.lvSnapManager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Layers,
            this.Vertex,
            this.Edge,
            this.EndPt});
            this.lvSnapManager.GridLines = true;
            this.lvSnapManager.Location = new System.Drawing.Point(7, 3);
            this.lvSnapManager.Name = "lvSnapManager";
            this.lvSnapManager.Size = new System.Drawing.Size(394, 97);
            this.lvSnapManager.TabIndex = 0;
            this.lvSnapManager.UseCompatibleStateImageBehavior = false;
            this.lvSnapManager.View = System.Windows.Forms.View.Details;
            this.lvSnapManager.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvSnapManager_ItemCheck);
            // 
            // Layers
            // 
            this.Layers.Text = "图层";
            this.Layers.Width = 208;
            // 
            // Vertex
            // 
            this.Vertex.Text = "节点";
            // 
            // Edge
            // 
            this.Edge.Text = "边线";
            // 
            // EndPt
            // 
            this.EndPt.Text = "端点";
            // 
            // cboxVertex
            // 
            this.cboxVertex.AutoSize = true;
            this.cboxVertex.Location = new System.Drawing.Point(221, 25);
            this.cboxVertex.Name = "cboxVertex";
            this.cboxVertex.Size = new System.Drawing.Size(15, 14);
            this.cboxVertex.TabIndex = 1;
            this.cboxVertex.UseVisualStyleBackColor = true;
            // 
            // cboxEdge
            // 
            this.cboxEdge.AutoSize = true;
            this.cboxEdge.Location = new System.Drawing.Point(282, 25);
            this.cboxEdge.Name = "cboxEdge";
            this.cboxEdge.Size = new System.Drawing.Size(15, 14);
            this.cboxEdge.TabIndex = 2;
            this.cboxEdge.UseVisualStyleBackColor = true;
            // 
            // cboxEndPt
            // 
            this.cboxEndPt.AutoSize = true;
            this.cboxEndPt.Location = new System.Drawing.Point(342, 25);
            this.cboxEndPt.Name = "cboxEndPt";
            this.cboxEndPt.Size = new System.Drawing.Size(15, 14);
            this.cboxEndPt.TabIndex = 3;
            this.cboxEndPt.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(339, 75);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(62, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // CtlSnapManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.cboxEndPt);
            this.Controls.Add(this.cboxEdge);
            this.Controls.Add(this.cboxVertex);
            this.Controls.Add(this.lvSnapManager);
            this.Name = "CtlSnapManager";
            this.Size = new System.Drawing.Size(404, 103);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
