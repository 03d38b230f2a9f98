/*
 * Tests for work faces and users that save an object and then read it back through a fresh
 * instance built from the same code. Dug and coal faces are filled through their properties, saved
 * through WorkFaceBase.Save and compared field by field; a dug face's first save must also leave
 * it with a linked drawing. The user test drives the user-management control's private list method
 * by reflection. It checks add, modify and delete against the list that method reloads each time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using IXVOTEC.OIMS.ActiveXControl;
using IXVOTEC.OIMS.Base;
using IXVOTEC.OIMS.Drawing;
using IXVOTEC.OIMS.MetadataLib;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// Work faces and users are stored in the database (the stand-in on port 14333) and read back
    /// through the paths the controls use. Each test works on a face or user of its own.
    /// </summary>
    public class FaceAndUserTests
    {
        [Fact]
        public void DugFaceIsSavedAndReadBack()
        {
            string strCode = FunNewCode("D");
            OIMSDugFaceInfo pFace = new OIMSDugFaceInfo(strCode);
            // A dug face that has never been saved has an empty DrawingID.
            Assert.Equal("", pFace.DrawingID);
            pFace.WorkFaceName = "测试掘进面";
            pFace.BottomWith = 3.5;
            pFace.TopWidth = 3.2;
            pFace.LeftHeiht = 2.8;
            pFace.RightHeiht = 2.7;
            pFace.StartX = 100.5;
            pFace.StartY = -20.25;
            pFace.FaceCutType = EnumDugFaceCutType.Young;
            pFace.DesignTunnID = 12;
            pFace.DesignTunName = "设计巷1";
            ((WorkFaceBase)pFace).Save();

            // The first save made the face's drawing with its views.
            Assert.NotEqual("", pFace.DrawingID);
            // The drawing opened from that ID must point back to the face code, return a face
            // object of the dug type, and have a system view carrying the same drawing ID.
            IOIMSDrawing pDrawing = new OIMSDrawing(pFace.DrawingID);
            Assert.Equal(strCode, pDrawing.WKFaceID);
            Assert.IsType<OIMSDugFaceInfo>(pDrawing.ProWorkFace);
            Assert.Equal(pFace.DrawingID, pDrawing.GetView(EnumDrawingViewType.SysView).DrawingID);

            // A second instance built from the same code must return every field. Values such as
            // -20.25 and 3.5 check that the stored columns keep both decimals and sign.
            OIMSDugFaceInfo pRead = new OIMSDugFaceInfo(strCode);
            Assert.Equal(EnumWorkFaceType.DugFace, pRead.WorkFaceType);
            Assert.Equal("测试掘进面", pRead.WorkFaceName);
            Assert.Equal(pFace.DrawingID, pRead.DrawingID);
            Assert.Equal(3.5, pRead.BottomWith);
            Assert.Equal(3.2, pRead.TopWidth);
            Assert.Equal(2.8, pRead.LeftHeiht);
            Assert.Equal(2.7, pRead.RightHeiht);
            Assert.Equal(100.5, pRead.StartX);
            Assert.Equal(-20.25, pRead.StartY);
            Assert.Equal(EnumDugFaceCutType.Young, pRead.FaceCutType);
            Assert.Equal(12, pRead.DesignTunnID);
            Assert.Equal("设计巷1", pRead.DesignTunName);
        }

        [Fact]
        public void CoalFaceLinksAndIndicesAreReadBack()
        {
            string strCode = FunNewCode("C");
            OIMSCoalBaseInfo pFace = new OIMSCoalBaseInfo(strCode);
            pFace.WorkFaceName = "测试回采面";
            pFace.FaceWidth = 150;
            pFace.CoalObliquity = 12.5;
            // Tunnel links on the coal face are strings. CutLineID is never set and must come back
            // as an empty string.
            pFace.WindTunID = "5";
            pFace.WindTunnlName = "风巷";
            pFace.MachineTunID = "6";
            // The sides are set with English-named members and compared below with differently
            // named ones. The test therefore relies on Left and 左帮 having the same enum value, and
            // likewise Right and 右帮.
            pFace.WindTunnlSide = EnumSide.Left;
            pFace.MachineTunnlSide = EnumSide.Right;
            // One bottom-tunnel relation is added before saving, and GetBottomRelationTunnl must
            // return a list holding exactly that ID.
            pFace.AddRelationBottomTunnl("9");
            ((WorkFaceBase)pFace).Save();

            // WorkFaceType is checked on a plain WorkFaceBase built from the same code, not on
            // this coal-face instance.
            OIMSCoalBaseInfo pRead = new OIMSCoalBaseInfo(strCode, false);
            Assert.Equal(EnumWorkFaceType.CoalFace, new WorkFaceBase(strCode).WorkFaceType);
            Assert.Equal(150, pRead.FaceWidth);
            Assert.Equal(12.5, pRead.CoalObliquity);
            Assert.Equal("5", pRead.WindTunID);
            Assert.Equal("风巷", pRead.WindTunnlName);
            Assert.Equal("6", pRead.MachineTunID);
            Assert.Equal("", pRead.CutLineID);
            Assert.Equal(EnumSide.左帮, pRead.WindTunnlSide);
            Assert.Equal(EnumSide.右帮, pRead.MachineTunnlSide);
            Assert.Equal(new List<string> { "9" }, pRead.GetBottomRelationTunnl());

            // A face has no indices until they are assigned; the report controls need at least one.
            Assert.Empty(pRead.GetAllCommonGuiInfo(true));
            // Passing false lists indicators without regard to assignment, so K1 and S must be
            // among them even though the face has none assigned.
            List<IGuiBase> pAll = pRead.GetAllCommonGuiInfo(false);
            Assert.Contains(pAll, g => g.GuiEnName == "K1");
            Assert.Contains(pAll, g => g.GuiEnName == "S");
        }

        /// <summary>
        /// CtlUseManageInfo's list, save and delete, without its window: its constructor shows a
        /// message box, so the control is made without running it and given only its grid.
        /// </summary>
        [Fact]
        public void UserIsAddedChangedAndDeletedAsInUserManagement()
        {
            // GetUninitializedObject returns an instance with every field at its default and no
            // constructor run.
            CtlUseManageInfo pCtl = (CtlUseManageInfo)FormatterServices.GetUninitializedObject(typeof(CtlUseManageInfo));
            // The instance never went through its constructor, so its finalizer is suppressed.
            // This keeps the garbage collector from running control cleanup on a half-built
            // object.
            GC.SuppressFinalize(pCtl);
            // The grid is the only field given a value. FunGetUseList then runs with every other
            // field at its default.
            typeof(CtlUseManageInfo).GetField("GridUseList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pCtl, new DataGridView());
            MethodInfo pGetList = typeof(CtlUseManageInfo).GetMethod("FunGetUseList", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo pListField = typeof(CtlUseManageInfo).GetField("m_UseList", BindingFlags.NonPublic | BindingFlags.Instance);
            // pReload invokes the private FunGetUseList, requires it to return true, and returns
            // the m_UseList field. That field is a SortedList keyed by login ID, as the lookups
            // below show.
            Func<SortedList<string, UserBaseInfo>> pReload = delegate
            {
                Assert.True((bool)pGetList.Invoke(pCtl, null));
                return (SortedList<string, UserBaseInfo>)pListField.GetValue(pCtl);
            };

            // Add: a new user gets its code when it is saved.
            UserBaseInfo pNew = new UserBaseInfo();
            // A fresh code as the login name keeps this user's row apart from every other user.
            pNew.LoginName = FunNewCode("u");
            pNew.Name = "张三";
            pNew.UserType = EnumUseType.EDITDATA;
            pNew.EmployeeCode = "通风科";
            pNew.Email = "zs@mine";
            pNew.SaveObj();
            // The ID assigned by SaveObj is the key used to find the user in each reloaded list.
            Assert.NotEqual("", pNew.LoginID);
            SortedList<string, UserBaseInfo> pList = pReload();
            UserBaseInfo pListed = pList[pNew.LoginID];
            Assert.Equal(pNew.LoginName, pListed.LoginName);
            Assert.Equal("张三", pListed.Name);
            Assert.Equal(EnumUseType.EDITDATA, pListed.UserType);
            Assert.Equal("通风科", pListed.EmployeeCode);
            Assert.Equal("zs@mine", pListed.Email);

            // Change the listed object, as the modify button does.
            pListed.UserType = EnumUseType.ADMIN;
            pListed.Mobilephone = "13800000000";
            // The listed instance is saved, not pNew. Objects taken from the list must therefore
            // carry enough of the record to be written back.
            pListed.SaveObj();
            pListed = pReload()[pNew.LoginID];
            Assert.Equal(EnumUseType.ADMIN, pListed.UserType);
            Assert.Equal("13800000000", pListed.Mobilephone);
            // Loading the user directly by ID must still give the original login name, which the
            // change did not touch.
            Assert.Equal(pNew.LoginName, new UserBaseInfo(pNew.LoginID).LoginName);

            // Delete.
            pListed.DeleteObj();
            // After DeleteObj the ID is gone from the reloaded list. Loading by that ID then gives
            // an object with an empty Name instead of throwing.
            Assert.False(pReload().ContainsKey(pNew.LoginID));
            Assert.Equal("", new UserBaseInfo(pNew.LoginID).Name);
        }
    }
}
