/// <summary>
/// Names of the database's columns that SQL text is built with
/// </summary>
public static class DBOperations
{
    /// <summary>The column of leave_attachments that holds the leave record an attachment belongs to</summary>
    public static string LeaveAttachmentsFK()
    {
        return "leaveid";
    }

    /// <summary>The column that holds whose record it is (a student's hall ticket number or an employee id)</summary>
    public static string EmployeeStudentId()
    {
        return "htnoorempid";
    }
}
