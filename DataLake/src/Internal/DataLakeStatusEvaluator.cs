using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Status;
using DataLake.Abstractions.Storage;

namespace DataLake.Internal;

/// <summary>
/// Ermittelt den Zustand des Datensee-Connectors aus der Konfiguration und den registrierten Providern.
/// </summary>
internal static class DataLakeStatusEvaluator
{
    /// <summary>
    /// Bewertet den Zustand mit den zur Einrichtung registrierten Einstellungen des Providers.
    /// </summary>
    public static DataLakeStatus Evaluate(DataLakeOptions options, IEnumerable<IDataLakeObjectStoreProvider> providers)
    {
        // Disabled takes precedence over every other check, so no validation issues are reported
        // for a disabled connector.
        if (!options.Enabled)
        {
            return DataLakeStatus.Disabled();
        }

        var provider = FindProvider(options.Provider, providers);
        if (provider is null)
        {
            return DataLakeStatus.NotConfigured(
                options.Provider,
                ["No data lake storage provider named '" + options.Provider + "' is registered."]);
        }

        // Option and provider issues are combined, so one NotConfigured status lists all problems
        // at once.
        var validation = options.Validate().Combine(provider.ValidateConfiguration());
        return validation.IsValid
            ? DataLakeStatus.Ready(provider.Name)
            : DataLakeStatus.NotConfigured(provider.Name, validation.Issues);
    }

    /// <summary>
    /// Bewertet den Zustand mit den übergebenen Einstellungen des Providers statt mit den registrierten, etwa um ein
    /// neues Ziel zu prüfen, bevor es übernommen wird.
    /// </summary>
    public static DataLakeStatus Evaluate(DataLakeOptions options, IReadOnlyDictionary<string, string> providerSettings, IEnumerable<IDataLakeObjectStoreProvider> providers)
    {
        if (!options.Enabled)
        {
            return DataLakeStatus.Disabled();
        }

        var provider = FindProvider(options.Provider, providers);
        if (provider is null)
        {
            return DataLakeStatus.NotConfigured(
                options.Provider,
                ["No data lake storage provider named '" + options.Provider + "' is registered."]);
        }

        // Only the provider settings come from the caller. Whether the provider is registered and
        // what its Name is still come from the registered providers.
        var validation = options.Validate().Combine(provider.ValidateConfiguration(providerSettings));
        return validation.IsValid
            ? DataLakeStatus.Ready(provider.Name)
            : DataLakeStatus.NotConfigured(provider.Name, validation.Issues);
    }

    public static IDataLakeObjectStoreProvider? FindProvider(string name, IEnumerable<IDataLakeObjectStoreProvider> providers) =>
        providers.FirstOrDefault(provider => string.Equals(provider.Name, name, StringComparison.OrdinalIgnoreCase));
}
