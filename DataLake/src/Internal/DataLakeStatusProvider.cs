/*
 * Answers status queries with the state held in DataLakeRuntime and runs probes that create their
 * own store client, ask it whether it answers, and dispose it again. The parameterless probe
 * checks the active configuration and writes its result into the runtime; the settings-based probe
 * checks a candidate target and leaves the runtime untouched.
 */
using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Status;
using DataLake.Abstractions.Storage;
using Microsoft.Extensions.Options;

namespace DataLake.Internal;

/// <summary>
/// Liefert den Zustand des Datensee-Connectors. Die Probe fragt dafuer beim Objektspeicher nach.
/// </summary>
internal sealed class DataLakeStatusProvider : IDataLakeStatusProvider
{
    private readonly IReadOnlyList<IDataLakeObjectStoreProvider> providers;
    private readonly IOptionsMonitor<DataLakeOptions> options;
    private readonly DataLakeRuntime runtime;

    public DataLakeStatusProvider(
        IEnumerable<IDataLakeObjectStoreProvider> providers,
        IOptionsMonitor<DataLakeOptions> options,
        DataLakeRuntime runtime)
    {
        this.providers = providers.ToList();
        this.options = options;
        this.runtime = runtime;
    }

    /// <summary>
    /// Returns the last recorded state without contacting the store.
    /// </summary>
    public Task<DataLakeStatus> GetStatusAsync(CancellationToken cancellationToken = default) => Task.FromResult(runtime.Status);

    public async Task<DataLakeStatus> ProbeAsync(CancellationToken cancellationToken = default)
    {
        var currentOptions = options.CurrentValue;
        var status = DataLakeStatusEvaluator.Evaluate(currentOptions, providers);
        // Disabled or unconfigured needs no round trip, but the result still goes into the runtime
        // so readers see it.
        if (status.Availability is DataLakeAvailability.Disabled or DataLakeAvailability.NotConfigured)
        {
            runtime.Update(status);
            return status;
        }

        // Der Provider wird wie in der Bewertung über den Namen aus der Konfiguration gesucht.
        var provider = DataLakeStatusEvaluator.FindProvider(currentOptions.Provider, providers)!;
        try
        {
            // A separate store is built from the registered settings instead of the accessor's
            // shared client, and await using disposes it after the probe.
            await using var store = provider.CreateStore();
            var result = await store.ProbeAsync(cancellationToken);
            status = result.Succeeded
                ? DataLakeStatus.Ready(provider.Name)
                : DataLakeStatus.Unreachable(provider.Name, result.FailureReason ?? "The store did not answer.");
        }
        catch (Exception exception)
        {
            // Any exception, cancellation included, becomes Unreachable with its message instead
            // of being thrown.
            status = DataLakeStatus.Unreachable(provider.Name, exception.Message);
        }

        runtime.Update(status);
        return status;
    }

    public async Task<DataLakeStatus> ProbeAsync(DataLakeProbeSettings settings, CancellationToken cancellationToken = default)
    {
        // Only Enabled, Provider and PathPrefix come from the settings; other options keep their
        // defaults, and the provider settings go separately to validation and CreateStore.
        var probeOptions = new DataLakeOptions
        {
            Enabled = settings.Enabled,
            Provider = settings.Provider,
            PathPrefix = settings.PathPrefix
        };

        var status = DataLakeStatusEvaluator.Evaluate(probeOptions, settings.ProviderSettings, providers);
        if (status.Availability is DataLakeAvailability.Disabled or DataLakeAvailability.NotConfigured)
        {
            // A candidate that fails validation is returned as is; like every result of this
            // overload, it is not written to the runtime.
            return status;
        }

        var provider = DataLakeStatusEvaluator.FindProvider(probeOptions.Provider, providers)!;
        try
        {
            await using var store = provider.CreateStore(settings.ProviderSettings);
            var result = await store.ProbeAsync(cancellationToken);
            return result.Succeeded
                ? DataLakeStatus.Ready(provider.Name)
                : DataLakeStatus.Unreachable(provider.Name, result.FailureReason ?? "The store did not answer.");
        }
        catch (Exception exception)
        {
            return DataLakeStatus.Unreachable(provider.Name, exception.Message);
        }
    }
}
