extern alias settings;
using settings::MiviZo.SettingsProcessor.Abstracts;
using settings::MiviZo.SettingsProcessor.Dto;
using settings::MiviZo.SettingsProcessor.Exceptions;
using settings::MiviZo.SettingsProcessor.Helpers;
using settings::MiviZo.SettingsProcessor.Interfaces;
using settings::MiviZo.SettingsProcessor.Services;
using settings::MiviZo.SettingsProcessor.Services.ConfigProcessors;
using settings::MiviZo.SettingsProcessor.Validators;

namespace Backend.Tests.Configurator;

public class SettingsProcessorValidationTests
{
    [Fact]
    public async Task Reading_a_missing_settings_file_fails_with_a_configuration_file_error()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

        var error = await Assert.ThrowsAsync<ConfigurationFileException>(() => new SettingsProcessorFileService().ReadJsonFileAsync<CommandXSettingsDto>(path));

        Assert.Equal($"File not found: {path}.", error.Message);
    }

    [Fact]
    public void Validate_accepts_an_existing_file()
    {
        var path = Path.GetTempFileName();
        try
        {
            ConfigurationFileValidator.Validate(path);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void Service_install_command_rejects_quotes_that_would_end_the_sc_argument()
    {
        Assert.Throws<ArgumentException>(() => ServicesCommandHelper.InstallServiceCommand("CommandX", "C:\\cx\\CommandX.exe", "user\" obj=\"LocalSystem", null, "delayed-auto"));
        Assert.Equal(
            "sc create CommandX binPath=\"C:\\cx\\CommandX.exe\" start=\"delayed-auto\"  obj=\"svc\"  password=\"pw\"",
            ServicesCommandHelper.InstallServiceCommand("CommandX", "C:\\cx\\CommandX.exe", "svc", "pw", "delayed-auto"));
    }

    private sealed class RecordingCommandService(bool installed, bool running) : ISettingsProcessorCommandService
    {
        public List<string> Calls { get; } = [];
        public Task StartService() { Calls.Add("start"); return Task.CompletedTask; }
        public Task StopService() { Calls.Add("stop"); return Task.CompletedTask; }
        public Task RestartService() { Calls.Add("restart"); return Task.CompletedTask; }
        public Task<bool> CheckServiceIsInstalled() => Task.FromResult(installed);
        public Task<bool> CheckServiceIsRunning() => Task.FromResult(running);
        public Task InstallService(string serviceAccountName, string serviceAccountpassword) { Calls.Add($"install {serviceAccountName}"); return Task.CompletedTask; }
        public Task DeleteService() { Calls.Add("delete"); return Task.CompletedTask; }
    }

    private sealed class RecordingFileProcessor(List<string> calls) : ConfigFileProcessorBase(null)
    {
        public override Task ApplySettingsToConfigFileAsync(CommandXSettingsDto settingsDto, SettingsProcessorParametersDto processorParametersDto)
        {
            calls.Add("file");
            return Task.CompletedTask;
        }
    }

    [Fact]
    public async Task Applying_settings_writes_the_files_then_reinstalls_a_running_service_and_restarts_it()
    {
        var commands = new RecordingCommandService(installed: true, running: true);
        var settings = new CommandXSettingsDto { ExecutionModeSettings = new ExecutionModeSettingsDto { RunAsService = true, ServiceAccountName = "svc" } };
        var service = new SettingsProcessorService([new RecordingFileProcessor(commands.Calls)], [new ExecutionModeProcessor(commands)], null);

        await service.ApplySettingsToConfigurationFiles(new SettingsProcessorParametersDto("s.json", "", "c.js"), settings);

        Assert.Equal(["file", "stop", "delete", "install svc", "restart"], commands.Calls);
    }

    [Theory]
    [InlineData(true, true, new[] { "stop", "delete" })]
    [InlineData(false, false, new string[0])]
    public async Task Turning_service_mode_off_stops_and_removes_an_installed_service(bool installed, bool running, string[] expected)
    {
        var commands = new RecordingCommandService(installed, running);

        await new ExecutionModeProcessor(commands).ApplySettingsAsync(new CommandXSettingsDto { ExecutionModeSettings = new ExecutionModeSettingsDto { RunAsService = false } });

        Assert.Equal(expected, commands.Calls);
    }

    [Fact]
    public async Task Missing_execution_mode_section_leaves_the_service_alone()
    {
        var commands = new RecordingCommandService(installed: true, running: true);

        await new ExecutionModeProcessor(commands).ApplySettingsAsync(new CommandXSettingsDto { ExecutionModeSettings = null });

        Assert.Empty(commands.Calls);
    }
}
