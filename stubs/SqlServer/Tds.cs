// Stand-in for Microsoft SQL Server, used here because SQL Server can't be had.
// This file speaks TDS 7.4 with one client connection (one thread each): prelogin without encryption,
// login7, SQL batches, RPC sp_executesql with its parameters, transaction manager requests, reset of
// pooled connections, attention; answers with ENVCHANGE (collation Chinese_PRC_CI_AS, code page 936),
// LOGINACK, COLMETADATA/ROW, DONE tokens with row counts and ERROR tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    class TdsSession
    {
        static int s_NextID;
        static readonly Encoding s_Gbk = Encoding.GetEncoding(936);
        static readonly DateTime s_Base = new DateTime(1900, 1, 1);
        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, sort id 0
        static readonly byte[] s_Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        const int CPacketSize = 4096;
        const byte CDone = 0xFD, CDoneProc = 0xFE, CDoneInProc = 0xFF;

        public readonly int m_ID;
        public long m_LastIdentity;
        readonly TcpClient m_Client;
        readonly NetworkStream m_Stream;
        bool m_InTx;
        long m_TxDesc;
        // request being parsed
        byte[] m_In;
        int m_Pos;

        public TdsSession(TcpClient pClient)
        {
            m_ID = Interlocked.Increment(ref s_NextID);
            m_Client = pClient;
            m_Stream = pClient.GetStream();
        }

        public void ProRun()
        {
            try
            {
                byte tmpType, tmpStatus;
                while (ProReadMessage(out tmpType, out tmpStatus))
                {
                    MemoryStream tmpOut = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(tmpOut, Encoding.Unicode);
                    // On a reset flag only the open transaction is rolled back, unless 0x10 asks
                    // to keep it. SQL Server's connection reset also restores SET options, drops
                    // temporary tables and resets other session state.
                    if ((tmpStatus & 0x18) != 0 && (tmpType == 1 || tmpType == 3 || tmpType == 14))
                    {
                        // pooled connection reused: reset the session (0x10 keeps the transaction)
                        if ((tmpStatus & 0x08) != 0) ProRollback(null);
                        ProEnvBytes(w, 18, new byte[0], new byte[0]);
                    }
                    try
                    {
                        switch (tmpType)
                        {
                            case 0x12: ProPrelogin(w); break;
                            case 0x10: ProLogin(w); break;
                            case 0x01: ProSkipHeaders(); ProBatch(w, Encoding.Unicode.GetString(m_In, m_Pos, m_In.Length - m_Pos), null, false); break;
                            case 0x03: ProSkipHeaders(); ProRpc(w); break;
                            case 0x0E: ProSkipHeaders(); ProTransaction(w); break;
                            case 0x06: ProDone(w, CDone, 0x20, 0, 0); break;
                            default: throw new NotSupportedException("TDS packet type " + tmpType);
                        }
                    }
                    catch (Exception ex) when (!(ex is IOException || ex is SocketException))
                    {
                        // a request this stand-in cannot read: answer with an error, keep the connection
                        tmpOut.SetLength(0);
                        // Any failure in reading or running a request is answered with error
                        // 50000. SQL Server reports its own error number for each kind of failure.
                        ProError(w, 50000, ex.Message);
                        ProDone(w, CDone, 0x02, 0, 0);
                    }
                    ProSend(tmpOut.ToArray());
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine("session " + m_ID + ": " + ex); }
            finally
            {
                try { SqlEngine.FunEnd(this, false); } catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
                m_Client.Close();
            }
        }

        // ---------------- packets ----------------

        bool ProReadMessage(out byte pType, out byte pStatus)
        {
            MemoryStream tmpData = new MemoryStream();
            byte[] tmpHeader = new byte[8];
            pType = 0; pStatus = 0;
            bool tmpFirst = true;
            while (true)
            {
                if (!ProReadFully(tmpHeader, 8)) return false;
                int tmpLen = (tmpHeader[2] << 8) | tmpHeader[3];
                byte[] tmpBody = new byte[tmpLen - 8];
                if (!ProReadFully(tmpBody, tmpBody.Length)) return false;
                if (tmpFirst) { pType = tmpHeader[0]; pStatus = tmpHeader[1]; tmpFirst = false; }
                tmpData.Write(tmpBody, 0, tmpBody.Length);
                if ((tmpHeader[1] & 0x01) != 0) break;
            }
            m_In = tmpData.ToArray();
            m_Pos = 0;
            return true;
        }

        bool ProReadFully(byte[] pBuf, int pCount)
        {
            int tmpDone = 0;
            while (tmpDone < pCount)
            {
                int n = m_Stream.Read(pBuf, tmpDone, pCount - tmpDone);
                if (n <= 0) return false;
                tmpDone += n;
            }
            return true;
        }

        void ProSend(byte[] pData)
        {
            int tmpMax = CPacketSize - 8, tmpOff = 0;
            byte tmpId = 1;
            do
            {
                int n = Math.Min(tmpMax, pData.Length - tmpOff);
                bool tmpLast = tmpOff + n >= pData.Length;
                byte[] tmpPacket = new byte[n + 8];
                tmpPacket[0] = 0x04;
                tmpPacket[1] = (byte)(tmpLast ? 1 : 0);
                tmpPacket[2] = (byte)((n + 8) >> 8);
                tmpPacket[3] = (byte)((n + 8) & 0xFF);
                tmpPacket[5] = 0x33;
                tmpPacket[6] = tmpId++;
                Buffer.BlockCopy(pData, tmpOff, tmpPacket, 8, n);
                m_Stream.Write(tmpPacket, 0, tmpPacket.Length);
                tmpOff += n;
            } while (tmpOff < pData.Length);
        }

        // ---------------- reading the request ----------------

        byte ProByte() { return m_In[m_Pos++]; }
        int ProUShort() { int v = m_In[m_Pos] | (m_In[m_Pos + 1] << 8); m_Pos += 2; return v; }
        int ProInt() { int v = BitConverter.ToInt32(m_In, m_Pos); m_Pos += 4; return v; }
        long ProLong() { long v = BitConverter.ToInt64(m_In, m_Pos); m_Pos += 8; return v; }
        byte[] ProBytes(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(m_In, m_Pos, b, 0, n); m_Pos += n; return b; }
        string ProUnicode(int pChars) { string s = Encoding.Unicode.GetString(m_In, m_Pos, pChars * 2); m_Pos += pChars * 2; return s; }

        void ProSkipHeaders()
        {
            m_Pos += BitConverter.ToInt32(m_In, 0);
        }

        /// <summary>
        /// ENCRYPTION is always answered as not supported, whatever the client asks. SQL Server can
        /// negotiate TLS, and a client that requires encryption refuses this answer.
        /// </summary>
        void ProPrelogin(BinaryWriter w)
        {
            // VERSION 11.0, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS off
            byte[][] tmpValues = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0, 0, 0, 0 }, new byte[] { 0 } };
            int tmpOffset = tmpValues.Length * 5 + 1;
            for (int i = 0; i < tmpValues.Length; i++)
            {
                w.Write((byte)i);
                w.Write((byte)(tmpOffset >> 8)); w.Write((byte)tmpOffset);
                w.Write((byte)0); w.Write((byte)tmpValues[i].Length);
                tmpOffset += tmpValues[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] v in tmpValues) w.Write(v);
        }

        /// <summary>
        /// No credentials are read or checked, so every login succeeds, and the database named in
        /// login7 is only echoed back. SQL Server authenticates the login and fails when the
        /// database does not exist or cannot be opened.
        /// </summary>
        void ProLogin(BinaryWriter w)
        {
            int tmpDbOffset = BitConverter.ToUInt16(m_In, 68), tmpDbLen = BitConverter.ToUInt16(m_In, 70);
            string tmpDb = tmpDbLen > 0 ? Encoding.Unicode.GetString(m_In, tmpDbOffset, tmpDbLen * 2) : "master";
            ProEnvString(w, 1, tmpDb, "master");
            ProEnvBytes(w, 7, s_Collation, new byte[0]);
            ProEnvString(w, 2, "简体中文", "");
            // LOGINACK: interface SQL, TDS 7.4, program name, version 11.0
            MemoryStream tmpAck = new MemoryStream();
            BinaryWriter a = new BinaryWriter(tmpAck, Encoding.Unicode);
            a.Write((byte)1);
            a.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ProBVarChar(a, "Microsoft SQL Server");
            a.Write(new byte[] { 11, 0, 0x0C, 0x38 });
            w.Write((byte)0xAD);
            w.Write((ushort)tmpAck.Length);
            w.Write(tmpAck.ToArray());
            // The packet size is always 4096, and the size the client asked for in login7 is
            // ignored. SQL Server takes the client's size within its limits.
            ProEnvString(w, 4, CPacketSize.ToString(CultureInfo.InvariantCulture), CPacketSize.ToString(CultureInfo.InvariantCulture));
            ProDone(w, CDone, 0, 0, 0);
        }

        void ProRpc(BinaryWriter w)
        {
            int tmpNameLen = ProUShort();
            string tmpProc = tmpNameLen == 0xFFFF ? "#" + ProUShort() : ProUnicode(tmpNameLen);
            ProUShort(); // option flags
            List<object> tmpValues = new List<object>();
            Dictionary<string, object> tmpParams = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (m_Pos < m_In.Length)
            {
                // Only the first RPC of a request is executed. SQL Server runs every RPC sent in
                // the batch.
                if (m_In[m_Pos] == 0xFF || m_In[m_Pos] == 0x80) break; // a further RPC of the batch: not used here
                string tmpName = ProUnicode(ProByte());
                ProByte(); // status flags
                object tmpValue = ProValue();
                tmpValues.Add(tmpValue);
                if (tmpName.Length > 0) tmpParams[tmpName] = tmpValue;
            }
            string tmpLower = tmpProc.ToLowerInvariant();
            // Only sp_executesql runs, by name or as procedure id 10. Any other stored procedure
            // gets error 2812 here, where SQL Server would run it.
            if (tmpLower == "#10" || tmpLower.EndsWith("sp_executesql"))
            {
                ProBatch(w, tmpValues.Count > 0 ? tmpValues[0] as string : "", tmpParams, true);
                return;
            }
            if (tmpLower.EndsWith("sp_reset_connection"))
                ProRollback(null);
            else
                ProError(w, 2812, "Could not find stored procedure '" + tmpProc + "'.");
            ProDone(w, CDoneProc, (ushort)(tmpLower.EndsWith("sp_reset_connection") ? 0 : 0x02), 0, 0);
        }

        // One parameter value: TYPE_INFO then the value, as SqlClient sends them.
        object ProValue()
        {
            byte t = ProByte();
            int n;
            switch (t)
            {
                case 0x26: // INTN
                    ProByte(); n = ProByte();
                    if (n == 0) return DBNull.Value;
                    if (n == 1) return (int)ProByte();
                    if (n == 2) { int v = BitConverter.ToInt16(m_In, m_Pos); m_Pos += 2; return v; }
                    if (n == 4) return ProInt();
                    return ProLong();
                case 0x68: // BITN
                    ProByte(); n = ProByte();
                    return n == 0 ? (object)DBNull.Value : (int)ProByte();
                case 0x6D: // FLTN
                    ProByte(); n = ProByte();
                    if (n == 0) return DBNull.Value;
                    if (n == 4) { float f = BitConverter.ToSingle(m_In, m_Pos); m_Pos += 4; return (double)f; }
                    { double d = BitConverter.ToDouble(m_In, m_Pos); m_Pos += 8; return d; }
                case 0x6F: // DATETIMN
                    ProByte(); n = ProByte();
                    if (n == 0) return DBNull.Value;
                    DateTime tmpDate;
                    if (n == 4) { int tmpDays = ProUShort(); tmpDate = s_Base.AddDays(tmpDays).AddMinutes(ProUShort()); }
                    else { int tmpDays = ProInt(); uint tmpTicks = (uint)ProInt(); tmpDate = s_Base.AddDays(tmpDays).AddMilliseconds(Math.Round(tmpTicks * 10 / 3.0)); }
                    return tmpDate.ToString(SqlEngine.CDateFormat, CultureInfo.InvariantCulture);
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    {
                        // DECIMAL and NUMERIC values are turned into double, so digits beyond
                        // double precision are lost. SQL Server keeps them exact.
                        ProByte(); ProByte(); int tmpScale = ProByte(); n = ProByte();
                        if (n == 0) return DBNull.Value;
                        bool tmpPositive = ProByte() == 1;
                        byte[] tmpMag = ProBytes(n - 1);
                        decimal tmpValue = 0;
                        for (int i = tmpMag.Length - 1; i >= 0; i--) tmpValue = tmpValue * 256 + tmpMag[i];
                        for (int i = 0; i < tmpScale; i++) tmpValue /= 10;
                        return (double)(tmpPositive ? tmpValue : -tmpValue);
                    }
                case 0x24: // GUIDN
                    ProByte(); n = ProByte();
                    return n == 0 ? (object)DBNull.Value : new Guid(ProBytes(16)).ToString();
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: // BIGVARCHAR, BIGCHAR, NVARCHAR, NCHAR
                    {
                        int tmpMax = ProUShort();
                        m_Pos += 5; // collation
                        byte[] tmpBytes = tmpMax == 0xFFFF ? ProPlp() : ProShortBytes();
                        if (tmpBytes == null) return DBNull.Value;
                        return (t == 0xE7 || t == 0xEF ? Encoding.Unicode : s_Gbk).GetString(tmpBytes);
                    }
                case 0xA5: case 0xAD: // BIGVARBINARY, BIGBINARY
                    {
                        int tmpMax = ProUShort();
                        byte[] tmpBytes = tmpMax == 0xFFFF ? ProPlp() : ProShortBytes();
                        return tmpBytes == null ? (object)DBNull.Value : tmpBytes;
                    }
                case 0x22: case 0x23: case 0x63: // IMAGE, TEXT, NTEXT
                    {
                        ProInt();
                        if (t != 0x22) m_Pos += 5;
                        n = ProInt();
                        if (n == -1) return DBNull.Value;
                        byte[] tmpBytes = ProBytes(n);
                        if (t == 0x22) return tmpBytes;
                        return (t == 0x63 ? Encoding.Unicode : s_Gbk).GetString(tmpBytes);
                    }
                default:
                    throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
            }
        }

        byte[] ProShortBytes()
        {
            int n = ProUShort();
            return n == 0xFFFF ? null : ProBytes(n);
        }

        byte[] ProPlp()
        {
            ulong tmpTotal = (ulong)ProLong();
            if (tmpTotal == 0xFFFFFFFFFFFFFFFF) return null;
            MemoryStream tmpData = new MemoryStream();
            while (true)
            {
                int n = ProInt();
                if (n == 0) break;
                tmpData.Write(m_In, m_Pos, n);
                m_Pos += n;
            }
            return tmpData.ToArray();
        }

        void ProTransaction(BinaryWriter w)
        {
            int tmpRequest = ProUShort();
            if (tmpRequest == 5) // TM_BEGIN_XACT
                ProBeginTx(w);
            else if (tmpRequest == 7 || tmpRequest == 8) // TM_COMMIT_XACT, TM_ROLLBACK_XACT
            {
                ProUnicode(ProByte());
                bool tmpBeginNew = m_Pos < m_In.Length && (ProByte() & 0x01) != 0;
                if (m_InTx)
                {
                    if (tmpRequest == 7)
                    {
                        // Any commit failure is reported as 3902, which is the number SQL Server
                        // uses for a commit with no matching begin.
                        try { SqlEngine.FunEnd(this, true); }
                        catch (Exception ex) { ProError(w, 3902, ex.Message); }
                        m_InTx = false;
                        ProEnvBytes(w, 9, new byte[0], BitConverter.GetBytes(m_TxDesc));
                    }
                    else
                        ProRollback(w);
                }
                if (tmpBeginNew) ProBeginTx(w);
            }
            else
                ProError(w, 50000, "Unsupported transaction request " + tmpRequest);
            ProDone(w, CDone, 0, 0, 0);
        }

        void ProBeginTx(BinaryWriter w)
        {
            SqlEngine.FunBegin(this);
            m_InTx = true;
            m_TxDesc = ((long)m_ID << 32) | (uint)Environment.TickCount;
            ProEnvBytes(w, 8, BitConverter.GetBytes(m_TxDesc), new byte[0]);
        }

        // Rolls back the session's open transaction; pW (if any) gets the ENVCHANGE.
        void ProRollback(BinaryWriter pW)
        {
            SqlEngine.FunEnd(this, false);
            if (m_InTx && pW != null) ProEnvBytes(pW, 10, new byte[0], BitConverter.GetBytes(m_TxDesc));
            m_InTx = false;
        }

        // ---------------- running statements and writing results ----------------

        void ProBatch(BinaryWriter w, string pSql, Dictionary<string, object> pParams, bool pRpc)
        {
            string tmpError;
            List<StmtResult> tmpResults = SqlEngine.FunExecute(this, pSql ?? "", pParams, out tmpError);
            byte tmpDoneToken = pRpc ? CDoneInProc : CDone;
            foreach (StmtResult r in tmpResults)
            {
                if (r.Set != null)
                {
                    ProColMetadata(w, r.Set);
                    foreach (object[] tmpRow in r.Set.Rows) ProRow(w, r.Set, tmpRow);
                }
                ProDone(w, tmpDoneToken, (ushort)(0x01 | (r.Count >= 0 ? 0x10 : 0)), r.CurCmd, r.Count < 0 ? 0 : r.Count);
            }
            if (tmpError != null)
            {
                // The error number is chosen from the SQLite message text: 208 for a missing
                // table, 2627 for any constraint failure and 50000 otherwise. SQL Server uses 2627
                // only for unique or primary key violations and 547 for foreign key and check
                // failures.
                ProError(w, tmpError.Contains("no such table") ? 208 : tmpError.Contains("constraint") ? 2627 : 50000, tmpError);
                ProDone(w, pRpc ? CDoneProc : CDone, 0x02, 0, 0);
                return;
            }
            if (pRpc)
            {
                w.Write((byte)0x79); w.Write(0); // RETURNSTATUS 0
                ProDone(w, CDoneProc, 0, 0, 0);
            }
            else
                ProDone(w, CDone, 0, 0, 0);
        }

        void ProColMetadata(BinaryWriter w, ResultSet pSet)
        {
            w.Write((byte)0x81);
            w.Write((ushort)pSet.Names.Length);
            for (int i = 0; i < pSet.Names.Length; i++)
            {
                w.Write(0);              // user type
                // Every column is declared nullable, strings as NVARCHAR(MAX) and other
                // non-numeric kinds as VARBINARY(MAX). SQL Server describes each column's declared
                // type, length and nullability.
                w.Write((ushort)0x0009); // nullable, updatable unknown
                switch (pSet.Kinds[i])
                {
                    case ColKind.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                    case ColKind.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                    case ColKind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                    case ColKind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                    case ColKind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                    case ColKind.NVarChar: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(s_Collation); break;
                    default: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                }
                ProBVarChar(w, pSet.Names[i]);
            }
        }

        void ProRow(BinaryWriter w, ResultSet pSet, object[] pRow)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < pRow.Length; i++)
            {
                object v = pRow[i];
                ColKind k = pSet.Kinds[i];
                bool tmpNull = v is DBNull;
                CultureInfo c = CultureInfo.InvariantCulture;
                switch (k)
                {
                    case ColKind.Int:
                        if (tmpNull) w.Write((byte)0); else { w.Write((byte)4); w.Write(Convert.ToInt32(v, c)); }
                        break;
                    case ColKind.BigInt:
                        if (tmpNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToInt64(v, c)); }
                        break;
                    case ColKind.Bit:
                        if (tmpNull) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v, c) ? 1 : 0)); }
                        break;
                    case ColKind.Float:
                        if (tmpNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v, c)); }
                        break;
                    case ColKind.DateTime:
                        if (tmpNull) { w.Write((byte)0); break; }
                        DateTime d = v is DateTime ? (DateTime)v : DateTime.Parse(Convert.ToString(v, c), c);
                        int tmpDays = (d.Date - s_Base).Days;
                        long tmpTicks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        if (tmpTicks >= 300L * 86400) { tmpDays++; tmpTicks = 0; }
                        w.Write((byte)8); w.Write(tmpDays); w.Write((uint)tmpTicks);
                        break;
                    case ColKind.NVarChar:
                        if (tmpNull) { ProPlpWrite(w, null); break; }
                        string s = v is DateTime ? ((DateTime)v).ToString(SqlEngine.CDateFormat, c) : Convert.ToString(v, c);
                        ProPlpWrite(w, Encoding.Unicode.GetBytes(s));
                        break;
                    default:
                        ProPlpWrite(w, tmpNull ? null : v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, c)));
                        break;
                }
            }
        }

        static void ProPlpWrite(BinaryWriter w, byte[] pData)
        {
            if (pData == null) { w.Write(0xFFFFFFFFFFFFFFFF); return; }
            w.Write((ulong)pData.Length);
            if (pData.Length > 0) { w.Write(pData.Length); w.Write(pData); }
            w.Write(0);
        }

        static void ProDone(BinaryWriter w, byte pToken, ushort pStatus, ushort pCurCmd, long pCount)
        {
            w.Write(pToken); w.Write(pStatus); w.Write(pCurCmd); w.Write(pCount);
        }

        static void ProError(BinaryWriter w, int pNumber, string pMessage)
        {
            MemoryStream tmpBody = new MemoryStream();
            BinaryWriter b = new BinaryWriter(tmpBody, Encoding.Unicode);
            b.Write(pNumber);
            b.Write((byte)1);  // state
            b.Write((byte)16); // class
            b.Write((ushort)pMessage.Length); b.Write(Encoding.Unicode.GetBytes(pMessage));
            ProBVarChar(b, "OIMS");
            ProBVarChar(b, "");
            b.Write(1); // line
            w.Write((byte)0xAA);
            w.Write((ushort)tmpBody.Length);
            w.Write(tmpBody.ToArray());
        }

        static void ProBVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        static void ProEnvString(BinaryWriter w, byte pType, string pNew, string pOld)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + pNew.Length * 2 + 1 + pOld.Length * 2));
            w.Write(pType);
            ProBVarChar(w, pNew);
            ProBVarChar(w, pOld);
        }

        static void ProEnvBytes(BinaryWriter w, byte pType, byte[] pNew, byte[] pOld)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + pNew.Length + 1 + pOld.Length));
            w.Write(pType);
            w.Write((byte)pNew.Length); w.Write(pNew);
            w.Write((byte)pOld.Length); w.Write(pOld);
        }
    }
}
