using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using ESRI.MapObjects2.Core;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.MetadataLib;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// Drilling cycles, bore groups, measures and bores are saved and found again by the first
    /// commit's own SQL (the stand-in on port 14333). Each test works on a face of its own.
    /// </summary>
    public class BoreTests
    {
        private static string FunNewFace()
        {
            return FunNewDugFace("B", "钻孔测试面", EnumWorkFaceType.开切眼, 4, 4, 3).WorkFaceCode;
        }

        /// <summary>
        /// Calls a non-public method of the first commit by name and argument count.
        /// </summary>
        private static object FunCall(object pObj, string strName, params object[] pArgs)
        {
            // FunCall takes the first method with this name and argument count whose parameters
            // all accept the arguments. A null argument or a by-ref parameter matches anything;
            // otherwise the argument must be an instance of the parameter type. So (null,
            // EventArgs.Empty) matches a (object, EventArgs) handler. If nothing matches, First
            // throws InvalidOperationException.
            MethodInfo pMethod = pObj.GetType().GetMethods(CAll).First(m => m.Name == strName && m.GetParameters().Length == pArgs.Length
                && m.GetParameters().Select((p, i) => pArgs[i] == null || p.ParameterType.IsByRef || p.ParameterType.IsInstanceOfType(pArgs[i])).All(b => b));
            // Invoke writes by-ref results back into pArgs. An exception thrown by the target
            // method arrives wrapped in a TargetInvocationException.
            return pMethod.Invoke(pObj, pArgs);
        }

        [Fact]
        public void CycleGroupAndBoresAreFoundByTheFirstCommitsQueries()
        {
            string strCode = FunNewFace();
            WorkFaceBase pFace = new WorkFaceBase(strCode);
            FVCManager pCycle = new FVCManager(pFace, true);
            Assert.True(pCycle.OperLogID > 0);
            // LimitDis is set before CreateNewFVCInfo, and the group is expected to carry the same
            // 8.
            pCycle.LimitDis = 8;
            pCycle.PermitDis = 3;
            pCycle.DugLength = 5;
            FVCInfo pGroup = (FVCInfo)pCycle.CreateNewFVCInfo(EnumBoreUseType.YuCe);
            Assert.Equal(8, pGroup.LimitDis);
            Assert.NotNull(pGroup.OIMSDrawing);
            List<int> pBoreIDs = new List<int>();
            // Bore i is named "i#", has depth 10+i and JJ -5*i, and is dated 2024-03-(i+1). The
            // third bore therefore has name "3#", depth 13 and JJ -15, which the
            // ParaForDrillElement asserts check.
            for (int i = 1; i <= 3; i++)
            {
                Drill pBore = new Drill();
                pBore.WorkFaceCode = strCode;
                pBore.UseType = EnumBoreUseType.YuCe;
                pBore.OperationLogID = pCycle.OperLogID;
                pBore.GroupNum = pGroup.GroupID;
                pBore.OperatorID = "admin";
                pBore.BoreName = i + "#";
                pBore.BoreNum = i;
                pBore.Class = "早班";
                pBore.BoreDate = new DateTime(2024, 3, i + 1);
                pBore.BoreR = 42;
                pBore.BoreDepth = 10 + i;
                pBore.BoreJJ = -5 * i;
                pBore.BoreJJDirection = 1;
                pBore.BoreSpace = i;
                // BoreID is read only after SaveToDB, so the ids collected are the ones the save
                // assigned.
                pBore.SaveToDB();
                pBoreIDs.Add(pBore.BoreID);
            }
            pGroup.GaugerDate = new DateTime(2024, 3, 2);
            pGroup.UseLogID = "admin";
            pGroup.PerDis = 2.5;
            pGroup.Save();
            // The cycle's OperTime is copied from the group's gauger date before the cycle is
            // saved. GetFVCCol is later expected to return 2024-03-02.
            pCycle.OperTime = pGroup.GaugerDate;
            pCycle.SaveFVCManager();

            // ParaForDrillElement: SELECT * FROM OIMSDrillBore WHERE BoreID=@BoreID, with its casts
            ParaForDrillElement pPara = new ParaForDrillElement(pBoreIDs[2]);
            Assert.Equal("3#", pPara.BoreName);
            Assert.Equal(13, pPara.BoreDepth);
            Assert.Equal(-15, pPara.BoreJJ);
            Assert.Equal(EnumBoreUseType.YuCe, pPara.UseType);
            Assert.Equal(pGroup.GroupID, pPara.GroupNum);
            Assert.Equal(pCycle.OperLogID, pPara.OperationLogID);
            Assert.Equal(strCode, pPara.ToWorkFaceID);

            // CtlFVCDrillInput.GetExistsBoreInfoList: the group's bores from 钻孔信息层
            object[] pArgs = { pFace, pCycle.OperLogID, pGroup.GroupID, DateTime.MinValue };
            // The result is keyed by BoreNum 1 to 3. Its values must come back in the same order
            // as the saved BoreIDs.
            SortedList<int, IDrill> pExists = (SortedList<int, IDrill>)FunCall(new CtlFVCDrillInput(), "GetExistsBoreInfoList", pArgs);
            Assert.Equal(new[] { 1, 2, 3 }, pExists.Keys.ToArray());
            Assert.Equal(pBoreIDs, pExists.Values.Select(d => d.BoreID).ToList());

            // DrawingToolFVCMulti: the cycles of the face, the groups of a cycle and their bores
            AxMap pMap = new AxMap();
            DrawingToolFVCMulti pMulti = new DrawingToolFVCMulti(pFace, ref pMap);
            // The query is given today as both bounds, yet it is expected to return this cycle
            // even though its OperTime is 2024-03-02.
            Assert.Equal(new List<int> { pCycle.OperLogID }, (List<int>)FunCall(pMulti, "FunGetFVCManageList", DateTime.Today, DateTime.Today));
            List<FVCInfo> pGroups = (List<FVCInfo>)FunCall(pMulti, "FunGetFVCInfoList", pCycle.OperLogID, EnumBoreUseType.YuCe);
            Assert.Single(pGroups);
            Assert.Equal(3, pGroups[0].DrillList.Count);
            Assert.Equal(2.5, pGroups[0].PerDis);
            SortedList<int, FVCManager> pCycles = (SortedList<int, FVCManager>)FunCall(pMulti, "GetFVCCol");
            // With one cycle on the face, TotalLength is expected to equal its DugLength of 5.
            Assert.Equal(5, pCycles[pCycle.OperLogID].DugLength);
            Assert.Equal(5, pCycles[pCycle.OperLogID].TotalLength);
            Assert.Equal(new DateTime(2024, 3, 2), pCycles[pCycle.OperLogID].OperTime);
            Assert.Equal(new List<int> { pGroup.GroupID }, (List<int>)FunCall(pMulti, "GetFVCListColByOperLog", pCycle.OperLogID));

            // CtlFVCManager: the group list of the face for a bore type
            DataTable pTable = (DataTable)FunCall(new CtlFVCManager(), "FunGetTable", strCode, 0);
            // Column 1 of the table holds the GroupID. The second argument, 0, is passed as-is to
            // FunGetTable.
            Assert.Equal(1, pTable.Rows.Count);
            Assert.Equal(pGroup.GroupID, Convert.ToInt32(pTable.Rows[0][1]));

            // reopened through the manager, a bore changed and read again
            FVCInfo pOpened = (FVCInfo)new FVCManager(pCycle.OperLogID, pFace).GetFVCInfoByOperID(pGroup.GroupID);
            Assert.Equal("admin", pOpened.UseLogID);
            Assert.Equal(pGroup.DrawingID, pOpened.DrawingID);
            // DrillList is indexed by bore number, so key 3 is the third bore.
            Drill pThird = (Drill)pOpened.DrillList[3];
            Assert.Equal(6, pThird.FunGetUseDistFromBase(pFace));
            // The depth is changed from 13 to 20 and saved. It is then read back through a fresh
            // Drill loaded by id, so the value comes from storage.
            pThird.BoreDepth = 20;
            pThird.SaveToDB();
            Assert.Equal(20, new Drill(pThird.BoreID).BoreDepth);
            // bIsDesc goes in as true and must come back false by reference. The bore numbers are
            // expected in the order 3, 2, 1.
            bool bIsDesc = true;
            ArrayList pOrder = Drill.GetOrderBoreNumArray(EnumBoreUseType.YuCe, pCycle.OperLogID, strCode, pGroup.GroupID, ref bIsDesc);
            Assert.False(bIsDesc);
            Assert.Equal(new object[] { 3, 2, 1 }, pOrder.ToArray());
        }

        [Fact]
        public void BoreEntrySavesTheGroupAndItsDrawings()
        {
            string strCode = FunNewFace();
            OIMSActiveXMain pMain = FunNewMain(strCode);
            // The bore type has to be set before LoadInput(0), which creates the entry control
            // read out below.
            pMain.pBoreType = (int)EnumBoreUseType.YuCe;
            pMain.LoadInput(0);
            CtlFVCDrillInput pInput = (CtlFVCDrillInput)FunContentOf(pMain);
            FlexCell.Grid pGrid = FunField<FlexCell.Grid>(pInput, "InputGrid");
            // The cycle and group ids are read from the control's fields so the queries below can
            // look up what GridSave stored.
            int nCycle = FunField<int>(pInput, "m_CircleLogID");
            int nGroup = FunField<int>(pInput, "m_BoreGroupID");
            // Row 4 gets date 2024-03-05, bore name "1#" and depth 12. The asserts after the save
            // expect exactly these values.
            FunFillRow(pGrid, 4, "2024-03-05", "1#", "12", "5", "0.5", "2", 1);

            bool bSaved = false;
            FunAnswer(delegate { bSaved = pInput.GridSave(); });
            Assert.True(bSaved);

            // the saved bore is found by the first commit's queries
            WorkFaceBase pFace = new WorkFaceBase(strCode);
            object[] pArgs = { pFace, nCycle, nGroup, DateTime.MinValue };
            SortedList<int, IDrill> pExists = (SortedList<int, IDrill>)FunCall(new CtlFVCDrillInput(), "GetExistsBoreInfoList", pArgs);
            // The single saved bore is keyed by bore number 1.
            Assert.Single(pExists);
            Assert.Equal(12, pExists[1].BoreDepth);
            Assert.Equal(new DateTime(2024, 3, 5), pExists[1].BoreDate);
            AxMap pMap = new AxMap();
            List<FVCInfo> pGroups = (List<FVCInfo>)FunCall(new DrawingToolFVCMulti(pFace, ref pMap), "FunGetFVCInfoList", nCycle, EnumBoreUseType.YuCe);
            Assert.Equal(nGroup, pGroups.Single().GroupID);
            Assert.Equal(new DateTime(2024, 3, 5), pGroups[0].GaugerDate);
            Assert.Equal("admin", pGroups[0].UseLogID);
            // the cycle starts at the earliest bore date
            Assert.Equal(new DateTime(2024, 3, 5), new FVCManager(nCycle, strCode).OperTime);
            // the control drew the bores into the group's views and stored their previews
            FVCInfo pStored = new FVCInfo(nGroup, nCycle, pFace);
            Assert.NotNull(pStored.FunGetImage(EnumDrawingViewType.ePlanViewCut));
            Assert.NotNull(pStored.FunGetImage(EnumDrawingViewType.eSectionView));
        }

        [Fact]
        public void SaveImageAsksTheChannelOnceForEachView()
        {
            string strCode = FunNewFace();
            FVCInfo pGroup = (FVCInfo)new FVCManager(new WorkFaceBase(strCode), true).CreateNewFVCInfo(EnumBoreUseType.XiaoJian);
            MessageChannel pChannel = new MessageChannel();
            List<EnumDrawingViewType> pViews = new List<EnumDrawingViewType>();
            // For each view request, the handler checks that it belongs to this group, its drawing
            // and its face. It records the view type, gives the view a 4×3 bitmap as preview and
            // saves it.
            pChannel.On_DrawingImageCreating += delegate(IOperBase pOperBase, IViewBase pView)
            {
                Assert.Same(pGroup, pOperBase);
                Assert.Equal(pGroup.DrawingID, pView.DrawingID);
                Assert.Equal(strCode, pView.WorkFaceID);
                pViews.Add(pView.DrawingViewType);
                pView.PreView = new Bitmap(4, 3);
                pView.Save();
            };
            pGroup.MessageChannel = pChannel;
            pGroup.SaveImage();
            // Equal counts mean no view type was requested twice.
            Assert.Equal(pViews.Distinct().Count(), pViews.Count);
            Assert.Contains(EnumDrawingViewType.ePlanViewCut, pViews);
            Assert.Contains(EnumDrawingViewType.EFrontView, pViews);
            Assert.Contains(EnumDrawingViewType.edvtBoreHoleSketchMap, pViews);
            // ESplitView is not among the Contains checks. Even so, its stored image must be the
            // 4-pixel-wide bitmap the handler saved, so that view must have been requested too.
            Image pImage = new FVCInfo(pGroup.GroupID, pGroup.FVCLogID, new WorkFaceBase(strCode)).FunGetImage(EnumDrawingViewType.ESplitView);
            Assert.Equal(4, pImage.Width);
        }

        [Fact]
        public void MeasureIsEnteredFoundAndDeleted()
        {
            string strCode = FunNewFace();
            CtlMeaDrillInput pMeaInput = new CtlMeaDrillInput();
            pMeaInput.FunNewMeasure(strCode, -1, EnumBoreUseType.YuCe, EnumBoreMeaType.WindSpeed);
            OIMSPropertyGrid pProGrid = FunField<OIMSPropertyGrid>(pMeaInput, "ProGridBaseInfo");
            // The property grid values are set by key before BtInputDrill_Click. That click is
            // what creates m_FVCDrillInput, which is asserted right after.
            pProGrid.ProItemCol["HasBoreFy"].Value = 1;
            pProGrid.ProItemCol["BoreFyName"].Value = "1号钻场";
            pProGrid.ProItemCol["BoreFyCutDis"].Value = 15.0;
            pProGrid.ProItemCol["BoreFyHeight"].Value = 2.5;
            pProGrid.ProItemCol["BoreFyWidth"].Value = 2.0;
            pProGrid.ProItemCol["BoreFyDepth"].Value = 4.0;
            pProGrid.ProItemCol["ReMark"].Value = "钻场措施";
            FunAnswer(delegate { FunCall(pMeaInput, "BtInputDrill_Click", null, EventArgs.Empty); });
            CtlFVCDrillInput pInput = FunField<CtlFVCDrillInput>(pMeaInput, "m_FVCDrillInput");
            Assert.NotNull(pInput);
            // The row is dated today so that the type query, which uses today as both bounds,
            // finds the measure.
            FunFillRow(FunField<FlexCell.Grid>(pInput, "InputGrid"), 4, DateTime.Today.ToString("yyyy-MM-dd"), "1#", "9", "5", "0.5", "2", 1);
            bool bSaved = false;
            FunAnswer(delegate { bSaved = pMeaInput.Save(); });
            Assert.True(bSaved);
            FVCMeaInfo pMea = FunField<FVCMeaInfo>(pMeaInput, "m_FVCMeaInfo");
            Assert.True(pMea.MeaGroupID > 0);

            // DrawingToolFVCMulti finds it by type and by date, and opens it with its values
            WorkFaceBase pFace = new WorkFaceBase(strCode);
            AxMap pMap = new AxMap();
            DrawingToolFVCMulti pMulti = new DrawingToolFVCMulti(pFace, ref pMap);
            List<FVCMeaInfo> pByType = (List<FVCMeaInfo>)FunCall(pMulti, "FunGetFVCMeaInfoList", EnumBoreMeaType.WindSpeed, DateTime.Today, DateTime.Today);
            FVCMeaInfo pFound = pByType.Single();
            Assert.Equal(pMea.MeaGroupID, pFound.MeaGroupID);
            Assert.Equal("1号钻场", pFound.BoreFyName);
            Assert.Equal("钻场措施", pFound.ReMark);
            // The drill-site values entered in the grid come back on the loaded measure. BoreFyID
            // is expected to equal the measure's group id.
            Assert.Equal(4, pFound.MeaBoreFy.BoreFyDepth);
            Assert.Equal(15, pFound.BoreFyCutDis);
            Assert.Equal(pFound.MeaGroupID, pFound.BoreFyID);
            Assert.Equal(9, pFound.DrillList[1].BoreDepth);
            // This query takes a range from today to tomorrow plus the face, and must return the
            // single wind-speed measure.
            List<FVCMeaInfo> pByDate = (List<FVCMeaInfo>)FunCall(pMulti, "GetMealColByOperLog", DateTime.Today, DateTime.Today.AddDays(1), pFace);
            Assert.Equal(EnumBoreMeaType.WindSpeed, pByDate.Single().MeasureType);

            // reopened in the measure editor, its grid shows the stored values
            CtlMeaDrillInput pReopen = new CtlMeaDrillInput();
            pReopen.FunOpenMeasure(strCode, EnumBoreMeaType.WindSpeed, pMea.MeaGroupID);
            // A second editor opens the stored measure and must show the drill-site name in its
            // grid.
            Assert.Equal("1号钻场", FunField<OIMSPropertyGrid>(pReopen, "ProGridBaseInfo").ProItemCol["BoreFyName"].Value);

            // After Delete, the type query must return nothing, and loading the bore by its old id
            // must give BoreID -1.
            Assert.True(pReopen.Delete());
            Assert.Empty((List<FVCMeaInfo>)FunCall(pMulti, "FunGetFVCMeaInfoList", EnumBoreMeaType.WindSpeed, DateTime.Today, DateTime.Today));
            Assert.Equal(-1, new Drill(pFound.DrillList[1].BoreID).BoreID);
        }
    }
}
