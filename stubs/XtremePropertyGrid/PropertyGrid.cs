// Property grid: a small managed replacement for the ActiveX property grid control (the
// XtremePropertyGrid / AxXtremePropertyGrid interop assemblies) used by OIMSPropertyGrid,
// PropertyCreator, CtlMeaDrillInput, CtlUseManageInfo and DrawingToolDrill.
// It keeps the categories and items the callers build and shows them in Windows Forms' own
// PropertyGrid through a custom type descriptor (one PropertyDescriptor per item). An item with
// constraints edits as a drop-down list of their captions and its Value is the chosen constraint's
// data; other items edit with the converter and editor of their own type, so Value keeps the
// property's type. Only the members the callers use are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using XtremePropertyGrid;

namespace XtremePropertyGrid
{
    public enum PropertyItemFlags { PropertyItemHasComboButton = 1 }

    public enum PropertyItemType { PropertyItemString, PropertyItemNumber, PropertyItemDouble, PropertyItemDate, PropertyItemColor, PropertyItemEnum }

    /// <summary>A category or an item of the grid.</summary>
    public interface IPropertyGridItem
    {
        bool Expanded { get; set; }
        int Id { get; set; }
        string Caption { get; }
        string Description { get; set; }
        bool ReadOnly { get; set; }
        object Value { get; set; }
        PropertyItemFlags Flags { get; set; }
        PropertyGridItemConstraints Constraints { get; }
        IPropertyGridItem AddChildItem(PropertyItemType pType, string pCaption, object pValue);
    }

    /// <summary>The choices of an item: a caption shown and the data its Value then holds.</summary>
    public class PropertyGridItemConstraints
    {
        internal readonly List<KeyValuePair<string, object>> m_List = new List<KeyValuePair<string, object>>();
        private readonly PropertyGridItem m_Item;

        internal PropertyGridItemConstraints(PropertyGridItem pItem) { m_Item = pItem; }

        public void Clear() { m_List.Clear(); m_Item.FunChanged(); }

        public void Add(string pCaption, object pData)
        {
            m_List.Add(new KeyValuePair<string, object>(pCaption, pData));
            m_Item.FunChanged();
        }

        internal string FunCaptionOf(object pData)
        {
            foreach (KeyValuePair<string, object> pPair in m_List)
                if (Equals(pPair.Value, pData)) return pPair.Key;
            return pData == null ? "" : pData.ToString();
        }
    }

    internal class PropertyGridItem : IPropertyGridItem
    {
        private readonly AxXtremePropertyGrid.AxPropertyGrid m_Owner;
        private readonly string m_Caption;
        private string m_Description = "";
        private bool m_ReadOnly;
        private PropertyItemFlags m_Flags;
        private object m_Value;
        internal readonly PropertyItemType m_Type;
        internal readonly List<PropertyGridItem> m_Items = new List<PropertyGridItem>();

        internal PropertyGridItem(AxXtremePropertyGrid.AxPropertyGrid pOwner, PropertyItemType pType, string pCaption, object pValue)
        {
            m_Owner = pOwner;
            m_Type = pType;
            m_Caption = pCaption;
            m_Value = pValue;
            Constraints = new PropertyGridItemConstraints(this);
            Expanded = true;
        }

