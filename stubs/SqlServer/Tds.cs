// A stand-in for Microsoft SQL Server, for running and testing the program where no SQL Server can
// be had; it is not part of the program. This file speaks enough of the TDS 7.4 protocol on
// 127.0.0.1 for System.Data.SqlClient, without encryption; Engine.cs keeps the databases.
// Start: SqlServerStandIn [--port N] [script.sql ...]; the scripts run first, batches split on GO.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Runs the given scripts in a master session and exits on the first failing batch. It then accepts
/// loopback clients and serves each one on a background thread with a Tds, which reads TDS
/// messages, passes SQL batches and sp_executesql calls to Engine, and writes token streams back as
/// packets.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        int Port = 1433;
        Engine.Start();
        Session Loader = new Session();
        Engine.Use(Loader, "master");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--port") { Port = int.Parse(args[++i]); continue; }
            foreach (string Batch in Regex.Split(File.ReadAllText(args[i]), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                foreach (Result r in Engine.Execute(Loader, Batch, new Dictionary<string, object>()))
                    if (r.Error != null) { Console.Error.WriteLine(args[i] + ": " + r.Error); Environment.Exit(1); }
        }
        TcpListener Listener = new TcpListener(IPAddress.Loopback, Port);
        Listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + Port);
        while (true)
        {
            TcpClient Client = Listener.AcceptTcpClient();
            new Thread(() => new Tds(Client).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: reads its messages and writes the answers as TDS tokens.</summary>
class Tds
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    readonly TcpClient Client;
    readonly Stream Net;
    readonly MemoryStream Out = new MemoryStream();
    readonly Session S = new Session();

    public Tds(TcpClient Client) { this.Client = Client; Net = Client.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                MemoryStream Message = new MemoryStream();
                byte[] Head;
                do
                {
                    Head = Read(8);
                    Message.Write(Read((Head[2] << 8 | Head[3]) - 8));
                } while ((Head[1] & 0x01) == 0);
                byte[] Data = Message.ToArray();
                if ((Head[1] & 0x08) != 0) Engine.Use(S, S.LoginDb);   // a pooled connection's reset
                switch (Head[0])
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(Data); break;
                    case 0x01: Reply(Engine.Execute(S, Encoding.Unicode.GetString(Data, BitConverter.ToInt32(Data, 0), Data.Length - BitConverter.ToInt32(Data, 0)), new Dictionary<string, object>()), false); break;
                    case 0x03: Rpc(Data); break;
                    case 0x06: Done(0xFD, 0x20, 0, 0); break;   // attention: the request is over
                }
                Send();
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
        finally { Client.Close(); S.Conn?.Dispose(); }
    }

    byte[] Read(int Count)
    {
        byte[] Buffer = new byte[Count];
        for (int Done = 0, n; Done < Count; Done += n)
            if ((n = Net.Read(Buffer, Done, Count - Done)) == 0) throw new IOException("closed");
        return Buffer;
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION (not supported, so no TLS), INSTOPT and MARS, then their values.
        W(0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF, 16, 0, 0x07, 0xD0, 0, 0, 0x02, 0, 0);
    }

    void Login(byte[] Data)
    {
        // Any user and password sign in; the database is the one at offset 68 of LOGIN7.
        string Db = Encoding.Unicode.GetString(Data, BitConverter.ToUInt16(Data, 68), 2 * BitConverter.ToUInt16(Data, 70));
        try { Engine.Use(S, Db == "" ? "master" : Db); }
        catch (SqlError e) { Error(e.Message, 4060); Done(0xFD, 0x02, 0, 0); return; }
        S.LoginDb = S.Db;
        EnvChange(1, S.Db, "master");
        W(0xE3); W16(8); W(7, 5); W(Collation); W(0);
        EnvChange(4, "4096", "4096");
        string Program = "Microsoft SQL Server";
        W(0xAD); W16(10 + 2 * Program.Length); W(1, 0x74, 0, 0, 0x04); BVarChar(Program); W(16, 0, 0x07, 0xD0);
        Done(0xFD, 0, 0, 0);
    }

    /// <summary>A remote procedure call: sp_executesql, as SqlClient sends a command with parameters.</summary>
    void Rpc(byte[] D)
    {
        int p = BitConverter.ToInt32(D, 0), NameLength = BitConverter.ToUInt16(D, p);
        string Proc = NameLength == 0xFFFF ? (BitConverter.ToUInt16(D, p + 2) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(D, p + 2)) : Encoding.Unicode.GetString(D, p + 2, 2 * NameLength);
        p += (NameLength == 0xFFFF ? 4 : 2 + 2 * NameLength) + 2;
        List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();
        while (p < D.Length)
        {
            string Name = Encoding.Unicode.GetString(D, p + 1, 2 * D[p]);
            p += 1 + 2 * D[p] + 1;
            byte Type = D[p++];
            object Value = DBNull.Value;
            if (Type == 0x26 || Type == 0x68 || Type == 0x6D)   // INTN, BITN, FLTN
            {
                int Length = D[p + 1];
                p += 2;
                if (Length > 0) Value = Type == 0x6D ? (Length == 8 ? BitConverter.ToDouble(D, p) : BitConverter.ToSingle(D, p))
                    : Length == 1 ? D[p] : Length == 2 ? BitConverter.ToInt16(D, p) : Length == 4 ? BitConverter.ToInt32(D, p) : (object)BitConverter.ToInt64(D, p);
                p += Length;
            }
            else if (Type == 0xE7 || Type == 0xEF || Type == 0xA7 || Type == 0xAF)   // NVARCHAR, NCHAR, VARCHAR, CHAR
            {
                bool Plp = BitConverter.ToUInt16(D, p) == 0xFFFF, Null;
                MemoryStream Bytes = new MemoryStream();
                p += 7;
                if (Plp)
                {
                    Null = BitConverter.ToUInt64(D, p) == ulong.MaxValue;
                    p += 8;
                    if (!Null) { for (int c; (c = BitConverter.ToInt32(D, p)) != 0; p += 4 + c) Bytes.Write(D, p + 4, c); p += 4; }
                }
                else
                {
                    int c = BitConverter.ToUInt16(D, p);
                    Null = c == 0xFFFF;
                    if (!Null) Bytes.Write(D, p + 2, c);
                    p += 2 + (Null ? 0 : c);
                }
                if (!Null) Value = Type >= 0xE0 ? Encoding.Unicode.GetString(Bytes.ToArray()) : Encoding.Latin1.GetString(Bytes.ToArray());
            }
            else throw new IOException("parameter type " + Type + " is not taken");
            Values.Add(new KeyValuePair<string, object>(Name, Value));
        }
        // Only sp_executesql runs in this stub, whereas SQL Server also runs other procedures by
        // name.
        if (Proc != "sp_executesql") { Reply(new List<Result> { new Result { Error = "Could not find stored procedure '" + Proc + "'." } }, true); return; }
        Dictionary<string, object> Parameters = Values.Skip(2).ToDictionary(v => v.Key, v => v.Value);
        Reply(Engine.Execute(S, (string)Values[0].Value, Parameters), true);
    }

    void Reply(List<Result> Results, bool Rpc)
    {
        byte Token = Rpc ? (byte)0xFF : (byte)0xFD;   // DONEINPROC in a procedure call, else DONE
        foreach (Result r in Results)
        {
            if (r.NewDb != null) EnvChange(1, r.NewDb, "master");
            // Every statement error carries number 50000, state 1 and class 16, whereas SQL Server
            // sends the error's own number.
            if (r.Error != null) { Error(r.Error, 50000); Done(Token, 0x03, 0, 0); }
            else if (r.Names != null) { Rows(r); Done(Token, 0x11, 0xC1, r.Rows.Count); }
            else Done(Token, r.Count >= 0 ? 0x11 : 0x01, 0, Math.Max(r.Count, 0));
        }
        Done(Rpc ? (byte)0xFE : (byte)0xFD, 0, 0, 0);
    }

    /// <summary>COLMETADATA and the rows: bigint, float or nvarchar(max) columns, all nullable.</summary>
    void Rows(Result r)
    {
        W(0x81); W16(r.Names.Count);
        for (int i = 0; i < r.Names.Count; i++)
        {
            W32(0); W16(1);
            // Only bigint, float and nvarchar(max) columns are sent, so an int or datetime column
            // arrives as one of these, unlike SQL Server, which sends the declared type.
            if (r.Kinds[i] == 0) W(0x26, 8); else if (r.Kinds[i] == 1) W(0x6D, 8); else { W(0xE7, 0xFF, 0xFF); W(Collation); }
            BVarChar(r.Names[i].Length > 128 ? r.Names[i].Substring(0, 128) : r.Names[i]);
        }
        foreach (object[] Row in r.Rows)
        {
            W(0xD1);
            for (int i = 0; i < Row.Length; i++)
            {
                if (Row[i] is DBNull) { if (r.Kinds[i] < 2) W(0); else W64(-1); }
                else if (r.Kinds[i] == 0) { W(8); W64(Convert.ToInt64(Row[i])); }
                else if (r.Kinds[i] == 1) { W(8); W(BitConverter.GetBytes(Convert.ToDouble(Row[i]))); }
                else
                {
                    byte[] Text = Encoding.Unicode.GetBytes(Convert.ToString(Row[i], CultureInfo.InvariantCulture));
                    W64(Text.Length);
                    if (Text.Length > 0) { W32(Text.Length); W(Text); }
                    W32(0);
                }
            }
        }
    }

    void Error(string Message, int Number)
    {
        W(0xAA); W16(4 + 1 + 1 + 2 + 2 * Message.Length + 1 + 2 * 7 + 1 + 4);
        W32(Number); W(1, 16); W16(Message.Length); W(Encoding.Unicode.GetBytes(Message)); BVarChar("standin"); BVarChar(""); W32(1);
    }

    void EnvChange(byte Type, string New, string Old)
    {
        W(0xE3); W16(3 + 2 * (New.Length + Old.Length)); W(Type); BVarChar(New); BVarChar(Old);
    }

    void Done(byte Token, int Status, int Command, long Count)
    {
        W(Token); W16(Status); W16(Command); W64(Count);
    }

    void W(params byte[] Bytes) { Out.Write(Bytes); }
    void W16(int v) { W((byte)v, (byte)(v >> 8)); }
    void W32(int v) { W(BitConverter.GetBytes(v)); }
    void W64(long v) { W(BitConverter.GetBytes(v)); }
    void BVarChar(string s) { W((byte)s.Length); W(Encoding.Unicode.GetBytes(s)); }

    /// <summary>Sends what was written as packets of at most 4096 bytes.</summary>
    void Send()
    {
        byte[] All = Out.ToArray();
        Out.SetLength(0);
        byte Id = 1;
        for (int o = 0; o < All.Length || o == 0; o += 4088)
        {
            int n = Math.Min(4088, All.Length - o);
            Net.Write(new byte[] { 0x04, (byte)(o + 4088 >= All.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, Id++, 0 });
            Net.Write(All, o, n);
        }
    }
}
