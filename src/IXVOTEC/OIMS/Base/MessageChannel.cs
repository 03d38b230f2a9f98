using System;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 图件图像生成事件：某个操作对象（钻孔组、测量组）的某个视图需要生成图像。
    /// </summary>
    public delegate void EVENT_DrawingImageCreat(IOperBase pOperBase, IViewBase pView);

    /// <summary>
    /// 消息通道接口
    /// </summary>
    public interface IMessageChannel
    {
        event EVENT_DrawingImageCreat On_DrawingImageCreating;

        /// <summary>
        /// 通知订阅者为操作对象的视图生成图像
        /// </summary>
        void FunRaiseDrawingImageCreating(IOperBase pOperBase, IViewBase pView);
    }

    /// <summary>
    /// 消息通道：由ActiveX控件创建，交给录入对象；录入对象保存图像时经此通知控件绘图。
    /// </summary>
    public class MessageChannel : IMessageChannel
    {
        public MessageChannel()
        {
        }

        public event EVENT_DrawingImageCreat On_DrawingImageCreating;

        /// <summary>
        /// Raises On_DrawingImageCreating. With no subscriber nothing happens; the handlers run
        /// on the caller's thread before this returns.
        /// </summary>
        public void FunRaiseDrawingImageCreating(IOperBase pOperBase, IViewBase pView)
        {
            EVENT_DrawingImageCreat pHandler = On_DrawingImageCreating;
            if (pHandler != null)
                pHandler(pOperBase, pView);
        }
    }
}
