// Part of the SQL Server stand-in: reading and writing TDS 7.4 packets, tokens and values (MS-TDS).
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>One parameter of an RPC request: name, output flag, the type as sent (echoed back for RETURNVALUE) and the value.</summary>
class RpcParameter
{
    public string Name;
    public bool IsOutput;
    public byte[] TypeInfo;
    public byte Type;
    public object Value;
}

/// <summary>Reads a client message (all its packets) as a byte stream.</summary>
class TdsReader
{
    readonly byte[] data;
    public int Position;

    public TdsReader(byte[] data, int position = 0) { this.data = data; Position = position; }

    public bool AtEnd => Position >= data.Length;
    public byte Byte() => data[Position++];
    public byte[] Bytes(int n) { byte[] b = data.AsSpan(Position, n).ToArray(); Position += n; return b; }
    public ushort UShort() { ushort v = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Position)); Position += 2; return v; }
    public int Int() { int v = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Position)); Position += 4; return v; }
    public long Long() { long v = BinaryPrimitives.ReadInt64LittleEndian(data.AsSpan(Position)); Position += 8; return v; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UShort());

    /// <summary>Skips ALL_HEADERS, which precede SQL batch, RPC and transaction manager requests.</summary>
    public void SkipAllHeaders() { int total = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Position)); Position += total; }

    public RpcParameter Parameter()
    {
        RpcParameter p = new RpcParameter { Name = BVarChar() };
        p.IsOutput = (Byte() & 0x01) != 0;
        int typeStart = Position;
        p.Type = Byte();
        int maxLength = 0, scale = 0;
        bool unicode = p.Type == 0xE7 || p.Type == 0xEF || p.Type == 0x63;
        switch (p.Type)
        {
            case 0x30: case 0x32: maxLength = 1; break;
            case 0x34: maxLength = 2; break;
            case 0x38: case 0x3A: case 0x3B: case 0x7A: maxLength = 4; break;
            case 0x3C: case 0x3D: case 0x3E: case 0x7F: maxLength = 8; break;
            case 0x1F: break;
            case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: maxLength = Byte(); break;
            case 0x37: case 0x3F: case 0x6A: case 0x6C: maxLength = Byte(); Byte(); scale = Byte(); break;
            case 0x28: break;
            case 0x29: case 0x2A: case 0x2B: scale = Byte(); break;
            case 0xA5: case 0xAD: maxLength = UShort(); break;
            // The five collation bytes are skipped, so varchar and text values are always decoded
            // as Latin-1 later on, whereas SQL Server decodes them by the code page of the
            // collation that was sent.
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: maxLength = UShort(); Bytes(5); break;
            case 0x22: case 0x23: case 0x63: maxLength = Int(); if (p.Type != 0x22) Bytes(5); break;
            case 0xF1: if (Byte() != 0) { BVarChar(); BVarChar(); UsVarChar(); } maxLength = 0xFFFF; break;
            // Types outside this switch, such as table-valued parameters and sql_variant, make
            // this stub throw, whereas SQL Server accepts them as RPC parameters.
            default: throw new NotSupportedException("Parameter type 0x" + p.Type.ToString("X2") + " is not supported");
        }
        p.TypeInfo = data.AsSpan(typeStart, Position - typeStart).ToArray();
        p.Value = Value(p.Type, maxLength, scale, unicode);
        return p;
    }

    object Value(byte type, int maxLength, int scale, bool unicode)
    {
        byte[] raw;
        switch (type)
        {
            case 0x1F: return null;
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x7A: case 0x3C: case 0x3D: case 0x3E: case 0x7F:
                raw = Bytes(maxLength); break;
            case 0xA5: case 0xA7: case 0xAD: case 0xAF: case 0xE7: case 0xEF:
                raw = maxLength == 0xFFFF ? Plp() : Sized(UShort(), 0xFFFF); break;
            case 0xF1: raw = Plp(); unicode = true; break;
            case 0x22: case 0x23: case 0x63: raw = Sized(Int(), -1); break;
            default: raw = Sized(Byte(), 0); break;
        }
        if (raw == null)
            return null;
        switch (type)
        {
            case 0x30: return (int)raw[0];
            case 0x32: case 0x68: return raw[0] != 0;
            case 0x34: case 0x38: case 0x7F: case 0x26:
                return raw.Length switch { 1 => (int)raw[0], 2 => (int)BitConverter.ToInt16(raw), 4 => BitConverter.ToInt32(raw), _ => (object)BitConverter.ToInt64(raw) };
            case 0x3B: case 0x3E: case 0x6D: return raw.Length == 4 ? BitConverter.ToSingle(raw) : BitConverter.ToDouble(raw);
            case 0x3C: case 0x7A: case 0x6E:
                return (raw.Length == 4 ? BitConverter.ToInt32(raw) : ((long)BitConverter.ToInt32(raw) << 32) | BitConverter.ToUInt32(raw, 4)) / 10000m;
            case 0x37: case 0x3F: case 0x6A: case 0x6C:
                decimal d = (decimal)new BigInteger(raw.AsSpan(1), isUnsigned: true) / (decimal)BigInteger.Pow(10, scale);
                return raw[0] == 1 ? d : -d;
            case 0x3A: case 0x3D: case 0x6F:
                if (raw.Length == 4)
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(raw)).AddMinutes(BitConverter.ToUInt16(raw, 2));
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(raw)).AddMilliseconds(BitConverter.ToUInt32(raw, 4) * 10 / 3.0);
            case 0x28: return Date(raw, 0);
            case 0x29: return TimeSpan.FromTicks(Time(raw, raw.Length, scale));
            case 0x2A: return Date(raw, raw.Length - 3).AddTicks(Time(raw, raw.Length - 3, scale));
            case 0x2B: return Date(raw, raw.Length - 5).AddTicks(Time(raw, raw.Length - 5, scale));
            case 0x24: return new Guid(raw).ToString();
            case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetString(raw);
            case 0xE7: case 0xEF: case 0x63: case 0xF1: return Encoding.Unicode.GetString(raw);
            default: return raw;
        }
    }

    static DateTime Date(byte[] raw, int at) => new DateTime(1, 1, 1).AddDays(raw[at] | raw[at + 1] << 8 | raw[at + 2] << 16);

    static long Time(byte[] raw, int length, int scale)
    {
        long units = 0;
        for (int i = length - 1; i >= 0; i--)
            units = units << 8 | raw[i];
        return units * (long)Math.Pow(10, 7 - scale);
    }

    byte[] Sized(int length, int nullLength) => length == nullLength ? null : Bytes(length);

    byte[] Plp()
    {
        if ((ulong)Long() == ulong.MaxValue)
            return null;
        MemoryStream value = new MemoryStream();
        for (int chunk = Int(); chunk != 0; chunk = Int())
            value.Write(Bytes(chunk));
        return value.ToArray();
    }
}

