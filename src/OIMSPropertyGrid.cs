/*
 * A user control that wraps an Xtreme property grid ActiveX control and shows an object's
 * properties through a PropertyCreator. SetObject has the creator fill the grid from the object.
 * In-place button presses come either from the grid itself or from the creator, and both paths are
 * raised again as OnItemBtnDown with the item's key. The item collections and GetObject read
 * straight from the creator, so they reflect the most recent SetObject call.
 */
using System;
using System.Collections.Generic;
using XtremePropertyGrid;
using System.Collections;
using System.ComponentModel;

namespace IXVOTEC.OIMS.Drawing
{
    public class OIMSPropertyGrid : System.Windows.Forms.UserControl
    {
        private AxXtremePropertyGrid.AxPropertyGrid xProperGrid;
        public event EVENT_ItemBtnDown OnItemBtnDown;
        /// <summary>
        /// Builds the grid rows and holds the key-to-item lists that ProItemCol and
        /// ProCatologeItemCol expose.
        /// </summary>
        private PropertyCreator m_ProperCreator ;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Initialize xProperyty

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OIMSPropertyGrid));
            this.xProperGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.xProperGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // xProperGrid
            // 
            this.xProperGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xProperGrid.Location = new System.Drawing.Point(0, 0);
            this.xProperGrid.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.xProperGrid.Name = "xProperGrid";
            this.xProperGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("xProperGrid.OcxState")));
            this.xProperGrid.Size = new System.Drawing.Size(186, 216);
            this.xProperGrid.TabIndex = 0;
            // 
            // OIMSPropertyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xProperGrid);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(140)))), ((int)(((byte)(197)))));
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "OIMSPropertyGrid";
            this.Size = new System.Drawing.Size(186, 216);
            ((System.ComponentModel.ISupportInitialize)(this.xProperGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public OIMSPropertyGrid()
        {
            InitializeComponent();
            m_ProperCreator = new PropertyCreator();
            // Button presses made directly on the grid are wired once, here. This is separate from
            // the creator's own event, which SetObject attaches.
            this.xProperGrid.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(XtremProPerty_InplaceButtonDown);
        }

        /// <summary>
        /// 属性窗口上的按钮被按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void XtremProPerty_InplaceButtonDown(object sender, AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            // Exceptions thrown by subscribers are swallowed by the surrounding catch.
            try
            {
                if (OnItemBtnDown != null)
                {
                    IPropertyGridItem Item = e.item;
                    string strItemKey="";
                    // The key comes from a reverse lookup by value in the sub-item list. An item
                    // that is not in that list is reported with an empty key.
                    if (this.ProItemCol.ContainsValue(Item))
                    {
                        strItemKey = ProItemCol.Keys[ProItemCol.IndexOfValue(Item)];
                    }
                    OnItemBtnDown(strItemKey, e.item);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// 设置对象
        /// </summary>
        /// <param name="pobj">指向需要显示的对象的指针</param>
        public void SetObject(ref object pobj)
        {
            // If filling the grid throws, the error is swallowed and the two handler lines are
            // skipped.
            try
            {
                m_ProperCreator.CreatePropertyeByType(ref xProperGrid, ref pobj);
                // The handler is detached before attaching, so it is registered only once.
                this.m_ProperCreator.OnItemBtnDown -= new EVENT_ItemBtnDown(ProperCreator_OnItemBtnDown);
                this.m_ProperCreator.OnItemBtnDown += new EVENT_ItemBtnDown(ProperCreator_OnItemBtnDown);
            }
            catch
            {
            }
        }

        private void ProperCreator_OnItemBtnDown(string strItemKey, object Item)
        {
            try
            {
                if (OnItemBtnDown != null)
                {
                    OnItemBtnDown(strItemKey, Item);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获得属性窗口中的对象
        /// </summary>
        /// <returns>属性窗口中的对象</returns>
        public object GetObject()
        {
            try
            {
                // Returns whatever the creator holds as the selected object, or null if that call
                // throws.
                object pobj=m_ProperCreator.GetSelectObj();
                return pobj;
            }
            catch
            {
                return null;
            }
        }

        public SortedList<string, IPropertyGridItem> ProCatologeItemCol
        {
            get { return this.m_ProperCreator.ProCatologItemCol; }
        }

        public SortedList<string, IPropertyGridItem> ProItemCol
        {
            get { return this.m_ProperCreator.ProSubItemCol; }
        }

        public void SetItemFlag(string strItemKey, PropertyItemFlags Flag)
        {
            // Keys that are not in the sub-item list are ignored and do not cause a throw.
            if (m_ProperCreator.ProSubItemCol.ContainsKey(strItemKey))
            {
                m_ProperCreator.ProSubItemCol[strItemKey].Flags = Flag;
            }
        }
    }
}
