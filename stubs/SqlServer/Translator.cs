// Part of the SQL Server stand-in: turns T-SQL requests into MariaDB statements and MariaDB columns into TDS types.
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

static class Translator
{
    /// <summary>A MariaDB statement with its parameters, and the user variables that carry the output parameters.</summary>
    public class Call
    {
        public string Sql;
        public List<MySqlParameter> Parameters = new List<MySqlParameter>();
        public Dictionary<string, string> OutputVariables = new Dictionary<string, string>();

        public Dictionary<string, object> ReadOutputs(MySqlConnection db, MySqlTransaction transaction)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (OutputVariables.Count == 0)
                return values;
            using MySqlCommand command = new MySqlCommand("SELECT " + string.Join(", ", OutputVariables.Values), db, transaction);
            using MySqlDataReader reader = command.ExecuteReader();
            reader.Read();
            int i = 0;
            foreach (string name in OutputVariables.Keys)
                values[name] = reader.GetValue(i++);
            return values;
        }
    }

    static readonly Regex ExecCall = new Regex(@"^\s*(?:exec(?:ute)?\s+)?(?<name>\[?[\w]+\]?(?:\.\[?[\w]+\]?)*)\s*(?<args>@\w+(?:\s+out(?:put)?)?(?:\s*,\s*@\w+(?:\s+out(?:put)?)?)*)?\s*;?\s*$", RegexOptions.IgnoreCase);
    static readonly Regex Brackets = new Regex(@"'(?:[^']|'')*'|\[([^\]]*)\]");
    static readonly Regex IfExists = new Regex(@"^\s*if\s+(?<not>not\s+)?exists\s*\((?<query>[^()]*)\)\s*begin\s+(?<then>.*?)\s+end\s+else\s+(?<else>.*?)\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    public static string Unquote(string name) => name.Split('.').Last().Trim('[', ']');

    /// <summary>RPC to a named procedure: the arguments in the procedure's declared order, matched by name.</summary>
    public static Call Procedure(MySqlConnection db, MySqlTransaction transaction, string name, List<RpcParameter> parameters)
    {
        var declared = DeclaredParameters(db, transaction, name) ?? new List<(string, string)>();
        // Given parameters that the procedure does not declare are dropped, and declared ones that
        // are not given are passed as NULL. SQL Server instead raises an error for an unknown
        // parameter name, and uses the parameter's default for a missing one or raises an error
        // when it has none.
        return BuildCall(name, declared.Select(d => (d, parameters.FirstOrDefault(p => Same(p.Name, d.Name)))).ToList());
    }

    /// <summary>A batch or sp_executesql: "[EXEC] name @a, @b OUTPUT" calls the procedure; anything else goes to MariaDB as it is.</summary>
    public static Call Statement(MySqlConnection db, MySqlTransaction transaction, string text, List<RpcParameter> parameters)
    {
        // Only bare parameter references, matched by position, are recognised as arguments. SQL
        // Server also accepts literals and the "@name = value" form, which here fall through and
        // go to MariaDB unchanged.
        Match m = ExecCall.Match(text);
        if (m.Success)
        {
            string name = Unquote(m.Groups["name"].Value);
            var declared = DeclaredParameters(db, transaction, name);
            if (declared != null)
            {
                string[] args = m.Groups["args"].Success ? m.Groups["args"].Value.Split(',').Select(a => a.Trim().Split(' ', '\t')[0]).ToArray() : new string[0];
                return BuildCall(name, declared.Select((d, i) => (d, i < args.Length ? parameters.FirstOrDefault(p => Same(p.Name, args[i])) : null)).ToList());
            }
        }
        // T-SQL's "If [Not] Exists(query) begin A end else B" runs as a MariaDB compound statement
        Match ifExists = IfExists.Match(text);
        // The pattern matches only a condition query without nested parentheses, unlike SQL
        // Server, which accepts any subquery there.
        if (ifExists.Success)
            text = "BEGIN NOT ATOMIC IF " + ifExists.Groups["not"].Value + "EXISTS(" + ifExists.Groups["query"].Value + ") THEN "
                + ifExists.Groups["then"].Value + "; ELSE " + ifExists.Groups["else"].Value + "; END IF; END";
        Call call = new Call { Sql = Brackets.Replace(text, b => b.Groups[1].Success ? "`" + b.Groups[1].Value + "`" : b.Value) };
        foreach (RpcParameter p in parameters)
            call.Parameters.Add(new MySqlParameter(p.Name, p.Value ?? DBNull.Value));
        return call;
    }

    static bool Same(string a, string b) => string.Equals(a.TrimStart('@'), b.TrimStart('@'), StringComparison.OrdinalIgnoreCase);

    static Call BuildCall(string name, List<((string Name, string Mode) Declared, RpcParameter Given)> arguments)
    {
        Call call = new Call();
        List<string> sets = new List<string>(), args = new List<string>();
        for (int i = 0; i < arguments.Count; i++)
        {
            var (declared, given) = arguments[i];
            string value = "NULL";
            if (given != null)
            {
                value = "@p" + i;
                call.Parameters.Add(new MySqlParameter(value, given.Value ?? DBNull.Value));
            }
            if (declared.Mode == "IN")
            {
                args.Add(value);
                continue;
            }
            string variable = "@_out" + i;
            sets.Add("SET " + variable + " = " + value + ";");
            args.Add(variable);
            if (given != null)
                call.OutputVariables[given.Name] = variable;
        }
        call.Sql = string.Join(" ", sets) + " CALL `" + name + "`(" + string.Join(", ", args) + ")";
        return call;
    }

    /// <summary>The procedure's parameters in declared order, or null where no such procedure exists.</summary>
    static List<(string Name, string Mode)> DeclaredParameters(MySqlConnection db, MySqlTransaction transaction, string name)
    {
        using MySqlCommand command = new MySqlCommand(
            "SELECT p.PARAMETER_NAME, p.PARAMETER_MODE FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p " +
            "ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ROUTINE_TYPE = 'PROCEDURE' " +
            "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", db, transaction);
        command.Parameters.AddWithValue("@name", name);
        using MySqlDataReader reader = command.ExecuteReader();
        List<(string, string)> result = null;
        while (reader.Read())
        {
            result ??= new List<(string, string)>();
            if (!reader.IsDBNull(0))
                result.Add((reader.GetString(0), reader.GetString(1)));
        }
        return result;
    }

    /// <summary>The TDS type each MariaDB column is sent as.</summary>
    public static List<ColumnType> Columns(MySqlDataReader reader)
    {
        var schema = reader.GetColumnSchema();
        List<ColumnType> columns = new List<ColumnType>();
        for (int i = 0; i < reader.FieldCount; i++)
        {
            Type t = reader.GetFieldType(i);
            string dbType = reader.GetDataTypeName(i).ToUpperInvariant();
            ColumnType c = new ColumnType { Name = reader.GetName(i), Type = 0xE7 };
            if (t == typeof(bool) || (dbType == "BIT" && schema[i].ColumnSize == 1)) { c.Type = 0x68; c.Size = 1; }
            else if (t == typeof(sbyte) || t == typeof(byte) || t == typeof(short)) { c.Type = 0x26; c.Size = 2; }
            else if (t == typeof(ushort) || t == typeof(int)) { c.Type = 0x26; c.Size = 4; }
            else if (t == typeof(uint) || t == typeof(long) || t == typeof(ulong)) { c.Type = 0x26; c.Size = 8; }
            else if (t == typeof(float) || t == typeof(double)) { c.Type = 0x6D; c.Size = 8; }
            else if (t == typeof(decimal)) { c.Type = 0x6A; c.Scale = (byte)Math.Min(schema[i].NumericScale ?? 0, 28); }
            else if (t == typeof(DateTime)) { c.Type = dbType == "DATE" ? (byte)0x28 : (byte)0x6F; c.Size = 8; }
            else if (t == typeof(byte[])) c.Type = 0xA5;
            columns.Add(c);
        }
        return columns;
    }
}
