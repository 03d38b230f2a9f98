/*
 * Base for graphic elements drawn on a view: it holds the element's ID, type, owning view and a
 * new-or-existing flag, and sends the public Save, SelectThis and DisposeObj calls to virtual
 * hooks that subclasses override. Save passes the first save of a new element to SaveNewInfo and
 * every later one to SaveModifyInfo. Delete removes the matching shape from the drawing's
 * collection for this element type when the ID is numeric. It then disposes the element, which
 * clears the selection mark unless IsRemainSele is set.
 */
using System;
using System.Collections.Generic;
using IXVOTEC.OIMS.MetadataLib;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 视图上的一个图形元素
    /// </summary>
    public interface IElementView
    {
        EnumOIMSElementType ElementType { get; }
        EnumDrawingViewType ViewType { get; }
        bool IsRemainSele { get; set; }
        void Save();
        void SelectThis();
        void ClearSelect();
        void DisposeObj();
    }

    /// <summary>
    /// 图形元素基类。子类在SaveNewInfo/SaveModifyInfo中写入自己的图层,
    /// 在FunSetThisSelect/ClearSelect中显示和清除选中标记
    /// </summary>
    public class ElementView : IElementView
    {
        protected IViewBase m_ViewBase;
        protected string m_ElementID;
        protected bool m_isNew;
        //双击结束绘制后置为true
        protected bool m_IsStopDrawing = false;
        //显示名称
        protected string m_DispText = "";
        //释放时是否保留选中标记
        protected bool m_IsRemainSele = false;
        protected string m_WKFaceID;
        private EnumOIMSElementType m_ElementType;

        /// <summary>
        /// 元素初始化
        /// </summary>
        /// <param name="strElementID">元素ID</param>
        /// <param name="EleType">元素类型</param>
        /// <param name="pView">所在视图</param>
        /// <param name="isCreateNew">是否新建元素</param>
        public ElementView(string strElementID, EnumOIMSElementType EleType, IViewBase pView, bool isCreateNew)
        {
            m_ElementID = strElementID;
            m_ElementType = EleType;
            m_ViewBase = pView;
            m_isNew = isCreateNew;
            // Read once here, so it keeps the view's work face ID as it was when the element was
            // built; a null view leaves it null.
            m_WKFaceID = (pView == null) ? null : pView.WorkFaceID;
        }

        protected string strElementID
        {
            get { return m_ElementID; }
        }

        public EnumOIMSElementType ElementType
        {
            get { return m_ElementType; }
        }

        /// <summary>
        /// 所在视图的类型
        /// </summary>
        public EnumDrawingViewType ViewType
        {
            // Needs a non-null view; reading this on an element built with a null view throws
            // NullReferenceException.
            get { return m_ViewBase.DrawingViewType; }
        }

        public bool IsRemainSele
        {
            get { return m_IsRemainSele; }
            set { m_IsRemainSele = value; }
        }

        /// <summary>
        /// 新元素调用SaveNewInfo,之后即为已有元素;已有元素调用SaveModifyInfo
        /// </summary>
        public void Save()
        {
            if (m_isNew)
            {
                SaveNewInfo();
                // The flag is cleared only after SaveNewInfo returns, so if that throws, the next
                // Save tries again as a new element; once cleared, every later Save goes to
                // SaveModifyInfo.
                m_isNew = false;
            }
            else
            {
                SaveModifyInfo();
            }
        }

        protected virtual void SaveNewInfo()
        {
        }

        protected virtual void SaveModifyInfo()
        {
        }

        /// <summary>
        /// 选中本元素
        /// </summary>
        public void SelectThis()
        {
            // The returned object is dropped here; only subclasses calling FunSetThisSelect
            // directly can use the selected item.
            FunSetThisSelect();
        }

        /// <summary>
        /// 显示选中标记,返回选中的元素;基类没有可显示的标记,返回null
        /// </summary>
        protected virtual object FunSetThisSelect()
        {
            return null;
        }

        public virtual void ClearSelect()
        {
        }

        /// <summary>
        /// 释放元素:不保留选中时清除选中标记
        /// </summary>
        public virtual void DisposeObj()
        {
            if (!m_IsRemainSele)
            {
                ClearSelect();
            }
        }

        /// <summary>
        /// 删除元素:元素ID为图件中本类型图元的ObjID时,从图件中移除并删除该图元;然后释放元素
        /// </summary>
        public virtual void Delete()
        {
            int iObjID;
            SortedList<int, IOIMSShape> pCol;
            // All four checks must pass before the drawing is touched. For example, ID "12"
            // becomes key 12 and is removed only if this element type's collection holds 12; a
            // non-numeric ID such as "A1" goes straight to DisposeObj.
            if (m_ViewBase != null && int.TryParse(m_ElementID, out iObjID)
                && m_ViewBase.OIMSDrawing.ProShapeClass.TryGetValue(m_ElementType, out pCol) && pCol.ContainsKey(iObjID))
            {
                OIMSShapeBase pShape = pCol[iObjID] as OIMSShapeBase;
                // The entry is removed even when the stored shape is not an OIMSShapeBase, and in
                // that case no shape-level Delete runs.
                pCol.Remove(iObjID);
                if (pShape != null)
                {
                    pShape.Delete();
                }
            }
            // Runs whether or not a shape was found, so the selection mark is cleared unless
            // IsRemainSele is set.
            DisposeObj();
        }

        /// <summary>
        /// 绘制中顶点变化的通知(VertexIndex为该点在所在部分中的序号)。本库中没有接收者,不做处理
        /// </summary>
        protected void SendVertexModifyMessage(ESRI.MapObjects2.Core.Point pPoint, Points pPoints, int VertexIndex)
        {
        }
    }
}
