/*
 * Records map edits in two string-keyed, sorted lists of Recordset objects, one for rollback and
 * one for commit, and exposes both lists to callers. A shared static instance lets separate
 * editing code write to and read from the same lists. Rollback entries get a running numeric
 * prefix, so the same edit string can be recorded more than once. Commit entries are stored as
 * given.
 */
using System;
using System.Collections.Generic;

using IXVOTEC.OIMS.GISCore;
using ESRI.MapObjects2.Core;

namespace IXVOTEC.OIMS.Drawing
{
    /// <summary>
    /// 地图编辑的公共基础类
    /// </summary>
    public class EditBase
    {
        #region Variable:地图编辑的公共基础类的成员变量------------------------------------
        /// <summary>
        /// 地图编辑公共基础类：创建 静态实例
        /// </summary>
        public static EditBase Instance;
        #endregion--------------------------------------------------------------------

        #region Constructors:地图编辑的公共基础类的构造器函数----------------------------
        /// <summary>
        /// 公共类的构造器 (静态)
        /// </summary>
        static EditBase()
        {
            // Built once by the static constructor, so every caller going through Instance shares
            // the same lists and counter.
            Instance = new EditBase();
        }


        /// <summary>
        /// 公共类的构造器
        /// </summary>
        public EditBase() { }
        #endregion--------------------------------------------------------------------

        #region Function:地图编辑的公共基础类的操作函数--------------------------------
        /// <summary>
        /// 记录编辑操作：先做了缓存 以便促使刷新操作成功。
        /// </summary>
        /// <param name="strRollBackEdit">具体的编辑操作记录--rec的Mid 或者 AddOpt 构成</param>
        /// <param name="CurrRec">当前编辑操作的Recordset</param>
        public void FunAddRollBackEdit(string strRollBackEdit, Recordset CurrRec)
        {
            // With m_EditIdx at 3 and "Mid12", the key becomes "3-Mid12". Keys sort as strings,
            // not numbers, so "10-x" comes before "2-y".
            strRollBackEdit = m_EditIdx + "-" + strRollBackEdit;
            // 先加入缓存
            if (!m_RollBackEditCol.ContainsKey(strRollBackEdit))
            {
                m_RollBackEditCol.Add(strRollBackEdit, CurrRec);
                // The counter only advances when a new key is stored, so an existing key leaves it
                // unchanged.
                m_EditIdx++;
            }
        }
        /// <summary>
        /// 记录编辑操作
        /// </summary>
        /// <param name="strCommitEdit">具体的编辑操作记录--rec的Mid 或者 AddOpt 构成</param>
        /// <param name="CurrRec">当前编辑操作的Recordset</param>
        public void FunAddCommintEdit(string strCommitEdit, Recordset CurrRec)
        {
            // 先加入缓存
            if (!m_CommitEditCol.ContainsKey(strCommitEdit))
                m_CommitEditCol.Add(strCommitEdit, CurrRec);
        }

        /// <summary>
        /// 获取回滚的编辑操作集合
        /// </summary>
        /// <returns>回滚的编辑操作集合</returns>
        public SortedList<string, Recordset> FunGetRollBackEditCol()
        {
            // Returns the field itself, not a copy, so changes made by the caller change this
            // instance's list.
            return m_RollBackEditCol;
        }

        /// <summary>
        /// 获取确认的编辑操作集合
        /// </summary>
        /// <returns>确认的编辑操作集合</returns>
        public SortedList<string, Recordset> FunGetCommitEditCol()
        {
            return m_CommitEditCol;
        }
        #endregion--------------------------------------------------------------------

        #region Attribute:地图编辑的公共基础类的属性集------------------------------------
        /// <summary>
        /// 回滚编辑操作集合
        /// </summary>
        private SortedList<string, Recordset> m_RollBackEditCol = new SortedList<string, Recordset>(0);
        /// <summary>
        /// 提交编辑操作集合
        /// </summary>
        private SortedList<string, Recordset> m_CommitEditCol = new SortedList<string, Recordset>(0);
        /// <summary>
        /// 编辑操作的序号
        /// </summary>
        private int m_EditIdx = 0;
        #endregion--------------------------------------------------------------------

    }
}
