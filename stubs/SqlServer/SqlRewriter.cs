// Stand-in for Microsoft SQL Server, used here because SQL Server can't be had.
// This file turns the T-SQL that the program (and the schema files) send into SQLite statements:
// batches split on ';' and GO, TOP n -> LIMIT n, ISNULL -> IFNULL, GETDATE(), N'..' literals,
// [names], dbo., '+' next to string literals, CAST/CONVERT, @@IDENTITY/SCOPE_IDENTITY(),
// and the IDENTITY/(MAX) column forms of CREATE TABLE.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>One statement ready for SQLite.</summary>
    class SqlStatement
    {
        public string Text;                 // SQLite text; "\u0002" stands for the session's last identity
        public List<string> ParamNames;     // @names used outside literals, as written
        public string Verb;                 // first word, upper case (SELECT, INSERT, ...)
    }

    static class SqlRewriter
    {
        const RegexOptions CI = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        const string CNow = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        public static List<SqlStatement> FunRewrite(string pSql)
        {
            List<string> tmpLiterals = new List<string>();
            string tmpText = ProMask(pSql, tmpLiterals);
            tmpText = Regex.Replace(tmpText, @"^\s*GO\s*$", ";", CI | RegexOptions.Multiline);
            tmpText = Regex.Replace(tmpText, @"\bdbo\.", "", CI);
            tmpText = Regex.Replace(tmpText, @"\bISNULL\s*\(", "IFNULL(", CI);
            // GETDATE() becomes the current local time as text with milliseconds. SQL Server
            // returns a datetime value, so here the column or parameter gets a string.
            tmpText = Regex.Replace(tmpText, @"\bGETDATE\s*\(\s*\)", CNow, CI);
            // SCOPE_IDENTITY() and @@IDENTITY both become the same last-identity marker. In SQL
            // Server, @@IDENTITY also sees identities made by triggers in other scopes, and
            // SCOPE_IDENTITY() does not.
            tmpText = Regex.Replace(tmpText, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", "\u0002", CI);
            tmpText = Regex.Replace(tmpText, @"\bINT(EGER)?\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY(\s+CLUSTERED)?", "INTEGER PRIMARY KEY AUTOINCREMENT", CI);
            tmpText = Regex.Replace(tmpText, @"\(\s*MAX\s*\)", "", CI);
            tmpText = Regex.Replace(tmpText, @"\b(NON)?CLUSTERED\b", "", CI);
            // '+' becomes '||' only when a string literal stands on one side of it. SQL Server
            // concatenates any two strings with '+', but here two string columns joined by '+'
            // stay an addition in SQLite.
            tmpText = Regex.Replace(tmpText, "(\u0001\\d+\u0001)\\s*\\+", "$1 ||");
            tmpText = Regex.Replace(tmpText, "\\+\\s*(\u0001\\d+\u0001)", "|| $1");
            tmpText = ProCastConvert(tmpText);

            List<SqlStatement> tmpList = new List<SqlStatement>();
            foreach (string tmpPart in tmpText.Split(';'))
            {
                string tmpStmt = tmpPart.Trim();
                if (tmpStmt.Length == 0) continue;
                Match tmpTop = Regex.Match(tmpStmt, @"^SELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?\s", CI);
                if (tmpTop.Success)
                    tmpStmt = "SELECT " + tmpTop.Groups[1].Value + tmpStmt.Substring(tmpTop.Length) + " LIMIT " + tmpTop.Groups[2].Value;
                SqlStatement tmpOne = new SqlStatement();
                tmpOne.ParamNames = new List<string>();
                foreach (Match tmpM in Regex.Matches(tmpStmt, @"(?<![@\w])@\w+"))
                    if (!tmpOne.ParamNames.Contains(tmpM.Value)) tmpOne.ParamNames.Add(tmpM.Value);
                tmpOne.Verb = Regex.Match(tmpStmt, @"^\w+").Value.ToUpperInvariant();
                tmpOne.Text = Regex.Replace(tmpStmt, "\u0001(\\d+)\u0001", m => tmpLiterals[int.Parse(m.Groups[1].Value)]);
                tmpList.Add(tmpOne);
            }
            return tmpList;
        }

        // Replaces string literals and quoted names by "\u0001n\u0001" (kept in pLiterals) and drops comments,
        // so that the rewrites and the split on ';' only see code.
        static string ProMask(string pSql, List<string> pLiterals)
        {
            StringBuilder tmpOut = new StringBuilder();
            int i = 0;
            while (i < pSql.Length)
            {
                char c = pSql[i];
                if (c == '-' && i + 1 < pSql.Length && pSql[i + 1] == '-')
                {
                    while (i < pSql.Length && pSql[i] != '\n') i++;
                }
                else if (c == '/' && i + 1 < pSql.Length && pSql[i + 1] == '*')
                {
                    int tmpEnd = pSql.IndexOf("*/", i + 2);
                    i = tmpEnd < 0 ? pSql.Length : tmpEnd + 2;
                    tmpOut.Append(' ');
                }
                else if (c == '\'' || c == '"' || c == '[')
                {
                    char tmpClose = c == '[' ? ']' : c;
                    int j = i + 1;
                    StringBuilder tmpLit = new StringBuilder();
                    while (j < pSql.Length)
                    {
                        if (pSql[j] == tmpClose)
                        {
                            if (j + 1 < pSql.Length && pSql[j + 1] == tmpClose) { tmpLit.Append(tmpClose).Append(tmpClose); j += 2; continue; }
                            break;
                        }
                        tmpLit.Append(pSql[j]);
                        j++;
                    }
                    if (c == '\'')
                    {
                        // N'..' : drop the N
                        int n = tmpOut.Length;
                        if (n > 0 && (tmpOut[n - 1] == 'N' || tmpOut[n - 1] == 'n') && (n == 1 || !(char.IsLetterOrDigit(tmpOut[n - 2]) || tmpOut[n - 2] == '_' || tmpOut[n - 2] == '@')))
                            tmpOut.Length = n - 1;
                        pLiterals.Add("'" + tmpLit + "'");
                    }
                    else
                        pLiterals.Add("\"" + tmpLit.ToString().Replace("\"", "\"\"") + "\"");
                    tmpOut.Append('\u0001').Append(pLiterals.Count - 1).Append('\u0001');
                    i = j + 1;
                }
                else
                {
                    tmpOut.Append(c);
                    i++;
                }
            }
            return tmpOut.ToString();
        }

        // CAST(x AS type) and CONVERT(type, x[, style]) -> CAST(x AS sqlite-type); date types keep the text.
        static string ProCastConvert(string pText)
        {
            Regex tmpRe = new Regex(@"(?<!\u0004)\b(CAST|CONVERT)\s*\(", CI);
            while (true)
            {
                MatchCollection tmpAll = tmpRe.Matches(pText);
                if (tmpAll.Count == 0) break;
                Match m = tmpAll[tmpAll.Count - 1];
                int tmpOpen = m.Index + m.Length, tmpDepth = 1, k = tmpOpen;
                List<int> tmpCommas = new List<int>();
                for (; k < pText.Length && tmpDepth > 0; k++)
                {
                    if (pText[k] == '(') tmpDepth++;
                    else if (pText[k] == ')') tmpDepth--;
                    else if (pText[k] == ',' && tmpDepth == 1) tmpCommas.Add(k);
                }
                string tmpInner = pText.Substring(tmpOpen, k - 1 - tmpOpen);
                string tmpExpr, tmpType;
                if (m.Groups[1].Value.ToUpperInvariant() == "CAST")
                {
                    Match tmpAs = Regex.Match(tmpInner, @"\bAS\b(?!.*\bAS\b)", CI | RegexOptions.Singleline);
                    tmpExpr = tmpInner.Substring(0, tmpAs.Index);
                    tmpType = tmpInner.Substring(tmpAs.Index + 2);
                }
                else
                {
                    // CONVERT's third argument, the style, is dropped. Dates and numbers are not
                    // formatted by style as SQL Server does.
                    int tmpEnd = tmpCommas.Count > 1 ? tmpCommas[1] : k - 1;
                    tmpType = pText.Substring(tmpOpen, tmpCommas[0] - tmpOpen);
                    tmpExpr = pText.Substring(tmpCommas[0] + 1, tmpEnd - tmpCommas[0] - 1);
                }
                string tmpNew;
                string tmpT = tmpType.Trim().ToUpperInvariant();
                Match tmpLen = Regex.Match(tmpT, @"\(\s*(\d+)");
                // A cast to a date or time type leaves the expression unchanged in parentheses.
                // SQL Server converts the value to a date type and fails on text it cannot read.
                if (tmpT.Contains("CHAR") || tmpT.Contains("TEXT"))
                    tmpNew = tmpLen.Success ? "SUBSTR(\u0004CAST(" + tmpExpr + " AS TEXT),1," + tmpLen.Groups[1].Value + ")" : "\u0004CAST(" + tmpExpr + " AS TEXT)";
                else if (tmpT.Contains("DATE") || tmpT.Contains("TIME"))
                    tmpNew = "(" + tmpExpr + ")";
                else if (tmpT.Contains("INT") || tmpT.Contains("BIT"))
                    tmpNew = "\u0004CAST(" + tmpExpr + " AS INTEGER)";
                else if (tmpT.Contains("BINARY") || tmpT.Contains("IMAGE"))
                    tmpNew = "\u0004CAST(" + tmpExpr + " AS BLOB)";
                else
                    tmpNew = "\u0004CAST(" + tmpExpr + " AS REAL)";
                pText = pText.Substring(0, m.Index) + tmpNew + pText.Substring(k);
            }
            return pText.Replace("\u0004", "");
        }
    }
}
