namespace MiviZo.SettingsProcessor.Exceptions;

/// <summary>
/// Exception that is caused by the execution of an OS CLI command by the processor.
/// </summary>
public class CommandExecutionException : Exception
{
    /// <summary>
    /// Keeps the command text for callers; InstallService passes the password masked.
    /// </summary>
    private readonly string command;

    public string Command => command;

    public CommandExecutionException(string command, string commandOutput)
        : base(GetExceptionText(command, commandOutput))
    {
        this.command = command;
    }

    private static string GetExceptionText(string command, string commandOutput)
    {
        return $"Error during execution command: {command}. \nCommand output: {commandOutput}";
    }
}
