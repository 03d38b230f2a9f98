/*
 * Gives records that own a drawing a stored drawing ID, plus a drawing object that is opened from
 * that ID on first read and then reused.
 */
using System;
using System.ComponentModel;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 操作对象接口：拥有一个图件的记录（工作面、钻孔组、测量组）。
    /// </summary>
    public interface IOperBase
    {
        IOIMSDrawing OIMSDrawing { get; }
    }

    /// <summary>
    /// 操作对象基类。子类装载记录时设置m_DrawingID，图件在第一次使用时才打开。
    /// </summary>
    public class OperBase : IOperBase
    {
        /// <summary>
        /// 关联图件号
        /// </summary>
        protected string m_DrawingID = "";
        /// <summary>
        /// 关联图件（按需打开）
        /// </summary>
        protected IOIMSDrawing m_OIMSDrawing = null;

        /// <summary>
        /// 关联图件号，没有图件时为空串
        /// </summary>
        public string DrawingID
        {
            get { return m_DrawingID; }
        }

        /// <summary>
        /// 关联图件；没有图件号时为null
        /// </summary>
        [Browsable(false)]
        public IOIMSDrawing OIMSDrawing
        {
            get
            {
                // The drawing opens at most once, and later reads return the cached object. With
                // an empty ID it stays null and every read checks again, so an ID set later by a
                // subclass still takes effect.
                if (m_OIMSDrawing == null && !string.IsNullOrEmpty(m_DrawingID))
                    m_OIMSDrawing = new OIMSDrawing(m_DrawingID);
                return m_OIMSDrawing;
            }
        }
    }
}
