/*
 * Tests that call OIMSActiveXMain's indicator jobs the way the page does. GuiRelation shows a
 * checked list whose saved checks become the face's indicators, FunViewGuiSpline shows curves
 * built from stored readings, and the COM safety methods report their option bits. The curve test
 * depends on the relation being saved first, because it takes its indicator ID from the face's
 * saved relation. Readings are inserted straight into e_UIGuiData with SQL, so the inputs to each
 * curve are known exactly.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.GuiAnalysis;
using IXVOTEC.OIMS.MetadataLib;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// The indicator jobs (relation and curves) and the browser's safety negotiation, called on
    /// OIMSActiveXMain as the page calls them.
    /// </summary>
    public class JobIndicatorTests
    {
        [Fact]
        public void CheckedIndicatorsBecomeTheFaceIndicatorsOfTheReports()
        {
            string strCode = FunNewDugFace("G", "指标测试面").WorkFaceCode;
            OIMSActiveXMain pMain = FunNewMain(strCode, null);
            pMain.GuiRelation();
            CtlWorkFaceGuiRelation pRelation = (CtlWorkFaceGuiRelation)FunContentOf(pMain);
            // The relation control's first child is the checked list. A new face starts with no
            // items checked.
            CheckedListBox pList = (CheckedListBox)pRelation.Controls[0];
            Assert.Empty(pList.CheckedIndices);
            // Checking item 1 and saving must make that item's text the face's only indicator,
            // read back with GetAllCommonGuiInfo(true).
            pList.SetItemChecked(1, true);
            pRelation.SaveRelation();

            List<IGuiBase> pGuis = new WorkFaceBase(strCode).GetAllCommonGuiInfo(true);
            Assert.Single(pGuis);
            Assert.Equal(pList.Items[1], pGuis[0].GuiEnName);

            // Opening the job again shows the saved relation, and saving it unchecked removes it.
            pMain.GuiRelation();
            // A new relation control is taken from the main control, so the checked index comes
            // from what was saved and not from the earlier list object.
            pRelation = (CtlWorkFaceGuiRelation)FunContentOf(pMain);
            pList = (CheckedListBox)pRelation.Controls[0];
            Assert.Equal(new[] { 1 }, pList.CheckedIndices.Cast<int>());
            pList.SetItemChecked(1, false);
            pRelation.SaveRelation();
            Assert.Empty(new WorkFaceBase(strCode).GetAllCommonGuiInfo(true));
            pMain.Dispose();
        }

        [Fact]
        public void CurvesShowTheDailyMaximumOfTheFaceIndicators()
        {
            string strCode = FunNewDugFace("G", "指标测试面").WorkFaceCode;
            OIMSActiveXMain pMain = FunNewMain(strCode, null);
            pMain.GuiRelation();
            CtlWorkFaceGuiRelation pRelation = (CtlWorkFaceGuiRelation)FunContentOf(pMain);
            ((CheckedListBox)pRelation.Controls[0]).SetItemChecked(0, true);
            pRelation.SaveRelation();
            // This is the ID of the one indicator checked above. Readings are inserted for it and
            // for GuiID + 1.
            int GuiID = new WorkFaceBase(strCode).GetAllCommonGuiInfo(true)[0].GuiID;

            using (SqlConnection pConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                pConnection.Open();
                // Two readings fall on the first day at different hours (0.3 and 0.5), one falls
                // on a later day (0.4), and one belongs to another indicator (9.0). The expected
                // curve keeps the daily maximum: 0.5 and then 0.4, with no point for the other
                // indicator.
                foreach (object[] pRow in new[] { new object[] { GuiID, new DateTime(2026, 3, 1, 8, 0, 0), 0.3 },
                    new object[] { GuiID, new DateTime(2026, 3, 1, 16, 0, 0), 0.5 }, new object[] { GuiID, new DateTime(2026, 3, 4), 0.4 },
                    new object[] { GuiID + 1, new DateTime(2026, 3, 2), 9.0 } })
                {
                    // GeneralRID and OperationLogID are fixed at 1 for every row. Only the face,
                    // indicator, time and value vary.
                    SqlCommand pCommand = new SqlCommand("INSERT INTO e_UIGuiData (GeneralRID,FaceID,GuiID,OperationLogID,GuiDate,GuiSrcValue) VALUES (1,@FaceID,@GuiID,1,@GuiDate,@Value)", pConnection);
                    pCommand.Parameters.AddWithValue("@FaceID", strCode);
                    pCommand.Parameters.AddWithValue("@GuiID", pRow[0]);
                    pCommand.Parameters.AddWithValue("@GuiDate", pRow[1]);
                    pCommand.Parameters.AddWithValue("@Value", pRow[2]);
                    pCommand.ExecuteNonQuery();
                }
            }

            pMain.FunViewGuiSpline();
            CtlGuiAnalysis pAnalysis = (CtlGuiAnalysis)FunContentOf(pMain);
            // m_Curves maps each curve's name to its day-to-value points and is read by reflection
            // from the analysis control.
            SortedList<string, SortedList<DateTime, double>> pCurves = FunField<SortedList<string, SortedList<DateTime, double>>>(pAnalysis, "m_Curves");
            // Only the face's indicator has a curve; the value of the unrelated one is not shown.
            Assert.Single(pCurves);
            // The first key has no time of day, so the readings are grouped by date: 0.3 and 0.5
            // collapse into one point, 0.5.
            Assert.Equal(new[] { new DateTime(2026, 3, 1), new DateTime(2026, 3, 4) }, pCurves.Values[0].Keys);
            Assert.Equal(new[] { 0.5, 0.4 }, pCurves.Values[0].Values);
            pMain.Dispose();
        }

        [Fact]
        public void ScriptingAndInitialisingAreSafeForTheBrowser()
        {
            OIMSActiveXMain pMain = new OIMSActiveXMain();
            // These are the COM interface IDs for IDispatch and IPersistPropertyBag. A random GUID
            // stands for any interface the control does not handle.
            Guid pDispatch = new Guid("00020400-0000-0000-C000-000000000046");
            Guid pPropertyBag = new Guid("37D84F60-42CB-11CE-8135-00AA004BB851");
            Guid pOther = Guid.NewGuid();
            int Supported = 0, Enabled = 0;
            // Both queries return 0. Supported is 3, meaning both option bits 1 and 2. Enabled is
            // 1 for the dispatch interface and 2 for the property bag.
            Assert.Equal(0, pMain.GetInterfaceSafetyOptions(ref pDispatch, ref Supported, ref Enabled));
            Assert.Equal(3, Supported);
            Assert.Equal(1, Enabled);
            Assert.Equal(0, pMain.GetInterfaceSafetyOptions(ref pPropertyBag, ref Supported, ref Enabled));
            Assert.Equal(2, Enabled);
            // Setting bit 1 on the dispatch interface succeeds. Asking for bit 2 there returns
            // E_FAIL (-2147467259), and an unknown interface returns E_NOINTERFACE (-2147467262).
            Assert.Equal(0, pMain.SetInterfaceSafetyOptions(ref pDispatch, 1, 1));
            Assert.Equal(-2147467259, pMain.SetInterfaceSafetyOptions(ref pDispatch, 2, 2));
            Assert.Equal(-2147467262, pMain.GetInterfaceSafetyOptions(ref pOther, ref Supported, ref Enabled));
            pMain.Dispose();
        }
    }
}
