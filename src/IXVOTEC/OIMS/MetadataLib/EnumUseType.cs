using System;

namespace IXVOTEC.OIMS.MetadataLib
{
    /// <summary>
    /// 用户身份。数值即用户表UserType列的值。
    /// </summary>
    public enum EnumUseType
    {
        /// <summary>
        /// 编辑用户
        /// </summary>
        EDITDATA = 0,
        /// <summary>
        /// 浏览用户
        /// </summary>
        BROWSER = 1,
        /// <summary>
        /// 管理员
        /// </summary>
        ADMIN = 9,
        /// <summary>
        /// 未知用户
        /// </summary>
        OTHER = -1
    }
}
