using System.Configuration;

/// <summary>
/// Settings read from web.config
/// </summary>
public class Settings
{
    public static ConnectionStringSettings database
    {
        get { return ConfigurationManager.ConnectionStrings["database"]; }
    }
}
