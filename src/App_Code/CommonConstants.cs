/// <summary>
/// Names of the columns lists are bound to
/// </summary>
public static class CommonConstants
{
    /// <summary>The legacy department list's name column</summary>
    public const string DATA_FIELD_BNAME = "bname";
    /// <summary>The legacy department list's id column</summary>
    public const string DATA_FIELD_BID = "bid";
}
