// Stand-in for SQL Server used by the Mercury order-entry project: speaks the subset of TDS 7.4 that SqlClient uses and runs each request on MariaDB.
//
// Usage: dotnet SqlServerStandIn.dll <port> "<MySqlConnector connection string>"
// Listens on 127.0.0.1:<port>. Each client connection gets its own thread and its own MariaDB
// connection (opened at LOGIN7, closed when the client goes away), so transactions hold across calls.
// Handled: PRELOGIN (encryption not supported, so no TLS), LOGIN7 (credentials ignored: the MariaDB
// connection string decides), SQL batches, RPC calls of stored procedures (parameters bound by name to
// the MariaDB procedure's own parameters) and of sp_executesql, transaction-manager requests
// (begin/commit/rollback), the reset-connection bit and attention. Text runs with sql_mode MSSQL
// ([bracket] names are MariaDB's own there); a three-part name db.schema.table becomes schema.table.

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySqlConnector;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServerStandIn <port> \"<MySqlConnector connection string>\"");
                return 2;
            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // CHAR(36) stays a string (MySqlConnector would otherwise read it as a Guid); parameters are escaped
            // for the session's NO_BACKSLASH_ESCAPES (see Login).
            string mariaDb = new MySqlConnectionStringBuilder(args[1]) { GuidFormat = MySqlGuidFormat.None, NoBackslashEscapes = true }.ConnectionString;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"listening on 127.0.0.1:{port}");
            int spid = 50;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var session = new Session(client, mariaDb, (ushort)Interlocked.Increment(ref spid));
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection and its MariaDB connection.</summary>
    sealed class Session
    {
        // Packet types (MS-TDS 2.2.3.1.1).
        const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        // DONE status bits and the SELECT command code (a DONE for a SELECT does not count as rows affected).
        const ushort DoneFinal = 0x00, DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        const ushort CmdSelect = 0xC1, CmdOther = 0xC3;
        const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        // Parameter names of each MariaDB procedure, by "database.procedure".
        static readonly ConcurrentDictionary<string, List<string>> ProcParams = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        readonly TcpClient client;
        readonly NetworkStream net;
        readonly string mariaDbConnectionString;
        readonly ushort spid;
        MySqlConnection db;
        int packetSize = 4096;
        long transactionId;

        public Session(TcpClient client, string mariaDbConnectionString, ushort spid)
        {
            this.client = client;
            this.mariaDbConnectionString = mariaDbConnectionString;
            this.spid = spid;
            client.NoDelay = true;
            net = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (ReadMessage(out byte type, out byte status, out byte[] data))
                {
                    var w = new TokenWriter();
                    switch (type)
                    {
                        case PreLogin: Send(Reply, PreLoginReply()); continue;
                        case Login7: Login(data); continue;
                        case Attention: w.Done(TokDone, DoneAttn, 0, 0); break;
                        case SqlBatch:
                        case Rpc:
                        case TransactionManager:
                            // Both reset bits are treated alike: 0x08 (reset) and 0x10 (reset but
                            // keep the transaction) each roll back here, whereas SQL Server keeps
                            // the open transaction for 0x10; SQL Server's reset also clears other
                            // session state such as temporary tables and SET options, which this
                            // stub leaves as it is.
                            if ((status & 0x18) != 0) ResetConnection(w);
                            var r = new Reader(data);
                            r.SkipAllHeaders();
                            if (type == SqlBatch) Batch(r, w);
                            else if (type == Rpc) RpcCalls(r, w);
                            else TransactionRequest(r, w);
                            break;
                        default:
                            // Bulk load (0x07) and every other unlisted packet type get an error
                            // here, where SQL Server accepts bulk load.
                            w.Error(50000, $"TDS packet type 0x{type:X2} is not supported by the stand-in");
                            w.Done(TokDone, DoneError, 0, 0);
                            break;
                    }
                    Send(Reply, w.ToArray());
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
                // The client went away.
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"connection {spid}: {e}");
            }
            finally
            {
                db?.Dispose(); // back to MySqlConnector's pool, which resets it (and rolls back an open transaction)
                client.Dispose();
            }
        }

        // ---- Packets ----

        bool ReadMessage(out byte type, out byte status, out byte[] data)
        {
            type = 0; status = 0; data = null;
            var body = new MemoryStream();
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExactly(header, first)) return false;
                int length = (header[2] << 8) | header[3];
                var payload = new byte[length - 8];
                ReadExactly(payload, false);
                if (first) { type = header[0]; status = header[1]; first = false; }
                body.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) == 0) continue;
                if ((header[1] & 0x02) != 0) { body.SetLength(0); first = true; continue; } // client told us to ignore it
                data = body.ToArray();
                return true;
            }
        }

        bool ReadExactly(byte[] buffer, bool eofAllowed)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int n = net.Read(buffer, got, buffer.Length - got);
                if (n == 0)
                {
                    if (eofAllowed && got == 0) return false;
                    throw new IOException("connection closed inside a packet");
                }
                got += n;
            }
            return true;
        }

        void Send(byte type, byte[] payload)
        {
            int chunk = packetSize - 8, offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(chunk, payload.Length - offset);
                bool last = offset + n == payload.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8);
                packet[4] = (byte)(spid >> 8); packet[5] = (byte)spid;
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                net.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
        }

        // ---- PRELOGIN and LOGIN7 ----

        static byte[] PreLoginReply()
        {
            // Options: VERSION (12.0.4000), ENCRYPTION = NOT_SUP, INSTOPT = 0, MARS = off; then the terminator.
            var options = new (byte token, byte[] data)[]
            {
                (0x00, new byte[] { 12, 0, 0x0F, 0xA0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x04, new byte[] { 0x00 }),
            };
            var ms = new MemoryStream();
            int offset = options.Length * 5 + 1;
            foreach (var (token, data) in options)
            {
                ms.WriteByte(token);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(data.Length >> 8)); ms.WriteByte((byte)data.Length);
                offset += data.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var (_, data) in options) ms.Write(data, 0, data.Length);
            return ms.ToArray();
        }

        void Login(byte[] data)
        {
            var w = new TokenWriter();
            int requested = BitConverter.ToInt32(data, 8);
            string database = LoginString(data, 68);
            try
            {
                db = new MySqlConnection(mariaDbConnectionString);
                db.Open();
                // MSSQL mode: [bracket] names, "quoted" identifiers; STRICT_TRANS_TABLES keeps MariaDB's usual strictness;
                // NO_BACKSLASH_ESCAPES: a backslash in a string literal is a plain character, as in T-SQL.
                using (var cmd = new MySqlCommand("SET SESSION sql_mode='MSSQL,STRICT_TRANS_TABLES,NO_BACKSLASH_ESCAPES'", db)) cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"connection {spid}: cannot open MariaDB: {e.Message}");
                w.Error(e is MySqlException me ? me.Number : 18456, "Stand-in cannot open MariaDB: " + e.Message, 14);
                w.Done(TokDone, DoneError, 0, 0);
                Send(Reply, w.ToArray());
                return;
            }
            int size = requested == 0 ? 4096 : Math.Clamp(requested, 512, 32767);
            // The database named at login is only echoed back: the MariaDB connection string alone
            // decides which database is used, unlike SQL Server, which switches to the requested
            // one.
            w.EnvChange(1, string.IsNullOrEmpty(database) ? db.Database : database, "master");
            w.EnvChangeBinary(7, TokenWriter.Collation, Array.Empty<byte>());
            w.EnvChange(2, "us_english", "");
            w.LoginAck();
            w.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
            w.Done(TokDone, DoneFinal, 0, 0);
            Send(Reply, w.ToArray());
            packetSize = size; // from the next message on
        }

        static string LoginString(byte[] data, int at)
        {
            int offset = BitConverter.ToUInt16(data, at), chars = BitConverter.ToUInt16(data, at + 2);
            return Encoding.Unicode.GetString(data, offset, chars * 2);
        }

        // ---- Requests ----

        /// <summary>A pooled connection is being reused: any transaction left open is rolled back.</summary>
        void ResetConnection(TokenWriter w)
        {
            Try(w, () => Execute("ROLLBACK"));
            w.EnvChangeBinary(18, Array.Empty<byte>(), Array.Empty<byte>());
        }

        void Batch(Reader r, TokenWriter w)
        {
            string sql = r.Chars(r.Remaining / 2);
            long affected = -1;
            if (Try(w, () => RunText(sql, new List<(string, object)>(), w, TokDone, out affected)))
                w.Done(TokDone, Counted(affected), CmdOther, Math.Max(affected, 0));
            else
                w.Done(TokDone, DoneError, 0, 0);
        }

        void RpcCalls(Reader r, TokenWriter w)
        {
            while (r.Remaining > 0)
            {
                string name;
                int nameLength = r.UShort();
                if (nameLength == 0xFFFF)
                {
                    int procId = r.UShort();
                    // Only procedure ID 10 (sp_executesql) is run; any other well-known ID, such
                    // as sp_prepare or sp_cursor, ends in an error below, where SQL Server runs
                    // it.
                    name = procId == 10 ? "sp_executesql" : "#" + procId;
                }
                else name = r.Chars(nameLength);
                r.UShort(); // option flags
                var parameters = new List<(string name, object value)>();
                bool ok = Try(w, () =>
                {
                    while (r.Remaining > 0 && r.Peek() != 0xFF && r.Peek() != 0xFE)
                        parameters.Add(r.Parameter());
                    string proc = LastNamePart(name);
                    long affected;
                    if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        if (parameters.Count == 0 || !(parameters[0].value is string statement))
                            throw new StandInException("sp_executesql needs @stmt");
                        RunText(statement, parameters.Skip(2).ToList(), w, TokDoneInProc, out affected);
                    }
                    else if (proc.StartsWith("#"))
                        throw new StandInException($"system procedure id {proc.Substring(1)} is not supported by the stand-in");
                    else
                        CallProcedure(proc, parameters, w, out affected);
                    // The return status is always 0 and no RETURNVALUE tokens are sent, so a
                    // procedure's RETURN value and its output parameter values never reach the
                    // client; SQL Server sends both.
                    w.ReturnStatus(0);
                    w.Done(TokDoneProc, (ushort)(Counted(affected) | MoreIf(r)), CmdOther, Math.Max(affected, 0));
                });
                if (!ok)
                {
                    w.Done(TokDoneProc, DoneError, 0, 0);
                    return; // the rest of a failed request is not run (nor, if a parameter was not understood, readable)
                }
                if (r.Remaining > 0) r.Byte(); // batch separator
            }
        }

        static ushort MoreIf(Reader r) => r.Remaining > 0 ? DoneMore : (ushort)0;
        static ushort Counted(long affected) => affected >= 0 ? DoneCount : (ushort)0;

        void TransactionRequest(Reader r, TokenWriter w)
        {
            int request = r.UShort();
            bool ok = Try(w, () =>
            {
                switch (request)
                {
                    case 5: // TM_BEGIN_XACT: isolation level, name
                        // The isolation level in the request is not read, so the transaction
                        // starts at MariaDB's session default, where SQL Server applies the
                        // requested level.
                        Begin(w);
                        break;
                    case 7: // TM_COMMIT_XACT / TM_ROLLBACK_XACT: name, flags (bit 0: begin a new one), [isolation, name]
                    case 8:
                        string savepoint = r.BChars();
                        // A commit or rollback that names a savepoint fails here; SQL Server rolls
                        // back to that savepoint.
                        if (savepoint.Length > 0) throw new StandInException("rolling back to a savepoint is not supported by the stand-in");
                        Execute(request == 7 ? "COMMIT" : "ROLLBACK");
                        w.EnvChangeBinary((byte)(request == 7 ? 9 : 10), Array.Empty<byte>(), Descriptor());
                        if (r.Remaining > 0 && (r.Byte() & 1) != 0) Begin(w);
                        break;
                    default:
                        throw new StandInException($"transaction manager request {request} is not supported by the stand-in");
                }
                w.Done(TokDone, DoneFinal, 0, 0);
            });
            if (!ok) w.Done(TokDone, DoneError, 0, 0);
        }

        void Begin(TokenWriter w)
        {
            Execute("START TRANSACTION");
            transactionId++;
            w.EnvChangeBinary(8, Descriptor(), Array.Empty<byte>());
        }

        byte[] Descriptor() => BitConverter.GetBytes(((long)spid << 32) | transactionId);

        /// <summary>Runs an action; a failure becomes an ERROR token (after dropping a half-written token).</summary>
        bool Try(TokenWriter w, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e) when (!(e is IOException))
            {
                w.Rewind();
                // Errors carry MariaDB's error numbers (or 50000), not the SQL Server numbers a
                // client may test for, such as 1205 for a deadlock or 2627 for a duplicate key.
                int number = e is MySqlException me ? me.Number : 50000;
                if (!(e is MySqlException || e is StandInException)) Console.Error.WriteLine($"connection {spid}: {e}");
                else Console.Error.WriteLine($"connection {spid}: error {number}: {e.Message}");
                w.Error(number, e.Message);
                return false;
            }
        }

        void Execute(string sql)
        {
            using var cmd = new MySqlCommand(sql, db);
            cmd.ExecuteNonQuery();
        }

        // ---- Text and procedures ----

        void RunText(string sql, List<(string name, object value)> parameters, TokenWriter w, byte doneToken, out long affected)
        {
            using var cmd = new MySqlCommand(Translate(sql), db);
            foreach (var (name, value) in parameters)
                cmd.Parameters.AddWithValue("@" + CleanName(name), value ?? DBNull.Value);
            RunCommand(cmd, w, doneToken, out affected);
        }

        void CallProcedure(string proc, List<(string name, object value)> parameters, TokenWriter w, out long affected)
        {
            List<string> names = ProcedureParameters(proc); // null: no such procedure, and the CALL lets MariaDB say so
            var values = new object[names?.Count ?? 0];
            for (int i = 0; names != null && i < parameters.Count; i++)
            {
                string name = CleanName(parameters[i].name);
                int at = name.Length == 0 ? i : names.FindIndex(n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (at < 0 || at >= values.Length)
                    throw new StandInException($"Procedure {proc} has no parameter named @{name}.");
                values[at] = parameters[i].value;
            }
            var call = new StringBuilder("CALL `").Append(proc.Replace("`", "``")).Append("`(");
            using var cmd = new MySqlCommand { Connection = db };
            for (int i = 0; i < values.Length; i++)
            {
                call.Append(i == 0 ? "" : ", ").Append("@p").Append(i);
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            cmd.CommandText = call.Append(')').ToString();
            RunCommand(cmd, w, TokDoneInProc, out affected);
        }

        /// <summary>The procedure's parameter names in order, or null when it does not exist.</summary>
        List<string> ProcedureParameters(string proc)
        {
            string key = db.Database + "." + proc;
            if (ProcParams.TryGetValue(key, out var cached)) return cached;
            using var cmd = new MySqlCommand(
                "SELECT p.PARAMETER_NAME FROM information_schema.ROUTINES r " +
                "LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ORDINAL_POSITION > 0 " +
                "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", db);
            cmd.Parameters.AddWithValue("@name", proc);
            var names = new List<string>();
            bool exists = false;
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                {
                    exists = true;
                    if (!reader.IsDBNull(0)) names.Add(reader.GetString(0));
                }
            if (!exists) return null;
            ProcParams[key] = names;
            return names;
        }

        void RunCommand(MySqlCommand cmd, TokenWriter w, byte doneToken, out long affected)
        {
            using var reader = cmd.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0) continue;
                var columns = Column.Describe(reader);
                w.ColMetadata(columns);
                long rows = 0;
                while (reader.Read())
                {
                    w.Row(columns, reader);
                    rows++;
                }
                w.Done(doneToken, DoneMore | DoneCount, CmdSelect, rows);
            } while (reader.NextResult());
            affected = reader.RecordsAffected;
        }

        static string CleanName(string name) => name.Trim().TrimStart('@');

        /// <summary>Last part of a possibly qualified, possibly bracketed name: "[db].[dbo].[Proc]" gives "Proc".</summary>
        static string LastNamePart(string name)
        {
            var parts = SplitName(name.Trim());
            return parts[parts.Count - 1];
        }

        static List<string> SplitName(string name)
        {
            var parts = new List<string>();
            var part = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (c == '[' || c == '"' || c == '`')
                {
                    char close = c == '[' ? ']' : c;
                    for (i++; i < name.Length; i++)
                    {
                        if (name[i] == close && i + 1 < name.Length && name[i + 1] == close) { part.Append(close); i++; }
                        else if (name[i] == close) break;
                        else part.Append(name[i]);
                    }
                }
                else if (c == '.') { parts.Add(part.ToString()); part.Clear(); }
                else part.Append(c);
            }
            parts.Add(part.ToString());
            return parts;
        }

        /// <summary>
        /// Rewrites T-SQL for MariaDB in MSSQL mode: a name of three or more parts (db.schema.table) keeps its last
        /// two (schema.table). Strings, quoted names, comments and @variables are copied as they are.
        /// </summary>
        static string Translate(string sql)
        {
            var sb = new StringBuilder(sql.Length);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (c == '\'') i = SkipQuoted(sql, i, '\'');
                else if (c == '-' && At(sql, i + 1) == '-') { while (i < sql.Length && sql[i] != '\n') i++; }
                else if (c == '/' && At(sql, i + 1) == '*') { int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = end < 0 ? sql.Length : end + 2; }
                else if (c == '@' || char.IsDigit(c)) { i++; while (i < sql.Length && (IsWordChar(sql[i]) || sql[i] == '@' || (char.IsDigit(c) && sql[i] == '.'))) i++; }
                else if (c == '[' || c == '"' || c == '`' || IsWordChar(c))
                {
                    var parts = new List<string>();
                    while (true)
                    {
                        int partStart = i;
                        i = sql[i] == '[' ? SkipQuoted(sql, i, ']') : sql[i] == '"' || sql[i] == '`' ? SkipQuoted(sql, i, sql[i]) : SkipWord(sql, i);
                        parts.Add(sql.Substring(partStart, i - partStart));
                        if (At(sql, i) == '.' && IsNameStart(At(sql, i + 1))) i++;
                        else break;
                    }
                    sb.Append(parts.Count >= 3 ? parts[parts.Count - 2] + "." + parts[parts.Count - 1] : sql.Substring(start, i - start));
                    continue;
                }
                else i++;
                sb.Append(sql, start, i - start);
            }
            return sb.ToString();
        }

        static char At(string s, int i) => i < s.Length ? s[i] : '\0';
        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
        static bool IsNameStart(char c) => c == '[' || c == '"' || c == '`' || (IsWordChar(c) && !char.IsDigit(c));
        static int SkipWord(string s, int i) { while (i < s.Length && IsWordChar(s[i])) i++; return i; }

        static int SkipQuoted(string s, int i, char close)
        {
            for (i++; i < s.Length; i++)
            {
                if (s[i] != close) continue;
                if (At(s, i + 1) == close) { i++; continue; } // doubled: an escaped quote
                return i + 1;
            }
            return s.Length;
        }

    }


}
