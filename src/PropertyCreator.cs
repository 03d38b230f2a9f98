/*
 * Fills a property grid from an object's public properties by reflection, and later copies the
 * edited grid values back into that object. CreatePropertyeByType clears the grid and both lookup
 * lists, then adds each browsable property under its Category, creating category items as they are
 * first seen. It picks an editor kind from the property type and records each grid item under the
 * property's code name. Properties without a Category are handled in a second pass under a
 * trailing "其他" category. GetSelectObj depends on m_CurrentObj and m_ItemCol, so
 * CreatePropertyeByType must run first.
 */
using System;
using System.Collections.Generic;
using AxXtremePropertyGrid;
using System.ComponentModel;
using XtremePropertyGrid;
using System.Reflection;

namespace IXVOTEC.OIMS.Drawing
{
    public class PropertyCreator
    {
        public event EVENT_ItemBtnDown OnItemBtnDown;
        /// <summary>
        /// The object being edited; CreatePropertyeByType sets it and GetSelectObj writes the grid
        /// values back into this same instance.
        /// </summary>
        private object m_CurrentObj = null;
        private AxPropertyGrid m_XtremProPerty = null;
        /// <summary>
        /// Maps each category name to its grid category so a category is created only once.
        /// </summary>
        private SortedList<string, IPropertyGridItem> m_CatologItemCol = new SortedList<string, IPropertyGridItem>();
        /// <summary>
        /// Maps each property's code name, not its display name, to its grid item; this is the only
        /// link GetSelectObj uses to read values back.
        /// </summary>
        private SortedList<string, IPropertyGridItem> m_ItemCol = new SortedList<string, IPropertyGridItem>();
        public SortedList<string, IPropertyGridItem> ProCatologItemCol
        {
            get { return m_CatologItemCol; }
            set { }
        }

