// TDS 7.4 wire format for the SQL Server stand-in: packets, login, requests and the reply tokens.
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A TDS TYPE_INFO: reads and writes the type and values of parameters and columns.</summary>
sealed class TypeInfo
{
    public byte Type; public int Len; public byte Prec, Scale; public byte[] Coll;
    public static readonly byte[] DefColl = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime Base1900 = new(1900, 1, 1);

    bool Plp => Len == 0xFFFF && Type is 0xE7 or 0xA7 or 0xA5 or 0xEF or 0xAF or 0xAD;
    bool Unicode => Type is 0xE7 or 0xEF or 0x63;
    bool Binary => Type is 0xA5 or 0xAD or 0x22;

    public static TypeInfo Read(BinaryReader r)
    {
        var t = new TypeInfo { Type = r.ReadByte() };
        switch (t.Type)
        {
            case 0x1F: case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3A: case 0x3B:
            case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x28: break;
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.Len = r.ReadByte(); break;
            case 0x6A: case 0x6C: t.Len = r.ReadByte(); t.Prec = r.ReadByte(); t.Scale = r.ReadByte(); break;
            case 0x29: case 0x2A: case 0x2B: t.Scale = r.ReadByte(); break;
            case 0xA5: case 0xAD: t.Len = r.ReadUInt16(); break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.Len = r.ReadUInt16(); t.Coll = r.ReadBytes(5); break;
            case 0x22: case 0x23: case 0x63: t.Len = r.ReadInt32(); if (t.Type != 0x22) t.Coll = r.ReadBytes(5); break;
            default: throw new TsqlError(8016, $"The TDS type 0x{t.Type:X2} is not supported by the stand-in.");
        }
        return t;
    }

    public void Write(BinaryWriter w)
    {
        w.Write(Type);
        switch (Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: w.Write((byte)Len); break;
            case 0x6A: case 0x6C: w.Write((byte)Len); w.Write(Prec); w.Write(Scale); break;
            case 0x29: case 0x2A: case 0x2B: w.Write(Scale); break;
            case 0xA5: case 0xAD: w.Write((ushort)Len); break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: w.Write((ushort)Len); w.Write(Coll ?? DefColl); break;
            case 0x22: case 0x23: case 0x63: w.Write(Len); if (Type != 0x22) w.Write(Coll ?? DefColl); break;
        }
    }

    /// <summary>The type a result column of this CLR type is sent with.</summary>
    public static TypeInfo ForColumn(Type t, IEnumerable<object> values)
    {
        if (t == typeof(short)) return new TypeInfo { Type = 0x26, Len = 2 };
        if (t == typeof(int)) return new TypeInfo { Type = 0x26, Len = 4 };
        if (t == typeof(long)) return new TypeInfo { Type = 0x26, Len = 8 };
        if (t == typeof(byte)) return new TypeInfo { Type = 0x26, Len = 1 };
        if (t == typeof(bool)) return new TypeInfo { Type = 0x68, Len = 1 };
        if (t == typeof(double)) return new TypeInfo { Type = 0x6D, Len = 8 };
        if (t == typeof(float)) return new TypeInfo { Type = 0x6D, Len = 4 };
        if (t == typeof(DateTime) || t == typeof(DateOnly)) return new TypeInfo { Type = 0x6F, Len = 8 };
        if (t == typeof(Guid)) return new TypeInfo { Type = 0x24, Len = 16 };
        if (t == typeof(decimal))
        {
            int scale = values.Where(v => v is decimal).Select(v => (decimal.GetBits((decimal)v)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
            return new TypeInfo { Type = 0x6A, Len = 17, Prec = 38, Scale = (byte)scale };
        }
        if (t == typeof(byte[]))
            return new TypeInfo { Type = 0xA5, Len = values.Any(v => v is byte[] b && b.Length > 8000) ? 0xFFFF : 8000 };
        return new TypeInfo { Type = 0xE7, Len = values.Any(v => v != null && Str(v).Length > 4000) ? 0xFFFF : 8000, Coll = DefColl };
    }

    public static string Str(object v) => v switch
    {
        null => null,
        string s => s,
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff"),
        bool b => b ? "1" : "0",
        IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    public object ReadValue(BinaryReader r)
    {
        switch (Type)
        {
            case 0x1F: return null;
            case 0x30: return r.ReadByte();
            case 0x32: return r.ReadByte() != 0;
            case 0x34: return r.ReadInt16();
            case 0x38: return r.ReadInt32();
            case 0x7F: return r.ReadInt64();
            case 0x3B: return r.ReadSingle();
            case 0x3E: return r.ReadDouble();
            case 0x3C: case 0x7A: case 0x3D: case 0x3A: return Fixed(r, Type is 0x3C or 0x3D ? 8 : 4);
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
            {
                byte[] b;
                if (Plp) b = ReadPlp(r);
                else { int n = r.ReadUInt16(); b = n == 0xFFFF ? null : r.ReadBytes(n); }
                return Decode(b);
            }
            case 0x22: case 0x23: case 0x63:
            {
                int n = r.ReadInt32();
                return n == -1 ? null : Decode(r.ReadBytes(n));
            }
            default:
            {
                int n = r.ReadByte();
                return n == 0 ? null : Fixed(r, n);
            }
        }
    }

    object Decode(byte[] b) => b == null ? null : Binary ? b : Unicode ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);

    static byte[] ReadPlp(BinaryReader r)
    {
        ulong total = r.ReadUInt64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = r.ReadUInt32()) != 0;) ms.Write(r.ReadBytes((int)n));
        return ms.ToArray();
    }