/// <summary>Builds the tokens of one server response.</summary>
class TdsWriter
{
    // SQL_Latin1_General_CP1_CI_AS
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
    readonly MemoryStream buffer = new MemoryStream();

    public byte[] ToArray() => buffer.ToArray();
    public void Byte(byte b) => buffer.WriteByte(b);
    public void Bytes(byte[] b) => buffer.Write(b);
    public void UShort(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); buffer.Write(b); }
    public void Int(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); buffer.Write(b); }
    public void Long(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); buffer.Write(b); }
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>A token with a two-byte length before its data.</summary>
    public void Sized(byte token, Action<TdsWriter> body)
    {
        TdsWriter inner = new TdsWriter();
        body(inner);
        byte[] data = inner.ToArray();
        Byte(token);
        UShort(data.Length);
        Bytes(data);
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Sized(0xE3, w =>
    {
        w.Byte(type);
        w.Byte((byte)newValue.Length); w.Bytes(newValue);
        w.Byte((byte)oldValue.Length); w.Bytes(oldValue);
    });

    public void EnvChange(byte type, string newValue, string oldValue) => Sized(0xE3, w =>
    {
        w.Byte(type); w.BVarChar(newValue); w.BVarChar(oldValue);
    });

    /// <summary>DONE, DONEPROC or DONEINPROC; the command is SELECT (0xC1) unless given (0xC3 for rows changed).</summary>
    public void Done(byte token, ushort status, long rowCount, ushort command = 0xC1)
    {
        Byte(token); UShort(status); UShort(command); Long(rowCount);
    }

    public void Error(string message, int number = 50000) => Sized(0xAA, w =>
    {
        w.Int(number); w.Byte(1); w.Byte(16);
        w.UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
        w.BVarChar("CAP"); w.BVarChar(""); w.Int(1);
    });

    public void ReturnStatus(int status) { Byte(0x79); Int(status); }

    /// <summary>An output parameter's value, sent back with the type the client declared.</summary>
    public void ReturnValue(int ordinal, RpcParameter p, object value)
    {
        Byte(0xAC); UShort(ordinal); BVarChar(p.Name); Byte(0x01); Int(0); UShort(0x01);
        Bytes(p.TypeInfo);
        TypedValue(p, value);
    }

    void TypedValue(RpcParameter p, object value)
    {
        bool isNull = value == null || value is DBNull;
        switch (p.Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6A: case 0x6C: case 0x28:
                if (isNull) { Byte(0); return; }
                break;
        }
        switch (p.Type)
        {
            case 0x26:
                int size = p.TypeInfo[1]; long n = Convert.ToInt64(value);
                Byte((byte)size);
                if (size == 1) Byte((byte)n); else if (size == 2) UShort((int)n); else if (size == 4) Int((int)n); else Long(n);
                break;
            case 0x68: Byte(1); Byte(Convert.ToBoolean(value) ? (byte)1 : (byte)0); break;
            case 0x6D:
                if (p.TypeInfo[1] == 4) { Byte(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(value))); }
                else { Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); }
                break;
            case 0x6F: Byte(8); DateTimeValue(Convert.ToDateTime(value)); break;
            case 0x28: Byte(3); DateValue(Convert.ToDateTime(value)); break;
            case 0x6A: case 0x6C: Byte(17); DecimalValue(Convert.ToDecimal(value), p.TypeInfo[3]); break;
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                byte[] bytes = isNull ? null : value as byte[] ?? (p.Type == 0xE7 || p.Type == 0xEF ? Encoding.Unicode : Encoding.Latin1).GetBytes(Convert.ToString(value));
                if (BitConverter.ToUInt16(p.TypeInfo, 1) == 0xFFFF) Plp(bytes);
                else if (bytes == null) UShort(0xFFFF);
                else { UShort(bytes.Length); Bytes(bytes); }
                break;
            default: throw new NotSupportedException("Output parameter type 0x" + p.Type.ToString("X2") + " is not supported");
        }
    }

    /// <summary>COLMETADATA for the columns of a result set.</summary>
    public void ColumnMetadata(IList<ColumnType> columns)
    {
        Byte(0x81); UShort(columns.Count);
        foreach (ColumnType c in columns)
        {
            // Every column is sent with user type 0 and only the nullable flag set, whereas SQL
            // Server sets these from each column's definition.
            Int(0); UShort(0x01);
            Byte(c.Type);
            switch (c.Type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: Byte(c.Size); break;
                // Decimal columns are always declared with precision 38, whereas SQL Server sends
                // the column's own precision.
                case 0x6A: Byte(17); Byte(38); Byte(c.Scale); break;
                case 0x28: break;
                // Text columns are always declared as nvarchar(max) with one fixed collation,
                // whereas SQL Server sends the declared length and the column's own collation.
                case 0xE7: UShort(0xFFFF); Bytes(Collation); break;
                case 0xA5: UShort(0xFFFF); break;
            }
            BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
        }
    }

    /// <summary>A ROW token with the values of one row.</summary>
    public void Row(IList<ColumnType> columns, object[] values)
    {
        Byte(0xD1);
        for (int i = 0; i < columns.Count; i++)
        {
            ColumnType c = columns[i];
            object v = values[i];
            if (v == null || v is DBNull)
            {
                if (c.Type == 0xE7 || c.Type == 0xA5) Plp(null); else Byte(0);
                continue;
            }
            switch (c.Type)
            {
                case 0x26:
                    Byte(c.Size);
                    if (c.Size == 1) Byte(Convert.ToByte(v)); else if (c.Size == 2) UShort(Convert.ToInt16(v)); else if (c.Size == 4) Int(Convert.ToInt32(v)); else Long(Convert.ToInt64(v));
                    break;
                case 0x68: Byte(1); Byte(Convert.ToBoolean(v) ? (byte)1 : (byte)0); break;
                // Float columns always go out as 8-byte values, so single-precision values are
                // widened, whereas SQL Server sends 4 bytes for a real column.
                case 0x6D: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case 0x6A: Byte(17); DecimalValue(Convert.ToDecimal(v), c.Scale); break;
                case 0x28: Byte(3); DateValue((DateTime)v); break;
                case 0x6F: Byte(8); DateTimeValue((DateTime)v); break;
                case 0xE7: Plp(Encoding.Unicode.GetBytes(v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))); break;
                case 0xA5: Plp((byte[])v); break;
            }
        }
    }

    void DateValue(DateTime d)
    {
        int days = (int)(d.Date - DateTime.MinValue).TotalDays;
        Byte((byte)days); Byte((byte)(days >> 8)); Byte((byte)(days >> 16));
    }

    void DateTimeValue(DateTime d)
    {
        Int((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
        Int((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 3 / 10));
    }

    void DecimalValue(decimal d, int scale)
    {
        Byte(d < 0 ? (byte)0 : (byte)1);
        BigInteger n = BigInteger.Abs(new BigInteger(Math.Round(Math.Abs(d) * (decimal)Math.Pow(10, scale))));
        byte[] b = new byte[16];
        n.TryWriteBytes(b, out _, isUnsigned: true);
        Bytes(b);
    }

    void Plp(byte[] value)
    {
        if (value == null) { Long(-1); return; }
        Long(value.Length);
        if (value.Length > 0) { Int(value.Length); Bytes(value); }
        Int(0);
    }
}

/// <summary>The TDS type a result column is sent as.</summary>
class ColumnType
{
    public string Name;
    public byte Type;
    public byte Size;
    public byte Scale;
}
