/*
 * Converts a vtpk file into pbf output inside a processed directory and returns a string.
 */
namespace MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Vtpk;

public interface IVtpkToPbfConverter
{
    Task<string> ConvertAsync(string vtpkFilePath, string processedDirectoryPath, string siteCode);
}
