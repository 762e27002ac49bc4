using System.Web;

/// <summary>
/// Settings of the leave records
/// </summary>
public static class LeaveConstants
{
    /// <summary>The folder the files attached to leave records are kept in</summary>
    public static readonly string LEAVE_ATTACHMENTS_FOLDER = HttpRuntime.AppDomainAppPath + "LeaveAttachments/";
}