    object Fixed(BinaryReader r, int n)
    {
        switch (Type)
        {
            case 0x26: return n switch { 1 => r.ReadByte(), 2 => r.ReadInt16(), 4 => r.ReadInt32(), _ => (object)r.ReadInt64() };
            case 0x68: return r.ReadByte() != 0;
            case 0x6D: return n == 4 ? r.ReadSingle() : r.ReadDouble();
            case 0x6E: case 0x3C: case 0x7A:
                return n == 4 ? r.ReadInt32() / 10000m : (((long)r.ReadInt32() << 32) | r.ReadUInt32()) / 10000m;
            case 0x6F: case 0x3D: case 0x3A:
                if (n == 4) return Base1900.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16());
                int days = r.ReadInt32(); uint ticks = r.ReadUInt32();
                return Base1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
            case 0x24: return new Guid(r.ReadBytes(16));
            case 0x6A: case 0x6C:
            {
                bool pos = r.ReadByte() == 1;
                var m = new BigInteger(r.ReadBytes(n - 1), isUnsigned: true);
                decimal d = (decimal)m / (decimal)BigInteger.Pow(10, Scale);
                return pos ? d : -d;
            }
            case 0x28: return DateTime.MinValue.AddDays(UInt(r, 3));
            case 0x29: return TimeSpan.FromTicks((long)(UInt(r, n) * Math.Pow(10, 7 - Scale)));
            default: // 0x2A datetime2, 0x2B datetimeoffset (read as its UTC time plus the offset)
            {
                int tl = n - (Type == 0x2A ? 3 : 5);
                long t = (long)(UInt(r, tl) * Math.Pow(10, 7 - Scale));
                var d = DateTime.MinValue.AddDays(UInt(r, 3)).AddTicks(t);
                return Type == 0x2A ? d : d.AddMinutes(r.ReadInt16());
            }
        }
    }

    static long UInt(BinaryReader r, int n)
    {
        long v = 0;
        for (int i = 0; i < n; i++) v |= (long)r.ReadByte() << (8 * i);
        return v;
    }

    public void WriteValue(BinaryWriter w, object v)
    {
        switch (Type)
        {
            case 0x26:
                if (v == null) { w.Write((byte)0); return; }
                w.Write((byte)Len);
                if (Len == 1) w.Write(Convert.ToByte(v)); else if (Len == 2) w.Write(Convert.ToInt16(v));
                else if (Len == 4) w.Write(Convert.ToInt32(v)); else w.Write(Convert.ToInt64(v));
                return;
            case 0x68:
                if (v == null) { w.Write((byte)0); return; }
                w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); return;
            case 0x6D:
                if (v == null) { w.Write((byte)0); return; }
                w.Write((byte)Len); if (Len == 4) w.Write(Convert.ToSingle(v)); else w.Write(Convert.ToDouble(v)); return;
            case 0x6E:
            {
                if (v == null) { w.Write((byte)0); return; }
                long x = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
                w.Write((byte)Len);
                if (Len == 4) w.Write((int)x); else { w.Write((int)(x >> 32)); w.Write((uint)x); }
                return;
            }
            case 0x6F:
            {
                if (v == null) { w.Write((byte)0); return; }
                var d = v is DateOnly o ? o.ToDateTime(TimeOnly.MinValue) : Convert.ToDateTime(v);
                w.Write((byte)Len);
                if (Len == 4) { w.Write((ushort)(d.Date - Base1900).Days); w.Write((ushort)d.TimeOfDay.TotalMinutes); return; }
                w.Write((d.Date - Base1900).Days); w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3)); return;
            }
            case 0x24:
                if (v == null) { w.Write((byte)0); return; }
                w.Write((byte)16); w.Write((v is Guid g ? g : Guid.Parse(v.ToString())).ToByteArray()); return;
            case 0x6A: case 0x6C:
            {
                if (v == null) { w.Write((byte)0); return; }
                decimal d = Math.Round(Convert.ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                var m = BigInteger.Abs(new BigInteger(d * (decimal)Math.Pow(10, Scale)));
                int n = Len is 5 or 9 or 13 ? Len : 17;
                var b = new byte[16]; m.TryWriteBytes(b, out _, isUnsigned: true);
                w.Write((byte)n); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(b, 0, n - 1); return;
            }
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
            {
                byte[] b = v == null ? null : v is byte[] raw ? raw : Unicode ? Encoding.Unicode.GetBytes(Str(v)) : Encoding.Latin1.GetBytes(Str(v));
                if (Plp)
                {
                    if (b == null) { w.Write(ulong.MaxValue); return; }
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                    w.Write(0);
                    return;
                }
                if (b == null) { w.Write((ushort)0xFFFF); return; }
                if (b.Length > Len) Array.Resize(ref b, Len);
                w.Write((ushort)b.Length); w.Write(b); return;
            }
            default: throw new TsqlError(8016, $"The stand-in cannot return a value of TDS type 0x{Type:X2}.");
        }
    }
}

