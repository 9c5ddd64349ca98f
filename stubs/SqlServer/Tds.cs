// Stand-in for SQL Server used by the Mercury order-entry project: the TDS 7.4 wire format it reads and writes
// (MS-TDS: request fields and RPC parameters, the reply's token stream, how MariaDB columns are typed for SqlClient).

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
    /// <summary>An error the stand-in itself reports to the client.</summary>
    sealed class StandInException : Exception
    {
        public StandInException(string message) : base(message) { }
    }

    /// <summary>Reads the little-endian fields of a request.</summary>
    sealed class Reader
    {
        static readonly Encoding Ansi = Encoding.GetEncoding(1252); // varchar parameters come in the connection's collation, SQL_Latin1_General_CP1
        readonly byte[] data;
        int pos;
        public Reader(byte[] data) { this.data = data; }
        public int Remaining => data.Length - pos;
        public byte Peek() => data[pos];
        public byte Byte() => data[pos++];
        public int UShort() { int v = BitConverter.ToUInt16(data, pos); pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, pos); pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(data, pos); pos += 8; return v; }
        public long UInt(int bytes) { long v = 0; for (int i = 0; i < bytes; i++) v |= (long)data[pos + i] << (8 * i); pos += bytes; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(data, pos, b, 0, n); pos += n; return b; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(data, pos, n * 2); pos += n * 2; return s; }
        public string BChars() => Chars(Byte());
        public byte[] UsBytes() { int n = UShort(); return n == 0xFFFF ? null : Bytes(n); }

        public byte[] Plp()
        {
            if ((ulong)Long() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n = Int(); n != 0; n = Int()) ms.Write(Bytes(n));
            return ms.ToArray();
        }

        /// <summary>One RPC parameter (MS-TDS 2.2.6.6): name, status flags, TYPE_INFO (2.2.5.6) and value.</summary>
        public (string name, object value) Parameter()
        {
            string name = BChars();
            // The status byte is read and dropped, so a parameter marked by-reference gets no
            // value back, whereas SQL Server returns output parameters to the client.
            Byte(); // status flags (by-reference, default value)
            byte type = Byte();
            object value;
            switch (type)
            {
                case 0x26: // INTN
                    {
                        Byte();
                        int n = Byte();
                        value = n switch { 0 => null, 1 => Byte(), 2 => (object)(short)UShort(), 4 => Int(), 8 => Long(), _ => throw Bad(type) };
                        break;
                    }
                case 0x68: // BITN
                    Byte();
                    value = Byte() == 0 ? null : (object)(Byte() != 0);
                    break;
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    {
                        Byte();
                        Byte(); // precision
                        int scale = Byte(), n = Byte();
                        if (n == 0) { value = null; break; }
                        bool positive = Byte() == 1;
                        var magnitude = new BigInteger(Bytes(n - 1), isUnsigned: true);
                        value = ToDecimal(positive ? magnitude : -magnitude, scale);
                        break;
                    }
                case 0x6E: // MONEYN
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) value = null;
                        else if (n == 4) value = Int() / 10000m;
                        else { long high = Int(); long low = (uint)Int(); value = ((high << 32) | low) / 10000m; }
                        break;
                    }
                case 0x6D: // FLTN
                    {
                        Byte();
                        int n = Byte();
                        value = n == 0 ? null : n == 4 ? (object)(double)BitConverter.ToSingle(Bytes(4)) : BitConverter.ToDouble(Bytes(8));
                        break;
                    }
                case 0x6F: // DATETIMN
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) value = null;
                        else if (n == 4) { int days = UShort(), minutes = UShort(); value = new DateTime(1900, 1, 1).AddDays(days).AddMinutes(minutes); }
                        else { int days = Int(); uint ticks = (uint)Int(); value = new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0))); }
                        break;
                    }
                case 0x28: // DATEN
                    value = Byte() == 0 ? null : (object)DateTime.MinValue.AddDays(UInt(3));
                    break;
                case 0x2A: // DATETIME2N: time in 10^-scale seconds, then days since 0001-01-01
                    {
                        int scale = Byte(), n = Byte();
                        if (n == 0) { value = null; break; }
                        long time = UInt(n - 3);
                        long days = UInt(3);
                        value = DateTime.MinValue.AddDays(days).AddTicks(time * (long)Math.Pow(10, 7 - scale));
                        break;
                    }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                    {
                        bool max = UShort() == 0xFFFF;
                        // The collation sent with the parameter is skipped and varchar bytes are
                        // always decoded as code page 1252, whereas SQL Server decodes them by the
                        // collation given.
                        Bytes(5); // collation
                        byte[] bytes = max ? Plp() : UsBytes();
                        value = bytes == null ? null : (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Ansi).GetString(bytes);
                        break;
                    }
                case 0xA5: // BIGVARBINARY
                case 0xAD: // BIGBINARY
                    value = UShort() == 0xFFFF ? Plp() : UsBytes();
                    break;
                default:
                    // Types missing from this switch, such as uniqueidentifier or time, are
                    // refused with an error here; SQL Server accepts them.
                    throw Bad(type);
            }
            return (name, value);
        }

        static Exception Bad(byte type) => new StandInException($"parameter type 0x{type:X2} is not supported by the stand-in");

        static decimal ToDecimal(BigInteger scaled, int scale)
        {
            // Scales above 28 lose their extra digits here, and magnitudes beyond 96 bits are
            // refused below, while SQL Server keeps decimals up to 38 digits of precision and
            // scale.
            for (; scale > 28; scale--) scaled /= 10;
            bool negative = scaled.Sign < 0;
            byte[] bytes = BigInteger.Abs(scaled).ToByteArray(isUnsigned: true);
            if (bytes.Length > 12) throw new StandInException("decimal parameter out of range");
            Array.Resize(ref bytes, 12);
            return new decimal(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4), BitConverter.ToInt32(bytes, 8), negative, (byte)scale);
        }

        /// <summary>ALL_HEADERS (transaction descriptor, notifications, trace): accepted and skipped.</summary>
        public void SkipAllHeaders()
        {
            if (Remaining < 4) return;
            int total = BitConverter.ToInt32(data, pos);
            // These headers, the transaction descriptor among them, are skipped unread, whereas
            // SQL Server acts on them. A total outside 4 to Remaining leaves the position where it
            // was.
            if (total >= 4 && total <= Remaining) pos += total;
        }
    }

    /// <summary>How one MariaDB result column goes out in TDS.</summary>
    sealed class Column
    {
        public enum Kind { Int, SmallInt, TinyInt, Bit, Decimal, Float, DateTime, NVarChar, VarBinary }
        public string Name;
        public Kind Type;
        public int Length;           // characters for NVarChar, bytes for VarBinary
        public bool Plp;             // sent as (n)varchar(max) / varbinary(max)
        public byte Precision, Scale;

        public static Column[] Describe(MySqlDataReader reader)
        {
            return reader.GetColumnSchema().Select(c =>
            {
                var col = new Column { Name = c.ColumnName ?? "" };
                switch (((MySqlDbColumn)c).ProviderType)
                {
                    case MySqlDbType.Bool: col.Type = Kind.Bit; break;
                    case MySqlDbType.Byte: case MySqlDbType.UByte: col.Type = Kind.TinyInt; break;
                    case MySqlDbType.Int16: col.Type = Kind.SmallInt; break;
                    case MySqlDbType.UInt16: case MySqlDbType.Int24: case MySqlDbType.UInt24: case MySqlDbType.Int32:
                    case MySqlDbType.UInt32: case MySqlDbType.Int64: case MySqlDbType.UInt64:
                        // Values outside int's range then fail when the row is written, whereas
                        // SQL Server types 64-bit results such as COUNT_BIG as bigint.
                        col.Type = Kind.Int; break; // SQL Server's COUNT is int, and so is what the code unboxes
                    case MySqlDbType.Decimal: case MySqlDbType.NewDecimal:
                        col.Type = Kind.Decimal;
                        col.Precision = (byte)Math.Clamp(c.NumericPrecision ?? 38, 1, 38);
                        col.Scale = (byte)Math.Min(Math.Min(c.NumericScale ?? 0, 28), col.Precision);
                        break;
                    case MySqlDbType.Float: case MySqlDbType.Double: col.Type = Kind.Float; break;
                    case MySqlDbType.DateTime: case MySqlDbType.Date: case MySqlDbType.Newdate: case MySqlDbType.Timestamp:
                        col.Type = Kind.DateTime; break;
                    default:
                        bool binary = c.DataType == typeof(byte[]);
                        col.Type = binary ? Kind.VarBinary : Kind.NVarChar;
                        col.Length = Math.Max(c.ColumnSize ?? int.MaxValue, 1);
                        col.Plp = col.Length > (binary ? 8000 : 4000);
                        break;
                }
                return col;
            }).ToArray();
        }
    }

    /// <summary>Builds a reply: the token stream (MS-TDS 2.2.7) in memory, sent in packets afterwards.</summary>
    sealed class TokenWriter
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, flags, sort id 52 (code page 1252).
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        long good; // end of the last complete token

        public TokenWriter() { w = new BinaryWriter(ms, Encoding.Unicode); }
        public byte[] ToArray() => ms.ToArray();
        public void Rewind() { ms.SetLength(good); ms.Position = good; }
        void Complete() { w.Flush(); good = ms.Length; }

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, ushort status, ushort command, long count)
        {
            w.Write(token); w.Write(status); w.Write(command); w.Write(count);
            Complete();
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
            w.Write(type); BVarChar(newValue); BVarChar(oldValue);
            Complete();
        }

        public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write((byte)newValue.Length); w.Write(newValue);
            w.Write((byte)oldValue.Length); w.Write(oldValue);
            Complete();
        }

        public void LoginAck()
        {
            // The program name and version are fixed here, whereas a real server reports its own
            // build.
            const string program = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + 2 * program.Length + 4));
            w.Write((byte)1);                                  // interface: T-SQL
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });    // TDS 7.4
            BVarChar(program);
            w.Write(new byte[] { 12, 0, 0x0F, 0xA0 });         // 12.0.4000
            Complete();
        }

        public void Error(int number, string message, byte severity = 16)
        {
            const string server = "SqlServerStandIn";
            if (message.Length > 4000) message = message.Substring(0, 4000);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
            w.Write(number); w.Write((byte)1); w.Write(severity);
            w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(server);
            w.Write((byte)0);  // procedure name
            w.Write(1);        // line
            Complete();
        }

        public void ReturnStatus(int value)
        {
            w.Write((byte)0x79); w.Write(value);
            Complete();
        }

        public void ColMetadata(Column[] columns)
        {
            w.Write((byte)0x81); w.Write((ushort)columns.Length);
            foreach (var c in columns)
            {
                w.Write(0);              // user type
                // Every column is flagged nullable whatever MariaDB reports, whereas SQL Server
                // sends each column's own nullability.
                w.Write((ushort)0x0009); // nullable, updatability unknown
                switch (c.Type)
                {
                    case Column.Kind.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                    case Column.Kind.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
                    case Column.Kind.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
                    case Column.Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                    case Column.Kind.Decimal: w.Write((byte)0x6A); w.Write(DecimalLength(c.Precision)); w.Write(c.Precision); w.Write(c.Scale); break;
                    case Column.Kind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                    case Column.Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                    case Column.Kind.NVarChar:
                        // Every nvarchar column carries the same fixed collation, whereas SQL
                        // Server sends the column's own.
                        w.Write((byte)0xE7); w.Write((ushort)(c.Plp ? 0xFFFF : c.Length * 2)); w.Write(Collation);
                        break;
                    case Column.Kind.VarBinary: w.Write((byte)0xA5); w.Write((ushort)(c.Plp ? 0xFFFF : c.Length)); break;
                }
                string name = c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name;
                BVarChar(name);
            }
            Complete();
        }

        static byte DecimalLength(int precision) => (byte)(precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17);

        public void Row(Column[] columns, MySqlDataReader reader)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < columns.Length; i++)
            {
                var c = columns[i];
                object v = reader.IsDBNull(i) ? null : reader.GetValue(i);
                if (v == null)
                {
                    if (c.Plp) w.Write(ulong.MaxValue);
                    else if (c.Type == Column.Kind.NVarChar || c.Type == Column.Kind.VarBinary) w.Write((ushort)0xFFFF);
                    else w.Write((byte)0);
                    continue;
                }
                try
                {
                    switch (c.Type)
                    {
                        case Column.Kind.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
                        case Column.Kind.SmallInt: w.Write((byte)2); w.Write(Convert.ToInt16(v)); break;
                        case Column.Kind.TinyInt: w.Write((byte)1); w.Write(Convert.ToByte(v)); break;
                        case Column.Kind.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
                        case Column.Kind.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
                        case Column.Kind.Decimal: WriteDecimal(Convert.ToDecimal(v), c); break;
                        case Column.Kind.DateTime: WriteDateTime((DateTime)v); break;
                        case Column.Kind.NVarChar:
                            WriteBytes(Encoding.Unicode.GetBytes(v as string ?? Convert.ToString(v, CultureInfo.InvariantCulture)), c.Plp);
                            break;
                        case Column.Kind.VarBinary: WriteBytes((byte[])v, c.Plp); break;
                    }
                }
                catch (OverflowException)
                {
                    throw new StandInException($"column {c.Name}: value {v} does not fit SQL Server's {c.Type.ToString().ToLowerInvariant()}");
                }
            }
            Complete();
        }

        void WriteDecimal(decimal value, Column c)
        {
            int[] bits = decimal.GetBits(value);
            int scale = (bits[3] >> 16) & 0xFF;
            var magnitude = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
            if (c.Scale >= scale) magnitude *= BigInteger.Pow(10, c.Scale - scale);
            else magnitude = BigInteger.Divide(magnitude + 5 * BigInteger.Pow(10, scale - c.Scale - 1), BigInteger.Pow(10, scale - c.Scale));
            byte length = DecimalLength(c.Precision);
            byte[] bytes = magnitude.ToByteArray(isUnsigned: true);
            if (bytes.Length > length - 1) throw new OverflowException();
            Array.Resize(ref bytes, length - 1);
            w.Write(length);
            w.Write((byte)(bits[3] < 0 && !magnitude.IsZero ? 0 : 1));
            w.Write(bytes);
        }

        void WriteDateTime(DateTime value)
        {
            // Days since 1900-01-01 and 1/300 seconds since midnight.
            var since = value - new DateTime(1900, 1, 1);
            int days = (int)Math.Floor(since.TotalDays);
            long ticks = (long)Math.Round((value.TimeOfDay.Ticks) * 300.0 / TimeSpan.TicksPerSecond);
            if (ticks >= 300L * 86400) { days++; ticks = 0; }
            w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
        }

        void WriteBytes(byte[] bytes, bool plp)
        {
            if (!plp)
            {
                if (bytes.Length > 8000) throw new StandInException("value longer than its column");
                w.Write((ushort)bytes.Length); w.Write(bytes);
                return;
            }
            w.Write((ulong)bytes.Length);
            if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
            w.Write(0);
        }
    }
}
