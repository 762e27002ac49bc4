// Stand-in for Microsoft SQL Server, which can't be had here: it speaks TDS 7.4 to the site's SqlClient on a
// loopback port and hands every request to MariaDB. Usage: SqlServer [listen-port] [mariadb-host] [mariadb-port]
using System.Buffers.Binary;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

static class Program
{
    public static string MariaDbHost = "127.0.0.1";
    public static int MariaDbPort = 3306;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        if (args.Length > 1) MariaDbHost = args[1];
        if (args.Length > 2) MariaDbPort = int.Parse(args[2]);
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", MariaDB at " + MariaDbHost + ":" + MariaDbPort);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection, with its own MariaDB connection.</summary>
class Session
{
    readonly TcpClient client;
    readonly NetworkStream stream;
    MySqlConnection db;
    MySqlTransaction transaction;
    int packetSize = 4096;
    long transactionId;

    public Session(TcpClient client) { this.client = client; stream = client.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                (byte type, byte[] message) = ReadMessage();
                if (message == null)
                    break;
                switch (type)
                {
                    case 0x12: Send(PreLoginResponse()); break;
                    case 0x10: Send(Login(message)); break;
                    case 0x01: Send(Execute(message, false)); break;
                    case 0x03: Send(Execute(message, true)); break;
                    case 0x0E: Send(TransactionRequest(message)); break;
                    // An attention is only acknowledged and cancels nothing, unlike SQL Server,
                    // which stops the running request. Requests here run one at a time on this
                    // thread, so the running request has already been answered.
                    case 0x06: { TdsWriter w = new TdsWriter(); w.Done(0xFD, 0x20, 0); Send(w); break; }
                    default: throw new NotSupportedException("TDS message type " + type);
                }
            }
        }
        catch (Exception ex) when (ex is IOException || ex is SocketException) { }
        catch (Exception ex) { Console.Error.WriteLine(ex); }
        finally
        {
            db?.Dispose();
            client.Close();
        }
    }

    (byte, byte[]) ReadMessage()
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        while (true)
        {
            if (!ReadFully(header))
                return (0, null);
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            byte[] body = new byte[length - 8];
            if (!ReadFully(body))
                return (0, null);
            message.Write(body);
            if ((header[1] & 0x01) != 0)
                return (header[0], message.ToArray());
        }
    }

    bool ReadFully(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
                return false;
            read += n;
        }
        return true;
    }

    /// <summary>Sends a tabular response, split into packets of the agreed size.</summary>
    void Send(TdsWriter response)
    {
        byte[] data = response.ToArray();
        int offset = 0;
        byte packetId = 1;
        do
        {
            int chunk = Math.Min(packetSize - 8, data.Length - offset);
            byte[] packet = new byte[chunk + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + chunk >= data.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, chunk);
            stream.Write(packet);
            offset += chunk;
        } while (offset < data.Length);
    }

    /// <summary>
    /// The answer is the same whatever the client's PRELOGIN asks, whereas SQL Server negotiates
    /// encryption and the other options with the client.
    /// </summary>
    static TdsWriter PreLoginResponse()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
        byte[][] options = { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0, 0, 0, 0 }, new byte[] { 0 } };
        TdsWriter w = new TdsWriter();
        int offset = options.Length * 5 + 1;
        byte[] header = new byte[offset];
        for (int i = 0; i < options.Length; i++)
        {
            header[i * 5] = (byte)i;
            BinaryPrimitives.WriteUInt16BigEndian(header.AsSpan(i * 5 + 1), (ushort)offset);
            BinaryPrimitives.WriteUInt16BigEndian(header.AsSpan(i * 5 + 3), (ushort)options[i].Length);
            offset += options[i].Length;
        }
        header[^1] = 0xFF;
        w.Bytes(header);
        foreach (byte[] o in options)
            w.Bytes(o);
        return w;
    }

    TdsWriter Login(byte[] message)
    {
        TdsReader r = new TdsReader(message);
        string Field(int at, bool password = false)
        {
            int offset = BinaryPrimitives.ReadUInt16LittleEndian(message.AsSpan(at));
            int chars = BinaryPrimitives.ReadUInt16LittleEndian(message.AsSpan(at + 2));
            byte[] b = message.AsSpan(offset, chars * 2).ToArray();
            if (password)
                for (int i = 0; i < b.Length; i++) { byte x = (byte)(b[i] ^ 0xA5); b[i] = (byte)((x << 4) | (x >> 4)); }
            return Encoding.Unicode.GetString(b);
        }
        int requestedSize = BinaryPrimitives.ReadInt32LittleEndian(message.AsSpan(8));
        string user = Field(40), password = Field(44, true), database = Field(68);
        TdsWriter w = new TdsWriter();
        try
        {
            // The LOGIN7 user, password and database go to MariaDB as they are, so MariaDB's
            // accounts decide the login rather than SQL Server logins.
            db = new MySqlConnection(new MySqlConnectionStringBuilder
            {
                Server = Program.MariaDbHost, Port = (uint)Program.MariaDbPort, UserID = user, Password = password,
                Database = database, AllowUserVariables = true, SslMode = MySqlSslMode.None, Pooling = false,
                ConvertZeroDateTime = true, CharacterSet = "utf8mb4"
            }.ConnectionString);
            db.Open();
        }
        catch (MySqlException ex)
        {
            w.Error("Login failed for user '" + user + "'. " + ex.Message, 18456);
            w.Done(0xFD, TdsWriter.DoneError, 0);
            return w;
        }
        if (requestedSize >= 512)
            packetSize = requestedSize;
        w.EnvChange(1, database, "master");
        w.EnvChange(7, TdsWriter.Collation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        w.Sized(0xAD, l =>
        {
            l.Byte(1); l.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            l.BVarChar("Microsoft SQL Server"); l.Bytes(new byte[] { 12, 0, 0x07, 0xD0 });
        });
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(0xFD, 0, 0);
        return w;
    }

    /// <summary>An RPC request: a named procedure, or sp_executesql with its statement and parameters.</summary>
    static (string, List<RpcParameter>, bool) Rpc(TdsReader r)
    {
        r.SkipAllHeaders();
        ushort nameLength = r.UShort();
        // Of the procedure ids that can replace a name, only sp_executesql's is known. Any other
        // id gives an empty name, while SQL Server runs the procedure it stands for.
        string name = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "") : r.Unicode(nameLength);
        r.UShort();
        List<RpcParameter> parameters = new List<RpcParameter>();
        while (!r.AtEnd)
            parameters.Add(r.Parameter());
        name = Translator.Unquote(name);
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            string statement = Convert.ToString(parameters[0].Value);
            parameters.RemoveRange(0, Math.Min(2, parameters.Count));
            return (statement, parameters, false);
        }
        return (name, parameters, true);
    }

    /// <summary>Runs a batch or RPC on MariaDB and answers with its result sets, output parameters and status.</summary>
    TdsWriter Execute(byte[] message, bool isRpc)
    {
        TdsWriter w = new TdsWriter();
        byte doneToken = isRpc ? (byte)0xFF : (byte)0xFD;
        try
        {
            TdsReader r = new TdsReader(message);
            string text;
            List<RpcParameter> parameters = new List<RpcParameter>();
            bool isProcedure = false;
            if (isRpc)
                (text, parameters, isProcedure) = Rpc(r);
            else
            {
                r.SkipAllHeaders();
                text = r.Unicode((message.Length - r.Position) / 2);
            }
            // The T-SQL text or procedure call is rewritten for MariaDB and run there, not by SQL
            // Server's own engine.
            Translator.Call call = isProcedure ? Translator.Procedure(db, transaction, text, parameters) : Translator.Statement(db, transaction, text, parameters);
            using (MySqlCommand command = new MySqlCommand(call.Sql, db, transaction))
            {
                command.Parameters.AddRange(call.Parameters.ToArray());
                using MySqlDataReader reader = command.ExecuteReader();
                do
                {
                    if (reader.FieldCount == 0)
                        continue;
                    List<ColumnType> columns = Translator.Columns(reader);
                    w.ColumnMetadata(columns);
                    long rows = 0;
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        w.Row(columns, values);
                        rows++;
                    }
                    w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, rows);
                } while (reader.NextResult());
                reader.Close();
                if (reader.RecordsAffected >= 0)
                    w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, reader.RecordsAffected, 0xC3);
            }
            Dictionary<string, object> outputs = call.ReadOutputs(db, transaction);
            // output parameters of a procedure, read back from the user variables they were passed in
            if (isRpc)
            {
                // The return status is always 0, unlike SQL Server, which sends the value the
                // procedure returned.
                w.ReturnStatus(0);
                for (int i = 0; i < parameters.Count; i++)
                    if (parameters[i].IsOutput)
                        w.ReturnValue(i, parameters[i], outputs.TryGetValue(parameters[i].Name, out object v) ? v : parameters[i].Value);
                w.Done(0xFE, 0, 0);
            }
            else
                w.Done(0xFD, 0, 0);
        }
        catch (Exception ex) when (ex is MySqlException || ex is NotSupportedException || ex is ArgumentException || ex is FormatException || ex is InvalidCastException || ex is InvalidOperationException)
        {
            w = new TdsWriter();
            w.Error(ex.Message);
            w.Done(isRpc ? (byte)0xFE : (byte)0xFD, TdsWriter.DoneError, 0);
        }
        return w;
    }

    /// <summary>Begin, commit and rollback requests become MariaDB transactions.</summary>
    TdsWriter TransactionRequest(byte[] message)
    {
        TdsReader r = new TdsReader(message);
        r.SkipAllHeaders();
        ushort request = r.UShort();
        TdsWriter w = new TdsWriter();
        byte[] descriptor = BitConverter.GetBytes(transactionId);
        switch (request)
        {
            case 5:
                // The isolation level and name in the begin request are not read, so the
                // transaction has the MariaDB connection's default level rather than the one
                // requested.
                transaction = db.BeginTransaction();
                descriptor = BitConverter.GetBytes(++transactionId);
                w.EnvChange(8, descriptor, Array.Empty<byte>());
                break;
            case 7:
                transaction?.Commit(); transaction = null;
                w.EnvChange(9, Array.Empty<byte>(), descriptor);
                break;
            case 8:
                transaction?.Rollback(); transaction = null;
                w.EnvChange(10, Array.Empty<byte>(), descriptor);
                break;
            // Save points and the distributed-transaction requests that SQL Server accepts come
            // back as an error here.
            default:
                w.Error("Transaction manager request " + request + " is not supported");
                w.Done(0xFD, TdsWriter.DoneError, 0);
                return w;
        }
        w.Done(0xFD, 0, 0);
        return w;
    }
}
