// Stand-in for the Microsoft Data Access Application Block (Microsoft.ApplicationBlocks.Data.SqlHelper),
// which no package registry serves. Only the two ExecuteDataset overloads the data layer calls.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        private SqlHelper() { }

        /// <summary>Runs the command with the given parameters and returns every result set.</summary>
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlCommand command = new SqlCommand(commandText, connection))
            {
                command.CommandType = commandType;
                if (commandParameters != null)
                    foreach (SqlParameter p in commandParameters)
                        command.Parameters.Add(p);
                DataSet ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                command.Parameters.Clear();
                return ds;
            }
        }

        /// <summary>Binds the values in order to the @names of the command text; @ret_val is an output parameter.</summary>
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, object[] parameterValues)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            int i = 0;
            foreach (Match m in Regex.Matches(commandText, @"@\w+"))
            {
                if (parameters.Exists(p => p.ParameterName == m.Value))
                    continue;
                if (m.Value.ToLower() == "@ret_val")
                    parameters.Add(new SqlParameter(m.Value, SqlDbType.Int) { Direction = ParameterDirection.Output, Value = 0 });
                else
                    parameters.Add(new SqlParameter(m.Value, parameterValues[i++]));
            }
            return ExecuteDataset(connection, commandType, commandText, parameters.ToArray());
        }
    }
}
