/*
 * Each call opens its own SQL Server connection from MSRPSdeDBConnString and binds parameters from
 * a flat name/value array. It then either runs the command for a row count or fills a DataTable,
 * and the using block closes the connection afterwards. The FunTo* converters turn null or DBNull
 * cells into "", 0 or 0, so callers that read optional columns need no null checks of their own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.OIMS.Base
{
    /// <summary>
    /// 数据库访问的小工具：带参数的SQL执行与查询，以及空值转换。
    /// Parameters are given as name/value pairs: "@Name", value, "@Name2", value2, ...
    /// </summary>
    internal static class OIMSDBHelper
    {
        private static SqlCommand FunCreateCommand(SqlConnection pConnection, string strSql, object[] pParas)
        {
            SqlCommand pCommand = new SqlCommand(strSql, pConnection);
            // The array is read two items at a time, and the i + 1 bound stops before a trailing
            // name that has no value. For example, five items give two parameters and the fifth
            // item is dropped.
            for (int i = 0; i + 1 < pParas.Length; i += 2)
            {
                object pValue = pParas[i + 1];
                // Enum values are sent as their Int32 number, which is the same form the other
                // classes here use when they write enum columns.
                if (pValue is Enum)
                    pValue = Convert.ToInt32(pValue);
                // A parameter whose value is null is not sent as SQL NULL, so null is replaced
                // with DBNull.Value.
                pCommand.Parameters.AddWithValue((string)pParas[i], pValue == null ? DBNull.Value : pValue);
            }
            return pCommand;
        }

        /// <summary>
        /// 执行一条不返回结果的SQL，返回影响的行数
        /// </summary>
        internal static int FunExecute(string strSql, params object[] pParas)
        {
            using (SqlConnection pConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                pConnection.Open();
                return FunCreateCommand(pConnection, strSql, pParas).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询，返回全部结果行
        /// </summary>
        internal static DataTable FunGetTable(string strSql, params object[] pParas)
        {
            using (SqlConnection pConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPSdeDBConnString))
            {
                pConnection.Open();
                DataTable pTable = new DataTable();
                // The adapter uses the connection that is already open, so Fill leaves it open and
                // the using block closes it.
                new SqlDataAdapter(FunCreateCommand(pConnection, strSql, pParas)).Fill(pTable);
                return pTable;
            }
        }

        internal static string FunToString(object pValue)
        {
            return (pValue == null || pValue == DBNull.Value) ? "" : pValue.ToString();
        }

        internal static double FunToDouble(object pValue)
        {
            // Non-null values go through Convert, so a cell holding text such as "abc" throws
            // FormatException instead of giving 0.
            return (pValue == null || pValue == DBNull.Value) ? 0 : Convert.ToDouble(pValue);
        }

        internal static int FunToInt(object pValue)
        {
            return (pValue == null || pValue == DBNull.Value) ? 0 : Convert.ToInt32(pValue);
        }
    }
}