        /// <summary>Kept only: the PropertyGrid shows every category expanded, as the callers ask.</summary>
        public bool Expanded { get; set; }
        /// <summary>Kept only: nothing reads it back.</summary>
        public int Id { get; set; }
        public string Caption { get { return m_Caption; } }
        public string Description { get { return m_Description; } set { m_Description = value; FunChanged(); } }
        public bool ReadOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; FunChanged(); } }
        public PropertyItemFlags Flags { get { return m_Flags; } set { m_Flags = value; FunChanged(); } }
        public PropertyGridItemConstraints Constraints { get; private set; }
        public object Value { get { return m_Value; } set { m_Value = value; FunChanged(); } }

        public IPropertyGridItem AddChildItem(PropertyItemType pType, string pCaption, object pValue)
        {
            PropertyGridItem pItem = new PropertyGridItem(m_Owner, pType, pCaption, pValue);
            m_Items.Add(pItem);
            FunChanged();
            return pItem;
        }

        /// <summary>The grid edits this item as a value of this type.</summary>
        internal Type ProValueType
        {
            get
            {
                switch (m_Type)
                {
                    case PropertyItemType.PropertyItemNumber: return typeof(int);
                    case PropertyItemType.PropertyItemDouble: return typeof(double);
                    case PropertyItemType.PropertyItemDate: return typeof(DateTime);
                    case PropertyItemType.PropertyItemColor: return typeof(Color);
                }
                if (m_Value == null || (m_Value is string && Constraints.m_List.Count > 0)) return typeof(object);
                return m_Value.GetType();
            }
        }

        /// <summary>A value the user edited in the grid: the grid already shows it.</summary>
        internal void FunSetFromGrid(object pValue) { m_Value = pValue; }

        internal void FunChanged() { m_Owner.FunChanged(); }

        internal void FunButtonDown() { m_Owner.FunButtonDown(this); }
    }

    /// <summary>Shows one item in the PropertyGrid.</summary>
    internal class PropertyGridItemDescriptor : PropertyDescriptor
    {
        private readonly PropertyGridItem m_Item;
        private readonly string m_Category;

        internal PropertyGridItemDescriptor(PropertyGridItem pItem, string pCategory, int pIndex)
            : base("Item" + pIndex, null)
        {
            m_Item = pItem;
            m_Category = pCategory;
        }

        public override string DisplayName { get { return m_Item.Caption; } }
        public override string Category { get { return m_Category; } }
        public override string Description { get { return m_Item.Description; } }
        public override bool IsReadOnly { get { return m_Item.ReadOnly; } }
        public override Type PropertyType { get { return m_Item.ProValueType; } }
        public override Type ComponentType { get { return typeof(AxXtremePropertyGrid.PropertyGridCategories); } }

        public override TypeConverter Converter
        {
            get
            {
                if (m_Item.Constraints.m_List.Count > 0) return new ConstraintConverter(m_Item);
                return TypeDescriptor.GetConverter(PropertyType);
            }
        }

        public override object GetEditor(Type pEditorBaseType)
        {
            if ((m_Item.Flags & PropertyItemFlags.PropertyItemHasComboButton) != 0 && pEditorBaseType == typeof(UITypeEditor))
                return new ComboButtonEditor(m_Item);
            return base.GetEditor(pEditorBaseType);
        }

        public override object GetValue(object pComponent) { return m_Item.Value; }
        public override void SetValue(object pComponent, object pValue) { m_Item.FunSetFromGrid(pValue); OnValueChanged(pComponent, EventArgs.Empty); }
        public override bool CanResetValue(object pComponent) { return false; }
        public override void ResetValue(object pComponent) { }
        public override bool ShouldSerializeValue(object pComponent) { return false; }
    }

    /// <summary>The constraints as the item's list of standard values: caption shown, data kept.</summary>
    internal class ConstraintConverter : TypeConverter
    {
        private readonly PropertyGridItem m_Item;

        internal ConstraintConverter(PropertyGridItem pItem) { m_Item = pItem; }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext pContext) { return true; }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext pContext) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext pContext)
        {
            List<object> pDatas = new List<object>();
            foreach (KeyValuePair<string, object> pPair in m_Item.Constraints.m_List) pDatas.Add(pPair.Value);
            return new StandardValuesCollection(pDatas);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext pContext, Type pSourceType)
        {
            return pSourceType == typeof(string) || base.CanConvertFrom(pContext, pSourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue)
        {
            foreach (KeyValuePair<string, object> pPair in m_Item.Constraints.m_List)
                if (pPair.Key == pValue as string) return pPair.Value;
            throw new FormatException("无效的选项: " + pValue);
        }

        public override object ConvertTo(ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue, Type pDestType)
        {
            if (pDestType == typeof(string)) return m_Item.Constraints.FunCaptionOf(pValue);
            return base.ConvertTo(pContext, pCulture, pValue, pDestType);
        }
    }

    /// <summary>The in-place combo button: raises InplaceButtonDown, then lists the constraints.</summary>
    internal class ComboButtonEditor : UITypeEditor
    {
        private readonly PropertyGridItem m_Item;

        internal ComboButtonEditor(PropertyGridItem pItem) { m_Item = pItem; }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext) { return UITypeEditorEditStyle.DropDown; }

        public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
        {
            m_Item.FunButtonDown();
            IWindowsFormsEditorService pService = pProvider == null ? null
                : (IWindowsFormsEditorService)pProvider.GetService(typeof(IWindowsFormsEditorService));
            List<KeyValuePair<string, object>> pList = m_Item.Constraints.m_List;
            if (pService == null || pList.Count == 0) return pValue;
            ListBox pBox = new ListBox();
            pBox.BorderStyle = BorderStyle.None;
            foreach (KeyValuePair<string, object> pPair in pList) pBox.Items.Add(pPair.Key);
            pBox.SelectedIndex = pList.FindIndex(p => Equals(p.Value, pValue));
            pBox.Height = pBox.ItemHeight * (pList.Count + 1);
            pBox.Click += delegate { pService.CloseDropDown(); };
            pService.DropDownControl(pBox);
            return pBox.SelectedIndex < 0 ? pValue : pList[pBox.SelectedIndex].Value;
        }
    }
}

