/*
 * Holds the parameters of one drill bore for display and editing, either blank from the
 * parameterless constructor or loaded from the bore table for a given BoreID. Loading writes the
 * backing fields directly, so it leaves m_IsUpdated false; after that, nearly every property
 * setter sets the flag. MidLinePosX and MidLinePosY are the exceptions: they change the mid-line
 * point without marking an update, and RcdTime has no setter at all.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.OIMS.MetadataLib;

namespace IXVOTEC.OIMS.Drawing
{
    public class  ParaForDrillElement
    {
        private double m_DrillPosX = 0;

        private double m_DrillPosY = 0;

        private int m_BoreID = -1;

        private string m_BoreName = "";

        /// <summary>
        /// Holds DateTime.MinValue until a record is loaded or a value is set.
        /// </summary>
        private DateTime m_BoreDate = new DateTime();

        private int m_OperationLogID = 0;
        private string m_ToWorkFaceID = "";

        /// <summary>
        /// Group and bore numbers start at -1 until they are loaded or set.
        /// </summary>
        private int m_GroupNum=-1;

        private int m_BoreNum = -1;

        /// <summary>
        /// Starts at the enum's zero value until it is loaded or set.
        /// </summary>
        private EnumBoreUseType m_UseType;

        private double m_BoreFW=0;

        private double m_BoreQJ=0;

        private int m_BoreAngleType=0;

        private int m_Direction = 0;

        private double m_BoreJJ=0;

        private double m_BoreWZ1=0;

        private double m_BoreViewPoint = 0;

        private double m_BoreWZ2=0;

        private double m_BoreWZ3=0;

        private double m_BoreWZ4=0;

        private double m_BoreSpace=0;

        private double m_BoreDepth = 0;

        private double m_BoreR = 0;

        private string m_Class = "";

        private int m_MTunnDirection = 0;

        private int m_CoalBoreDirection = 0;

        private string m_OperatorID = "";

        private DateTime m_RcdTime = new DateTime();

        private string m_Remark = "";

        private bool m_IsNewBore = false;

        /// <summary>
        /// Set true by every setter except MidLinePosX and MidLinePosY; neither the loader nor the
        /// constructors set it, and nothing in this class resets it.
        /// </summary>
        private bool m_IsUpdated = false;


        /// <summary>
        /// Queries the database at once. A missing row leaves the defaults, and a failed query or
        /// cast surfaces as an Exception from this constructor.
        /// </summary>
        public ParaForDrillElement(int BoreID)
        {
            InitialDrillPropGrid(BoreID);
        }

        public ParaForDrillElement()
        {
        }

        /// <summary>
        /// Only these two properties carry DisplayName and ReadOnly(false), so a PropertyGrid shows
        /// them under the given labels as editable; the other properties appear under their own
        /// names.
        /// </summary>
        [ReadOnly(false)]
        [DisplayName("中线点X坐标")]
        public double MidLinePosX
        {
            get { return m_DrillPosX; }
            set { m_DrillPosX = value; }
        }

        [DisplayName("中线点Y坐标")]
        [ReadOnly(false)]
        public double MidLinePosY
        {
            get { return m_DrillPosY; }
            set { m_DrillPosY = value; }
        }

        /// <summary>
        /// Unlike the mid-line coordinates, this setter and the ones after it also set m_IsUpdated,
        /// even when the value does not change.
        /// </summary>
        public string BoreName
        {
            get { return m_BoreName; }
            set { m_BoreName = value; m_IsUpdated = true; }
        }

        public DateTime BoreDate
        {
            get { return m_BoreDate; }
            set { m_BoreDate = value; m_IsUpdated = true; }
        }

        public int OperationLogID
        {
            get { return m_OperationLogID; }
            set { m_OperationLogID = value; m_IsUpdated = true; }
        }

        public string ToWorkFaceID
        {
            get { return m_ToWorkFaceID; }
            set { m_ToWorkFaceID = value; m_IsUpdated = true; }
        }

        public int GroupNum
        {
            get { return m_GroupNum; }
            set { m_GroupNum = value; m_IsUpdated = true; }
        }

        public int BoreNum
        {
            get { return m_BoreNum; }
            set { m_BoreNum = value; m_IsUpdated = true; }
        }

        public EnumBoreUseType UseType
        {
            get { return m_UseType; }
            set { m_UseType = value; m_IsUpdated = true; }
        }

        public double BoreFW
        {
            get { return m_BoreFW; }
            set { m_BoreFW = value; m_IsUpdated = true; }
        }

        public double BoreQJ
        {
            get { return m_BoreQJ; }
            set { m_BoreQJ = value; m_IsUpdated = true; }
        }

        public int BoreAngleType
        {
            get { return m_BoreAngleType; }
            set { m_BoreAngleType = value; m_IsUpdated = true; }
        }

        public int Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; m_IsUpdated = true; }
        }

        public double BoreJJ
        {
            get { return m_BoreJJ; }
            set { m_BoreJJ = value; m_IsUpdated = true; }
        }

        public double BoreWZ1
        {
            get { return m_BoreWZ1; }
            set { m_BoreWZ1 = value; m_IsUpdated = true; }
        }

        public double ViewPoint
        {
            get { return m_BoreViewPoint; }
            set { m_BoreViewPoint = value; m_IsUpdated = true; }
        }

        public double BoreR
        {
            get { return m_BoreR; }
            set { m_BoreR = value; m_IsUpdated = true; }
        }

        public double BoreWZ2
        {
            get { return m_BoreWZ2; }
            set { m_BoreWZ2 = value; m_IsUpdated = true; }
        }

        public double BoreWZ3
        {
            get { return m_BoreWZ3; }
            set { m_BoreWZ3 = value; m_IsUpdated = true; }
        }

        public double BoreWZ4
        {
            get { return m_BoreWZ4; }
            set { m_BoreWZ4 = value; m_IsUpdated = true; }
        }

        public double BoreDepth
        {
            get { return m_BoreDepth; }
            set { m_BoreDepth = value; m_IsUpdated = true; }
        }

        public double BoreSpace
        {
            get { return m_BoreSpace; }
            set { m_BoreSpace = value; m_IsUpdated = true; }
        }

        public string Class
        {
            get { return m_Class; }
            set { m_Class = value; m_IsUpdated = true; }
        }

        public int MTunnDirection
        {
            get { return m_MTunnDirection; }
            set { m_MTunnDirection = value; m_IsUpdated = true; }
        }

        public int CoalBoreDirection
        {
            get { return m_CoalBoreDirection; }
            set { m_CoalBoreDirection = value; m_IsUpdated = true; }
        }

        public string OperatorID
        {
            get { return m_OperatorID; }
            set { m_OperatorID = value; m_IsUpdated = true; }
        }

        public DateTime RcdTime
        {
            get { return m_RcdTime; }
        }

        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; m_IsUpdated = true; }
        }

        private void InitialDrillPropGrid(int BoreID)
        {
            // The connection string comes from the shared MSRP configuration; the using block
            // disposes the connection when the block ends, even if a read throws.
            SqlConnection Conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString);
            SqlCommand Command = Conn.CreateCommand();

            SqlDataReader Reader;
            string strSQL = "";
            try
            {
                using (Conn)
                {
                    // The table name is joined into the text, while the BoreID value goes in as
                    // the @BoreID parameter, passed as a string.
                    strSQL = "SELECT * FROM " + ZipClassName.GetLayerFullName(EnumLayerName.OIMSDrillBore) + " WHERE BoreID=@BoreID";
                    Command.CommandText = strSQL;
                    Command.Parameters.AddWithValue("@BoreID", BoreID.ToString());
                    Conn.Open();
                    Reader = Command.ExecuteReader();
                    // Every row overwrites the same fields, so with several matching rows the last
                    // one read wins; with none, all fields keep their defaults.
                    while (Reader.Read())
                    {
                        m_BoreName = Reader["BoreName"].ToString();
                        // The direct casts unbox and need the exact column types (int, double,
                        // datetime); a DBNull or a value of another type throws
                        // InvalidCastException, whereas the ToString reads turn DBNull into an
                        // empty string.
                        m_BoreDate = (DateTime)Reader["BoreDate"];
                        m_OperationLogID = (int)Reader["OperationLogID"];
                        m_ToWorkFaceID = Reader["FaceID"].ToString();
                        m_GroupNum = (int)Reader["GroupNum"];
                        m_BoreNum = (int)Reader["BoreNum"];
                        // The stored integer is cast straight to EnumBoreUseType, and any number
                        // is accepted, even one that no member names.
                        m_UseType = (EnumBoreUseType)Reader["BoreUseType"];
                        m_BoreAngleType = (int)Reader["BoreAngleType"];
                        m_BoreFW = (double)Reader["BoreFW"];
                        m_BoreJJ = (double)Reader["BoreJJ"];
                        // Column names differ from field names here and below: BoreJJDirection
                        // feeds Direction, BoreD feeds BoreR, and FaceID above feeds ToWorkFaceID.
                        m_Direction = (int)Reader["BoreJJDirection"];
                        m_BoreQJ = (double)Reader["BoreQJ"];
                        m_BoreWZ1 = (double)Reader["BoreWZ1"];
                        m_BoreWZ2 = (double)Reader["BoreWZ2"];
                        m_BoreWZ3 = (double)Reader["BoreWZ3"];
                        m_BoreWZ4 = (double)Reader["BoreWZ4"];
                        m_BoreDepth = (double)Reader["BoreDepth"];
                        m_BoreR = (double)Reader["BoreD"];
                        m_BoreSpace = (double)Reader["BoreSpace"];
                        m_BoreViewPoint = (double)Reader["ViewPoint"];
                        m_Class = Reader["Class"].ToString();
                        m_MTunnDirection = (int)Reader["MTunnDirection"];
                        m_CoalBoreDirection = (int)Reader["CoalBoreDirection"];
                        m_OperatorID = Reader["OperatorID"].ToString();
                        m_RcdTime = (DateTime)Reader["RcdTime"];
                        m_Remark = Reader["Remark"].ToString();
                    }
                    Conn.Close();
                }
            }
            catch (Exception Ex)
            {
                // Callers receive a plain Exception carrying only the original message; the
                // original type and inner exception are not kept.
                throw new Exception (Ex.Message);
            }
        }


    }

 

 
}//end namespace
