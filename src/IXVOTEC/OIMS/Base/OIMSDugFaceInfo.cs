/*
 * Extends WorkFaceBase with a workface's cross-section sizes, section shape, start point and
 * linked tunnels. The overrides of ProSetLoadValues and ProGetSaveValues each call the base first
 * and then read or write ten extra columns under the same names. Category and DisplayName
 * attributes let a property grid group these properties under one heading. A code with no stored
 * record gets the type DugFace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 掘进工作面：断面尺寸、断面形状、起点坐标及关联的施工巷、设计巷道。
    /// </summary>
    public class OIMSDugFaceInfo : WorkFaceBase
    {
        /// <summary>
        /// Every field starts at 0 or "", and a new workface keeps these values until they are set.
        /// FaceCutType starts as the enum's zero value.
        /// </summary>
        private double m_LeftHeiht = 0;
        private double m_RightHeiht = 0;
        private double m_TopWidth = 0;
        private double m_BottomWith = 0;
        private double m_StartX = 0;
        private double m_StartY = 0;
        private EnumDugFaceCutType m_FaceCutType;
        private int m_ConstructTunID = 0;
        private int m_DesignTunnID = 0;
        private string m_DesignTunName = "";

        /// <summary>
        /// 按编码装载掘进工作面；不存在时为新的掘进工作面
        /// </summary>
        public OIMSDugFaceInfo(string strWorkFaceCode)
            : base(strWorkFaceCode)
        {
            // Only a new record is given the type here; a loaded record keeps the type the base
            // class read.
            if (m_IsNew)
                m_WorkFaceType = EnumWorkFaceType.DugFace;
        }

        protected override void ProSetLoadValues(DataRow pRow)
        {
            // The base call comes first so that the shared columns are set before the columns
            // specific to this class.
            base.ProSetLoadValues(pRow);
            // A NULL column becomes 0, so a missing value cannot be told apart from a real zero.
            m_LeftHeiht = OIMSDBHelper.FunToDouble(pRow["LeftHeiht"]);
            m_RightHeiht = OIMSDBHelper.FunToDouble(pRow["RightHeiht"]);
            m_TopWidth = OIMSDBHelper.FunToDouble(pRow["TopWidth"]);
            m_BottomWith = OIMSDBHelper.FunToDouble(pRow["BottomWith"]);
            m_StartX = OIMSDBHelper.FunToDouble(pRow["StartX"]);
            m_StartY = OIMSDBHelper.FunToDouble(pRow["StartY"]);
            // The stored int is cast without a check, so an undeclared number is kept as that
            // number.
            m_FaceCutType = (EnumDugFaceCutType)OIMSDBHelper.FunToInt(pRow["FaceCutType"]);
            // A NULL column also gives 0, which the property documents as no linked tunnel.
            m_ConstructTunID = OIMSDBHelper.FunToInt(pRow["ConstructTunID"]);
            m_DesignTunnID = OIMSDBHelper.FunToInt(pRow["DesignTunnID"]);
            m_DesignTunName = OIMSDBHelper.FunToString(pRow["DesignTunName"]);
        }

        protected override void ProGetSaveValues(SortedList<string, object> pValues)
        {
            base.ProGetSaveValues(pValues);
            // The keys must match the column names read in ProSetLoadValues, including their
            // spelling, because the same names are used on both sides.
            pValues["LeftHeiht"] = m_LeftHeiht;
            pValues["RightHeiht"] = m_RightHeiht;
            pValues["TopWidth"] = m_TopWidth;
            pValues["BottomWith"] = m_BottomWith;
            pValues["StartX"] = m_StartX;
            pValues["StartY"] = m_StartY;
            // The enum is written as an int, the reverse of the cast made on load.
            pValues["FaceCutType"] = (int)m_FaceCutType;
            pValues["ConstructTunID"] = m_ConstructTunID;
            pValues["DesignTunnID"] = m_DesignTunnID;
            // This value is never null, because the setter replaces null with "".
            pValues["DesignTunName"] = m_DesignTunName;
        }

        /// <summary>
        /// 左帮高
        /// </summary>
        [Category("掘进面参数"), DisplayName("左帮高")]
        public double LeftHeiht
        {
            get { return m_LeftHeiht; }
            set { m_LeftHeiht = value; }
        }

        /// <summary>
        /// 右帮高
        /// </summary>
        [Category("掘进面参数"), DisplayName("右帮高")]
        public double RightHeiht
        {
            get { return m_RightHeiht; }
            set { m_RightHeiht = value; }
        }

        /// <summary>
        /// 上宽
        /// </summary>
        [Category("掘进面参数"), DisplayName("上宽")]
        public double TopWidth
        {
            get { return m_TopWidth; }
            set { m_TopWidth = value; }
        }

        /// <summary>
        /// 下宽
        /// </summary>
        [Category("掘进面参数"), DisplayName("下宽")]
        public double BottomWith
        {
            get { return m_BottomWith; }
            set { m_BottomWith = value; }
        }

        /// <summary>
        /// 起点X
        /// </summary>
        [Category("掘进面参数"), DisplayName("起点X")]
        public double StartX
        {
            get { return m_StartX; }
            set { m_StartX = value; }
        }

        /// <summary>
        /// 起点Y
        /// </summary>
        [Category("掘进面参数"), DisplayName("起点Y")]
        public double StartY
        {
            get { return m_StartY; }
            set { m_StartY = value; }
        }

        /// <summary>
        /// 断面形状
        /// </summary>
        [Category("掘进面参数"), DisplayName("断面形状")]
        public EnumDugFaceCutType FaceCutType
        {
            get { return m_FaceCutType; }
            set { m_FaceCutType = value; }
        }

        /// <summary>
        /// 关联施工巷的ObjID，0表示没有关联
        /// </summary>
        [Category("掘进面参数"), DisplayName("关联施工巷")]
        public int ConstructTunID
        {
            get { return m_ConstructTunID; }
            set { m_ConstructTunID = value; }
        }

        /// <summary>
        /// 关联设计巷道的ObjID
        /// </summary>
        [Category("掘进面参数"), DisplayName("关联设计巷道")]
        public int DesignTunnID
        {
            get { return m_DesignTunnID; }
            set { m_DesignTunnID = value; }
        }

        /// <summary>
        /// 关联设计巷道名称
        /// </summary>
        [Category("掘进面参数"), DisplayName("设计巷道名称")]
        public string DesignTunName
        {
            get { return m_DesignTunName; }
            // Null becomes "", which matches what FunToString returns for a NULL column on load.
            set { m_DesignTunName = value == null ? "" : value; }
        }
    }
}