namespace AxXtremePropertyGrid
{
    public delegate void _DPropertyGridEvents_InplaceButtonDownEventHandler(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e);

    public class _DPropertyGridEvents_InplaceButtonDownEvent
    {
        public IPropertyGridItem item;

        public _DPropertyGridEvents_InplaceButtonDownEvent(IPropertyGridItem pItem) { item = pItem; }
    }

    /// <summary>The top-level categories; also the object the PropertyGrid shows.</summary>
    public class PropertyGridCategories : CustomTypeDescriptor
    {
        internal readonly List<PropertyGridItem> m_List = new List<PropertyGridItem>();
        private readonly AxPropertyGrid m_Owner;

        internal PropertyGridCategories(AxPropertyGrid pOwner) { m_Owner = pOwner; }

        public void Clear() { m_List.Clear(); m_Owner.FunChanged(); }

        public override PropertyDescriptorCollection GetProperties() { return GetProperties(null); }

        public override PropertyDescriptorCollection GetProperties(Attribute[] pAttributes)
        {
            List<PropertyDescriptor> pDescs = new List<PropertyDescriptor>();
            foreach (PropertyGridItem pCategory in m_List)
                foreach (PropertyGridItem pItem in pCategory.m_Items)
                    pDescs.Add(new PropertyGridItemDescriptor(pItem, pCategory.Caption, pDescs.Count));
            return new PropertyDescriptorCollection(pDescs.ToArray());
        }

        public override object GetPropertyOwner(PropertyDescriptor pDesc) { return this; }
    }

    /// <summary>The property grid control: categories of items shown in a PropertyGrid.</summary>
    public class AxPropertyGrid : UserControl, ISupportInitialize
    {
        private readonly PropertyGrid m_Grid = new PropertyGrid();
        private readonly PropertyGridCategories m_Categories;
        private bool m_Pending;

        public event _DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDown;

        public AxPropertyGrid()
        {
            m_Categories = new PropertyGridCategories(this);
            m_Grid.Dock = DockStyle.Fill;
            m_Grid.ToolbarVisible = false;
            m_Grid.PropertySort = PropertySort.Categorized;
            Controls.Add(m_Grid);
        }

        /// <summary>Saved ActiveX state: kept and not used (null is the default state).</summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// Both are empty here, whereas AxHost, which an ActiveX wrapper control derives from,
        /// finishes setting up the hosted control in EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public PropertyGridCategories Categories { get { return m_Categories; } }

        public IPropertyGridItem AddCategory(string pCaption)
        {
            PropertyGridItem pCategory = new PropertyGridItem(this, PropertyItemType.PropertyItemString, pCaption, null);
            m_Categories.m_List.Add(pCategory);
            FunChanged();
            return pCategory;
        }

        /// <summary>Items changed: the PropertyGrid is shown again once the caller's changes are done.</summary>
        internal void FunChanged()
        {
            if (m_Pending || !IsHandleCreated) return;
            m_Pending = true;
            BeginInvoke(new MethodInvoker(FunShow));
        }

        private void FunShow()
        {
            m_Pending = false;
            object pShown = m_Categories.m_List.Count > 0 ? m_Categories : null;
            if (m_Grid.SelectedObject == pShown && pShown != null) m_Grid.Refresh();
            else m_Grid.SelectedObject = pShown;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            FunShow();
        }

        internal void FunButtonDown(PropertyGridItem pItem)
        {
            if (InplaceButtonDown != null) InplaceButtonDown(this, new _DPropertyGridEvents_InplaceButtonDownEvent(pItem));
        }
    }
}
