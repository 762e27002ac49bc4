using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

/// <summary>
/// Parameters and records shared by the pages
/// </summary>
public class GeneralParams
{
    /// <summary>
    /// Records that a user opened a page of the menu
    /// </summary>
    public static void MaintainMenuHistory(string userId, string menuTitle)
    {
        SqlHelper.ExecuteDataset(new SqlConnection(Settings.database.ConnectionString), CommandType.Text, "co_maintainmenuhistory @userid,@menutitle", new object[] { userId, menuTitle });
    }
}
