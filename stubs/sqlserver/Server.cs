// Stand-in for Microsoft SQL Server: a TDS 7.4 endpoint on 127.0.0.1 for Mono's System.Data.SqlClient
// (PRELOGIN without TLS, LOGIN7, SQL batches, sp_executesql RPCs, transactions, attention) that runs each
// statement, rewritten by Rewriter, on PostgreSQL. Also loads T-SQL scripts through itself (--load).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStub
{
    public static class Program
    {
        public static int Port = 14330;
        public static string PgConnection = "Host=127.0.0.1;Database=smintegration;Username=smstub;Password=smstub";

        // usage: SqlServerStub.exe [--port N] [--pg "npgsql connection"] [--load <database> <file.sql>]
        public static int Main(string[] args)
        {
            Port = int.Parse(ConfigurationManager.AppSettings["Port"] ?? Port.ToString());
            PgConnection = ConfigurationManager.AppSettings["PgConnection"] ?? PgConnection;
            string loadDb = null, loadFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port") Port = int.Parse(args[++i]);
                else if (args[i] == "--pg") PgConnection = args[++i];
                else if (args[i] == "--load") { loadDb = args[++i]; loadFile = args[++i]; }
            }
            if (loadFile != null) return Load(loadDb, loadFile);

            using (var pg = new NpgsqlConnection(PgConnection))
            {
                pg.Open();
                // T-SQL compares bit columns with 1 and 0.
                foreach (var op in new[] { "=", "<>" })
                    try
                    {
                        new NpgsqlCommand($"CREATE OR REPLACE FUNCTION public.tds_bool_int{(op == "=" ? "eq" : "ne")}(boolean, integer) RETURNS boolean " +
                            $"LANGUAGE sql IMMUTABLE AS 'SELECT $1 {op} ($2 <> 0)'; CREATE OPERATOR public.{op} (LEFTARG = boolean, RIGHTARG = integer, " +
                            $"FUNCTION = public.tds_bool_int{(op == "=" ? "eq" : "ne")})", pg).ExecuteNonQuery();
                    }
                    catch (PostgresException e) when (e.SqlState == "42723") { }
            }
            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + Port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }

        /// <summary>Sends a T-SQL script, split at GO lines, through the stand-in with SqlClient.</summary>
        static int Load(string database, string file)
        {
            var cs = new SqlConnectionStringBuilder { DataSource = "127.0.0.1," + Port, InitialCatalog = database, UserID = "sa", Password = "sm" };
            using (var conn = new SqlConnection(cs.ConnectionString))
            {
                conn.Open();
                foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (batch.Trim().Length > 0)
                        new SqlCommand(batch, conn).ExecuteNonQuery();
            }
            Console.WriteLine("Loaded " + file + " into " + database);
            return 0;
        }
    }

    class Session
    {
        const byte DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        readonly TcpClient client;
        readonly Stream net;
        readonly MemoryStream buf = new MemoryStream();
        readonly BinaryWriter w;
        NpgsqlConnection pg;
        NpgsqlTransaction tx;
        string database = "master";
        int packetSize = 4096;
        long lastCount;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public Session(TcpClient c) { client = c; net = c.GetStream(); w = new BinaryWriter(buf, Encoding.Unicode); }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = ReadMessage(out byte type, out byte status);
                    if (msg == null) break;
                    // On a reset-connection flag this only rolls back an open transaction; SQL
                    // Server also resets the rest of the session state, such as temporary tables
                    // and SET options.
                    if ((status & 0x08) != 0 && tx != null) { tx.Rollback(); tx = null; } // reset connection
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(msg); break;
                        case 0x01: Batch(Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg)), null, false); break;
                        case 0x03: Rpc(msg); break;
                        case 0x0E: Transaction(msg); break;
                        // An attention gets only a DONE with the attention bit. Messages are
                        // handled one at a time, so nothing is running to cancel; SQL Server stops
                        // the request in progress.
                        case 0x06: Done(0xFD, DoneAttn, 0, 0); break;
                    }
                    Flush();
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { tx?.Dispose(); pg?.Dispose(); client.Close(); }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            var all = new MemoryStream();
            type = status = 0;
            var head = new byte[8];
            while (true)
            {
                if (!ReadFull(head, 8)) return null;
                type = head[0]; status = head[1];
                var body = new byte[((head[2] << 8) | head[3]) - 8];
                if (!ReadFull(body, body.Length)) return null;
                all.Write(body, 0, body.Length);
                if ((head[1] & 0x01) != 0) return all.ToArray();
            }
        }

        bool ReadFull(byte[] b, int n)
        {
            for (int got = 0, r; got < n; got += r)
                if ((r = net.Read(b, got, n - got)) <= 0) return false;
            return true;
        }

        void Flush()
        {
            var data = buf.ToArray();
            buf.SetLength(0);
            int max = packetSize - 8, id = 1;
            for (int off = 0; off < data.Length || off == 0; off += max)
            {
                int n = Math.Min(max, data.Length - off);
                var head = new byte[] { 0x04, (byte)(off + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 };
                net.Write(head, 0, 8);
                net.Write(data, off, n);
                if (data.Length == 0) break;
            }
        }

        static int Headers(byte[] msg) => BitConverter.ToInt32(msg, 0); // ALL_HEADERS total length

        void PreLogin()
        {
            // VERSION, ENCRYPTION (2: not supported, so no TLS), INSTOPT, THREADID, MARS
            byte[][] opts = { new byte[] { 10, 50, 0x06, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                w.Write((byte)i); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)opts[i].Length);
                off += opts[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var o in opts) w.Write(o);
        }

        void Login(byte[] m)
        {
            packetSize = BitConverter.ToInt32(m, 8);
            if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
            // Only the packet size and the database are read from LOGIN7. The user name and
            // password are never checked, so any login succeeds, whereas SQL Server authenticates
            // them.
            int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
            var db = cch > 0 ? Encoding.Unicode.GetString(m, ib, cch * 2) : "master";
            pg = new NpgsqlConnection(Program.PgConnection);
            pg.Open();
            UseDatabase(db);
            EnvChange(4, packetSize.ToString(), "4096");
            var prog = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
            w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 });
            w.Write((byte)prog.Length); w.Write(Encoding.Unicode.GetBytes(prog));
            w.Write(new byte[] { 10, 50, 0x06, 0x40 }); // 10.50.1600: EF6 takes the 2008 manifest
            Done(0xFD, 0, 0, 0);
        }

        void UseDatabase(string db)
        {
            var schema = "\"" + db.ToLowerInvariant() + "\"";
            try { new NpgsqlCommand("CREATE SCHEMA IF NOT EXISTS " + schema, pg).ExecuteNonQuery(); }
            catch (PostgresException e) when (e.SqlState == "23505" || e.SqlState == "42P06") { }
            new NpgsqlCommand("SET search_path TO " + schema + ", public", pg).ExecuteNonQuery();
            EnvChange(1, db, database);
            database = db;
            w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + 5 + 1)); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
        }

        void EnvChange(byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(1 + 2 + 2 * (newValue.Length + oldValue.Length)));
            w.Write(type); BVarChar(newValue); BVarChar(oldValue);
        }

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        void Done(byte token, ushort status, ushort curCmd, long count)
        {
            w.Write(token); w.Write(status); w.Write(curCmd); w.Write(count);
        }

        void Error(int number, string message)
        {
            var server = "SQLSTUB";
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            w.Write(number); w.Write((byte)1); w.Write((byte)16);
            w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(server); w.Write((byte)0); w.Write(1);
        }

        void Transaction(byte[] m)
        {
            int p = Headers(m);
            int kind = BitConverter.ToUInt16(m, p);
            // Every transaction gets descriptor 1; SQL Server hands out a distinct descriptor for
            // each transaction.
            var descriptor = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 };
            // Only begin, commit and rollback requests act here. Any other request kind, such as a
            // save point, just gets a DONE, and the isolation level sent with a begin is ignored;
            // SQL Server applies both.
            if (kind == 5) // begin
            {
                tx = pg.BeginTransaction();
                w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + 8 + 1)); w.Write((byte)8); w.Write((byte)8); w.Write(descriptor); w.Write((byte)0);
            }
            else if (kind == 7 || kind == 8) // commit, rollback
            {
                if (tx != null) { if (kind == 7) tx.Commit(); else tx.Rollback(); tx.Dispose(); tx = null; }
                w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + 1 + 8)); w.Write((byte)(kind == 7 ? 9 : 10)); w.Write((byte)0); w.Write((byte)8); w.Write(descriptor);
            }
            Done(0xFD, 0, 0, 0);
        }

        void Rpc(byte[] m)
        {
            var r = new BinaryReader(new MemoryStream(m), Encoding.Unicode);
            r.BaseStream.Position = Headers(m);
            int nameLen = r.ReadUInt16();
            string proc = nameLen == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
            r.ReadUInt16(); // option flags
            var values = new List<NpgsqlParameter>();
            while (r.BaseStream.Position < m.Length)
            {
                var name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // status
                values.Add(ReadParam(r, name.TrimStart('@')));
            }
            // Only sp_executesql, by name or by procedure id 10, is run. Any other procedure gets
            // error 2812, while SQL Server runs the procedures its database holds.
            if (proc != "#10" && !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
            {
                Error(2812, "Could not find stored procedure '" + proc + "'.");
                Done(0xFE, DoneError, 0, 0);
                return;
            }
            // The second value, the parameter declarations, is skipped, so types come only from
            // each value's TDS type info; SQL Server checks the values against those declarations.
            Batch((string)values[0].Value, values.Skip(2).ToList(), true);
        }

        static NpgsqlParameter ReadParam(BinaryReader r, string name)
        {
            byte type = r.ReadByte();
            object v = DBNull.Value;
            NpgsqlDbType t;
            int len;
            switch (type)
            {
                case 0x26: // INTN
                    int max = r.ReadByte(); len = r.ReadByte();
                    t = max == 8 ? NpgsqlDbType.Bigint : max == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint;
                    if (len == 1) v = (short)r.ReadByte(); else if (len == 2) v = r.ReadInt16(); else if (len == 4) v = r.ReadInt32(); else if (len == 8) v = r.ReadInt64();
                    break;
                case 0x68: r.ReadByte(); t = NpgsqlDbType.Boolean; if (r.ReadByte() == 1) v = r.ReadByte() != 0; break;
                case 0x6D: r.ReadByte(); t = NpgsqlDbType.Double; len = r.ReadByte(); if (len == 4) v = (double)r.ReadSingle(); else if (len == 8) v = r.ReadDouble(); break;
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    r.ReadByte(); r.ReadByte(); int scale = r.ReadByte(); len = r.ReadByte(); t = NpgsqlDbType.Numeric;
                    if (len > 0)
                    {
                        bool positive = r.ReadByte() == 1;
                        var mag = new byte[16]; r.Read(mag, 0, len - 1);
                        v = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), !positive, (byte)scale);
                    }
                    break;
                case 0x6F: r.ReadByte(); t = NpgsqlDbType.Timestamp; len = r.ReadByte(); // DATETIMN
                    if (len == 8) v = new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() / 0.3));
                    else if (len == 4) v = new DateTime(1900, 1, 1).AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16());
                    break;
                case 0x2A: // DATETIME2N
                    int sc = r.ReadByte(); t = NpgsqlDbType.Timestamp; len = r.ReadByte();
                    if (len > 0)
                    {
                        var tb = new byte[8]; r.Read(tb, 0, len - 3);
                        long units = BitConverter.ToInt64(tb, 0);
                        v = new DateTime(1, 1, 1).AddDays(Int24(r)).AddTicks(units * (long)Math.Pow(10, 7 - sc));
                    }
                    break;
                case 0xE7: // NVARCHAR
                    {
                        int maxLen = r.ReadUInt16();
                        r.ReadBytes(5);
                        byte[] data;
                        if (maxLen == 0xFFFF) data = ReadPlp(r);
                        else { len = r.ReadUInt16(); data = len == 0xFFFF ? null : r.ReadBytes(len); }
                        t = NpgsqlDbType.Text;
                        if (data != null) v = Encoding.Unicode.GetString(data);
                        break;
                    }
                case 0x63: // NTEXT, as Mono's client sends a long string
                    {
                        r.ReadInt32();
                        r.ReadBytes(5);
                        len = r.ReadInt32();
                        t = NpgsqlDbType.Text;
                        if (len >= 0) v = Encoding.Unicode.GetString(r.ReadBytes(len));
                        break;
                    }
                // Other parameter types throw here. Rpc does not catch this, so Run logs it and
                // closes the connection; SQL Server accepts these types.
                default: throw new NotSupportedException("TDS parameter type 0x" + type.ToString("X2"));
            }
            return new NpgsqlParameter(name, t) { Value = v };
        }

        static int Int24(BinaryReader r) { var b = r.ReadBytes(3); return b[0] | b[1] << 8 | b[2] << 16; }

        static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = r.ReadInt32()) > 0;) ms.Write(r.ReadBytes(n), 0, n);
            return ms.ToArray();
        }

        /// <summary>Runs each statement of a batch on PostgreSQL and writes its results, DONE tokens or error.</summary>
        void Batch(string sql, List<NpgsqlParameter> ps, bool rpc)
        {
            byte done = rpc ? (byte)0xFF : (byte)0xFD;
            bool failed = false;
            foreach (var stmt in Rewriter.Split(sql))
            {
                var first = Rewriter.FirstWord(stmt).ToUpperInvariant();
                try
                {
                    var text = Rewriter.Rewrite(stmt, lastCount);
                    using (var cmd = new NpgsqlCommand(text, pg, tx))
                    {
                        if (ps != null) foreach (var p in ps) cmd.Parameters.Add(new NpgsqlParameter(p.ParameterName, p.NpgsqlDbType) { Value = p.Value });
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.FieldCount > 0)
                            {
                                lastCount = Result(reader, Rewriter.Spellings(stmt));
                                Done(done, DoneMore | DoneCount, 0xC1, lastCount);
                            }
                            else
                            {
                                lastCount = Math.Max(0, reader.RecordsAffected);
                                bool dml = first == "INSERT" || first == "UPDATE" || first == "DELETE";
                                Done(done, (ushort)(DoneMore | (dml ? DoneCount : 0)), 0, lastCount);
                            }
                        }
                    }
                }
                catch (Exception e) when (!(e is IOException))
                {
                    var pe = e as PostgresException;
                    Console.Error.WriteLine("error: " + (pe?.MessageText ?? e.Message) + "\n  in: " + string.Concat(stmt).Trim());
                    // Only missing tables (208) and missing columns (207) get SQL Server's
                    // numbers. Every other failure is reported as 50000 with the PostgreSQL
                    // message text.
                    Error(pe?.SqlState == "42P01" ? 208 : pe?.SqlState == "42703" ? 207 : 50000, pe?.MessageText ?? e.Message);
                    Done(done, DoneError, 0, 0);
                    failed = true;
                    break;
                }
            }
            if (rpc) { w.Write((byte)0x79); w.Write(failed ? 1 : 0); Done(0xFE, 0, 0, 0); }
            else Done(0xFD, (ushort)(failed ? DoneError : 0), 0, 0);
        }

        /// <summary>COLMETADATA and ROW tokens for a result; returns its row count.</summary>
        long Result(NpgsqlDataReader reader, Dictionary<string, string> spellings)
        {
            int n = reader.FieldCount;
            var rows = new List<object[]>();
            while (reader.Read()) { var row = new object[n]; reader.GetValues(row); rows.Add(row); }
            var kinds = new Type[n];
            var scales = new int[n];
            w.Write((byte)0x81); w.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                var ft = reader.GetFieldType(i);
                kinds[i] = ft;
                w.Write(0); w.Write((ushort)0x0009); // user type; nullable, updatable unknown
                if (ft == typeof(int)) { w.Write((byte)0x26); w.Write((byte)4); }
                else if (ft == typeof(short)) { w.Write((byte)0x26); w.Write((byte)2); }
                else if (ft == typeof(long)) { w.Write((byte)0x26); w.Write((byte)8); }
                else if (ft == typeof(bool)) { w.Write((byte)0x68); w.Write((byte)1); }
                else if (ft == typeof(double) || ft == typeof(float)) { w.Write((byte)0x6D); w.Write((byte)8); kinds[i] = typeof(double); }
                else if (ft == typeof(DateTime)) { w.Write((byte)0x6F); w.Write((byte)8); }
                else if (ft == typeof(decimal))
                {
                    scales[i] = Math.Min(18, rows.Select(x => x[i] is decimal d ? (decimal.GetBits(d)[3] >> 16) & 0xFF : 0).DefaultIfEmpty(0).Max());
                    // Decimal columns always claim precision 38, with a scale taken from the
                    // largest scale among the rows, capped at 18; SQL Server sends the column's
                    // declared precision and scale.
                    w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write((byte)scales[i]);
                }
                else if (ft == typeof(byte[])) { w.Write((byte)0xA5); w.Write((ushort)0xFFFF); }
                else { w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); kinds[i] = typeof(string); }
                var name = reader.GetName(i);
                BVarChar(name == "?column?" ? "" : spellings.TryGetValue(name, out var s) ? s : name);
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < n; i++)
                {
                    var v = row[i];
                    bool isNull = v == null || v is DBNull;
                    var k = kinds[i];
                    if (k == typeof(int)) { if (isNull) w.Write((byte)0); else { w.Write((byte)4); w.Write((int)v); } }
                    else if (k == typeof(short)) { if (isNull) w.Write((byte)0); else { w.Write((byte)2); w.Write((short)v); } }
                    else if (k == typeof(long)) { if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write((long)v); } }
                    else if (k == typeof(bool)) { if (isNull) w.Write((byte)0); else { w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); } }
                    else if (k == typeof(double)) { if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v)); } }
                    else if (k == typeof(DateTime))
                    {
                        if (isNull) { w.Write((byte)0); continue; }
                        var dt = (DateTime)v;
                        int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    }
                    else if (k == typeof(decimal))
                    {
                        if (isNull) { w.Write((byte)0); continue; }
                        var d = Math.Round((decimal)v, scales[i]);
                        var bits = decimal.GetBits(decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, scales[i])));
                        w.Write((byte)17); w.Write((byte)(d >= 0 ? 1 : 0)); w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
                    }
                    else
                    {
                        if (isNull) { w.Write(ulong.MaxValue); continue; }
                        var data = v as byte[] ?? Encoding.Unicode.GetBytes(v is DateTime dt2 ? dt2.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        w.Write((ulong)data.Length);
                        if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                        w.Write(0);
                    }
                }
            }
            return rows.Count;
        }
    }
}
