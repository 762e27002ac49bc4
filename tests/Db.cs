using System.Diagnostics;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The test data: each test class loads the rows it needs from tests/data into MariaDB.
public static class Db
{
    public static void Load(string file) => Run(File.ReadAllText(Path.Combine(DataFolder, file)));

    public static string Query(string sql) => Run(sql).Trim();

    static string Run(string sql)
    {
        ProcessStartInfo start = new ProcessStartInfo("mariadb", "--no-defaults -N -B -h127.0.0.1 -P" + (Environment.GetEnvironmentVariable("DB_PORT") ?? "3307") + " -ucap -pcap CAP")
        { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        using Process process = Process.Start(start);
        process.StandardInput.Write(sql);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        string error = process.StandardError.ReadToEnd();
        process.WaitForExit();
        if (process.ExitCode != 0)
            throw new InvalidOperationException(error);
        return output;
    }

    // The site's folder (src), where pages write the files they make for the user
    public static string SiteFolder => Path.Combine(Path.GetDirectoryName(DataFolder), "..", "src");

    // The text of a PDF the site wrote
    public static string PdfText(string file)
    {
        ProcessStartInfo start = new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -") { RedirectStandardOutput = true };
        using Process process = Process.Start(start);
        string text = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return System.Text.RegularExpressions.Regex.Replace(text, @"\s+", " ");
    }

    static string DataFolder
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "data")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "data");
        }
    }
}
