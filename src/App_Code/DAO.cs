using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

/// <summary>
/// Data access for the study certificates; a save runs in the transaction the caller starts
/// </summary>
public class DAO
{
    SqlConnection connection;
    SqlTransaction transaction;

    /// <summary>
    /// A study certificate's preview for &lt;STUDENT rollNo='' fromDate='' todate='' attend='' /&gt;: the check (returnValue),
    /// the student and the year, the period and the marks, all the exams, the classes attended, then each of the last three exams
    /// </summary>
    public DataSet GetStudyCertificateDetails(string xmlDetails)
    {
        return SqlHelper.ExecuteDataset(new SqlConnection(Settings.database.ConnectionString), CommandType.Text, "co_getstudycertificatedetails @inxml", new object[] { xmlDetails });
    }

    public void StartTransaction()
    {
        connection = new SqlConnection(Settings.database.ConnectionString);
        connection.Open();
        transaction = connection.BeginTransaction();
    }

    /// <summary>
    /// Saves a study certificate from &lt;DETAILS ... /&gt;: returnvalue t when saved, then a row per exam with the certificate
    /// </summary>
    public DataSet SaveStudyCertificate(string inXml)
    {
        SqlCommand command = new SqlCommand("co_savestudycertificate @inxml", connection, transaction);
        command.Parameters.AddWithValue("@inxml", inXml);
        DataSet ds = new DataSet();
        new SqlDataAdapter(command).Fill(ds);
        return ds;
    }

    public void CommitTransaction()
    {
        transaction.Commit();
    }

    public void RollbackTransaction()
    {
        transaction.Rollback();
    }

    public void DisposeTransaction()
    {
        if (connection != null)
            connection.Close();
    }
}
