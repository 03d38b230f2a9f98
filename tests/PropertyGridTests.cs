/*
 * Checks OIMSPropertyGrid with a small Sample class by reaching the WinForms PropertyGrid inside
 * it. One test edits each row through its type converter and checks the text shown before each
 * edit. It also checks that GetObject returns the same instance holding typed values. The other
 * test checks that OnItemBtnDown reports a combo-button press by property name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using IXVOTEC.OIMS.Drawing;
using Xunit;
using static IXVOTEC.OIMS.Tests.TestSetup;

namespace IXVOTEC.OIMS.Tests
{
    /// <summary>
    /// OIMSPropertyGrid: an object's properties are shown, edited in the grid and written back
    /// with their own types.
    /// </summary>
    public class PropertyGridTests
    {
        public enum EnumKind { A, B, C }

        public class Sample
        {
            [Category("基本信息"), DisplayName("名称")] public string Name { get; set; }
            [Category("基本信息"), DisplayName("数量")] public int Count { get; set; }
            [Category("参数"), DisplayName("长度")] public double Length { get; set; }
            [Category("参数"), DisplayName("类型")] public EnumKind Kind { get; set; }
            /// <summary>
            /// Enabled has no Category, so WinForms puts it in its default category; FunGridItem
            /// needs that, as it searches only one level below the categories.
            /// </summary>
            [DisplayName("启用")] public bool Enabled { get; set; }
        }

        [Fact]
        public void EditsAndWritesBackTypedValues()
        {
            using (Form pForm = new Form())
            {
                OIMSPropertyGrid pGrid = new OIMSPropertyGrid();
                pForm.Controls.Add(pGrid);
                // The form is shown so the grid gets a handle and builds its rows.
                pForm.Show();
                Sample pSample = new Sample { Name = "钻孔1", Count = 3, Length = 12.5, Kind = EnumKind.B, Enabled = true };
                object pObj = pSample;
                pGrid.SetObject(ref pObj);
                // The constraints map the labels 甲, 乙 and 丙 to the enum values, so B is shown as 乙
                // and entering 丙 stores C.
                pGrid.ProItemCol["Kind"].Constraints.Add("甲", EnumKind.A);
                pGrid.ProItemCol["Kind"].Constraints.Add("乙", EnumKind.B);
                pGrid.ProItemCol["Kind"].Constraints.Add("丙", EnumKind.C);
                // DoEvents lets the grid finish building before its inner PropertyGrid is
                // searched.
                Application.DoEvents();
                PropertyGrid pView = FunFind<PropertyGrid>(pGrid).First();

                Assert.Equal("钻孔1", FunEdit(pView, "名称", "钻孔2"));
                Assert.Equal("3", FunEdit(pView, "数量", "7"));
                Assert.Equal("12.5", FunEdit(pView, "长度", "3.25"));
                Assert.Equal("乙", FunEdit(pView, "类型", "丙"));
                // A bool is shown as 是 or 否; after entering 否 the item's Value is the int 0.
                Assert.Equal("是", FunEdit(pView, "启用", "否"));
                Assert.Equal(0, pGrid.ProItemCol["Enabled"].Value);

                Sample pBack = (Sample)pGrid.GetObject();
                // GetObject returns the very instance given to SetObject, with each edit written
                // back in its own type.
                Assert.Same(pSample, pBack);
                Assert.Equal("钻孔2", pBack.Name);
                Assert.Equal(7, pBack.Count);
                Assert.Equal(3.25, pBack.Length);
                Assert.Equal(EnumKind.C, pBack.Kind);
                Assert.False(pBack.Enabled);
            }
        }

        [Fact]
        public void ButtonPressIsReportedToASubscriberAfterAnObjectIsSet()
        {
            using (Form pForm = new Form())
            {
                OIMSPropertyGrid pGrid = new OIMSPropertyGrid();
                pForm.Controls.Add(pGrid);
                pForm.Show();
                List<string> pPressed = new List<string>();
                pGrid.OnItemBtnDown += (strKey, pPressedItem) => pPressed.Add(strKey);
                object pObj = new Sample { Name = "钻孔1" };
                pGrid.SetObject(ref pObj);
                // The combo-button flag is set on the Name item only after SetObject, once the
                // items exist.
                pGrid.SetItemFlag("Name", XtremePropertyGrid.PropertyItemFlags.PropertyItemHasComboButton);
                Application.DoEvents();
                GridItem pItem = FunGridItem(FunFind<PropertyGrid>(pGrid).First(), "名称");
                ((UITypeEditor)pItem.PropertyDescriptor.GetEditor(typeof(UITypeEditor))).EditValue(null, null, "钻孔1");
                // The event reports the property name, not the shown label 名称.
                Assert.Contains("Name", pPressed);
            }
        }
    }
}
