/*
 * Builds Windows sc command strings for creating, deleting, starting and stopping a service,
 * returning them as text for a caller to run. Each builder rejects a null or empty service name
 * with ArgumentNullException. The install builder also requires the binary path and accepts
 * optional account credentials.
 */
namespace MiviZo.SettingsProcessor.Helpers;

public static class ServicesCommandHelper
{
    public static bool CheckIfCommandIsServiceStart(string command)
    {
        if (string.IsNullOrEmpty(command))
        {
            throw new ArgumentNullException(nameof(command));
        }

        // Plain substring match, so it is true for any text that contains "sc start", including
        // longer commands that embed it.
        return command.Contains("sc start");
    }

    public static string InstallServiceCommand(string serviceName, string applicationPath, string accountName,
        string accountPassword, string startType)
    {
        if (string.IsNullOrEmpty(serviceName))
        {
            throw new ArgumentNullException(nameof(serviceName));
        }

        if (string.IsNullOrEmpty(applicationPath))
        {
            throw new ArgumentNullException(nameof(applicationPath));
        }

        // E.g. service A, path C:\x\A.exe and start type delayed-auto give: sc create A
        // binPath="C:\x\A.exe" start="delayed-auto".
        var command = $"sc create {serviceName} binPath=\"{applicationPath}\" start=\"{startType}\"";
        // The account name and password are appended only when non-empty, so omitting them leaves
        // those options out of the command entirely.
        if (!string.IsNullOrEmpty(accountName))
        {
            // Values are wrapped in double quotes, so a quote inside a value would end the
            // argument early; such values are rejected with ArgumentException.
            EnsureNoQuotes(accountName, nameof(accountName));
            command += $"  obj=\"{accountName}\"";
        }

        if (!string.IsNullOrEmpty(accountPassword))
        {
            EnsureNoQuotes(accountPassword, nameof(accountPassword));
            command += $"  password=\"{accountPassword}\"";
        }

        return command;
    }

    /// <summary>
    /// Returns e.g. "sc delete A" for name A; the stop and start builders follow the same pattern.
    /// </summary>
    public static string DeleteServiceCommand(string serviceName)
    {
        if (string.IsNullOrEmpty(serviceName))
        {
            throw new ArgumentNullException(nameof(serviceName));
        }

        return $"sc delete {serviceName}";
    }

    public static string StartServiceCommand(string serviceName)
    {
        if (string.IsNullOrEmpty(serviceName))
        {
            throw new ArgumentNullException(nameof(serviceName));
        }

        return $"sc start {serviceName}";
    }

    public static string StopServiceCommand(string serviceName)
    {
        if (string.IsNullOrEmpty(serviceName))
        {
            throw new ArgumentNullException(nameof(serviceName));
        }

        return $"sc stop {serviceName}";
    }

    /// <summary>
    /// Throws ArgumentException and names the offending parameter; callers pass only non-empty
    /// values.
    /// </summary>
    private static void EnsureNoQuotes(string value, string paramName)
    {
        if (value.Contains('"'))
        {
            throw new ArgumentException("Value must not contain double quotes.", paramName);
        }
    }
}