        public SortedList<string, IPropertyGridItem> ProSubItemCol
        {
            get { return m_ItemCol; }
        }
        public PropertyCreator()
        { }
        /// <summary>
        /// Neither ref argument is reassigned. The method returns the same grid, or null if the
        /// outer try fails, for example when Obj is null and GetType throws.
        /// </summary>
        public AxPropertyGrid CreatePropertyeByType(ref AxPropertyGrid ProGrid, ref object Obj)
        {
            try
            {
                m_CurrentObj = Obj;
                Type obj_Type = m_CurrentObj.GetType();
                AxPropertyGrid p_ProGrid = ProGrid;
                PropertyInfo[] objPropInfo = obj_Type.GetProperties();
                // Clearing the grid and both lists makes a repeated call replace the previous
                // object's items rather than append to them.
                ProGrid.Categories.Clear();
                m_CatologItemCol.Clear();
                m_ItemCol.Clear();
                List<PropertyInfo> UnPropIDCol = new List<PropertyInfo>();
                for (int i = 0; i < objPropInfo.Length; i++)
                {
                    try
                    {
                        // These instances only supply GetType() for the lookups below;
                        // GetCustomAttribute returns null when the attribute is not declared, so
                        // each null check means "not declared".
                        DisplayNameAttribute dn_Att = new DisplayNameAttribute();
                        CategoryAttribute Cat_Att = new CategoryAttribute();
                        DescriptionAttribute Desc_Att = new DescriptionAttribute();
                        BrowsableAttribute Brow_Att = new BrowsableAttribute(false);
                        PropertyInfo objPTemp = objPropInfo[i];
                        dn_Att = (DisplayNameAttribute)Attribute.GetCustomAttribute(objPTemp, dn_Att.GetType());
                        Cat_Att = (CategoryAttribute)Attribute.GetCustomAttribute(objPTemp, Cat_Att.GetType());
                        Desc_Att = (DescriptionAttribute)Attribute.GetCustomAttribute(objPTemp, Desc_Att.GetType());
                        Brow_Att = (BrowsableAttribute)Attribute.GetCustomAttribute(objPTemp, Brow_Att.GetType());
                        IPropertyGridItem objGridItem = null;
                        // Only an explicit [Browsable(false)] hides a property; one without the
                        // attribute is shown.
                        if (Brow_Att != null)
                        {
                            if (Brow_Att.Browsable == false) continue;
                        }
                        if (Cat_Att != null)
                        {
                            if (m_CatologItemCol.ContainsKey(Cat_Att.Category) == false)
                            {
                                IPropertyGridItem TCategory = p_ProGrid.AddCategory(Cat_Att.Category);
                                TCategory.Expanded = true;
                                // Category Ids follow first appearance: the first category gets 1,
                                // the second gets 2, and so on.
                                TCategory.Id = m_CatologItemCol.Count + 1;
                                m_CatologItemCol.Add(Cat_Att.Category, TCategory);
                            }
                        }
                        else
                        {
                            // Uncategorised properties are deferred so the "其他" category is added
                            // after all named categories.
                            UnPropIDCol.Add(objPTemp);
                            continue;
                        }
                        string Prop_DisplayName = "";
                        // The display name falls back to the property's code name.
                        if (dn_Att != null) Prop_DisplayName = dn_Att.DisplayName;
                        else Prop_DisplayName = objPTemp.Name;
                        IPropertyGridItem p_TCategory = null;
                        if (Cat_Att != null) p_TCategory = m_CatologItemCol[Cat_Att.Category];
                        else p_TCategory = m_CatologItemCol["其他"];

                        // Matching is by exact type with enums tested first; any type not listed,
                        // such as float, long or a nullable type, gets a string editor.
                        if (objPTemp.PropertyType.IsEnum == true)
                        {
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemEnum, Prop_DisplayName, "");
                        }
                        else if (objPTemp.PropertyType == (typeof(DateTime)))
                        {
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemDate, Prop_DisplayName, "");
                        }
                        else if (objPTemp.PropertyType == (typeof(double)))
                        {
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemDouble, Prop_DisplayName, "");
                        }
                        else if (objPTemp.PropertyType == (typeof(int)))
                        {
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemNumber, Prop_DisplayName, "");
                        }
                        else if (objPTemp.PropertyType == (typeof(System.Drawing.Color)))
                        {
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemColor, Prop_DisplayName, "");
                        }
                        else if (objPTemp.PropertyType == (typeof(string)))
                        {
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemString, Prop_DisplayName, "");
                        }
                        else if (objPTemp.PropertyType == (typeof(bool)))
                        {
                            // A bool is shown as a two-choice enum, with 是 stored as 1 and 否 as 0;
                            // GetSelectObj maps 1 back to true.
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemEnum, Prop_DisplayName, "");
                            objGridItem.Flags = PropertyItemFlags.PropertyItemHasComboButton;
                            objGridItem.Constraints.Clear();
                            objGridItem.Constraints.Add("是", 1);
                            objGridItem.Constraints.Add("否", 0);
                        }
                        else//默认当作字符串对待
                        {
                            objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemString, Prop_DisplayName, "");
                        }

                        // Without a Description attribute, the tooltip repeats the caption, which
                        // is the display name.
                        if (Desc_Att != null) objGridItem.Description = Desc_Att.Description;
                        else objGridItem.Description = objGridItem.Caption;
                        if (objPTemp.CanWrite == false)
                        {
                            objGridItem.ReadOnly = true;
                        }
                        // A null value leaves the item's value unset. A bool is stored as 1 or 0
                        // to match the constraints above, so true becomes 1.
                        if (objPTemp.GetValue(m_CurrentObj, null) != null)
                        {
                            if (objPTemp.PropertyType != (typeof(bool)))
                            {
                                objGridItem.Value = objPTemp.GetValue(m_CurrentObj, null);
                            }
                            else
                            {
                                objGridItem.Value = (bool)objPTemp.GetValue(m_CurrentObj, null) == true ? 1 : 0;
                            }
                        }
                        // When two properties share a code name, only the first item is recorded,
                        // so only that one is read back.
                        if (m_ItemCol.ContainsKey(objPTemp.Name) == false)
                        {
                            m_ItemCol.Add(objPTemp.Name, objGridItem);
                        }
                    }
                    catch { }
                }
                // The "其他" category gets Id 999 so it sorts apart from the numbered ones. If a
                // declared category is already named "其他", Add throws on the duplicate key and the
                // outer catch makes the method return null.
                if (UnPropIDCol.Count > 0)
                {
                    IPropertyGridItem p_TCategory = p_ProGrid.AddCategory("其他");
                    p_TCategory.Id = 999;
                    p_TCategory.Expanded = true;
                    m_CatologItemCol.Add(p_TCategory.Caption, p_TCategory);
                    for (int i = 0; i < UnPropIDCol.Count; i++)
                    {
                        try
                        {
                            DisplayNameAttribute dn_Att = new DisplayNameAttribute();
                            CategoryAttribute Cat_Att = new CategoryAttribute();
                            DescriptionAttribute Desc_Att = new DescriptionAttribute();
                            BrowsableAttribute Brow_Att = new BrowsableAttribute(false);
                            PropertyInfo objPTemp = UnPropIDCol[i];
                            dn_Att = (DisplayNameAttribute)Attribute.GetCustomAttribute(objPTemp, dn_Att.GetType());
                            Cat_Att = (CategoryAttribute)Attribute.GetCustomAttribute(objPTemp, Cat_Att.GetType());
                            Desc_Att = (DescriptionAttribute)Attribute.GetCustomAttribute(objPTemp, Desc_Att.GetType());
                            Brow_Att = (BrowsableAttribute)Attribute.GetCustomAttribute(objPTemp, Brow_Att.GetType());
                            IPropertyGridItem objGridItem = null;
                            if (Brow_Att != null)
                            {
                                if (Brow_Att.Browsable == false) continue;
                            }
                            string Prop_DisplayName = "";
                            if (dn_Att != null) Prop_DisplayName = dn_Att.DisplayName;
                            else Prop_DisplayName = objPTemp.Name;
                            // Every property here had no Category attribute, so this lookup always
                            // lands on the "其他" category.
                            if (Cat_Att != null) p_TCategory = m_CatologItemCol[Cat_Att.Category];
                            else p_TCategory = m_CatologItemCol["其他"];

                            if (objPTemp.PropertyType.IsEnum == true)
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemEnum, Prop_DisplayName, "");
                            }
                            else if (objPTemp.PropertyType == (typeof(DateTime)))
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemDate, Prop_DisplayName, "");
                            }
                            else if (objPTemp.PropertyType == (typeof(double)))
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemDouble, Prop_DisplayName, "");
                            }
                            else if (objPTemp.PropertyType == (typeof(int)))
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemNumber, Prop_DisplayName, "");
                            }
                            else if (objPTemp.PropertyType == (typeof(System.Drawing.Color)))
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemColor, Prop_DisplayName, "");
                            }
                            else if (objPTemp.PropertyType == (typeof(bool)))
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemEnum, Prop_DisplayName, "");
                                objGridItem.Constraints.Clear();
                                objGridItem.Constraints.Add("是", 1);
                                objGridItem.Constraints.Add("否", 0);
                            }
                            else if (objPTemp.PropertyType == (typeof(string)))
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemString, Prop_DisplayName, "");
                            }
                            else//默认当作字符串对待
                            {
                                objGridItem = p_TCategory.AddChildItem(PropertyItemType.PropertyItemString, Prop_DisplayName, "");
                            }

                            if (Desc_Att != null) objGridItem.Description = Desc_Att.Description;
                            else objGridItem.Description = objGridItem.Caption;
                            if (objPTemp.CanWrite == false)
                            {
                                objGridItem.ReadOnly = true;
                            }
                            // Values are copied the same way as in the first pass, with a bool
                            // stored as 1 or 0.
                            if (objPTemp.GetValue(m_CurrentObj, null) != null)
                            {
                                if (objPTemp.PropertyType != (typeof(bool)))
                                {
                                    objGridItem.Value = objPTemp.GetValue(m_CurrentObj, null);
                                }
                                else
                                {
                                    objGridItem.Value = (bool)objPTemp.GetValue(m_CurrentObj, null) == true ? 1 : 0;
                                }
                            }
                            if (m_ItemCol.ContainsKey(objPTemp.Name) == false)
                            {
                                m_ItemCol.Add(objPTemp.Name, objGridItem);
                            }
                        }
                        catch { }
                    }
                }
                m_XtremProPerty = p_ProGrid;
                return p_ProGrid;
            }
            catch
            {
                return null;
            }
        }
        public object GetSelectObj()
        {
            Type obj_Type = m_CurrentObj.GetType();
            PropertyInfo[] objPropInfo = obj_Type.GetProperties();
            for (int i = 0; i < objPropInfo.Length; i++)
            {
                try
                {
                    PropertyInfo objPTemp = objPropInfo[i];
                    // Properties with no recorded item, such as hidden ones, throw
                    // KeyNotFoundException here and are skipped by the catch.
                    IPropertyGridItem objGridItem = m_ItemCol[objPTemp.Name];
                    if (objPTemp.PropertyType != (typeof(bool)))
                    {
                        object objValue = objGridItem.Value;
                        // An enum turns the grid's number into the member with that value, e.g. 2
                        // becomes the member whose value is 2. Other values are converted only
                        // when the type differs, e.g. an int 5 for a double property becomes 5.0;
                        // a value that cannot be converted throws and leaves the property
                        // unchanged.
                        if (objPTemp.PropertyType.IsEnum) objValue = Enum.ToObject(objPTemp.PropertyType, objValue);
                        else if (objValue != null && !objPTemp.PropertyType.IsInstanceOfType(objValue)) objValue = Convert.ChangeType(objValue, objPTemp.PropertyType);
                        // Setting a property that has no setter throws and is skipped, so
                        // read-only properties keep their values.
                        objPTemp.SetValue(m_CurrentObj, objValue, null);
                    }
                    else
                    {
                        // The cast requires the value to be a boxed int: 1 gives true, any other
                        // int gives false, and any other type throws and leaves the property
                        // unchanged.
                        objPTemp.SetValue(m_CurrentObj, (int)(objGridItem.Value) == 1 ? true : false, null);
                    }
                }
                catch { }
            }
            return m_CurrentObj;
        }
    }
}
