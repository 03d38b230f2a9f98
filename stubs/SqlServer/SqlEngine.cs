// Stand-in for Microsoft SQL Server, used here because SQL Server can't be had.
// This file keeps the data in one SQLite file (Mono.Data.Sqlite): it creates a new database from the
// init folder, runs the rewritten statements one request at a time, buffers each result set with the
// column types the readers need, and keeps the sessions' transactions as SQLite savepoints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    enum ColKind { Int, BigInt, Bit, Float, DateTime, NVarChar, VarBinary }

    /// <summary>One buffered result set.</summary>
    class ResultSet
    {
        public string[] Names;
        public ColKind[] Kinds;
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>What one statement gave: a result set, or a row count (-1: none).</summary>
    class StmtResult
    {
        public ResultSet Set;
        public long Count = -1;
        public ushort CurCmd;
    }

    static class SqlEngine
    {
        static SqliteConnection s_Conn;
        static readonly object s_Lock = new object();
        // Open session transactions, oldest first; each is the savepoint "tx<session id>".
        static readonly List<TdsSession> s_TxStack = new List<TdsSession>();
        public const string CDateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public static void FunOpen(string pDbFile, string pInitFolder)
        {
            bool tmpNew = !File.Exists(pDbFile);
            s_Conn = new SqliteConnection("Data Source=" + pDbFile + ";Version=3;");
            s_Conn.Open();
            if (!tmpNew) return;
            try
            {
                ProExec("BEGIN");
                List<string> tmpFiles = new List<string>(Directory.GetFiles(pInitFolder, "*.sql"));
                tmpFiles.Sort(StringComparer.Ordinal);
                foreach (string tmpFile in tmpFiles)
                    foreach (SqlStatement tmpStmt in SqlRewriter.FunRewrite(File.ReadAllText(tmpFile)))
                        ProExec(tmpStmt.Text);
                string tmpTemplates = Path.Combine(pInitFolder, "Templates");
                if (Directory.Exists(tmpTemplates))
                {
                    List<string> tmpNames = new List<string>(Directory.GetFiles(tmpTemplates));
                    tmpNames.Sort(StringComparer.Ordinal);
                    foreach (string tmpFile in tmpNames)
                        using (SqliteCommand tmpCmd = new SqliteCommand("INSERT INTO VALL_OutSetTemplet(TempName,TempSoc) VALUES(@n,@s)", s_Conn))
                        {
                            tmpCmd.Parameters.AddWithValue("@n", Path.GetFileName(tmpFile));
                            tmpCmd.Parameters.AddWithValue("@s", File.ReadAllBytes(tmpFile));
                            tmpCmd.ExecuteNonQuery();
                        }
                }
                ProExec("COMMIT");
            }
            catch
            {
                s_Conn.Close();
                File.Delete(pDbFile);
                throw;
            }
        }

        static void ProExec(string pSql)
        {
            using (SqliteCommand tmpCmd = new SqliteCommand(pSql, s_Conn))
                tmpCmd.ExecuteNonQuery();
        }

        /// <summary>Runs a batch for a session. Results of the statements that ran are returned;
        /// pError is set to the message of the statement that failed (the rest of the batch is skipped).</summary>
        public static List<StmtResult> FunExecute(TdsSession pSession, string pSql, Dictionary<string, object> pParams, out string pError)
        {
            List<StmtResult> tmpResults = new List<StmtResult>();
            pError = null;
            // One lock runs every batch of every session one after another, unlike SQL Server,
            // which runs sessions' batches side by side.
            lock (s_Lock)
            {
                try
                {
                    foreach (SqlStatement tmpStmt in SqlRewriter.FunRewrite(pSql))
                        tmpResults.Add(ProRun(pSession, tmpStmt, pParams));
                }
                catch (Exception ex)
                {
                    // Errors carry SQLite's message text, not SQL Server's messages.
                    pError = ex.Message.Replace("SQLite error", "").Trim();
                }
            }
            return tmpResults;
        }

        static StmtResult ProRun(TdsSession pSession, SqlStatement pStmt, Dictionary<string, object> pParams)
        {
            StmtResult tmpResult = new StmtResult();
            // SCOPE_IDENTITY() and @@IDENTITY both become the rowid of this session's last INSERT
            // into any table. SQL Server keeps the two apart and gives NULL for a table without an
            // identity column.
            using (SqliteCommand tmpCmd = new SqliteCommand(pStmt.Text.Replace("\u0002", pSession.m_LastIdentity.ToString(CultureInfo.InvariantCulture)), s_Conn))
            {
                foreach (string tmpName in pStmt.ParamNames)
                {
                    object tmpValue;
                    if (pParams == null || !pParams.TryGetValue(tmpName, out tmpValue))
                        throw new Exception("Must declare the scalar variable \"" + tmpName + "\".");
                    tmpCmd.Parameters.Add(new SqliteParameter(tmpName, tmpValue));
                }
                if (pStmt.Verb == "SELECT" || pStmt.Verb == "WITH")
                {
                    tmpResult.CurCmd = 0xC1;
                    tmpResult.Set = ProRead(tmpCmd);
                    tmpResult.Count = tmpResult.Set.Rows.Count;
                    return tmpResult;
                }
                int tmpCount = tmpCmd.ExecuteNonQuery();
                switch (pStmt.Verb)
                {
                    case "INSERT": tmpResult.CurCmd = 0xC3; break;
                    case "DELETE": tmpResult.CurCmd = 0xC4; break;
                    case "UPDATE": tmpResult.CurCmd = 0xC5; break;
                    default: return tmpResult;
                }
                tmpResult.Count = tmpCount;
                if (pStmt.Verb == "INSERT")
                    using (SqliteCommand tmpId = new SqliteCommand("SELECT last_insert_rowid()", s_Conn))
                        pSession.m_LastIdentity = Convert.ToInt64(tmpId.ExecuteScalar());
            }
            return tmpResult;
        }

        static ResultSet ProRead(SqliteCommand pCmd)
        {
            ResultSet tmpSet = new ResultSet();
            using (SqliteDataReader tmpReader = pCmd.ExecuteReader())
            {
                int n = tmpReader.FieldCount;
                tmpSet.Names = new string[n];
                string[] tmpDecl = new string[n];
                for (int i = 0; i < n; i++)
                {
                    tmpSet.Names[i] = tmpReader.GetName(i);
                    tmpDecl[i] = (tmpReader.GetDataTypeName(i) ?? "").ToUpperInvariant();
                }
                while (tmpReader.Read())
                {
                    object[] tmpRow = new object[n];
                    for (int i = 0; i < n; i++)
                        tmpRow[i] = tmpReader.IsDBNull(i) ? DBNull.Value : tmpReader.GetValue(i);
                    tmpSet.Rows.Add(tmpRow);
                }
                tmpSet.Kinds = new ColKind[n];
                for (int i = 0; i < n; i++)
                    tmpSet.Kinds[i] = ProKind(tmpDecl[i], tmpSet.Rows, i);
            }
            return tmpSet;
        }

        // The declared column type decides; expressions (no declared type) go by their values.
        static ColKind ProKind(string pDecl, List<object[]> pRows, int pCol)
        {
            if (pDecl.Contains("BIGINT")) return ColKind.BigInt;
            if (pDecl.Contains("INT")) return ColKind.Int;
            if (pDecl.Contains("BIT")) return ColKind.Bit;
            if (pDecl.Contains("FLOAT") || pDecl.Contains("REAL") || pDecl.Contains("DOUB") || pDecl.Contains("DEC") || pDecl.Contains("NUM") || pDecl.Contains("MONEY")) return ColKind.Float;
            if (pDecl.Contains("DATE") || pDecl.Contains("TIME")) return ColKind.DateTime;
            if (pDecl.Contains("IMAGE") || pDecl.Contains("BINARY") || pDecl.Contains("BLOB")) return ColKind.VarBinary;
            if (pDecl.Contains("CHAR") || pDecl.Contains("TEXT")) return ColKind.NVarChar;
            foreach (object[] tmpRow in pRows)
            {
                object v = tmpRow[pCol];
                if (v is DBNull) continue;
                if (v is long || v is int || v is short || v is byte)
                {
                    long x = Convert.ToInt64(v);
                    // An expression column takes its type from the first non-null value, so the
                    // same query can report Int in one run and BigInt in another. SQL Server types
                    // it from the expression.
                    return x < int.MinValue || x > int.MaxValue ? ColKind.BigInt : ColKind.Int;
                }
                if (v is double || v is float || v is decimal) return ColKind.Float;
                if (v is DateTime) return ColKind.DateTime;
                if (v is byte[]) return ColKind.VarBinary;
                if (v is bool) return ColKind.Bit;
                return ColKind.NVarChar;
            }
            return ColKind.Int;
        }

        public static void FunBegin(TdsSession pSession)
        {
            lock (s_Lock)
            {
                if (s_TxStack.Contains(pSession)) return;
                ProExec("SAVEPOINT tx" + pSession.m_ID);
                s_TxStack.Add(pSession);
            }
        }

        /// <summary>Commits or rolls back the session's transaction. A transaction begun while another
        /// session's was open is nested in it and ends with it.</summary>
        public static void FunEnd(TdsSession pSession, bool pCommit)
        {
            lock (s_Lock)
            {
                int i = s_TxStack.IndexOf(pSession);
                if (i < 0) return;
                if (!pCommit) ProExec("ROLLBACK TO tx" + pSession.m_ID);
                ProExec("RELEASE tx" + pSession.m_ID);
                s_TxStack.RemoveRange(i, s_TxStack.Count - i);
            }
        }
    }
}
