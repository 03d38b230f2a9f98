using System;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 系统会话对象接口
    /// </summary>
    public interface IOIMSMain
    {
    }

    /// <summary>
    /// 系统会话对象：整个进程共用一个实例，保存当前登录用户。
    /// </summary>
    public class OIMSMain : IOIMSMain
    {
        /// <summary>
        /// 进程内唯一的会话实例
        /// </summary>
        private static OIMSMain m_OIMSInstance = null;
        /// <summary>
        /// 当前登录用户编码
        /// </summary>
        private string m_LoginUserID = "";

        /// <summary>
        /// The first object built becomes the session instance. Later ones leave it in place, so
        /// a login ID set before the control was initialised is kept.
        /// </summary>
        public OIMSMain()
        {
            if (m_OIMSInstance == null)
                m_OIMSInstance = this;
        }

        /// <summary>
        /// 会话实例，从不为空：尚未创建时在此创建。
        /// </summary>
        public static OIMSMain OIMSInstance
        {
            get
            {
                if (m_OIMSInstance == null)
                    new OIMSMain();
                return m_OIMSInstance;
            }
        }

        /// <summary>
        /// 当前登录用户编码（由网页的UserID设置）
        /// </summary>
        public string LoginUserID
        {
            get { return m_LoginUserID; }
            set { m_LoginUserID = value == null ? "" : value; }
        }
    }
}
