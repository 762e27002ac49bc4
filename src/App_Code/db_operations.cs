using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Data access through SQL text
/// </summary>
public class db_operations
{
    /// <summary>
    /// Runs the SQL and returns its result sets
    /// </summary>
    public DataSet getdataset(string sql)
    {
        DataSet ds = new DataSet();
        using (SqlConnection connection = new SqlConnection(Settings.database.ConnectionString))
            new SqlDataAdapter(sql, connection).Fill(ds);
        return ds;
    }
}
