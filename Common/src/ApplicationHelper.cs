namespace Common;

public static class ApplicationHelper
{
    /// <summary>
    /// Process-wide mutable state shared by every caller; values stay set until overwritten.
    /// </summary>
    public static bool ExtendedLog { get; set; }

    public static bool UserIsLogged { get; set; }

    public static int UserId { get; set; }

    public static string UserModules { get; set; }

    /// <summary>
    /// Defaults to the version of the assembly that contains this class.
    /// </summary>
    public static Version VersionNumber { get; set; } = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

    public static Version MinSyncVersion { get; } = new(26, 1, 1, 1407);

    public static int DepartmentId { get; set; }

    /// <summary>
    /// This value is used to determine if the current database has pending migrations that are to be executed.
    /// </summary>
    public static bool DatabaseMigrating { get; set; }
}
