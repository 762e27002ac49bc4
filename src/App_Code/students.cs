/// <summary>
/// Student records (the certificate pages only create it)
/// </summary>
public class students
{
}
