/*
 * Tests for the report jobs. FunNewReportJob saves a face, relates two indicators to it through
 * the relation control, stores one forecast cycle and group with numbered bores, and points
 * OIMSActiveXMain at that cycle and group. Each test then types readings into the FlexCell grids
 * of the opened report and saves through the page's commands. It checks the stored rows with
 * direct SQL through FunQuery, FunGeneralRID, FunReadings and FunSheetCounts. Exports go to unique
 * temporary files, which are read back with NPOI or as raw bytes and then deleted. Table names are
 * resolved through ZipClassName.GetLayerFullName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Grid = FlexCell.Grid;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.GuiAnalysis;
using IXVOTEC.OIMS.MetadataLib;
using NPOI.HSSF.UserModel;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// The report jobs: the dug-face and coal-face outburst-prediction reports (LoadInput 10/11/12),
    /// the saved report (LoadInput 100) and the report commands, called on OIMSActiveXMain as the
    /// page calls them. The windows the commands open are answered as a user would.
    /// </summary>
    public class JobReportTests
    {
        /// <summary>
        /// A new face with the indicators K1 and S (through the relation job), one cycle and one
        /// forecast group of nBores bores saved as the bore entry saves them; the page then has
        /// chosen the face, the cycle and the group.
        /// </summary>
        private static OIMSActiveXMain FunNewReportJob(bool bCoalFace, int nBores, out string strCode, out int nCirLogID, out int nGroupID)
        {
            // The RC or RD prefix keeps coal and dug report faces apart. The dug name set next is
            // what the dug sheet shows at cell (3,2).
            strCode = FunNewCode(bCoalFace ? "RC" : "RD");
            WorkFaceBase pFace = bCoalFace ? (WorkFaceBase)new OIMSCoalBaseInfo(strCode) : new OIMSDugFaceInfo(strCode);
            if (bCoalFace) ((OIMSCoalBaseInfo)pFace).WorkFaceName = "报告回采面";
            else ((OIMSDugFaceInfo)pFace).WorkFaceName = "报告掘进面";
            pFace.Save();

            OIMSActiveXMain pMain = FunNewMain(strCode);
            pMain.GuiRelation();
            CtlWorkFaceGuiRelation pRelation = (CtlWorkFaceGuiRelation)FunContentOf(pMain);
            ((CheckedListBox)pRelation.Controls[0]).SetItemChecked(0, true);
            ((CheckedListBox)pRelation.Controls[0]).SetItemChecked(1, true);
            // Items 0 and 1 are checked and saved in one call, giving the face both report
            // indicators.
            pRelation.SaveRelation();

            // Opens a new cycle for the face. CreateNewFVCInfo returns the forecast group whose
            // GroupID is stamped on every bore.
            FVCManager pCycle = new FVCManager(new WorkFaceBase(strCode), true);
            FVCInfo pGroup = (FVCInfo)pCycle.CreateNewFVCInfo(EnumBoreUseType.YuCe);
            // Bores are numbered 1 to nBores and named "1#", "2#" and so on. The grids show the
            // names, while FunReadings reports BoreNum.
            for (int i = 1; i <= nBores; i++)
            {
                Drill pBore = new Drill();
                pBore.WorkFaceCode = strCode;
                pBore.UseType = EnumBoreUseType.YuCe;
                pBore.OperationLogID = pCycle.OperLogID;
                pBore.OperatorID = "admin";
                pBore.GroupNum = pGroup.GroupID;
                pBore.BoreName = i + "#";
                pBore.BoreNum = i;
                pBore.BoreDate = DateTime.Today;
                pBore.BoreR = 42;
                pBore.BoreDepth = 10;
                pBore.BoreQJ = 3;
                pBore.SaveToDB();
            }
            pGroup.UseLogID = "admin";
            pGroup.GaugerDate = DateTime.Today;
            // The group's operator and date are set before it is saved, and the cycle is saved
            // after the group.
            pGroup.Save();
            pCycle.SaveFVCManager();

            nCirLogID = pCycle.OperLogID;
            nGroupID = pGroup.GroupID;
            // Passes 0 as the first argument together with the real cycle and group IDs, so the
            // LoadInput calls that follow open reports for this group.
            pMain.FunSetFVCPara(0, nCirLogID, nGroupID, "admin");
            return pMain;
        }

        /// <summary>
        /// pParas holds name and value pairs: each even index is a parameter name and the next
        /// index its value. The array must therefore have an even length.
        /// </summary>
        private static DataTable FunQuery(string strSql, params object[] pParas)
        {
            using (SqlConnection pConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                SqlCommand pCommand = new SqlCommand(strSql, pConnection);
                for (int i = 0; i < pParas.Length; i += 2)
                    pCommand.Parameters.AddWithValue((string)pParas[i], pParas[i + 1]);
                DataTable pTable = new DataTable();
                // SqlDataAdapter.Fill opens and closes the connection itself, which is why Open is
                // never called here.
                new SqlDataAdapter(pCommand).Fill(pTable);
                return pTable;
            }
        }

        /// <summary>
        /// The general row of the saved report, found as the saved-report view finds it.
        /// </summary>
        private static int FunGeneralRID(string strCode, int nCirLogID, int nGroupID)
        {
            // The cycle and group IDs are appended as integers, while the face code goes through a
            // parameter. Exactly one row is required, so a save that added a second general row
            // would fail here.
            DataTable pTable = FunQuery("Select RID From " + ZipClassName.GetLayerFullName(EnumLayerName.e_UIOrderGeneralReport)
                + " Where FaceID=@FaceID And OperationLogID=" + nCirLogID + " And GroupID=" + nGroupID, "@FaceID", strCode);
            Assert.Equal(1, pTable.Rows.Count);
            return Convert.ToInt32(pTable.Rows[0][0]);
        }

        /// <summary>
        /// Readings of the report as "bore number/depth/indicator=value", in bore, indicator and depth order.
        /// </summary>
        private static List<string> FunReadings(int nGeneralRID)
        {
            // Readings are joined to bores for BoreNum and to indicators for the name. Sorting by
            // GuiID keeps one indicator's readings together within a bore, ordered by depth. That
            // is why "1/1/S" comes after "1/4/K1" in the expected lists.
            DataTable pTable = FunQuery("SELECT b.BoreNum,v.Depth,g.GuiEnName,v.GuiSrcValue FROM "
                + ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugRoadValue) + " v INNER JOIN "
                + ZipClassName.GetLayerFullName(EnumLayerName.OIMSDrillBore) + " b ON b.BoreID=v.BoreID INNER JOIN "
                + ZipClassName.GetLayerFullName(EnumLayerName.Gui) + " g ON g.GuiID=v.GuiID WHERE v.GeneralRID=@RID"
                + " ORDER BY b.BoreNum,v.GuiID,v.Depth", "@RID", nGeneralRID);
            return pTable.Rows.Cast<DataRow>().Select(r => r[0] + "/" + r[1] + "/" + r[2] + "=" + Convert.ToDouble(r[3])).ToList();
        }

        /// <summary>The saved sheets of the report as "sheet number:bore count", in sheet order.</summary>
        private static IEnumerable<string> FunSheetCounts(int nGeneralRID)
        {
            // Each entry is SheetNum:CurBoreCount. With 15 bores the expected entries are "0:13"
            // and "1:2".
            DataTable pSheets = FunQuery("SELECT SheetNum,CurBoreCount FROM " + ZipClassName.GetLayerFullName(EnumLayerName.e_SaftyFVCReportSheet)
                + " WHERE GeneralRID=@RID ORDER BY SheetNum", "@RID", nGeneralRID);
            return pSheets.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]);
        }

        private static string FunTempFile(string strExt)
        {
            // A new GUID in each name keeps files from colliding between tests.
            return Path.Combine(Path.GetTempPath(), "oims-report-" + Guid.NewGuid().ToString("N") + strExt);
        }

        private static string FunXlsText(string strFile, int nRow, int nCol)
        {
            using (FileStream pStream = File.OpenRead(strFile))
            {
                // nRow and nCol are 1-based like the grid's Cell(row, col) and are shifted to
                // NPOI's 0-based indices. A missing cell returns "".
                NPOI.SS.UserModel.ICell pCell = new HSSFWorkbook(pStream).GetSheetAt(0).GetRow(nRow - 1).GetCell(nCol - 1);
                return pCell == null ? "" : pCell.ToString();
            }
        }

        [Fact]
        public void DugReportSavesTheReadingsTypedIntoItsSheet()
        {
            string strCode; int nCirLogID, nGroupID;
            OIMSActiveXMain pMain = FunNewReportJob(false, 2, out strCode, out nCirLogID, out nGroupID);
            pMain.LoadInput(10);
            // The dug report has a single grid. Row 3, column 2 holds the face name, and bore rows
            // start at row 4 with two rows per bore, so bore 2 begins at row 6.
            Grid pGrid = FunFind<Grid>(FunContentOf(pMain)).Single();
            Assert.Equal("报告掘进面", pGrid.Cell(3, 2).Text);
            Assert.Equal("2#", pGrid.Cell(6, 2).Text);
            // K1 on a bore's first row at depth col-5, S on its second row at depth col-7.
            pGrid.Cell(4, 7).Text = "0.35";
            // By the mapping above, (4,7) is K1 of bore 1 at depth 2 and (4,9) is K1 at depth 4.
            // (5,8) is S of bore 1 at depth 1, and (6,7) is K1 of bore 2 at depth 2. These are the
            // four readings expected after the save.
            pGrid.Cell(4, 9).Text = "0.42";
            pGrid.Cell(5, 8).Text = "2.8";
            pGrid.Cell(6, 7).Text = "0.31";
            // The header cells (2,12) and (2,20) come back as the cycle's DugLength (4) and the
            // general row's DistanceToRefPoint (6).
            pGrid.Cell(2, 12).Text = "4";
            pGrid.Cell(2, 20).Text = "6";
            Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.SaveFVCReport, null));

            int nRID = FunGeneralRID(strCode, nCirLogID, nGroupID);
            Assert.Equal(new[] { "1/2/K1=0.35", "1/4/K1=0.42", "1/1/S=2.8", "2/2/K1=0.31" }, FunReadings(nRID));
            DataTable pGeneral = FunQuery("SELECT DistanceToRefPoint,BoreCount,OperatorID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugGeneralInfo)
                + " WHERE RID=@RID", "@RID", nRID);
            Assert.Equal(6.0, Convert.ToDouble(pGeneral.Rows[0][0]));
            Assert.Equal(2, Convert.ToInt32(pGeneral.Rows[0][1]));
            Assert.Equal("admin", pGeneral.Rows[0][2]);
            Assert.Equal(4.0, new FVCManager(nCirLogID, strCode).DugLength);
            pMain.Dispose();
        }

        [Fact]
        public void CoalReportSavesOneSheetPerBoreSlice()
        {
            string strCode; int nCirLogID, nGroupID;
            OIMSActiveXMain pMain = FunNewReportJob(true, 15, out strCode, out nCirLogID, out nGroupID);
            pMain.LoadInput(12);
            // More than nine bores: a head sheet of 13 bores and a foot sheet for the rest.
            List<Grid> pGrids = FunFind<Grid>(FunContentOf(pMain));
            // The head grid comes first and starts its bore rows at 20, so 1# is at (20,2). The
            // foot grid starts at row 4 with bore 14, after the head's 13 bores.
            Assert.Equal(2, pGrids.Count);
            Assert.Equal("1#", pGrids[0].Cell(20, 2).Text);
            Assert.Equal("14#", pGrids[1].Cell(4, 2).Text);
            // On the head sheet, (20,8) is K1 of bore 1 at depth 2 and (21,9) is S at depth 1. On
            // the foot sheet, (4,10) is K1 of bore 14 at depth 4.
            pGrids[0].Cell(20, 8).Text = "0.33";
            pGrids[0].Cell(21, 9).Text = "2.6";
            pGrids[1].Cell(4, 10).Text = "0.29";
            Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.SaveFVCReport, null));

            int nRID = FunGeneralRID(strCode, nCirLogID, nGroupID);
            Assert.Equal(new[] { "1/2/K1=0.33", "1/1/S=2.6", "14/4/K1=0.29" }, FunReadings(nRID));
            Assert.Equal(new[] { "0:13", "1:2" }, FunSheetCounts(nRID));
            pMain.Dispose();
        }

        [Fact]
        public void CoalReportWithAMidSheetGivesTheFootSheetItsNineteenBores()
        {
            string strCode; int nCirLogID, nGroupID;
            // 48 bores split as 13 on the head sheet, 13 and 3 on the middle sheets, and 19 on the
            // foot sheet. Since 13 + 13 + 3 = 29 bores come first, the foot sheet starts at 30#.
            OIMSActiveXMain pMain = FunNewReportJob(true, 48, out strCode, out nCirLogID, out nGroupID);
            pMain.LoadInput(12);
            List<Grid> pGrids = FunFind<Grid>(FunContentOf(pMain));
            Assert.Equal(4, pGrids.Count);
            Assert.Equal("30#", pGrids[3].Cell(4, 2).Text);
            pGrids[3].Cell(4, 10).Text = "0.29";
            Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.SaveFVCReport, null));

            int nRID = FunGeneralRID(strCode, nCirLogID, nGroupID);
            Assert.Equal(new[] { "30/4/K1=0.29" }, FunReadings(nRID));
            Assert.Equal(new[] { "0:13", "1:13", "2:3", "3:19" }, FunSheetCounts(nRID));
            pMain.Dispose();
        }

        [Fact]
        public void SavedReportOpensReadOnlyWithItsValuesAndExports()
        {
            string strCode; int nCirLogID, nGroupID;
            OIMSActiveXMain pMain = FunNewReportJob(true, 3, out strCode, out nCirLogID, out nGroupID);
            pMain.LoadInput(12);
            // With three bores, the single head sheet has bore 1 on rows 20 and 21 and bore 2
            // starting at row 22, so (22,8) is a reading of bore 2.
            FunFind<Grid>(FunContentOf(pMain))[0].Cell(22, 8).Text = "0.47";
            FunAnswer(pMain.SaveFVCReport, null);

            // LoadInput 100 opens the saved report in tabs, one for each saved sheet, and a
            // three-bore coal report has just one sheet.
            pMain.LoadInput(100);
            TabControl pTabs = FunFind<TabControl>(FunContentOf(pMain)).Single();
            Assert.Equal(new[] { "表单一" }, pTabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            Grid pGrid = FunFind<Grid>(pTabs).Single();
            Assert.Equal("0.47", pGrid.Cell(22, 8).Text);
            Assert.Equal("2#", pGrid.Cell(22, 2).Text);

            // The view writes nothing when saved; exporting writes the sheet.
            string strFile = FunTempFile(".xls");
            FunAnswer(pMain.SaveFVCReport, null);
            Assert.Equal(1, FunQuery("SELECT RID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.e_UIOrderGeneralReport)
                + " WHERE FaceID=@FaceID", "@FaceID", strCode).Rows.Count);
            Assert.Equal(new[] { "SaveFileDialog", "MessageBox" }, FunAnswer(pMain.ExportFVCReport, strFile));
            // The export keeps the grid's layout, so the saved value sits at the same row and
            // column in the file.
            Assert.Equal("0.47", FunXlsText(strFile, 22, 8));
            File.Delete(strFile);
            pMain.Dispose();
        }

        [Fact]
        public void ReportCommandsPrintPreviewAndExportTheOpenReport()
        {
            string strCode; int nCirLogID, nGroupID;
            OIMSActiveXMain pMain = FunNewReportJob(false, 1, out strCode, out nCirLogID, out nGroupID);
            pMain.LoadInput(10);
            Grid pGrid = FunFind<Grid>(FunContentOf(pMain)).Single();
            pGrid.Cell(4, 7).Text = "0.5";

            // No printer is installed: printing fails and says so; setup and preview show their windows.
            Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.PrintFVCReport, null));
            Assert.Equal(new[] { "Form", "MessageBox" }, FunAnswer(pMain.PrintSetFVCReport, null));
            Assert.Equal(new[] { "Form" }, FunAnswer(pMain.PreViewFVCReport, null));
            // The report has not been saved, and the delete command opens no window at all.
            Assert.Empty(FunAnswer(pMain.DeleteFVCReport, null));

            // The same export command is given an .xls path and a .pdf path. The .xls file is read
            // back with NPOI, and the .pdf file is checked by its first four bytes.
            string strXls = FunTempFile(".xls"), strPdf = FunTempFile(".pdf");
            Assert.Equal(new[] { "SaveFileDialog", "MessageBox" }, FunAnswer(pMain.ExportFVCReport, strXls));
            Assert.Equal(new[] { "SaveFileDialog", "MessageBox" }, FunAnswer(pMain.ExportFVCReport, strPdf));
            Assert.Equal("0.5", FunXlsText(strXls, 4, 7));
            Assert.Equal("报告掘进面", FunXlsText(strXls, 3, 2));
            Assert.Equal("%PDF", new string(File.ReadAllBytes(strPdf).Take(4).Select(b => (char)b).ToArray()));
            File.Delete(strXls);
            File.Delete(strPdf);
            pMain.Dispose();
        }

        [Fact]
        public void ReopenedDugReportLoadsItsDraftAndSavingReplacesTheReport()
        {
            string strCode; int nCirLogID, nGroupID;
            OIMSActiveXMain pMain = FunNewReportJob(false, 1, out strCode, out nCirLogID, out nGroupID);
            pMain.LoadInput(10);
            FunFind<Grid>(FunContentOf(pMain)).Single().Cell(4, 7).Text = "0.35";
            FunAnswer(pMain.SaveFVCReport, null);
            int nRID = FunGeneralRID(strCode, nCirLogID, nGroupID);

            // LoadInput 11 reopens the dug report, which must show the 0.35 saved before.
            pMain.LoadInput(11);
            Grid pGrid = FunFind<Grid>(FunContentOf(pMain)).Single();
            Assert.Equal("0.35", pGrid.Cell(4, 7).Text);
            pGrid.Cell(4, 7).Text = "0.4";
            pGrid.Cell(4, 9).Text = "0.45";
            FunAnswer(pMain.SaveFVCReport, null);

            // The second save keeps the same general RID, stores only the new readings 0.4 and
            // 0.45 with the earlier 0.35 gone, and leaves exactly one sheet row for the report.
            Assert.Equal(nRID, FunGeneralRID(strCode, nCirLogID, nGroupID));
            Assert.Equal(new[] { "1/2/K1=0.4", "1/4/K1=0.45" }, FunReadings(nRID));
            Assert.Equal(1, FunQuery("SELECT SheetRID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugSheet)
                + " WHERE GeneralRID=@RID", "@RID", nRID).Rows.Count);
            pMain.Dispose();
        }

        [Fact]
        public void DugReportWithAnInvalidReadingIsNotSaved()
        {
            string strCode; int nCirLogID, nGroupID;
            OIMSActiveXMain pMain = FunNewReportJob(false, 1, out strCode, out nCirLogID, out nGroupID);
            pMain.LoadInput(10);
            // "abc" typed into an S cell cannot be read as a number.
            FunFind<Grid>(FunContentOf(pMain)).Single().Cell(5, 8).Text = "abc";
            // The failure message only; no draft and no report are written.
            Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.SaveFVCReport, null));
            // Both tables are queried by face code alone, so any row written by the failed save
            // would be found.
            Assert.Empty(FunQuery("SELECT RID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDraftInfo)
                + " WHERE FaceID=@FaceID", "@FaceID", strCode).Rows.Cast<DataRow>());
            Assert.Empty(FunQuery("SELECT RID FROM " + ZipClassName.GetLayerFullName(EnumLayerName.EOutburstDugGeneralInfo)
                + " WHERE FaceID=@FaceID", "@FaceID", strCode).Rows.Cast<DataRow>());
            pMain.Dispose();
        }
    }
}