/// <summary>One result column: its name and type.</summary>
sealed record Col(string Name, TypeInfo Type);

/// <summary>Builds the reply to one request as a stream of TDS tokens.</summary>
sealed class TokenWriter
{
    public const ushort More = 0x1, Error = 0x2, Count = 0x10, Attn = 0x20;
    public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
    readonly MemoryStream ms = new();
    readonly BinaryWriter w;
    public TokenWriter() { w = new BinaryWriter(ms, Encoding.Unicode); }

    public byte[] Take() { var b = ms.ToArray(); ms.SetLength(0); return b; }

    void BVar(string s) { s ??= ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
    void UsVar(string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    /// <summary>A token whose US length is written in front of what <paramref name="body"/> writes.</summary>
    void Sized(byte token, Action body)
    {
        w.Write(token);
        long at = ms.Position; w.Write((ushort)0);
        body();
        long end = ms.Position; ms.Position = at; w.Write((ushort)(end - at - 2)); ms.Position = end;
    }

    public void Result(List<Col> cols, List<object[]> rows)
    {
        w.Write((byte)0x81); w.Write((ushort)cols.Count);
        foreach (var c in cols) { w.Write(0u); w.Write((ushort)1); c.Type.Write(w); BVar(c.Name); }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(w, row[i]);
        }
    }

    public void Done(byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
    }

    public void Err(TsqlError e) => Sized(0xAA, () =>
    {
        w.Write(e.Number); w.Write((byte)1); w.Write(e.Class); UsVar(e.Message); BVar("DRALEVIA-STANDIN"); BVar(e.Proc); w.Write(1);
    });

    public void ReturnStatus(int v) { w.Write((byte)0x79); w.Write(v); }

    public void ReturnValue(int ordinal, string name, TypeInfo t, object v)
    {
        w.Write((byte)0xAC); w.Write((ushort)ordinal); BVar(name); w.Write((byte)1); w.Write(0u); w.Write((ushort)1);
        t.Write(w); t.WriteValue(w, v);
    }

    public void EnvChange(byte type, string now, string old) => Sized(0xE3, () => { w.Write(type); BVar(now); BVar(old); });

    public void LoginAck(string database, int packetSize)
    {
        EnvChange(1, database, "master");
        Sized(0xE3, () => { w.Write((byte)7); w.Write((byte)5); w.Write(TypeInfo.DefColl); w.Write((byte)0); });
        EnvChange(4, packetSize.ToString(), "4096");
        Sized(0xAD, () =>
        {
            w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); BVar("Microsoft SQL Server"); w.Write(new byte[] { 11, 0, 0x0C, 0x38 });
        });
        Done(0xFD, 0, 0, 0);
    }
}

