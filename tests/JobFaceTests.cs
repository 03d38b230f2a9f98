/*
 * Drives OIMSActiveXMain through its work-face jobs from xUnit tests, each test getting its own
 * window and control because xUnit builds a new instance of the class per test and calls Dispose
 * after it. A face is opened by InitParameter, then ModiWorkFace, then ModifyFaceImage for a view,
 * after which the editor, its grid, map and tools are reached by reflection through private
 * fields. Property rows are typed with FunEdit and map gestures replayed with FunMouse. Results
 * are checked by reading the face, drawing, view or shape back through new objects built from the
 * face code or drawing ID, not through the editor.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.MetadataLib;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// The work-face jobs run through OIMSActiveXMain as the page calls them: create a face in the
    /// face editor, modify it and its views, set its state, draw on its map, open its drawing.
    /// Each test works on faces of its own, in a window as on the page.
    /// </summary>
    public class JobFaceTests : IDisposable
    {
        /// <summary>
        /// Disposing this window in Dispose also disposes m_Main and any other control added to it,
        /// since a form disposes its child controls.
        /// </summary>
        private readonly Form m_Form = new Form();
        private readonly OIMSActiveXMain m_Main = new OIMSActiveXMain();

        public JobFaceTests()
        {
            // A fixed client size keeps the pixel positions used by the mouse tests, up to 400 by
            // 200, at the same map places in each run.
            m_Form.Width = 1200;
            m_Form.Height = 800;
            m_Main.Dock = DockStyle.Fill;
            m_Form.Controls.Add(m_Main);
            m_Form.Show();
            // Showing the form and pumping messages lets the control and its hosted map create
            // their handles before any job is called.
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_Form.Dispose();
        }

        private CtlDugFaceEditor ProEditor
        {
            // Holds the face editor only while a face job is open; after ModifyDrawing the same
            // field holds a CtlDrawingEditor, so this property is not used in that test.
            get { return FunField<CtlDugFaceEditor>(m_Main, "m_CurrentControl"); }
        }

        /// <summary>Enters a text into the row of the editor's property grid as the user does.</summary>
        private void FunEdit(string strLabel, string strText)
        {
            // Pending messages are processed first so the grid shown by the preceding job is laid
            // out before a row is edited.
            Application.DoEvents();
            // The WinForms PropertyGrid sits inside the first child of OIMSPropertyGrid; the row
            // is picked by its displayed label, such as "下宽".
            TestSetup.FunEdit(FunField<OIMSPropertyGrid>(ProEditor, "FacePropertyGrid").Controls[0].Controls.OfType<PropertyGrid>().First(), strLabel, strText);
        }

        /// <summary>The face chosen and opened in the face editor on its plan view; returns the view's map.</summary>
        private AxMap FunOpenPlanView(OIMSDugFaceInfo pFace)
        {
            m_Main.InitParameter(pFace.WorkFaceCode);
            m_Main.ModiWorkFace();
            m_Main.ModifyFaceImage((int)EnumDrawingViewType.Planform);
            // The map returned is that of the plan view just opened, which FunMouse and ToMapPoint
            // then work on.
            return ProEditor.ViewEditor.OIMSMapControl;
        }

        /// <summary>A mouse press (two for the second press of a double click) on the map.</summary>
        private static void FunMouse(AxMap pMap, string strWhat, int x, int y, int nClicks = 1)
        {
            // The map's mouse handlers are non-public, so they are invoked by reflection with
            // pixel coordinates; nClicks 2 marks the second press of a double click, which ends a
            // line.
            typeof(AxMap).GetMethod(strWhat, CAll).Invoke(pMap, new object[] { new MouseEventArgs(MouseButtons.Left, nClicks, x, y, 0) });
        }

        [Fact]
        public void NewDugAndCoalFacesAreSavedFromTheEditorGrid()
        {
            string strCode = FunNewCode("JD");
            m_Main.NewWorkFace(0);
            FunEdit("工作面编码", strCode);
            FunEdit("工作面名称", "新掘进面");
            FunEdit("下宽", "3.5");
            Assert.Equal(new[] { "友情提示 工作面保存成功" }, FunAnswerTexts(m_Main.SaveWorkFaceInfo));

            string strCoal = FunNewCode("JC");
            m_Main.NewWorkFace(2);
            FunEdit("工作面编码", strCoal);
            FunEdit("工作面名称", "新回采面");
            FunEdit("工作面宽度", "150");
            Assert.Equal(new[] { "友情提示 工作面保存成功" }, FunAnswerTexts(m_Main.SaveWorkFaceInfo));

            // Found again by its code, and opened in the editor with its drawing.
            m_Main.InitParameter(strCode);
            m_Main.ModiWorkFace();
            // The editor's face is read back from the store, so name, width and drawing show what
            // the save wrote.
            OIMSDugFaceInfo pDug = FunField<OIMSDugFaceInfo>(ProEditor, "m_WorkFace");
            Assert.Equal(EnumWorkFaceType.DugFace, pDug.WorkFaceType);
            Assert.Equal("新掘进面", pDug.WorkFaceName);
            Assert.Equal(3.5, pDug.BottomWith);
            Assert.Equal(strCode, pDug.OIMSDrawing.WKFaceID);
            // The coal face is checked through fresh objects built from its code, not through the
            // editor.
            OIMSCoalBaseInfo pCoal = new OIMSCoalBaseInfo(strCoal);
            Assert.Equal(EnumWorkFaceType.CoalFace, new WorkFaceBase(strCoal).WorkFaceType);
            Assert.Equal("新回采面", pCoal.WorkFaceName);
            Assert.Equal(150, pCoal.FaceWidth);
        }

        [Fact]
        public void FaceWithoutCodeIsNotSaved()
        {
            m_Main.NewDugFace();
            FunEdit("工作面名称", "无编码");
            List<string> pSeen = FunAnswerTexts(m_Main.SaveWorkFaceInfo);
            // Saving without a code shows two messages, the second of which reports the failed
            // save.
            Assert.Equal(2, pSeen.Count);
            Assert.Contains("报表保存失败", pSeen[1]);
        }

        [Fact]
        public void FaceEditorOpensViewsAndStoresMapStartParameters()
        {
            OIMSDugFaceInfo pFace = FunNewDugFace("JF", "测试掘进面");
            m_Main.InitParameter(pFace.WorkFaceCode);
            m_Main.NewWorkFace(10);
            // Loading the tool strip is what makes the tunnel edit strip visible, checked two
            // lines below.
            m_Main.IsLoadFaceEditToolStrip(true);
            Assert.Empty(FunAnswerTexts(() => m_Main.ModifyFaceImage((int)EnumDrawingViewType.Planform)));
            Assert.True(FunField<ToolStripTunnlEdit>(ProEditor, "tsTunnlEdit").Visible);
            Assert.Equal(EnumDrawingViewType.Planform, ProEditor.ViewEditor.ProView.DrawingViewType);

            m_Main.SetPlatAngle(25);
            // The extent is taken before SetMapInitParameter stores it, so the stored envelope can
            // be compared with what the map showed.
            Rectangle pExtent = ProEditor.ViewEditor.OIMSMapControl.Extent;
            m_Main.SetMapInitParameter();
            IViewBase pView = new OIMSDrawing(pFace.DrawingID).GetView(EnumDrawingViewType.Planform);
            Assert.Equal(25, pView.ViewAngle);
            // The stored MaxY matches the extent's Top, so the extent is in map units with Y
            // growing upward; compared to six decimals.
            Assert.Equal(pExtent.Left, pView.ViewEnvelope.MinX, 6);
            Assert.Equal(pExtent.Top, pView.ViewEnvelope.MaxY, 6);
            Assert.NotNull(pView.PreView);

            // Back on the main page the plan preview shows the stored image; the cut view opens too.
            m_Main.ReturnToFaceEditMain();
            // The first preview on the main page is the plan view, titled "平面图", and must show the
            // stored image.
            Control pPlan = FunField<FlowLayoutPanel>(ProEditor, "PreViewPanel").Controls[0];
            Assert.Equal("平面图", pPlan.Text);
            Assert.NotNull(pPlan.Controls[0].Controls.OfType<PictureBox>().First().Image);
            Assert.Empty(FunAnswerTexts(() => m_Main.ModifyFaceImage((int)EnumDrawingViewType.Cut)));
            Assert.Equal(EnumDrawingViewType.Cut, ProEditor.ViewEditor.ProView.DrawingViewType);
        }

        [Fact]
        public void CoalFaceOnATunnelDrawingOpensItsCutViewWithoutAnError()
        {
            OIMSDugFaceInfo pFace = FunNewDugFace("JF", "测试回采面", EnumWorkFaceType.CoalFace);
            using (SqlConnection pConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                pConnection.Open();
                // Marks the face's drawing as DrawingType 1 straight in the database, putting the
                // coal face on a tunnel drawing; opening its cut view must then show no message.
                SqlCommand pCommand = new SqlCommand("UPDATE Drawing SET DrawingType=1 WHERE DrawingID=@DrawingID", pConnection);
                pCommand.Parameters.AddWithValue("@DrawingID", Convert.ToInt32(pFace.DrawingID));
                pCommand.ExecuteNonQuery();
            }
            m_Main.InitParameter(pFace.WorkFaceCode);
            m_Main.ModiWorkFace();
            Assert.Empty(FunAnswerTexts(() => m_Main.ModifyFaceImage((int)EnumDrawingViewType.Cut)));
        }

        [Fact]
        public void WorkFaceStateIsSetAndReadBack()
        {
            // With no face chosen, setting a state shows only the message asking to choose a face
            // first.
            Assert.Equal(new[] { "请先选择工作面" }, FunAnswerTexts(() => m_Main.SetWorkFaceState((EnumWorkFaceState)1)));
            OIMSDugFaceInfo pFace = FunNewDugFace("JF", "测试掘进面");
            pFace.BottomWith = 4.5;
            ((WorkFaceBase)pFace).Save();
            m_Main.InitParameter(pFace.WorkFaceCode);
            m_Main.ModiWorkFace();
            m_Main.SetWorkFaceState((EnumWorkFaceState)3);
            OIMSDugFaceInfo pRead = new OIMSDugFaceInfo(pFace.WorkFaceCode);
            Assert.Equal(3, (int)pRead.State);
            Assert.Equal(4.5, pRead.BottomWith);
        }

        [Fact]
        public void DesignTunnelDrawnWithTheMouseIsSavedAndShownAfterReopening()
        {
            OIMSDugFaceInfo pFace = FunNewDugFace("JF", "测试掘进面");
            AxMap pMap = FunOpenPlanView(pFace);
            // The navigation tools are each chosen and used once before drawing, and the design
            // tunnel must still be drawn after them.
            m_Main.FullExt();
            FunMouse(pMap, "OnMouseDown", 10, 10);
            m_Main.ZoomOut();
            FunMouse(pMap, "OnMouseDown", 200, 200);
            m_Main.Pan();
            m_Main.SelectEle();
            m_Main.DrawDesignTunnl();
            // The first press's map point is taken now so the stored first vertex can be compared
            // with it.
            Point pStart = pMap.ToMapPoint(100, 100);
            FunMouse(pMap, "OnMouseDown", 100, 100);
            FunMouse(pMap, "OnMouseMove", 250, 160);
            FunMouse(pMap, "OnMouseDown", 250, 160);
            FunMouse(pMap, "OnMouseMove", 400, 120);
            FunMouse(pMap, "OnMouseDown", 400, 120);
            // The double click at the last point ends the line; three presses give at least three
            // vertices.
            FunMouse(pMap, "OnMouseDown", 400, 120, 2);
            Assert.Equal(new[] { "友情提示 保存图形成功" }, FunAnswerTexts(m_Main.SaveMap));

            // Stored in the shape table as a design roadway of the face's drawing.
            List<int> pIDs = new OIMSDrawing(pFace.DrawingID).FunGetShapeListBy(EnumOIMSElementType.ProDesignRoadway);
            Assert.Single(pIDs);
            AxMap pNoMap = null;
            // A null map is passed because only the stored shape is read here.
            FeaTunnl pStored = new FeaTunnl(ref pNoMap, Convert.ToInt32(pFace.DrawingID), pIDs[0]);
            Assert.Equal(EnumOIMSElementType.ProDesignRoadway, pStored.ProApplyType);
            Points pPoints = (Points)((Line)pStored.Shape).Parts.Item(0);
            Assert.True(pPoints.Count >= 3);
            Assert.Equal(pStart.X, pPoints.Item(0).X, 6);
            Assert.Equal(pStart.Y, pPoints.Item(0).Y, 6);

            // Opened again by another page: the tunnel is loaded with the drawing and drawn on the map.
            using (OIMSActiveXMain pMain = new OIMSActiveXMain())
            {
                pMain.Dock = DockStyle.Fill;
                // A second control on the same form, brought to the front, opens the face as
                // another page would.
                m_Form.Controls.Add(pMain);
                pMain.BringToFront();
                pMain.InitParameter(pFace.WorkFaceCode);
                pMain.ModiWorkFace();
                pMain.ModifyFaceImage((int)EnumDrawingViewType.Planform);
                IOIMSDrawing pDrawing = FunField<IDrawingEditor>(pMain, "m_DrawingEditor").ViewEditor.ProView.OIMSDrawing;
                object pShown = pDrawing.FunGetFeature(pIDs[0], EnumOIMSElementType.ProDesignRoadway);
                Assert.NotNull(pShown);
                GeoEvent pEvent = FunField<GeoEvent>(pShown, "m_ShapeEvent");
                // A non-negative event index shows the loaded tunnel was drawn on the map, with as
                // many vertices as were stored.
                Assert.True(pEvent.index >= 0);
                Assert.Equal(pPoints.Count, ((Points)((Line)pEvent.shape).Parts.Item(0)).Count);
            }
        }

        [Fact]
        public void ConstructionTunnelTakesTheClickedVertices()
        {
            OIMSDugFaceInfo pFace = FunNewDugFace("JF", "测试掘进面");
            AxMap pMap = FunOpenPlanView(pFace);
            m_Main.DrawConstractTunnl();
            // The move before the first press must not add a vertex.
            FunMouse(pMap, "OnMouseMove", 60, 60);
            FunMouse(pMap, "OnMouseDown", 100, 100);
            FunMouse(pMap, "OnMouseDown", 250, 160);
            FunMouse(pMap, "OnMouseDown", 250, 160, 2);
            // The active drawing tool is read through reflection and held as object, then its
            // tunnel element's centre line is taken.
            object pTool = FunField<object>(ProEditor.ViewEditor.CsToolEleDrawing, "m_CurrentTool");
            Line pLine = FunField<ConstractTunnelPlanformElement>(pTool, "m_CurrentTunnlElementView").CenterTunnLineProp;
            Points pPoints = (Points)pLine.Parts.Item(0);
            // Two presses give two vertices; the double click on the second point adds none.
            Assert.Equal(2, pPoints.Count);
            Assert.Equal(pMap.ToMapPoint(250, 160).X, pPoints.Item(1).X, 6);
        }

        [Fact]
        public void SnapPanelTakesALayerLyingOutsideTheView()
        {
            FunOpenPlanView(FunNewDugFace("JF", "测试掘进面"));
            m_Main.DrawConstractTunnl();
            // the reference lines of a new face lie far outside its first view
            ToolStrip pStrip = FunField<ToolStrip>(ProEditor.ViewEditor, "m_tspElementDraw");
            // Clicking Snap on the element strip opens the snap manager, whose reference-line
            // layer lies outside a new face's first view.
            pStrip.Items["Snap"].PerformClick();
            CtlSnapManager pSnap = FunField<CtlSnapManager>(ProEditor.ViewEditor.CsToolEleDrawing, "m_CtlSnapMngr");
            ListViewItem pLayer = FunField<ListView>(pSnap, "lvSnapManager").Items["PlanformViewReferenceLine"];
            pLayer.Checked = true;
            Assert.True(pLayer.Checked);
        }

        [Fact]
        public void TunnelRoleSetOnTheMapIsKeptWhenTheFaceIsSaved()
        {
            OIMSDugFaceInfo pFace = FunNewDugFace("JF", "测试掘进面");
            // A design tunnel named "设计巷A" is put on the face's drawing before the face is opened.
            FeaTunnl pTunnel = FunTunnel(pFace.DrawingID, "设计巷A", 39514000, 3713000, 39514300, 3713100);
            m_Main.InitParameter(pFace.WorkFaceCode);
            m_Main.ModiWorkFace();
            m_Main.IsLoadFaceEditToolStrip(true);
            m_Main.ModifyFaceImage((int)EnumDrawingViewType.Planform);

            // The tunnel chosen in the vertex panel is made the face's tunnel from the tool strip.
            TabControl pTabs = (TabControl)ProEditor.ViewEditor.ProUserControl;
            ((CtlVerticModify)pTabs.TabPages[0].Controls[0]).ProEditFea = pTunnel;
            ToolStripTunnlEdit pStrip = FunField<ToolStripTunnlEdit>(ProEditor, "tsTunnlEdit");
            MethodInfo pClicked = typeof(ToolStripTunnlEdit).GetMethod("OnItemClicked", CAll);
            // The strip's click handler is non-public, so it is invoked by reflection with the
            // relation item; one message is expected.
            Assert.Single(FunAnswerTexts(() => pClicked.Invoke(pStrip, new object[] { new ToolStripItemClickedEventArgs(pStrip.Items["tsbCstTunnlRel"]) })));
            Assert.Single(FunAnswerTexts(m_Main.SaveWorkFaceInfo));
            m_Main.ReturnToFaceEditMain();
            // The face is saved again from the main page; the read-back below shows the tunnel's
            // ID and name were kept.
            Assert.Single(FunAnswerTexts(m_Main.SaveWorkFaceInfo));

            OIMSDugFaceInfo pRead = new OIMSDugFaceInfo(pFace.WorkFaceCode);
            Assert.Equal(pTunnel.ObjID, pRead.DesignTunnID);
            Assert.Equal("设计巷A", pRead.DesignTunName);
        }

        [Fact]
        public void DrawingEditorOpensTheFaceDrawing()
        {
            OIMSDugFaceInfo pFace = FunNewDugFace("JF", "测试掘进面");
            m_Main.InitParameter(pFace.WorkFaceCode);
            // ModifyDrawing opens a drawing editor rather than the face editor, so
            // m_CurrentControl holds a CtlDrawingEditor.
            m_Main.ModifyDrawing(new OIMSDrawing(pFace.DrawingID));
            CtlDrawingEditor pEditor = FunField<CtlDrawingEditor>(m_Main, "m_CurrentControl");
            pEditor.ModiView(EnumDrawingViewType.Planform);
            Assert.Equal(pFace.DrawingID, pEditor.ViewEditor.ProView.DrawingID);
            m_Main.SetPlatAngle(15);
            Assert.Equal(15, m_Main.GetPlatAngle());
            m_Main.ZoomOut();
            FunMouse(pEditor.ViewEditor.OIMSMapControl, "OnMouseDown", 150, 120);
            // The extent after zooming out is taken before UploadView stores the view, whose MinX
            // and MinY must equal its Left and Bottom.
            Rectangle pExtent = pEditor.ViewEditor.OIMSMapControl.Extent;
            m_Main.UploadView();
            IViewBase pView = new OIMSDrawing(pFace.DrawingID).GetView(EnumDrawingViewType.Planform);
            Assert.Equal(pExtent.Left, pView.ViewEnvelope.MinX, 6);
            Assert.Equal(pExtent.Bottom, pView.ViewEnvelope.MinY, 6);
            Assert.NotNull(pView.PreView);
        }
    }
}
