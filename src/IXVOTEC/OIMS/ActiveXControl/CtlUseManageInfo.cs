/*
 * Lists, adds, edits and deletes user accounts. A SQL query reads the user table into a DataTable,
 * which is both bound to the grid and turned into a SortedList of UserBaseInfo keyed by login ID.
 * Selecting a grid row looks its first cell up in that list and shows the object read-only in the
 * property grid. Add and Modify unlock editing and set m_IsModify, which Save requires. Save and
 * Delete call the object's SaveObj or DeleteObj and then rerun the query to refresh both the list
 * and the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using IXVOTEC.OIMS.MetadataLib;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;
using XtremePropertyGrid;

namespace IXVOTEC.OIMS.ActiveXControl
{
    public class CtlUseManageInfo : UserControl
    {
        private ToolStrip toolStrip1;
        private ToolStripButton BtAddUse;
        private ToolStripButton BtModifyUse;
        private ToolStripButton BtDeleteUse;
        private ToolStripContainer toolStripContainer1;
        private ToolStripButton BtSaveUseInfo;
        private SplitContainer splitContainer1;
        private DataGridView GridUseList;
        private IXVOTEC.OIMS.Drawing.OIMSPropertyGrid UseProInfo;

        /// <summary>
        /// 当前系统中的用户列表
        /// </summary>
        private SortedList<string, UserBaseInfo> m_UseList = new SortedList<string, UserBaseInfo>();
        /// <summary>
        /// 是否更改了用户的信息
        /// </summary>
        private bool m_IsModify = false;
        /// <summary>
        /// 当前选择的编辑信息
        /// </summary>
        private UserBaseInfo m_UseInfo = null;

        private System.ComponentModel.IContainer components = null;

        public CtlUseManageInfo()
        {
            InitializeComponent();
            // Users are loaded as soon as the control is constructed, and the outcome is reported
            // in a message box as "OK" or "No".
            if (FunGetUseList() == false)
                MessageBox.Show("No");
            else
                MessageBox.Show("OK");
        }
        /// <summary>
        /// NOTE：用户的根据数据表信息，将其信息读出，构建出一个用户列表
        /// </summary>
        /// <param name="pDataTable"></param>
        /// <returns></returns>
        private SortedList<string, UserBaseInfo> FunGetListFromTable(DataTable pDataTable)
        {

            SortedList<string, UserBaseInfo> pCol = new SortedList<string, UserBaseInfo>();

            // A null or empty table yields an empty list rather than null, so callers can look up
            // keys without a null check.
            if (pDataTable == null || pDataTable.Rows.Count < 1)
                return pCol;

            // The empty catch means the first bad row ends the loop, for example a duplicate 编码
            // key. Rows read before it are kept and the rest are dropped.
            try
            {
                for (int i = 0; i < pDataTable.Rows.Count; i++)
                {
                    DataRow CurrRow = pDataTable.Rows[i];

                    UserBaseInfo CurrUseInfo = new UserBaseInfo();

                    CurrUseInfo.LoginID = CurrRow["编码"].ToString();
                    CurrUseInfo.LoginName = CurrRow["登录名"].ToString();
                    CurrUseInfo.Name = CurrRow["姓名"].ToString();
                    string m_UT = CurrRow["用户身份"].ToString();

                    // The labels compared here are the ones produced by the CASE in
                    // FunGetUseList's query. Its '未知用户' label, and any other text, falls to OTHER.
                    switch (m_UT)
                    {
                        case "编辑用户":
                            CurrUseInfo.UserType = EnumUseType.EDITDATA;
                            break;
                        case "浏览用户":
                            CurrUseInfo.UserType = EnumUseType.BROWSER;
                            break;
                        case "管理员":
                            CurrUseInfo.UserType = EnumUseType.ADMIN;
                            break;
                        default:
                            CurrUseInfo.UserType = EnumUseType.OTHER;
                            break;
                    }
                    CurrUseInfo.EmployeeCode = CurrRow["所属部门"].ToString();
                    CurrUseInfo.Mobilephone = CurrRow["电话"].ToString();
                    CurrUseInfo.Email = CurrRow["邮件"].ToString();

                    // A DateTime value is used directly; other text is parsed under the current
                    // culture, and an empty or unparsable value leaves the default date.
                    object RegistValue = CurrRow["注册时间"];
                    DateTime RegistDate;
                    if (RegistValue is DateTime)
                        CurrUseInfo.RegistDate = (DateTime)RegistValue;
                    else if (DateTime.TryParse(RegistValue.ToString(), out RegistDate))
                        CurrUseInfo.RegistDate = RegistDate;
                    pCol.Add(CurrUseInfo.LoginID, CurrUseInfo);
                }
            }
            catch { }
            return pCol;
        }
        /// <summary>
        /// NOTE:根据数据表，创建一个用户列表
        /// </summary>
        /// <returns></returns>
        private bool FunGetUseList()
        {
            String UaTableName = ZipClassName.GetLayerFullName(EnumLayerName.UserDefine);
            // Columns are aliased to the headings the grid shows and FunGetListFromTable reads
            // back. 编码 (LoginID) is selected first, which is why the selection handlers take
            // Cells[0] as the user's key. The CASE turns the numeric UserType into a label; for
            // example, 9 becomes '管理员'.
            string UseManageSql = @"Select LoginID As 编码,LoginName As 登录名,Name As 姓名"
                + ",Case UserType when 0 then '编辑用户' when 1 then '浏览用户' when 9 then '管理员' else '未知用户' end As 用户身份"
                + ",EmployeeCode As '所属部门',Telephone As 电话,EMail As 邮件,RegistDate As 注册时间 From " + UaTableName;

            try
            {
                using (SqlConnection CurrConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
                {
                    CurrConnection.Open();
                    SqlCommand CurrCommand = new SqlCommand(UseManageSql, CurrConnection);
                    SqlDataAdapter CurrAdpter = new SqlDataAdapter(CurrCommand);
                    DataTable CurrTable = new DataTable();
                    CurrAdpter.Fill(CurrTable);
                    // m_UseList is replaced before the grid is rebound, so any SelectionChanged
                    // raised by the new data source looks up IDs in the new list.
                    m_UseList = FunGetListFromTable(CurrTable);
                    GridUseList.DataSource = CurrTable;
                    CurrConnection.Close();
                }
            }
            catch
            {
                // Any exception while connecting, querying or binding is discarded, and the method
                // reports false.
                return false;
            }

            return true;
        }
        /// <summary>
        /// NOTE:添加用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtAddUse_Click(object sender, EventArgs e)
        {
            m_UseInfo = new UserBaseInfo();
            object obj = m_UseInfo;
            this.UseProInfo.SetObject(ref obj);
            // Set here and in BtModifyUse_Click. No code in this control clears it, so once either
            // button has been used, every later Save click passes the check in
            // BtSaveUseInfo_Click.
            m_IsModify = true;
            //2013.04.16改动：添加用户时，提示【PropertyGrid无法创建通过用户标签够选取的类型的实例。】的错误， 原因是未加载相关信息，所以进行如下处理
            if (this.UseProInfo.ProItemCol.ContainsKey("UserType"))
            {
                this.UseProInfo.ProItemCol["UserType"].Constraints.Add("浏览用户", EnumUseType.BROWSER);
                this.UseProInfo.ProItemCol["UserType"].Constraints.Add("管理员", EnumUseType.ADMIN);
                this.UseProInfo.ProItemCol["UserType"].Constraints.Add("编辑用户", EnumUseType.EDITDATA);
            }
            // LoginID is locked even for a new user, so its value is never typed into this grid.
            if (this.UseProInfo.ProItemCol.ContainsKey("LoginID"))
                this.UseProInfo.ProItemCol["LoginID"].ReadOnly = true;

        }
        /// <summary>
        /// NOTE:GridUseList切换选择时触发的事情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridUseList_SelectionChanged(object sender, EventArgs e)
        {
            // With no row selected, Modify and Delete are disabled, and the property grid keeps
            // whatever it last showed.
            if (GridUseList.SelectedRows.Count == 0)
            {
                this.BtModifyUse.Enabled = false;
                this.BtDeleteUse.Enabled = false;
                return;
            }
            string CurrUserID = GridUseList.SelectedRows[0].Cells[0].Value.ToString();

            // A row that FunGetListFromTable skipped is in the grid but not in the list, so
            // selecting it changes nothing.
            if (!m_UseList.ContainsKey(CurrUserID))
                return;
            UserBaseInfo CurrUserInfo = m_UseList[CurrUserID];
            object obj = CurrUserInfo;
            this.UseProInfo.SetObject(ref obj);
            // A selected user is shown read-only; only Modify unlocks the fields.
            FunSetInfoReadOnly(true);
            this.BtModifyUse.Enabled = true;
            this.BtDeleteUse.Enabled = true;
        }
        /// <summary>
        /// NOTE:设置属性编辑框中信息是否只读
        /// </summary>
        /// <param name="IsReadOnly">是否只读</param>
        private void FunSetInfoReadOnly(bool IsReadOnly)
        {
            // Every property item gets the same flag. The loop changes item properties, not the
            // collection, so writing while enumerating doesn't invalidate the enumerator.
            IEnumerator<KeyValuePair<string, IPropertyGridItem>> em = this.UseProInfo.ProItemCol.GetEnumerator();
            while (em.MoveNext())
            {
                string CurrPorpName = em.Current.Key;
                this.UseProInfo.ProItemCol[CurrPorpName].ReadOnly = IsReadOnly;
            }
        }
        /// <summary>
        /// NOTE:保存信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtSaveUseInfo_Click(object sender, EventArgs e)
        {
            if (m_IsModify == false)
                return;
            // The user being saved is whatever object the property grid currently holds, whether
            // it was added or selected.
            m_UseInfo = (UserBaseInfo)(this.UseProInfo.GetObject());
            string strUserCheck = "";
            // A null LoginName or Name passes these checks, because only the empty string is
            // compared. The second message overwrites the first, so when both are empty only
            // '请输入用户名称' is shown.
            if (m_UseInfo.LoginName == "")
                strUserCheck = "请输入登录名;";
            if (m_UseInfo.Name == "")
                strUserCheck = "请输入用户名称";
            if (strUserCheck != "")
            {
                MessageBox.Show(strUserCheck);
                return;
            }
            // After saving, the query reruns so that the grid and m_UseList reflect the stored
            // data.
            m_UseInfo.SaveObj();
            FunGetUseList();
        }

        private void BtModifyUse_Click(object sender, EventArgs e)
        {
            if (GridUseList.SelectedRows.Count == 0)
                return;
            string CurrUserID = GridUseList.SelectedRows[0].Cells[0].Value.ToString();
            if (!m_UseList.ContainsKey(CurrUserID))
                return;
            UserBaseInfo CurrUserInfo = m_UseList[CurrUserID];
            object obj = CurrUserInfo;
            this.UseProInfo.SetObject(ref obj);
            //2013.04.16改动：添加用户时，提示【PropertyGrid无法创建通过用户标签够选取的类型的实例。】的错误， 原因是未加载相关信息，所以进行如下处理
            if (this.UseProInfo.ProItemCol.ContainsKey("UserType"))
            {
                this.UseProInfo.ProItemCol["UserType"].Constraints.Add("浏览用户", EnumUseType.BROWSER);
                this.UseProInfo.ProItemCol["UserType"].Constraints.Add("管理员", EnumUseType.ADMIN);
                this.UseProInfo.ProItemCol["UserType"].Constraints.Add("编辑用户", EnumUseType.EDITDATA);
            }
            // All fields are unlocked first and then LoginID is locked again, which keeps the key
            // fixed; the reverse order would leave LoginID editable.
            FunSetInfoReadOnly(false);
            if (this.UseProInfo.ProItemCol.ContainsKey("LoginID"))
                this.UseProInfo.ProItemCol["LoginID"].ReadOnly = true;
            m_IsModify = true;
        }

        private void BtDeleteUse_Click(object sender, EventArgs e)
        {
            if (GridUseList.SelectedRows.Count == 0)
                return;
            string CurrUserID = GridUseList.SelectedRows[0].Cells[0].Value.ToString();
            if (!m_UseList.ContainsKey(CurrUserID))
                return;
            UserBaseInfo CurrUserInfo = m_UseList[CurrUserID];
            object obj = CurrUserInfo;
            this.UseProInfo.SetObject(ref obj);
            // DeleteObj runs as soon as the button is clicked, and the list and grid are then
            // reloaded from the table.
            CurrUserInfo.DeleteObj();
            FunGetUseList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a toolbar of four text buttons above a horizontal split, with the read-only,
        /// single full-row-selection grid on top and the property grid below. It also wires the
        /// four Click handlers and the grid's SelectionChanged event.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlUseManageInfo));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BtAddUse = new System.Windows.Forms.ToolStripButton();
            this.BtModifyUse = new System.Windows.Forms.ToolStripButton();
            this.BtDeleteUse = new System.Windows.Forms.ToolStripButton();
            this.BtSaveUseInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.GridUseList = new System.Windows.Forms.DataGridView();
            this.UseProInfo = new IXVOTEC.OIMS.Drawing.OIMSPropertyGrid();
            this.toolStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridUseList)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtAddUse,
            this.BtModifyUse,
            this.BtDeleteUse,
            this.BtSaveUseInfo});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStrip1.Size = new System.Drawing.Size(248, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BtAddUse
            // 
            this.BtAddUse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtAddUse.Image = ((System.Drawing.Image)(resources.GetObject("BtAddUse.Image")));
            this.BtAddUse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtAddUse.Name = "BtAddUse";
            this.BtAddUse.Size = new System.Drawing.Size(59, 22);
            this.BtAddUse.Text = "添加用户";
            this.BtAddUse.Click += new System.EventHandler(this.BtAddUse_Click);
            // 
            // BtModifyUse
            // 
            this.BtModifyUse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtModifyUse.Image = ((System.Drawing.Image)(resources.GetObject("BtModifyUse.Image")));
            this.BtModifyUse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtModifyUse.Name = "BtModifyUse";
            this.BtModifyUse.Size = new System.Drawing.Size(59, 22);
            this.BtModifyUse.Text = "修改用户";
            this.BtModifyUse.Click += new System.EventHandler(this.BtModifyUse_Click);
            // 
            // BtDeleteUse
            // 
            this.BtDeleteUse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtDeleteUse.Image = ((System.Drawing.Image)(resources.GetObject("BtDeleteUse.Image")));
            this.BtDeleteUse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtDeleteUse.Name = "BtDeleteUse";
            this.BtDeleteUse.Size = new System.Drawing.Size(59, 22);
            this.BtDeleteUse.Text = "删除用户";
            this.BtDeleteUse.Click += new System.EventHandler(this.BtDeleteUse_Click);
            // 
            // BtSaveUseInfo
            // 
            this.BtSaveUseInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtSaveUseInfo.Image = ((System.Drawing.Image)(resources.GetObject("BtSaveUseInfo.Image")));
            this.BtSaveUseInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtSaveUseInfo.Name = "BtSaveUseInfo";
            this.BtSaveUseInfo.Size = new System.Drawing.Size(59, 22);
            this.BtSaveUseInfo.Text = "保存信息";
            this.BtSaveUseInfo.Click += new System.EventHandler(this.BtSaveUseInfo_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(650, 475);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(650, 500);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.GridUseList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.UseProInfo);
            this.splitContainer1.Size = new System.Drawing.Size(650, 475);
            this.splitContainer1.SplitterDistance = 218;
            this.splitContainer1.TabIndex = 0;
            // 
            // GridUseList
            // 
            this.GridUseList.BackgroundColor = System.Drawing.SystemColors.ActiveBorder;
            this.GridUseList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridUseList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridUseList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridUseList.Location = new System.Drawing.Point(0, 0);
            this.GridUseList.MultiSelect = false;
            this.GridUseList.Name = "GridUseList";
            this.GridUseList.ReadOnly = true;
            this.GridUseList.RowTemplate.Height = 23;
            this.GridUseList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridUseList.Size = new System.Drawing.Size(650, 218);
            this.GridUseList.TabIndex = 5;
            this.GridUseList.SelectionChanged += new System.EventHandler(this.GridUseList_SelectionChanged);
            // 
            // UseProInfo
            // 
            this.UseProInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UseProInfo.Location = new System.Drawing.Point(0, 0);
            this.UseProInfo.Name = "UseProInfo";
            this.UseProInfo.Size = new System.Drawing.Size(650, 253);
            this.UseProInfo.TabIndex = 0;
            // 
            // CtlUseManageInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(134)));
            this.Name = "CtlUseManageInfo";
            this.Size = new System.Drawing.Size(650, 500);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridUseList)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
