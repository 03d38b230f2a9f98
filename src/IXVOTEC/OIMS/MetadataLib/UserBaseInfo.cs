/*
 * Holds one row of the user table, keyed by LoginID, for the user management screen, which edits
 * the public properties through a property box grouped under the Category and DisplayName
 * attributes. The constructor with an ID loads the row through a parameterized query. SaveObj
 * first gives a new user a numeric ID, then updates the row by ID, and inserts it when the update
 * reports no row. DeleteObj removes the row with the current ID. Every string setter turns null
 * into "", so the fields written to the table are never null.
 */
using System;
using System.ComponentModel;
using System.Data;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.OIMS.Base;

namespace IXVOTEC.OIMS.MetadataLib
{
    /// <summary>
    /// 系统用户：用户表中的一行。用户管理界面通过属性框编辑它的公共属性。
    /// </summary>
    public class UserBaseInfo
    {
        /// <summary>
        /// An empty ID marks a user that has not been saved yet, and SaveObj assigns one in that
        /// case.
        /// </summary>
        private string m_LoginID = "";
        private string m_LoginName = "";
        private string m_Name = "";
        /// <summary>
        /// New users and IDs with no row in the table start as BROWSER (1).
        /// </summary>
        private EnumUseType m_UserType = EnumUseType.BROWSER;
        private string m_EmployeeCode = "";
        private string m_Mobilephone = "";
        private string m_Email = "";
        /// <summary>
        /// This keeps the construction time when the row is missing or its RegistDate is DBNull.
        /// </summary>
        private DateTime m_RegistDate = DateTime.Now;

        /// <summary>
        /// 新用户（编码在保存时分配）
        /// </summary>
        public UserBaseInfo()
        {
        }

        /// <summary>
        /// 按用户编码装载用户；不存在时只有编码
        /// </summary>
        public UserBaseInfo(string strLoginID)
        {
            m_LoginID = strLoginID == null ? "" : strLoginID;
            DataTable pTable = OIMSDBHelper.FunGetTable("SELECT LoginName,Name,UserType,EmployeeCode,Telephone,EMail,RegistDate FROM "
                + ProTableName + " WHERE LoginID=@LoginID", "@LoginID", m_LoginID);
            // When no row matches, the object keeps the given ID and the defaults, so a later
            // SaveObj inserts a row under that ID.
            if (pTable.Rows.Count < 1)
                return;
            DataRow pRow = pTable.Rows[0];
            m_LoginName = OIMSDBHelper.FunToString(pRow["LoginName"]);
            m_Name = OIMSDBHelper.FunToString(pRow["Name"]);
            int iType = OIMSDBHelper.FunToInt(pRow["UserType"]);
            // A stored value that is not a member becomes OTHER. For example, 9 gives ADMIN, but 5
            // gives OTHER (-1), and -1 is what a later SaveObj writes back.
            m_UserType = Enum.IsDefined(typeof(EnumUseType), iType) ? (EnumUseType)iType : EnumUseType.OTHER;
            m_EmployeeCode = OIMSDBHelper.FunToString(pRow["EmployeeCode"]);
            m_Mobilephone = OIMSDBHelper.FunToString(pRow["Telephone"]);
            m_Email = OIMSDBHelper.FunToString(pRow["EMail"]);
            if (pRow["RegistDate"] != DBNull.Value)
                m_RegistDate = Convert.ToDateTime(pRow["RegistDate"]);
        }

        /// <summary>
        /// This is looked up on every use and concatenated into each statement; only the values are
        /// passed as parameters.
        /// </summary>
        private static string ProTableName
        {
            get { return ZipClassName.GetLayerFullName(EnumLayerName.UserDefine); }
        }

        [Category("用户信息"), DisplayName("用户编码")]
        public string LoginID
        {
            get { return m_LoginID; }
            set { m_LoginID = value == null ? "" : value; }
        }

        [Category("用户信息"), DisplayName("登录名")]
        public string LoginName
        {
            get { return m_LoginName; }
            set { m_LoginName = value == null ? "" : value; }
        }

        [Category("用户信息"), DisplayName("姓名")]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value == null ? "" : value; }
        }

        [Category("用户信息"), DisplayName("用户身份")]
        public EnumUseType UserType
        {
            get { return m_UserType; }
            set { m_UserType = value; }
        }

        [Category("用户信息"), DisplayName("所属部门")]
        public string EmployeeCode
        {
            get { return m_EmployeeCode; }
            set { m_EmployeeCode = value == null ? "" : value; }
        }

        [Category("用户信息"), DisplayName("电话")]
        public string Mobilephone
        {
            get { return m_Mobilephone; }
            set { m_Mobilephone = value == null ? "" : value; }
        }

        [Category("用户信息"), DisplayName("邮件")]
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value == null ? "" : value; }
        }

        [Category("用户信息"), DisplayName("注册时间")]
        public DateTime RegistDate
        {
            get { return m_RegistDate; }
            set { m_RegistDate = value; }
        }

        /// <summary>
        /// 保存用户：已有编码的更新（没有该行时插入）；没有编码的新用户分配下一个数字编码后插入。
        /// </summary>
        public void SaveObj()
        {
            // Non-numeric IDs are skipped when taking the maximum. For example, IDs "3", "7" and
            // "admin" give "8", and an empty table gives "1". The ID is stored on the object
            // before the write, so it stays set after saving.
            if (m_LoginID == "")
            {
                int iMaxID = 0;
                foreach (DataRow pRow in OIMSDBHelper.FunGetTable("SELECT LoginID FROM " + ProTableName).Rows)
                {
                    int iID;
                    if (int.TryParse(OIMSDBHelper.FunToString(pRow[0]), out iID) && iID > iMaxID)
                        iMaxID = iID;
                }
                m_LoginID = (iMaxID + 1).ToString();
            }
            // The same name/value pairs serve both the UPDATE and the INSERT. UserType goes in as
            // its int value.
            object[] pParas = { "@LoginID", m_LoginID, "@LoginName", m_LoginName, "@Name", m_Name, "@UserType", (int)m_UserType,
                "@EmployeeCode", m_EmployeeCode, "@Telephone", m_Mobilephone, "@EMail", m_Email, "@RegistDate", m_RegistDate };
            int iCount = OIMSDBHelper.FunExecute("UPDATE " + ProTableName + " SET LoginName=@LoginName,Name=@Name,UserType=@UserType,"
                + "EmployeeCode=@EmployeeCode,Telephone=@Telephone,EMail=@EMail,RegistDate=@RegistDate WHERE LoginID=@LoginID", pParas);
            // A count below 1 from the UPDATE means no row has this ID yet, so the row is inserted
            // instead.
            if (iCount < 1)
                OIMSDBHelper.FunExecute("INSERT INTO " + ProTableName + " (LoginID,LoginName,Name,UserType,EmployeeCode,Telephone,EMail,RegistDate)"
                    + " VALUES (@LoginID,@LoginName,@Name,@UserType,@EmployeeCode,@Telephone,@EMail,@RegistDate)", pParas);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        public void DeleteObj()
        {
            // Only the table row is removed; the object keeps its ID and fields, so calling
            // SaveObj afterwards would insert the row again.
            OIMSDBHelper.FunExecute("DELETE FROM " + ProTableName + " WHERE LoginID=@LoginID", "@LoginID", m_LoginID);
        }
    }
}
