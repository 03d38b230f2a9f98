/*
 * Drives the measure-bore jobs of OIMSActiveXMain end to end and checks what they store, draw and
 * list. Each test makes a fresh face and main control and opens a job on it. FunContentOf finds
 * the shown control and FunField fills its private grids. Saves and deletes run inside FunAnswer
 * so their modal windows are answered. Saved state is read back by building FVCMeaInfo or Drill
 * afresh from face, type and ID. FunNewMeasure and FunEnterTwoBores give several tests the same
 * two-bore measure, bore 2 entered at -5, so the drawing and sheet tests can look for its "左5".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.MetadataLib;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// The measure-bore jobs (new / modify / delete), the bore drawing of a measure group, the
    /// bore-layout sheets and the detail drawing, run through OIMSActiveXMain as the page calls
    /// them. Each test works on a face of its own. The tests run with the Chinese culture of the
    /// page's machine: the bore sheet copies dates as yy/MM/dd and parses them with it.
    /// </summary>
    public class JobMeasureTests : IDisposable
    {
        /// <summary>
        /// The measure type shared by FunNewMeasure and the modify, delete and drawing calls, so a
        /// group saved under it is read back under the same type.
        /// </summary>
        private const int CMeaType = (int)EnumBoreMeaType.ChuoSiHangBangSheJi;
        /// <summary>
        /// A field initializer runs before the constructor body, so this captures the runner's
        /// culture before zh-CN replaces it.
        /// </summary>
        private readonly CultureInfo m_Culture = Thread.CurrentThread.CurrentCulture;

        public JobMeasureTests()
        {
            // xUnit builds a new instance of the class for each test, so this constructor and
            // Dispose bracket every single test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_Culture;
        }

        private static string FunNewFace()
        {
            // A roadway face with bottom width 4, top width 3.6 and both side heights 3; only its
            // code is kept, and each caller reopens the face by that code.
            return FunNewDugFace("M", "措施测试面", EnumWorkFaceType.DugFace, 4, 3.6, 3, 3).WorkFaceCode;
        }

        private static void FunClick(object pObj, string strHandler)
        {
            // Calls an event handler by name through reflection, with a null sender and empty
            // EventArgs as a click would; if the name no longer exists GetMethod returns null and
            // the test fails on Invoke.
            pObj.GetType().GetMethod(strHandler, CAll).Invoke(pObj, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Types bore "1#" into the entry row of a new group, adds a row as the context menu does
        /// and makes it bore "2#" on the other side.
        /// </summary>
        private static void FunEnterTwoBores(CtlFVCDrillInput pInput)
        {
            FlexCell.Grid pGrid = FunField<FlexCell.Grid>(pInput, "InputGrid");
            // a new group shows one entry row, numbered 1
            Assert.Equal(5, pGrid.Rows);
            Assert.Equal("1", pGrid.Cell(4, 12).Text);
            FunFillRow(pGrid, 4, DateTime.Today.ToString("yyyy-MM-dd"), "1#", "10", "5", "0.5", "");
            // The add handler runs with a cell of the filled row focused, as when the context menu
            // is opened over it.
            pGrid.Cell(4, 3).SetFocus();
            FunAnswer(delegate { FunClick(pInput, "ctmAddBore_Click"); });
            Assert.Equal(6, pGrid.Rows);
            Assert.Equal("2", pGrid.Cell(5, 12).Text);
            pGrid.Cell(5, 3).Text = "2#";
            // Columns 7 and 8 are the angle to and distance from the centre line; the negative
            // values put bore 2 on the other side.
            pGrid.Cell(5, 7).Text = "-5";
            pGrid.Cell(5, 8).Text = "-0.5";
        }

        /// <summary>
        /// FunAddNewMea, the drill-site values in the property grid, "钻孔参数", two bores, save.
        /// </summary>
        private static int FunNewMeasure(OIMSActiveXMain pMain)
        {
            pMain.FunAddNewMea(-1, (int)EnumBoreUseType.YuCe, CMeaType);
            CtlMeaDrillInput pMeaInput = (CtlMeaDrillInput)FunContentOf(pMain);
            OIMSPropertyGrid pGrid = FunField<OIMSPropertyGrid>(pMeaInput, "ProGridBaseInfo");
            // HasBoreFy is set to 1 so the site values that follow are kept; the modify test later
            // expects the site name to be read-only.
            pGrid.ProItemCol["HasBoreFy"].Value = 1;
            pGrid.ProItemCol["BoreFyName"].Value = "1号钻场";
            pGrid.ProItemCol["BoreFyCutDis"].Value = 10.0;
            pGrid.ProItemCol["BoreFyHeight"].Value = 2.5;
            pGrid.ProItemCol["BoreFyWidth"].Value = 3.0;
            pGrid.ProItemCol["BoreFyDepth"].Value = 4.0;
            pGrid.ProItemCol["LimitDis"].Value = 5.0;
            pGrid.ProItemCol["ReMark"].Value = "排放措施";
            // BtInputDrill_Click creates the bore entry control that FunEnterTwoBores then reads
            // from the private field m_FVCDrillInput.
            FunAnswer(delegate { FunClick(pMeaInput, "BtInputDrill_Click"); });
            FunEnterTwoBores(FunField<CtlFVCDrillInput>(pMeaInput, "m_FVCDrillInput"));
            FunAnswer(pMain.SaveFVCReport);
            // The group ID of the control's measure after saving is returned so callers can
            // reload, draw, modify or delete this measure.
            return FunField<FVCMeaInfo>(pMeaInput, "m_FVCMeaInfo").MeaGroupID;
        }

        private static int FunRowOf(FlexCell.Grid pSheet, string strText)
        {
            // Row 0 is skipped and only column 1 is compared; the first match wins, and -1 means
            // no row carries the text.
            for (int r = 1; r < pSheet.Rows; r++)
                if (pSheet.Cell(r, 1).Text == strText)
                    return r;
            return -1;
        }

        [Fact]
        public void MeasureIsAddedChangedAndDeletedFromThePage()
        {
            string strCode = FunNewFace();
            OIMSActiveXMain pMain = FunNewMain(strCode);
            WorkFaceBase pFace = new WorkFaceBase(strCode);
            EnumBoreMeaType pType = (EnumBoreMeaType)CMeaType;

            // new: the measure row, its site and its two bores
            int nMeaGroup = FunNewMeasure(pMain);
            // Reloads the group from storage by face, type and ID rather than trusting the
            // control's own copy.
            FVCMeaInfo pSaved = new FVCMeaInfo(pFace, pType, nMeaGroup);
            // The measure was added as YuCe, yet the stored use type is expected to be FDCBore.
            Assert.Equal(EnumBoreUseType.FDCBore, pSaved.BoreUseType);
            Assert.True(pSaved.HasBoreFy);
            Assert.Equal("1号钻场", pSaved.BoreFyName);
            Assert.Equal(5, pSaved.LimitDis);
            Assert.Equal("排放措施", pSaved.ReMark);
            // DrillList is keyed by the bore numbers column 12 showed, 1 and 2, in that order.
            Assert.Equal(new[] { 1, 2 }, pSaved.DrillList.Keys.ToArray());
            Assert.Equal(new[] { "1#", "2#" }, pSaved.DrillList.Values.Select(d => d.BoreName).ToArray());
            // The -5 typed in column 7 of row 5 is stored as BoreJJ of bore 2.
            Assert.Equal(-5, pSaved.DrillList[2].BoreJJ);

            // modify: the site is locked, the limit distance changes, bore 1 turns to the other
            // side and a third bore is added
            pMain.FunModifyMea(CMeaType, nMeaGroup);
            CtlMeaDrillInput pMeaInput = (CtlMeaDrillInput)FunContentOf(pMain);
            OIMSPropertyGrid pProGrid = FunField<OIMSPropertyGrid>(pMeaInput, "ProGridBaseInfo");
            Assert.True(pProGrid.ProItemCol["BoreFyName"].ReadOnly);
            pProGrid.ProItemCol["LimitDis"].Value = 8.0;
            FunAnswer(delegate { FunClick(pMeaInput, "BtInputDrill_Click"); });
            CtlFVCDrillInput pInput = FunField<CtlFVCDrillInput>(pMeaInput, "m_FVCDrillInput");
            FlexCell.Grid pGrid = FunField<FlexCell.Grid>(pInput, "InputGrid");
            // Reopening shows the heading plus one row per saved bore, so bore 1 is row 4 and bore
            // 2 row 5.
            Assert.Equal(6, pGrid.Rows);
            pGrid.Cell(4, 7).Text = "-5";
            // Focusing bore 2's row before adding gives row 6, the third bore, which gets only a
            // name and depth 12.
            pGrid.Cell(5, 3).SetFocus();
            FunAnswer(delegate { FunClick(pInput, "ctmAddBore_Click"); });
            pGrid.Cell(6, 3).Text = "3#";
            pGrid.Cell(6, 5).Text = "12";
            FunAnswer(pMain.SaveFVCReport);
            FVCMeaInfo pChanged = new FVCMeaInfo(pFace, pType, nMeaGroup);
            Assert.Equal(8, pChanged.LimitDis);
            Assert.Equal(new[] { 1, 2, 3 }, pChanged.DrillList.Keys.ToArray());
            Assert.Equal(12, pChanged.DrillList[3].BoreDepth);
            // Only bore 1's sign changed, from 5 to -5; it is kept as BoreJJ -5 and
            // BoreJJDirection 1, the pair the cross-measure test expects on its second pass.
            Assert.Equal(-5, pChanged.DrillList[1].BoreJJ);
            Assert.Equal(1, ((Drill)pChanged.DrillList[1]).BoreJJDirection);

            // delete the open measure: its row, its group and its bores are gone
            int nBoreID = pChanged.DrillList[3].BoreID;
            FunAnswer(pMain.DeleteFVCReport);
            // Loading a deleted group or bore gives ID -1, which the test takes as gone.
            Assert.Equal(-1, new FVCMeaInfo(pFace, pType, nMeaGroup).MeaGroupID);
            Assert.Equal(-1, new Drill(nBoreID).BoreID);

            // delete another measure without opening it
            int nOther = FunNewMeasure(pMain);
            nBoreID = new FVCMeaInfo(pFace, pType, nOther).DrillList[1].BoreID;
            // FunDeleteMea finds the measure by face code, type and group alone.
            FunAnswer(delegate { pMain.FunDeleteMea(strCode, CMeaType, nOther); });
            Assert.Equal(-1, new FVCMeaInfo(pFace, pType, nOther).MeaGroupID);
            Assert.Equal(-1, new Drill(nBoreID).BoreID);
            pMain.Dispose();
        }

        [Fact]
        public void CrossMeasureBoreTurnedToTheOtherSideIsSavedWithItsNewDirection()
        {
            string strCode = FunNewFace();
            OIMSActiveXMain pMain = FunNewMain(strCode);
            int nType = (int)EnumBoreMeaType.ChuanCengDoc;
            pMain.FunAddNewMea(-1, (int)EnumBoreUseType.YuCe, nType);
            // The first pass adds the group; the second edits that same group, reopened by
            // FunModifyMea at the end of the first.
            for (int nPass = 0; nPass < 2; nPass++)
            {
                CtlMeaDrillInput pMeaInput = (CtlMeaDrillInput)FunContentOf(pMain);
                FunField<OIMSPropertyGrid>(pMeaInput, "ProGridBaseInfo").ProItemCol["HasBoreFy"].Value = 0;
                FunAnswer(delegate { FunClick(pMeaInput, "BtInputDrill_Click"); });
                FlexCell.Grid pGrid = FunField<FlexCell.Grid>(FunField<CtlFVCDrillInput>(pMeaInput, "m_FVCDrillInput"), "InputGrid");
                // the cross-measure sheet: angle to the centre line, to the centre, the floor and
                // the back-sight, then the lengths through the floor and to the coal
                string[] pValues = { DateTime.Today.ToString("yyyy-MM-dd"), pGrid.ComboBox(2).Items[0].ToString(), "1#", "42", "30", "10", "5", "0.5", "1.2", "", "8", "12" };
                pValues[6] = nPass == 0 ? "5" : "-5";
                for (int c = 0; c < pValues.Length; c++)
                    pGrid.Cell(4, c + 1).Text = pValues[c];
                // The save must open exactly one window, a message box.
                Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.SaveFVCReport));
                int nMeaGroup = FunField<FVCMeaInfo>(pMeaInput, "m_FVCMeaInfo").MeaGroupID;
                Drill pBore = (Drill)new FVCMeaInfo(new WorkFaceBase(strCode), (EnumBoreMeaType)nType, nMeaGroup).DrillList[1];
                // Pass 0 stores BoreJJ 5 with direction 0; pass 1, after the angle becomes -5,
                // stores BoreJJ -5 with direction 1, both from 5.0 - 10·nPass and nPass.
                Assert.Equal(new[] { 5.0 - 10 * nPass, nPass }, new[] { pBore.BoreJJ, pBore.BoreJJDirection });
                pMain.FunModifyMea(nType, nMeaGroup);
            }
            pMain.Dispose();
        }

        [Fact]
        public void MeasureDrawingShowsItsBores()
        {
            string strCode = FunNewFace();
            OIMSActiveXMain pMain = FunNewMain(strCode);
            int nMeaGroup = FunNewMeasure(pMain);
            pMain.FunShowMeaImage(CMeaType, nMeaGroup);
            CtlDrawingEditor pEditor = (CtlDrawingEditor)FunContentOf(pMain);
            Assert.Equal(nMeaGroup, pEditor.ProFVCMeaInfo.MeaGroupID);
            // The editor's bore table is a DataTable behind GridBorePara: column 0 holds the name
            // and column 4 the side and angle.
            DataTable pBores = (DataTable)FunField<DataGridView>(pEditor, "GridBorePara").DataSource;
            Assert.Equal(new[] { "1#", "2#" }, pBores.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            // Bore 2's -5 is shown in the table as "左5", while the editor's FVCMeaInfo still holds
            // -5.
            Assert.Equal("左5", pBores.Rows[1][4].ToString());
            Assert.Equal(-5, pEditor.ProFVCMeaInfo.DrillList[2].BoreJJ);
            pMain.Dispose();
        }

        /// <summary>The outlines the open view of pEditor draws over its map, as lists of points.</summary>
        private static List<Points> FunDrawnLines(CtlDrawingEditor pEditor)
        {
            // Reads the private event list of the map's tracking layer; events that are not Lines,
            // or have no parts, are dropped, and only the first part of each line is returned.
            AxMap pMap = pEditor.ViewEditor.OIMSMapControl;
            return FunField<List<GeoEvent>>(pMap.TrackingLayer, "m_Events").Select(e => e.shape as Line)
                .Where(l => l != null && l.Parts.Count > 0).Select(l => (Points)l.Parts.Item(0)).ToList();
        }

        [Fact]
        public void FloorDrillDrawingPlacesTheSeamByTheSitesDistanceFromTheWindTunnel()
        {
            // A coal face 100 wide and 3 high, bevel length 200, wind tunnel on the right; it is
            // saved once before roadways are drawn on its DrawingID and again after they are
            // linked.
            OIMSCoalBaseInfo pFace = new OIMSCoalBaseInfo(FunNewCode("M"));
            pFace.WorkFaceName = "底抽测试面";
            pFace.FaceWidth = 100;
            pFace.FaceHeight = 3;
            pFace.BevelLength = 200;
            pFace.WindTunnlSide = EnumSide.eSRight;
            ((WorkFaceBase)pFace).Save();
            // the wind and belt tunnels are drawn the same way; the floor roadway runs up across them
            pFace.WindTunID = FunTunnel(pFace.DrawingID, "风巷", -200, 100, 500, 100).ObjID.ToString();
            pFace.MachineTunID = FunTunnel(pFace.DrawingID, "机巷", 0, 0, 500, 0).ObjID.ToString();
            pFace.AddRelationBottomTunnl(FunTunnel(pFace.DrawingID, "底板巷", 450, -50, 450, 250).ObjID.ToString());
            ((WorkFaceBase)pFace).Save();
            OIMSActiveXMain pMain = FunNewMain(pFace.WorkFaceCode);
            int nType = (int)EnumBoreMeaType.ChuoSiDiBanKong;
            // 110 along the floor roadway the site is in the face, 40 from the wind tunnel (seam
            // centre 40 - 50 = 10 off the base line); at 170 it is outside, 20 beyond it (20 + 50)
            foreach (double dCut in new[] { 110.0, 170.0 })
            {
                pMain.FunAddNewMea(-1, (int)EnumBoreUseType.YuCe, nType);
                CtlMeaDrillInput pMeaInput = (CtlMeaDrillInput)FunContentOf(pMain);
                OIMSPropertyGrid pGrid = FunField<OIMSPropertyGrid>(pMeaInput, "ProGridBaseInfo");
                pGrid.ProItemCol["HasBoreFy"].Value = 1;
                pGrid.ProItemCol["BoreFyName"].Value = "1号钻场";
                pGrid.ProItemCol["BoreFyCutDis"].Value = dCut;
                pGrid.ProItemCol["BoreFyHeight"].Value = 2.5;
                pGrid.ProItemCol["BoreFyWidth"].Value = 3.0;
                pGrid.ProItemCol["BoreFyDepth"].Value = 4.0;
                FunAnswer(delegate { FunClick(pMeaInput, "BtInputDrill_Click"); });
                // a bore of 30 rising 10° along the roadway, 20 from the belt tunnel
                FlexCell.Grid pSheet = FunField<FlexCell.Grid>(FunField<CtlFVCDrillInput>(pMeaInput, "m_FVCDrillInput"), "InputGrid");
                // Ten values for columns 1 to 10 of row 4: depth 30 in column 5, angle 10 in
                // column 6 and the 20 from the belt tunnel in column 9.
                string[] pValues = { DateTime.Today.ToString("yyyy-MM-dd"), pSheet.ComboBox(2).Items[0].ToString(), "1#", "42", "30", "10", "1.2", "", "20", "" };
                for (int c = 0; c < pValues.Length; c++)
                    pSheet.Cell(4, c + 1).Text = pValues[c];
                Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.SaveFVCReport));
                pMain.FunShowMeaImage(nType, FunField<FVCMeaInfo>(pMeaInput, "m_FVCMeaInfo").MeaGroupID);
                CtlDrawingEditor pEditor = (CtlDrawingEditor)FunContentOf(pMain);

                pEditor.ModiView(EnumDrawingViewType.Planform);
                List<Points> pLines = FunDrawnLines(pEditor);
                // The seam outline is the four-point line whose points 0 and 2 lie 100 apart in Y,
                // the face width.
                Points pSeam = pLines.Single(p => p.Count == 4 && Math.Abs(p.Item(0).Y - p.Item(2).Y) == 100);
                // Its Y centre lies on a base value plus 10 for the cut of 110 and plus 70 for
                // 170, to six decimals.
                Assert.Equal(3712618 + (dCut == 110 ? 10 : 70), (pSeam.Item(0).Y + pSeam.Item(2).Y) / 2, 6);
                // In plan the bore is level, its ends 30·cos 10° ≈ 29.54 apart in X; Math.PI / 18
                // is 10° in radians.
                Assert.Contains(pLines, p => p.Count == 2 && Math.Abs(p.Item(0).X - p.Item(1).X - 30 * Math.Cos(Math.PI / 18)) < 1e-6 && p.Item(0).Y == p.Item(1).Y);

                // the profile along the roadway shows the bore's run and rise
                pEditor.ModiView(EnumDrawingViewType.SectionView);
                // In the profile the same ends also differ by 30·sin 10° ≈ 5.21 in Y.
                Assert.Contains(FunDrawnLines(pEditor), p => p.Count == 2 && Math.Abs(p.Item(0).X - p.Item(1).X - 30 * Math.Cos(Math.PI / 18)) < 1e-6
                    && Math.Abs(p.Item(1).Y - p.Item(0).Y - 30 * Math.Sin(Math.PI / 18)) < 1e-6);

                // the cross-section shows the bore rising and the seam band across the roadway, 10
                // off its axis
                pEditor.ModiView(EnumDrawingViewType.Cut);
                pLines = FunDrawnLines(pEditor);
                // In the cross-section the bore is vertical with the same 5.21 rise.
                Assert.Contains(pLines, p => p.Count == 2 && p.Item(0).X == p.Item(1).X && Math.Abs(p.Item(1).Y - p.Item(0).Y - 30 * Math.Sin(Math.PI / 18)) < 1e-6);
                if (dCut == 110)
                    Assert.Equal(10, pLines.Single(p => p.Count == 5 && Math.Abs(p.Item(2).X - p.Item(3).X - 100) < 1e-6).Item(3).X + 50, 6);
            }
            pMain.Dispose();
        }

        [Fact]
        public void BoreLayoutSheetsShowTheBoresAndPictures()
        {
            string strCode = FunNewFace();
            OIMSActiveXMain pMain = FunNewMain(strCode);
            // a forecast group entered on a new cycle (LoadInput 0)
            pMain.FunSetFVCPara((int)EnumBoreUseType.YuCe, -1, -1, "admin");
            pMain.LoadInput(0);
            CtlFVCDrillInput pInput = (CtlFVCDrillInput)FunContentOf(pMain);
            FunEnterTwoBores(pInput);
            FunAnswer(pMain.SaveFVCReport);
            // The cycle and group the save used are read from the input control's private fields,
            // since LoadInput was given none.
            int nCycle = FunField<int>(pInput, "m_CircleLogID");
            int nGroup = FunField<int>(pInput, "m_BoreGroupID");

            pMain.FunViewBoreImage(nCycle, nGroup);
            FlexCell.Grid pSheet = FunField<FlexCell.Grid>(FunContentOf(pMain), "BoreImageGrid");
            // The title cell joins the face name with the sheet name.
            Assert.Equal("措施测试面预测钻孔布置图", pSheet.Cell(1, 1).Text);
            // a roadway face has no side view, so the bore table follows the pictures
            int nRow = FunRowOf(pSheet, "钻孔名称");
            Assert.Equal("1#", pSheet.Cell(nRow + 1, 1).Text);
            Assert.Equal("2#", pSheet.Cell(nRow + 2, 1).Text);
            // The cut view is placed on the sheet as an image named CutView.
            Assert.NotNull(pSheet.Images.Item("CutView"));

            int nMeaGroup = FunNewMeasure(pMain);
            pMain.FunViewMeaBoreImage(CMeaType, nMeaGroup);
            pSheet = FunField<FlexCell.Grid>(FunContentOf(pMain), "BoreImageGrid");
            Assert.Equal("措施测试面排放钻孔布置图", pSheet.Cell(1, 1).Text);
            nRow = FunRowOf(pSheet, "钻孔名称");
            Assert.Equal("1#", pSheet.Cell(nRow + 1, 1).Text);
            // Bore 2's row shows its -5 in column 5 as "左5", as the drawing's table does.
            Assert.Equal("左5", pSheet.Cell(nRow + 2, 5).Text);
            Assert.NotNull(pSheet.Images.Item("CutView"));
            pMain.Dispose();
        }

        [Fact]
        public void DetailDrawingListsTheForecastBoresOfToday()
        {
            string strCode = FunNewFace();
            OIMSActiveXMain pMain = FunNewMain(strCode);
            pMain.FunSetFVCPara((int)EnumBoreUseType.YuCe, -1, -1, "admin");
            pMain.LoadInput(0);
            FunEnterTwoBores((CtlFVCDrillInput)FunContentOf(pMain));
            FunAnswer(pMain.SaveFVCReport);

            // Both entry points of the detail drawing run in turn and must show the same content.
            foreach (Action pOpen in new Action[] { pMain.FunViewImageDaYang, pMain.FunViewDaYangImage })
            {
                pOpen();
                FlexCell.Grid pSheet = FunField<FlexCell.Grid>((CtlDaYangImage)FunContentOf(pMain), "GridDaYang");
                List<string> pTexts = new List<string>();
                // Every cell from row 1 and column 1 on is collected, so the test does not depend
                // on where the sheet places the title or bores.
                for (int r = 1; r < pSheet.Rows; r++)
                    for (int c = 1; c < pSheet.Cols; c++)
                        pTexts.Add(pSheet.Cell(r, c).Text);
                Assert.Contains("措施测试面大样图", pTexts);
                Assert.Contains("1#", pTexts);
                Assert.Contains("2#", pTexts);
            }
            pMain.Dispose();
        }
    }
}
