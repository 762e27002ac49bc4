/// <summary>
/// Data access through SQL text
/// </summary>
public class db_operations
{
}
