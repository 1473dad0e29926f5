/*
 * Manages the Windows service by running sc commands through cmd.exe and inspecting their text
 * output. State checks look for the service name or the word RUNNING in sc query output. A failure
 * is detected by the word FAILED in the output and raised as CommandExecutionException. The
 * service is registered to run the executable from this process's directory, with a run-as-service
 * argument and a delayed automatic start.
 */
using System.Diagnostics;
using Common;
using MiviZo.SettingsProcessor.Exceptions;
using MiviZo.SettingsProcessor.Helpers;
using MiviZo.SettingsProcessor.Interfaces;

namespace MiviZo.SettingsProcessor.Services;

public class SettingsProcessorCommandService : ISettingsProcessorCommandService
{
    /// <summary>
    /// Inserted unquoted into every command, so it must stay free of spaces.
    /// </summary>
    private const string serviceName = "CommandX";
    private const string applicationName = "CommandX.exe";
    private const string runningStateText = "RUNNING";
    private const string failedCommandText = "FAILED";
    private const string startTypeText = "delayed-auto";
    private const string commandLineProcessName = "cmd.exe";

    /// <summary>
    /// Runs the command through cmd /C so that pipes such as | findstr work, waits for exit, then
    /// returns standard output only; callers judge success from this text alone.
    /// </summary>
    private async Task<string> ExecuteCommand(string command)
    {
        var cmd = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = commandLineProcessName,
                Arguments = $"/C {command}",
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                UseShellExecute = false
            }
        };
        cmd.Start();

        await cmd.WaitForExitAsync();

        return await cmd.StandardOutput.ReadToEndAsync();
    }

    public async Task<bool> CheckServiceIsInstalled()
    {
        // findstr prints only the lines that contain the name, so empty output means sc query
        // found no such service.
        var result = await ExecuteCommand($"sc query {serviceName} | findstr {serviceName}");

        return !string.IsNullOrEmpty(result);
    }

    public async Task<bool> CheckServiceIsRunning()
    {
        var result =
            await ExecuteCommand($"sc query {serviceName} | findstr \"{serviceName} STATE\"");

        return result.Contains(runningStateText);
    }

    public async Task InstallService(string accountName, string accountPassword)
    {
        var applicationPath = GetApplicationPath();

        // Appends the run-as-service argument from Consts to the binary path that sc registers.
        var applicationPathWithParam = $"{applicationPath} {Consts.RunAsServiceParam}";
        
        var command =
            ServicesCommandHelper.InstallServiceCommand(serviceName, applicationPathWithParam, accountName,
                accountPassword, startTypeText);

        var output = await this.ExecuteCommand(command);
        // sc reports failure in its output text; the password is masked before the command goes
        // into the exception message.
        if (output.Contains(failedCommandText))
        {
            // E.g. password p1 in ... password="p1" becomes password="********" in the message.
            var commandForMessage = string.IsNullOrEmpty(accountPassword)
                ? command
                : command.Replace(accountPassword, "********");
            throw new CommandExecutionException(commandForMessage, output);
        }
    }

    public async Task StartService()
    {
        // The start is silently skipped when the service is not installed.
        if (await CheckServiceIsInstalled())
        {
            var command = ServicesCommandHelper.StartServiceCommand(serviceName);
            var output = await this.ExecuteCommand(command);
            if (output.Contains(failedCommandText))
            {
                throw new CommandExecutionException(command, output);
            }
        }
    }

    public async Task StopService()
    {
        // The stop is silently skipped when the service is not running, so calling it twice is
        // harmless.
        if (await CheckServiceIsRunning())
        {
            var command = ServicesCommandHelper.StopServiceCommand(serviceName);
            var output = await this.ExecuteCommand(command);
            if (output.Contains(failedCommandText))
            {
                throw new CommandExecutionException(command, output);
            }
        }
    }

    public async Task RestartService()
    {
        // Stop, then start; if the service is absent, both steps do nothing.
        await StopService();
        await StartService();
    }

    public async Task DeleteService()
    {
        // There is no installed check here, so callers such as ExecutionModeProcessor check before
        // deleting; any output that contains FAILED throws.
        var command = ServicesCommandHelper.DeleteServiceCommand(serviceName);
        var output = await this.ExecuteCommand(command);
        if (output.Contains(failedCommandText))
        {
            throw new CommandExecutionException(command, output);
        }
    }

    private string GetApplicationPath()
    {
        // Resolves CommandX.exe next to the running executable, e.g. C:\App\Tool.exe gives
        // C:\App\CommandX.exe.
        var currentProcessExePath = Process.GetCurrentProcess().MainModule.FileName;

        var currentDirectoryPath = Path.GetDirectoryName(currentProcessExePath);

        return Path.Combine(currentDirectoryPath, applicationName);
    }
}
