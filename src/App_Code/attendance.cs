/// <summary>
/// Student attendance (the certificate pages only create it)
/// </summary>
public class attendance
{
}
