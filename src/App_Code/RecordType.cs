/// <summary>
/// The state of a student's record in a report: reported, not reported, changed, or changed in an earlier record
/// </summary>
public enum RecordType
{
    Reported,
    NoReport,
    OverWritten,
    NoReportOnPreviousRecords
}
