namespace NsCAPDAL
{
    /// <summary>
    /// Data access for employee data
    /// </summary>
    public class CAPEmpDAL
    {
    }
}
