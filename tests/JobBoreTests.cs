using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.MetadataLib;
using NPOI.HSSF.UserModel;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// The bore jobs called on OIMSActiveXMain as the page calls them: bore entry of new and
    /// reopened groups (LoadInput 0/1/2), the drawing previews a saved group asks for on the
    /// message channel, and the bore parameters (FunGetFVCInfo). Each test works on a face of its own.
    /// </summary>
    public class JobBoreTests
    {
        /// <summary>
        /// A new opening-cut face.
        /// </summary>
        private static string FunNewFace()
        {
            return FunNewDugFace("J", "钻孔录入面", EnumWorkFaceType.开切眼, 4, 4, 3).WorkFaceCode;
        }

        /// <summary>
        /// Opens the bore entry with LoadInput nLoad for a new group, types one bore into its entry
        /// row as the user does and saves through the page; returns the windows the save showed.
        /// </summary>
        private static List<string> FunEnterBore(OIMSActiveXMain pMain, int nLoad, string strDate, string strName, out int nCycle, out int nGroup)
        {
            pMain.LoadInput(nLoad);
            CtlFVCDrillInput pInput = (CtlFVCDrillInput)FunContentOf(pMain);
            nCycle = FunField<int>(pInput, "m_CircleLogID");
            nGroup = FunField<int>(pInput, "m_BoreGroupID");
            FlexCell.Grid pGrid = FunField<FlexCell.Grid>(pInput, "InputGrid");
            // a new group shows one entry row after the 4 header rows, its bore numbered 1
            Assert.Equal(5, pGrid.Rows);
            Assert.Equal("1", pGrid.Cell(4, 12).Text);
            FunFillRow(pGrid, 4, strDate, strName, "12", "5", "0.5", "2");
            return FunAnswer(pMain.SaveFVCReport, null);
        }

        [Fact]
        public void BoresTypedIntoTwoGroupsOfOneCycleAreSavedReopenedAndExported()
        {
            string strCode = FunNewFace();
            int nCycle, nCycle2, nGroup, nGroup2;
            OIMSActiveXMain pMain = FunNewMain(strCode);
            pMain.FunSetFVCPara((int)EnumBoreUseType.YuCe, -1, -1, "admin");
            Assert.Equal(new[] { "MessageBox" }, FunEnterBore(pMain, 0, "2024-03-05", "Y1", out nCycle, out nGroup));
            // LoadInput 1: a new effect-check group in the same cycle
            pMain.FunSetFVCPara((int)EnumBoreUseType.XiaoJian, nCycle, -1, "admin");
            Assert.Equal(new[] { "MessageBox" }, FunEnterBore(pMain, 1, "2024-03-04", "X1", out nCycle2, out nGroup2));
            Assert.Equal(nCycle, nCycle2);

            // the first commit's queries find each group of the cycle with its bore and user
            AxMap pMap = new AxMap();
            DrawingToolFVCMulti pMulti = new DrawingToolFVCMulti(new WorkFaceBase(strCode), ref pMap);
            MethodInfo pList = typeof(DrawingToolFVCMulti).GetMethod("FunGetFVCInfoList", CAll, null, new[] { typeof(int), typeof(EnumBoreUseType) }, null);
            FVCInfo pCheck = ((List<FVCInfo>)pList.Invoke(pMulti, new object[] { nCycle, EnumBoreUseType.XiaoJian })).Single();
            Assert.Equal(nGroup2, pCheck.GroupID);
            Assert.Equal("X1", pCheck.DrillList[1].BoreName);
            Assert.Equal("admin", pCheck.UseLogID);
            Assert.Equal(nGroup, ((List<FVCInfo>)pList.Invoke(pMulti, new object[] { nCycle, EnumBoreUseType.YuCe })).Single().GroupID);
            // the cycle starts at the earliest bore date of its groups
            Assert.Equal(new DateTime(2024, 3, 4), new FVCManager(nCycle, strCode).OperTime);

            // LoadInput 2 reopens the group with its bore; exporting writes the sheet
            pMain.FunSetFVCPara(0, nCycle, nGroup2, "admin");
            pMain.LoadInput(2);
            FlexCell.Grid pGrid = FunField<FlexCell.Grid>(FunContentOf(pMain), "InputGrid");
            Assert.Equal("效检", pGrid.Cell(4, 11).Text);
            string strFile = Path.Combine(Path.GetTempPath(), "oims-bores-" + Guid.NewGuid().ToString("N") + ".xls");
            Assert.Equal(new[] { "SaveFileDialog", "MessageBox" }, FunAnswer(pMain.ExportFVCReport, strFile));
            using (FileStream pStream = File.OpenRead(strFile))
                Assert.Equal("X1", new HSSFWorkbook(pStream).GetSheetAt(0).GetRow(3).GetCell(2).ToString());
            File.Delete(strFile);
            pMain.Dispose();
        }

        [Fact]
        public void SavedGroupGetsThePreviewsOfAllItsViewsWithoutAnErrorBox()
        {
            string strCode = FunNewFace();
            int nCycle, nGroup;
            OIMSActiveXMain pMain = FunNewMain(strCode);
            pMain.FunSetFVCPara((int)EnumBoreUseType.YuCe, -1, -1, "admin");
            // the save shows its own message only: the cut view draws its grid without '加载断面形状出错'
            Assert.Equal(new[] { "MessageBox" }, FunEnterBore(pMain, 0, "2024-03-05", "Y1", out nCycle, out nGroup));
            Assert.NotNull(pMain.ViewLoader);
            FVCInfo pStored = new FVCInfo(nGroup, nCycle, new WorkFaceBase(strCode));
            foreach (EnumDrawingViewType pType in new[] { EnumDrawingViewType.ePlanViewOl, EnumDrawingViewType.ePlanViewCut,
                EnumDrawingViewType.EFrontView, EnumDrawingViewType.ESplitView, EnumDrawingViewType.edvtBoreHoleSketchMap })
                Assert.True(pStored.FunGetImage(pType) != null, pType + " has no preview");
            pMain.Dispose();
        }

        [Fact]
        public void BoreParametersShowTheGroupsBoresSummaryAndPreviews()
        {
            string strCode = FunNewFace();
            int nCycle, nGroup;
            OIMSActiveXMain pMain = FunNewMain(strCode);
            pMain.FunSetFVCPara((int)EnumBoreUseType.YuCe, -1, -1, "admin");
            FunEnterBore(pMain, 0, "2024-03-05", "Y1", out nCycle, out nGroup);

            pMain.FunGetFVCInfo(new FVCInfo(nGroup, nCycle, new WorkFaceBase(strCode)));
            CtlBorePare pPare = (CtlBorePare)FunContentOf(pMain);
            Assert.Equal("钻孔录入面预测循环钻孔参数布置图", FunField<Button>(pPare, "BtTxt").Text);
            DataTable pBores = (DataTable)FunField<DataGridView>(pPare, "GridBorePara").DataSource;
            Assert.Equal(new object[] { "Y1", "42", "12", "3", "右5", "1.2" }, pBores.Rows[0].ItemArray.Take(6).ToArray());
            DataTable pSummary = (DataTable)FunField<DataGridView>(pPare, "GridViewEPara").DataSource;
            Assert.Contains(pSummary.Rows.Cast<DataRow>(), r => r[0].ToString() == "最长钻孔深度" && r[1].ToString() == "12 m");
            // the cut and plan previews of the group's drawing are shown
            Assert.NotNull(FunField<PictureBox>(FunField<CtlPreviewPic>(pPare, "ctlcPre"), "PicPreView").Image);
            Assert.NotNull(FunField<PictureBox>(FunField<CtlPreviewPic>(pPare, "ctlpfPre"), "PicPreView").Image);
            pMain.Dispose();
        }

        [Fact]
        public void CoalFaceBoresKeepTheTunnelTheirDistanceIsFrom()
        {
            string strCode = FunNewDugFace("J", "回采录入面", EnumWorkFaceType.CoalFace).WorkFaceCode;
            OIMSActiveXMain pMain = FunNewMain(strCode);
            pMain.FunSetFVCPara((int)EnumBoreUseType.YuCe, -1, -1, "admin");
            pMain.LoadInput(0);
            CtlFVCDrillInput pInput = (CtlFVCDrillInput)FunContentOf(pMain);
            FlexCell.Grid pGrid = FunField<FlexCell.Grid>(pInput, "InputGrid");
            // date, shift, name, diameter, depth, angle, to the floor, spacing, to the belt and to
            // the ventilation tunnel: the first bore from the belt tunnel, the second from the other
            string[][] pRows = { new[] { "2024-03-05", "", "1#", "42", "12", "3", "1.2", "", "20", "" },
                new[] { "2024-03-05", "", "2#", "42", "12", "3", "1.2", "", "", "35" } };
            pGrid.Rows = 6;
            for (int r = 0; r < 2; r++)
            {
                pRows[r][1] = pGrid.ComboBox(2).Items[0].ToString();
                for (int c = 0; c < 10; c++)
                    pGrid.Cell(r + 4, c + 1).Text = pRows[r][c];
                pGrid.Cell(r + 4, 12).Text = (r + 1).ToString();
            }
            Assert.Equal(new[] { "MessageBox" }, FunAnswer(pMain.SaveFVCReport));
            FVCInfo pStored = new FVCInfo(FunField<int>(pInput, "m_BoreGroupID"), FunField<int>(pInput, "m_CircleLogID"), new WorkFaceBase(strCode));
            Drill pFirst = (Drill)pStored.DrillList[1], pSecond = (Drill)pStored.DrillList[2];
            Assert.Equal(new[] { 20.0, 0 }, new[] { pFirst.BoreWZ4, pFirst.CoalBoreDirection });
            Assert.Equal(new[] { 35.0, 1 }, new[] { pSecond.BoreWZ4, pSecond.CoalBoreDirection });
            pMain.Dispose();
        }
    }
}
