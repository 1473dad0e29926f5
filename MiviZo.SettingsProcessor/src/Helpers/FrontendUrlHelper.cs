/*
 * Picks the frontend URL that is written into configuration.js: a localhost address in debug mode,
 * otherwise the configured FrontendUrl.
 */
using MiviZo.SettingsProcessor.Dto;

namespace MiviZo.SettingsProcessor.Helpers;

public static class FrontendUrlHelper
{
    private static string localhost = "http://localhost:";

    public static string GetUrl(CommandXSettingsDto settingsDto, SettingsProcessorParametersDto processorParametersDto)
    {
        if (processorParametersDto.IsDebug)
        {
            return localhost + settingsDto.EnvFileRows.DEV_SERVER_PORT;
        }

        return settingsDto.FrontendUrl;
    }
}
