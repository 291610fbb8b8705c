// Stands in for SQL Server: one client connection speaking TDS 7.4 as Mono's System.Data.SqlClient
// sends it (PRELOGIN, LOGIN7, SQL batch, RPC sp_executesql, transaction manager requests, attention).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    sealed class TdsSession
    {
        /// <summary>
        /// Every database and text column reports this one collation. SQL Server reports each
        /// database's and each column's own collation.
        /// </summary>
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS, code page 936
        static readonly Encoding Ansi = Encoding.GetEncoding(936);
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        static readonly string[] ProcNames = { "", "sp_cursor", "sp_cursoropen", "sp_cursorprepare", "sp_cursorexecute", "sp_cursorprepexec", "sp_cursorunprepare", "sp_cursorfetch", "sp_cursoroption", "sp_cursorclose", "sp_executesql", "sp_prepare", "sp_execute", "sp_prepexec", "sp_prepexecrpc", "sp_unprepare" };
        const string Lead = @"^(?:\s|--[^\n]*|/\*.*?\*/)*"; // white space and comments before a statement
        static readonly Regex UseRx = new Regex(Lead + @"use\s+\[?(\w+)\]?[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex CreateDbRx = new Regex(Lead + @"create\s+database\s+\[?(\w+)\]?", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex ExecRx = new Regex(Lead + @"exec(?:ute)?\s+(?:@\w+\s*=\s*)?(?!sp_executesql\b)([\w.\[\]]+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex FirstWord = new Regex(Lead + @"(\w+)", RegexOptions.Singleline);

        readonly TcpClient client;
        readonly Stream net;
        readonly MemoryStream o = new MemoryStream();
        readonly BlockingCollection<Tuple<byte, byte, byte[]>> inbox = new BlockingCollection<Tuple<byte, byte, byte[]>>();
        int packetSize = 4096;
        volatile Catalog db;
        string loginDb;
        long tranId;

        public TdsSession(TcpClient client)
        {
            this.client = client;
            net = client.GetStream();
        }

        public void Run()
        {
            Thread receiver = new Thread(Receive);
            receiver.IsBackground = true;
            receiver.Start();
            try
            {
                foreach (Tuple<byte, byte, byte[]> msg in inbox.GetConsumingEnumerable())
                {
                    byte type = msg.Item1;
                    byte[] m = msg.Item3;
                    if ((msg.Item2 & 0x08) != 0 && db != null) Reset();
                    try
                    {
                        switch (type)
                        {
                            case 0x12: PreLogin(); break;
                            case 0x10: Login(m); break;
                            case 0x01: Execute(Encoding.Unicode.GetString(m, Headers(m), m.Length - Headers(m)), null, false); break;
                            case 0x03: Rpc(m); break;
                            case 0x0E: TransactionManager(m); break;
                            case 0x06: Done(0xFD, 0x20, 0, 0); break;
                            default: Error(50000, 16, "The SQL Server stand-in does not handle TDS message type " + type); Done(0xFD, 0x02, 0, 0); break;
                        }
                    }
                    catch (Exception ex)
                    {
                        o.SetLength(0);
                        Error(50000, 16, ex.Message);
                        Done(0xFD, 0x02, 0, 0);
                    }
                    Flush();
                }
            }
            catch (IOException) { }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
            finally
            {
                client.Close();
                if (db != null) db.Dispose();
            }
        }

        // Reads requests while one runs, so that an attention interrupts the running statement.
        void Receive()
        {
            try
            {
                byte type, status;
                byte[] m;
                while ((m = ReadMessage(out type, out status)) != null)
                {
                    Catalog running = db;
                    if (type == 0x06 && running != null) try { running.Conn.Cancel(); } catch (ObjectDisposedException) { }
                    inbox.Add(Tuple.Create(type, status, m));
                }
            }
            catch (Exception) { }
            finally { inbox.CompleteAdding(); }
        }

        // A pooled connection handed out again: back to the login catalog, open transaction rolled back, #temp tables gone.
        void Reset()
        {
            db.Dispose();
            db = new Catalog(loginDb);
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            MemoryStream msg = new MemoryStream();
            byte[] h = new byte[8];
            type = status = 0;
            bool first = true;
            while (true)
            {
                if (!ReadFull(h, 8)) return null;
                if (first) { type = h[0]; status = h[1]; first = false; }
                byte[] body = new byte[((h[2] << 8) | h[3]) - 8];
                if (!ReadFull(body, body.Length)) return null;
                msg.Write(body, 0, body.Length);
                if ((h[1] & 0x01) != 0) return msg.ToArray();
            }
        }

        bool ReadFull(byte[] buf, int count)
        {
            for (int got = 0, n; got < count; got += n)
                if ((n = net.Read(buf, got, count - got)) <= 0) return false;
            return true;
        }

        void Flush()
        {
            byte[] all = o.ToArray();
            o.SetLength(0);
            int chunk = packetSize - 8, id = 1;
            for (int at = 0; at < all.Length || at == 0; at += chunk, id++)
            {
                int len = Math.Min(chunk, all.Length - at);
                byte[] pkt = new byte[len + 8];
                pkt[0] = 0x04;
                pkt[1] = (byte)(at + len >= all.Length ? 0x01 : 0x00);
                pkt[2] = (byte)((len + 8) >> 8);
                pkt[3] = (byte)(len + 8);
                // Every packet carries session id 51, whereas SQL Server puts each session's own
                // id in the header.
                pkt[5] = 51;
                pkt[6] = (byte)id;
                Buffer.BlockCopy(all, at, pkt, 8, len);
                net.Write(pkt, 0, pkt.Length);
                if (all.Length == 0) break;
            }
        }

        // ---- writing tokens ----
        void U8(int v) { o.WriteByte((byte)v); }
        void U16(int v) { U8(v); U8(v >> 8); }
        void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
        void U64(long v) { U32(v); U32(v >> 32); }
        void Raw(byte[] b) { o.Write(b, 0, b.Length); }
        void BVarChar(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        void Done(int token, int status, int cmd, long count)
        {
            U8(token); U16(status); U16(cmd); U64(count);
        }

        void Error(int number, int cls, string message)
        {
            string server = "127.0.0.1";
            U8(0xAA);
            U16(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            U32(number); U8(1); U8(cls);
            U16(message.Length); Raw(Encoding.Unicode.GetBytes(message));
            BVarChar(server); BVarChar(""); U32(1);
        }

        void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            U8(0xE3); U16(1 + 1 + newValue.Length + 1 + oldValue.Length);
            U8(type); U8(newValue.Length); Raw(newValue); U8(oldValue.Length); Raw(oldValue);
        }

        void EnvChange(int type, string newValue, string oldValue)
        {
            U8(0xE3); U16(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            U8(type); BVarChar(newValue); BVarChar(oldValue);
        }

        // ---- login ----
        void PreLogin()
        {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, MARS (off); 4 option entries of 5 bytes + terminator = 21.
            Raw(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 11, 0, 0x0C, 0x38, 0, 0, 2, 0, 0 });
        }

        void Login(byte[] m)
        {
            int size = BitConverter.ToInt32(m, 8);
            int off = BitConverter.ToUInt16(m, 68), len = BitConverter.ToUInt16(m, 70);
            string name = Encoding.Unicode.GetString(m, off, len * 2);
            // An empty database name in LOGIN7 opens master here. SQL Server would open the
            // login's default database instead.
            if (name == "") name = "master";
            try { db = new Catalog(name); }
            catch (Exception)
            {
                Error(4060, 11, "Cannot open database \"" + name + "\" requested by the login. The login failed.");
                Done(0xFD, 0x02, 0, 0);
                return;
            }
            loginDb = db.Name;
            EnvChange(1, db.Name, "master");
            EnvChange(7, Collation, new byte[0]);
            string prog = "Microsoft SQL Server";
            U8(0xAD); U16(1 + 4 + 1 + prog.Length * 2 + 4);
            U8(1); Raw(new byte[] { 0x74, 0, 0, 4 }); BVarChar(prog); Raw(new byte[] { 11, 0, 0x0C, 0x38 });
            if (size >= 512 && size <= 32767) packetSize = size;
            EnvChange(4, packetSize.ToString(), packetSize.ToString());
            Done(0xFD, 0, 0, 0);
        }

        static int Headers(byte[] m) { return BitConverter.ToInt32(m, 0); }

        // ---- statements ----
        void Execute(string text, IList<SQLiteParameter> parameters, bool rpc)
        {
            int done = rpc ? 0xFF : 0xFD, more = rpc ? 0x01 : 0;
            List<string> statements = Sql.Split(text);
            bool failed = false;
            // The batch stops at the first failing statement. SQL Server goes on with later
            // statements after statement-level errors such as a constraint violation.
            for (int i = 0; i < statements.Count && !failed; i++)
            {
                int last = i == statements.Count - 1 ? more : 0x01;
                try
                {
                    int cmd;
                    long count = Statement(statements[i], parameters, out cmd);
                    Done(done, (count >= 0 ? 0x10 : 0) | last, cmd, Math.Max(count, 0));
                }
                catch (Exception ex)
                {
                    failed = true;
                    // Failures other than SqlError come back as number 50000, severity 16,
                    // carrying the SQLite message. SQL Server gives the real error number and
                    // severity.
                    Error(ex is SqlError ? ((SqlError)ex).Number : 50000, 16, Regex.Replace(ex.Message, @"\r?\n", ": "));
                    Done(done, 0x02 | more, 0, 0);
                }
            }
            if (rpc)
            {
                U8(0x79); U32(failed ? 1 : 0);
                Done(0xFE, failed ? 0x02 : 0, 0, 0);
            }
            else if (statements.Count == 0) Done(0xFD, 0, 0, 0);
        }

        sealed class SqlError : Exception
        {
            public readonly int Number;
            public SqlError(int number, string message) : base(message) { Number = number; }
        }

        long Statement(string statement, IList<SQLiteParameter> parameters, out int cmd)
        {
            cmd = 0;
            Match m = UseRx.Match(statement);
            if (m.Success)
            {
                Catalog next = new Catalog(m.Groups[1].Value);
                EnvChange(1, next.Name, db.Name);
                db.Dispose();
                db = next;
                return -1;
            }
            m = CreateDbRx.Match(statement);
            if (m.Success)
            {
                if (File.Exists(Catalog.PathOf(m.Groups[1].Value)))
                    throw new SqlError(1801, "Database '" + m.Groups[1].Value + "' already exists. Choose a different database name.");
                new Catalog(m.Groups[1].Value).Dispose();
                return -1;
            }
            m = ExecRx.Match(statement);
            // No stored procedure ever exists here, so every EXEC other than sp_executesql fails
            // with 2812. SQL Server would run a procedure that has been created.
            if (m.Success) throw new SqlError(2812, "Could not find stored procedure '" + m.Groups[1].Value + "'.");
            string verb = FirstWord.Match(statement).Groups[1].Value.ToLowerInvariant();
            using (SQLiteDataReader r = db.Run(statement, parameters))
            {
                if (r.FieldCount == 0)
                {
                    cmd = verb == "insert" ? 0xC3 : verb == "delete" ? 0xC4 : verb == "update" ? 0xC5 : 0;
                    return cmd != 0 ? r.RecordsAffected : -1;
                }
                cmd = 0xC1;
                return Result(r);
            }
        }

        // ---- results ----
        enum Kind { Int, BigInt, SmallInt, TinyInt, Bit, Float, Decimal, Money, DateTime, Guid, NVarChar, VarBinary }

        sealed class Column
        {
            public string Name;
            public Kind Kind;
            public int Precision = 18, Scale;
        }

        long Result(SQLiteDataReader r)
        {
            int n = r.FieldCount;
            List<object[]> rows = new List<object[]>();
            while (r.Read())
            {
                object[] row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    switch (r.GetFieldAffinity(i))
                    {
                        case TypeAffinity.Int64: row[i] = r.GetInt64(i); break;
                        case TypeAffinity.Double: row[i] = r.GetDouble(i); break;
                        case TypeAffinity.Text: row[i] = r.GetString(i); break;
                        case TypeAffinity.Blob:
                            byte[] b = new byte[r.GetBytes(i, 0, null, 0, 0)];
                            r.GetBytes(i, 0, b, 0, b.Length);
                            row[i] = b;
                            break;
                    }
                }
                rows.Add(row);
            }
            Column[] cols = new Column[n];
            U8(0x81); U16(n);
            for (int i = 0; i < n; i++)
            {
                string decl = "";
                try { decl = r.GetDataTypeName(i) ?? ""; } catch (Exception) { }
                Column c = cols[i] = TypeOf(r.GetName(i), decl.ToLowerInvariant(), rows, i);
                U32(0); U16(0x0001);
                switch (c.Kind)
                {
                    case Kind.Int: U8(0x26); U8(4); break;
                    case Kind.BigInt: U8(0x26); U8(8); break;
                    case Kind.SmallInt: U8(0x26); U8(2); break;
                    case Kind.TinyInt: U8(0x26); U8(1); break;
                    case Kind.Bit: U8(0x68); U8(1); break;
                    case Kind.Float: U8(0x6D); U8(8); break;
                    case Kind.Decimal: U8(0x6A); U8(17); U8(c.Precision); U8(c.Scale); break;
                    case Kind.Money: U8(0x6E); U8(8); break;
                    case Kind.DateTime: U8(0x6F); U8(8); break;
                    case Kind.Guid: U8(0x24); U8(16); break;
                    case Kind.NVarChar: U8(0xE7); U16(0xFFFF); Raw(Collation); break;
                    case Kind.VarBinary: U8(0xA5); U16(0xFFFF); break;
                }
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
            foreach (object[] row in rows)
            {
                U8(0xD1);
                for (int i = 0; i < n; i++) Value(cols[i], row[i]);
            }
            return rows.Count;
        }

        static Column TypeOf(string name, string decl, List<object[]> rows, int i)
        {
            bool ints = true, nums = true, blobs = true, dates = true, guids = true, any = false;
            long min = 0, max = 0;
            DateTime d;
            Guid g;
            foreach (object[] row in rows)
            {
                object v = row[i];
                if (v == null) continue;
                any = true;
                ints &= v is long;
                nums &= v is long || v is double;
                blobs &= v is byte[];
                dates &= v is string && DateTime.TryParse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
                guids &= v is string && Guid.TryParse((string)v, out g);
                if (v is long) { min = Math.Min(min, (long)v); max = Math.Max(max, (long)v); }
            }
            Column c = new Column { Name = name };
            bool fitsInt = min >= int.MinValue && max <= int.MaxValue;
            if (decl.Contains("date") || decl.Contains("time")) c.Kind = dates ? Kind.DateTime : Kind.NVarChar;
            else if (decl.Contains("int") && ints)
                c.Kind = decl.Contains("big") || !fitsInt ? Kind.BigInt : decl.Contains("small") && min >= short.MinValue && max <= short.MaxValue ? Kind.SmallInt
                    : decl.Contains("tiny") && min >= 0 && max <= 255 ? Kind.TinyInt : Kind.Int;
            else if (decl == "bit" && ints) c.Kind = Kind.Bit;
            else if ((decl.Contains("dec") || decl.Contains("numeric")) && nums)
            {
                c.Kind = Kind.Decimal;
                Match m = Regex.Match(decl, @"\(\s*(\d+)\s*(,\s*(\d+))?"); // [numeric](18, 4) comes back as numeric](18, 4
                if (m.Success) { c.Precision = Math.Min(38, int.Parse(m.Groups[1].Value)); c.Scale = m.Groups[3].Success ? Math.Min(c.Precision, int.Parse(m.Groups[3].Value)) : 0; }
            }
            else if (decl.Contains("money") && nums) c.Kind = Kind.Money;
            else if ((decl.Contains("float") || decl.Contains("real") || decl.Contains("double")) && nums) c.Kind = Kind.Float;
            else if (decl.Contains("uniqueidentifier") && guids) c.Kind = Kind.Guid;
            else if (decl.Contains("char") || decl.Contains("text") || decl.Contains("clob")) c.Kind = Kind.NVarChar;
            else if ((decl.Contains("binary") || decl.Contains("image") || decl.Contains("blob")) && blobs) c.Kind = Kind.VarBinary;
            else if (ints) c.Kind = fitsInt ? Kind.Int : Kind.BigInt;
            else if (nums) c.Kind = Kind.Float;
            else c.Kind = blobs && any ? Kind.VarBinary : Kind.NVarChar;
            return c;
        }

        void Value(Column c, object v)
        {
            bool isNull = v == null;
            switch (c.Kind)
            {
                case Kind.Int: if (isNull) U8(0); else { U8(4); U32((long)v); } break;
                case Kind.BigInt: if (isNull) U8(0); else { U8(8); U64((long)v); } break;
                case Kind.SmallInt: if (isNull) U8(0); else { U8(2); U16((int)(long)v); } break;
                case Kind.TinyInt: if (isNull) U8(0); else { U8(1); U8((int)(long)v); } break;
                case Kind.Bit: if (isNull) U8(0); else { U8(1); U8((long)v != 0 ? 1 : 0); } break;
                case Kind.Float: if (isNull) U8(0); else { U8(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v))); } break;
                case Kind.Money: if (isNull) U8(0); else { long x = (long)Math.Round(Convert.ToDecimal(v) * 10000m); U8(8); U32(x >> 32); U32(x); } break;
                case Kind.Decimal:
                    if (isNull) { U8(0); break; }
                    decimal dec = Math.Round(Convert.ToDecimal(v), c.Scale);
                    int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(dec) * Pow10(c.Scale)));
                    U8(17); U8(dec < 0 ? 0 : 1); U32(bits[0]); U32(bits[1]); U32(bits[2]); U32(0);
                    break;
                case Kind.DateTime:
                    if (isNull) { U8(0); break; }
                    DateTime d = DateTime.Parse((string)v, CultureInfo.InvariantCulture);
                    long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                    int days = (d.Date - Epoch).Days;
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    U8(8); U32(days); U32(ticks);
                    break;
                case Kind.Guid: if (isNull) U8(0); else { U8(16); Raw(Guid.Parse((string)v).ToByteArray()); } break;
                case Kind.NVarChar: Plp(isNull ? null : Encoding.Unicode.GetBytes(v as byte[] != null ? BitConverter.ToString((byte[])v).Replace("-", "") : Convert.ToString(v, CultureInfo.InvariantCulture))); break;
                case Kind.VarBinary: Plp((byte[])v); break;
            }
        }

        static decimal Pow10(int n) { decimal p = 1; while (n-- > 0) p *= 10; return p; }

        void Plp(byte[] b)
        {
            if (b == null) { U64(-1); return; }
            U64(b.Length);
            if (b.Length > 0) { U32(b.Length); Raw(b); }
            U32(0);
        }

        // ---- RPC: sp_executesql only ----
        void Rpc(byte[] m)
        {
            int p = Headers(m);
            int nameLen = BitConverter.ToUInt16(m, p); p += 2;
            string name;
            if (nameLen == 0xFFFF) { int id = BitConverter.ToUInt16(m, p); p += 2; name = id < ProcNames.Length ? ProcNames[id] : "#" + id; }
            else { name = Encoding.Unicode.GetString(m, p, nameLen * 2); p += nameLen * 2; }
            p += 2;
            // Only sp_executesql is served. SQL Server also runs sp_prepare, sp_execute, the
            // cursor procedures and user procedures called by RPC.
            if (!name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Error(2812, 16, "Could not find stored procedure '" + name + "'.");
                Done(0xFE, 0x02, 0, 0);
                return;
            }
            List<SQLiteParameter> values = new List<SQLiteParameter>();
            while (p < m.Length && m[p] != 0x80 && m[p] != 0xFF)
            {
                string pname = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
                p += 1 + m[p] * 2 + 1;
                values.Add(new SQLiteParameter(pname, Param(m, ref p) ?? DBNull.Value));
            }
            Execute((string)values[0].Value, values.GetRange(Math.Min(2, values.Count), values.Count - Math.Min(2, values.Count)), true);
        }

        static object Param(byte[] m, ref int p)
        {
            byte type = m[p++];
            int len;
            switch (type)
            {
                case 0x26: case 0x68: // INTN, BITN
                    p++; len = m[p++];
                    p += len;
                    return len == 0 ? null : len == 1 ? m[p - 1] : len == 2 ? BitConverter.ToInt16(m, p - 2) : len == 4 ? BitConverter.ToInt32(m, p - 4) : (object)BitConverter.ToInt64(m, p - 8);
                case 0x6D: // FLTN
                    p++; len = m[p++];
                    p += len;
                    return len == 0 ? null : len == 4 ? (double)BitConverter.ToSingle(m, p - 4) : (object)BitConverter.ToDouble(m, p - 8);
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    p++; int scale = m[p + 1]; p += 2; len = m[p++];
                    p += len;
                    if (len == 0) return null;
                    int[] part = new int[4];
                    for (int i = 0; i < (len - 1) / 4; i++) part[i] = BitConverter.ToInt32(m, p - len + 1 + i * 4);
                    return (double)new decimal(part[0], part[1], part[2], m[p - len] == 0, (byte)scale);
                case 0x6E: // MONEYN
                    p++; len = m[p++];
                    p += len;
                    return len == 0 ? null : len == 4 ? BitConverter.ToInt32(m, p - 4) / 10000.0 : (object)((((long)BitConverter.ToInt32(m, p - 8) << 32) | BitConverter.ToUInt32(m, p - 4)) / 10000.0);
                case 0x6F: // DATETIMN
                    p++; len = m[p++];
                    p += len;
                    if (len == 0) return null;
                    DateTime d = len == 4 ? Epoch.AddDays(BitConverter.ToUInt16(m, p - 4)).AddMinutes(BitConverter.ToUInt16(m, p - 2))
                        : Epoch.AddDays(BitConverter.ToInt32(m, p - 8)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, p - 4) / 0.3));
                    return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case 0x24: // GUID
                    p++; len = m[p++];
                    p += len;
                    return len == 0 ? null : new Guid(Sub(m, p - 16, 16)).ToString().ToUpperInvariant();
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // N/VARCHAR, N/CHAR, VARBINARY, BINARY
                    int max = BitConverter.ToUInt16(m, p); p += 2;
                    if (type != 0xA5 && type != 0xAD) p += 5;
                    byte[] b;
                    if (max == 0xFFFF) b = ReadPlp(m, ref p);
                    else { len = BitConverter.ToUInt16(m, p); p += 2; b = len == 0xFFFF ? null : Sub(m, p, len); if (b != null) p += len; }
                    return Decode(type, b);
                case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
                    p += 4;
                    if (type != 0x22) p += 5;
                    len = BitConverter.ToInt32(m, p); p += 4;
                    if (len < 0) return null;
                    p += len;
                    return Decode(type, Sub(m, p - len, len));
            }
            throw new NotSupportedException("The SQL Server stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
        }

        static object Decode(byte type, byte[] b)
        {
            if (b == null) return null;
            if (type == 0xE7 || type == 0xEF || type == 0x63) return Encoding.Unicode.GetString(b);
            if (type == 0xA7 || type == 0xAF || type == 0x23) return Ansi.GetString(b);
            return b;
        }

        static byte[] ReadPlp(byte[] m, ref int p)
        {
            long total = BitConverter.ToInt64(m, p); p += 8;
            if (total == -1) return null;
            MemoryStream s = new MemoryStream();
            int chunk;
            while ((chunk = BitConverter.ToInt32(m, p)) != 0)
            {
                s.Write(m, p + 4, chunk);
                p += 4 + chunk;
            }
            p += 4;
            return s.ToArray();
        }

        static byte[] Sub(byte[] m, int at, int len)
        {
            byte[] b = new byte[len];
            Buffer.BlockCopy(m, at, b, 0, len);
            return b;
        }

        // ---- transaction manager requests ----
        void TransactionManager(byte[] m)
        {
            int request = BitConverter.ToUInt16(m, Headers(m));
            byte[] none = new byte[0];
            switch (request)
            {
                case 5: db.Exec("BEGIN"); EnvChange(8, BitConverter.GetBytes(++tranId), none); break;
                case 7: db.Exec("COMMIT"); EnvChange(9, none, BitConverter.GetBytes(tranId)); break;
                case 8: db.Exec("ROLLBACK"); EnvChange(10, none, BitConverter.GetBytes(tranId)); break;
                default: throw new NotSupportedException("The SQL Server stand-in does not handle transaction request " + request + ".");
            }
            Done(0xFD, 0, 0, 0);
        }
    }
}
