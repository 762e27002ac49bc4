/// <summary>
/// Parts shared by the printed reports
/// </summary>
public class Share
{
    /// <summary>
    /// The college's heading on a printed report
    /// </summary>
    public static string ReportHeading()
    {
        return "<div class='reportHead' style='font-weight:bold;text-align:center;font-size:16px'>Example Institute of Technology</div>";
    }
}
