/*
 * Brings the Windows service registration in line with ExecutionModeSettings. When RunAsService is
 * set, it reinstalls the service from scratch and restores its previous running state. When it is
 * not set, it stops and removes any existing registration. All of this work goes through
 * ISettingsProcessorCommandService.
 */
using MiviZo.SettingsProcessor.Abstracts;
using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Interfaces;

namespace MiviZo.SettingsProcessor.Services.ConfigProcessors;

public class ExecutionModeProcessor : ConfigProcessorBase
{
    private readonly ISettingsProcessorCommandService settingsProcessorCommandService;

    public ExecutionModeProcessor(ISettingsProcessorCommandService settingsProcessorCommandService)
    {
        this.settingsProcessorCommandService = settingsProcessorCommandService;
    }

    public override async Task ApplySettingsAsync(CommandXSettingsDto settingsDto)
    {
        // A null settings block leaves the service untouched.
        if (settingsDto.ExecutionModeSettings is null)
        {
            return;
        }

        if (settingsDto.ExecutionModeSettings.RunAsService)
        {
            // Captured before any change, because the stop and delete below would otherwise erase
            // the state needed to decide whether to restart.
            var isServiceRunning = await settingsProcessorCommandService.CheckServiceIsRunning();

            // An existing registration is stopped and deleted, so the install below creates the
            // service again with the current account and binary path.
            if (await settingsProcessorCommandService.CheckServiceIsInstalled())
            {
                if (isServiceRunning)
                {
                    await settingsProcessorCommandService.StopService();
                }

                await settingsProcessorCommandService.DeleteService();
            }

            await settingsProcessorCommandService.InstallService(settingsDto.ExecutionModeSettings.ServiceAccountName,
                settingsDto.ExecutionModeSettings.ServiceAccountPassword);

            // RestartService stops the service, which does nothing when it is already stopped,
            // then starts it; so a service that was running before runs again, and one that was
            // stopped stays stopped.
            if (isServiceRunning)
            {
                await settingsProcessorCommandService.RestartService();
            }
        }
        else
        {
            // Both checks run fresh here, so a service that is already stopped or absent is simply
            // skipped.
            if (await settingsProcessorCommandService.CheckServiceIsRunning())
            {
                await settingsProcessorCommandService.StopService();
            }

            if (await settingsProcessorCommandService.CheckServiceIsInstalled())
            {
                await settingsProcessorCommandService.DeleteService();
            }
        }
    }
}