/// <summary>An error sent to the client as an ERROR token (SqlClient throws SqlException).</summary>
sealed class TsqlError : Exception
{
    public readonly int Number; public readonly byte Class; public string Proc = "";
    public TsqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
}

/// <summary>One client connection: reads TDS messages and answers each one.</summary>
sealed class TdsConnection
{
    readonly TcpClient client; readonly NetworkStream ns; readonly Server server;
    int packetSize = 4096; byte packetId;
    Session session;
    readonly TokenWriter tw = new();

    public TdsConnection(TcpClient c, Server s) { client = c; ns = c.GetStream(); server = s; }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, msg, reset) = Read();
                if (msg == null) break;
                if (reset) session?.Reset();
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(msg); break;
                    case 0x01: session.Batch(Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg))); break;
                    case 0x03: Rpc(msg); break;
                    case 0x06: tw.Done(0xFD, TokenWriter.Attn, 0, 0); break;
                    default: tw.Err(new TsqlError(8009, $"TDS message type {type} is not supported by the stand-in.")); tw.Done(0xFD, TokenWriter.Error, 0, 0); break;
                }
                var reply = tw.Take();
                if (reply.Length > 0) Send(reply);
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("connection: " + e); }
        finally { session?.Dispose(); client.Close(); }
    }

    static int Headers(byte[] msg) => BitConverter.ToInt32(msg, 0);

    /// <summary>One message: its type, its bytes, and whether the client asks for a reset of the pooled connection.</summary>
    (byte, byte[], bool) Read()
    {
        var body = new MemoryStream(); bool reset = false;
        var h = new byte[8];
        while (true)
        {
            if (!Fill(h)) return (0, null, false);
            if (body.Length == 0) reset = (h[1] & 0x18) != 0;
            var data = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(data)) return (0, null, false);
            body.Write(data);
            if ((h[1] & 1) != 0) return (h[0], body.ToArray(), reset);
        }
    }

    bool Fill(byte[] b)
    {
        for (int got = 0, n; got < b.Length; got += n)
            if ((n = ns.Read(b, got, b.Length - got)) == 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = ++packetId;
            Array.Copy(data, off, p, 8, n);
            ns.Write(p);
            off += n;
        } while (off < data.Length);
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS = off
        byte[][] opts = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        var ms = new MemoryStream();
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            ms.Write(new[] { (byte)i, (byte)(off >> 8), (byte)off, (byte)0, (byte)opts[i].Length });
            off += opts[i].Length;
        }
        ms.WriteByte(0xFF);
        foreach (var o in opts) ms.Write(o);
        Send(ms.ToArray());
    }

    void Login(byte[] m)
    {
        int size = BitConverter.ToInt32(m, 8);
        if (size >= 512 && size <= 32767) packetSize = size;
        int at = BitConverter.ToUInt16(m, 68), len = BitConverter.ToUInt16(m, 70);
        string db = len > 0 ? Encoding.Unicode.GetString(m, at, len * 2) : server.DefaultDatabase;
        session = new Session(server, db, tw);
        tw.LoginAck(db, packetSize);
    }

    void Rpc(byte[] m)
    {
        var r = new BinaryReader(new MemoryStream(m, Headers(m), m.Length - Headers(m)));
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            int nl = r.ReadUInt16();
            string name = nl == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "sp_unsupported") : Encoding.Unicode.GetString(r.ReadBytes(nl * 2));
            r.ReadUInt16();
            var args = new List<RpcArg>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                int n = r.ReadByte();
                if (n == 0x80 || n == 0xFF) break;
                string pname = Encoding.Unicode.GetString(r.ReadBytes(n * 2));
                bool output = (r.ReadByte() & 1) != 0;
                var t = TypeInfo.Read(r);
                args.Add(new RpcArg(pname, output, t, t.ReadValue(r)));
            }
            session.Rpc(name, args);
        }
    }
}

/// <summary>One parameter of an RPC request.</summary>
sealed record RpcArg(string Name, bool Output, TypeInfo Type, object Value);
