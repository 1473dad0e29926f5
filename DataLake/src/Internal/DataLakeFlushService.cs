using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Status;
using DataLake.Abstractions.Storage;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace DataLake.Internal;

/// <summary>
/// Taktet alle Datasets auf seinem eigenen Rhythmus, pruft die Erreichbarkeit des Objektspeichers und schreibt beim
/// Herunterfahren alles, was noch gepuffert ist. Bei einer Unterbrechung hort es auf bis der Store wieder antwortet.
/// </summary>
internal sealed class DataLakeFlushService : BackgroundService
{
    /// <summary>
    /// The timer ticks every 5 s, so buffer pressure and configuration changes are noticed within
    /// one tick. Flush intervals only take effect at this granularity.
    /// </summary>
    private static readonly TimeSpan TickInterval = TimeSpan.FromSeconds(5);
    /// <summary>
    /// This caps the whole shutdown flush across all sinks, not each sink. Whatever is still
    /// pending when it expires is reported as lost.
    /// </summary>
    private static readonly TimeSpan ShutdownFlushTimeout = TimeSpan.FromSeconds(30);
    /// <summary>
    /// The warning fires at 80% and clears at 60%. With MaxQueuedRecords = 1000 it warns at 800 and
    /// recovers at 600, so a buffer hovering near one threshold does not log on every tick.
    /// </summary>
    private const double PressureWarningRatio = 0.8;
    private const double PressureRecoveryRatio = 0.6;

    private readonly IReadOnlyList<IDataLakeDatasetSink> sinks;
    private readonly IReadOnlyList<IDataLakeObjectStoreProvider> providers;
    private readonly DataLakeObjectStoreAccessor storeAccessor;
    private readonly IOptionsMonitor<DataLakeOptions> options;
    private readonly DataLakeRuntime runtime;
    private readonly TimeProvider timeProvider;
    private readonly ILogger<DataLakeFlushService> logger;

    /// <summary>
    /// This is touched only from the tick loop and from tests calling ReportBufferPressure, and it
    /// is not synchronized.
    /// </summary>
    private readonly Dictionary<string, BufferPressure> pressureByDataset = new();
    private DataLakeAvailability? lastAvailability;

    public DataLakeFlushService(
        IEnumerable<IDataLakeDatasetSink> sinks,
        IEnumerable<IDataLakeObjectStoreProvider> providers,
        DataLakeObjectStoreAccessor storeAccessor,
        IOptionsMonitor<DataLakeOptions> options,
        DataLakeRuntime runtime,
        TimeProvider timeProvider,
        ILogger<DataLakeFlushService> logger)
    {
        this.sinks = sinks.ToList();
        this.providers = providers.ToList();
        this.storeAccessor = storeAccessor;
        this.options = options;
        this.runtime = runtime;
        this.timeProvider = timeProvider;
        this.logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        try
        {
            using var timer = new PeriodicTimer(TickInterval, timeProvider);
            while (await timer.WaitForNextTickAsync(stoppingToken))
            {
                await TickAsync(stoppingToken);
            }
        }
        catch (OperationCanceledException)
        {
            // normales Herunterfahren
        }

        // This runs after cancellation, whether the loop ended normally or by
        // OperationCanceledException. It uses its own timeout because stoppingToken is already
        // cancelled.
        await FlushOnShutdownAsync();
    }

    /// <summary>
    /// Ein Takt: melden, wie voll die Puffer stehen, die Wahrheit uber den Zustand bestimmen und - nur wenn der Store
    /// erreichbar ist - die fälligen Datasets schreiben.
    /// </summary>
    /// <remarks>
    /// Internal statt private, damit Tests deterministisch einen Takt ohne echten Zeitgeber ausfuehren konnen.
    /// </remarks>
    internal async Task TickAsync(CancellationToken cancellationToken)
    {
        var currentOptions = options.CurrentValue;
        ReportBufferPressure(currentOptions);

        // Die Konfiguration wird in jedem Takt neu geprüft, weil sie sich zur Laufzeit ändern kann.
        var evaluated = DataLakeStatusEvaluator.Evaluate(currentOptions, providers);
        // Disabled and NotConfigured are published right away. No store is created and nothing is
        // flushed while configuration is invalid.
        if (evaluated.Availability != DataLakeAvailability.Ready)
        {
            SetStatus(evaluated);
            return;
        }

        var store = storeAccessor.TryGet();
        // With no store there is no status update, so the previous status stays visible.
        if (store is null)
        {
            return;
        }

        var provider = DataLakeStatusEvaluator.FindProvider(currentOptions.Provider, providers);
        // If the provider cannot be found, the configured name is used as given.
        var providerName = provider?.Name ?? currentOptions.Provider;

        await FlushDueSinksAsync(store, providerName, cancellationToken);
    }

    private void SetStatus(DataLakeStatus status)
    {
        var previousAvailability = lastAvailability;
        // The runtime is updated on every call, even without a transition, so readers see fresh
        // issues and reasons. Only logging is deduplicated.
        runtime.Update(status);

        if (previousAvailability == status.Availability)
        {
            return;
        }

        // lastAvailability starts null, so the very first status is always logged.
        lastAvailability = status.Availability;
        LogTransition(status);
    }

    /// <summary>
    /// Meldet, wie voll die Puffer stehen und ob Datensätze verworfen wurden.
    /// </summary>
    /// <remarks>
    /// Internal statt private, damit Tests den Zustand anstoßen können, ohne einen Flush auszulösen.
    /// </remarks>
    internal void ReportBufferPressure(DataLakeOptions currentOptions)
    {
        foreach (var sink in sinks)
        {
            var flush = currentOptions.GetFlushSettings(sink.Name);
            if (!pressureByDataset.TryGetValue(sink.Name, out var pressure))
            {
                pressureByDataset[sink.Name] = pressure = new BufferPressure();
            }

            var droppedCount = sink.DroppedCount;
            // DroppedCount is cumulative. Only the growth since the last tick is reported, and
            // each increase logs one error.
            if (droppedCount > pressure.LastDroppedCount)
            {
                logger.LogError(
                    "Data lake: dropped {DroppedNow} record(s) of dataset '{Dataset}' - the buffer is full at {MaxQueuedRecords} record(s) and the store is not taking writes. {DroppedTotal} record(s) lost since start.",
                    droppedCount - pressure.LastDroppedCount, sink.Name, flush.MaxQueuedRecords, droppedCount);
                pressure.LastDroppedCount = droppedCount;
            }

            var pendingCount = sink.PendingCount;
            // This is an else-if, so a single tick can either enter the pressure state or leave
            // it, never both. Between 60% and 80% the previous state is kept.
            if (!pressure.IsUnderPressure && pendingCount >= flush.MaxQueuedRecords * PressureWarningRatio)
            {
                logger.LogWarning(
                    "Data lake: the buffer of dataset '{Dataset}' holds {PendingCount} of {MaxQueuedRecords} record(s). Once it is full, new records are dropped.",
                    sink.Name, pendingCount, flush.MaxQueuedRecords);
                pressure.IsUnderPressure = true;
            }
            else if (pressure.IsUnderPressure && pendingCount <= flush.MaxQueuedRecords * PressureRecoveryRatio)
            {
                logger.LogInformation(
                    "Data lake: the buffer of dataset '{Dataset}' is back down to {PendingCount} of {MaxQueuedRecords} record(s).",
                    sink.Name, pendingCount, flush.MaxQueuedRecords);
                pressure.IsUnderPressure = false;
            }
        }
    }

    private async Task FlushDueSinksAsync(IDataLakeObjectStore store, string providerName, CancellationToken cancellationToken)
    {
        var nowUtc = timeProvider.GetUtcNow();
        var succeeded = true;
        var flushedAny = false;
        foreach (var sink in sinks)
        {
            if (!sink.ShouldFlush(nowUtc))
            {
                continue;
            }

            flushedAny = true;
            // `&=` instead of `&&` keeps every due sink flushing even after an earlier one failed.
            // One failure marks the whole tick Unreachable.
            succeeded &= await sink.FlushAsync(store, nowUtc, cancellationToken);
        }

        if (!flushedAny)
        {
            // Kein Dataset fällig. Der Laufzeitzustand darf nur dann als Status abgebildet werden, wenn dieser Takt
            // wirklich die Wahrheit über den Store ermittelt hat - ein ungeprüfter Status widerspricht sonst der Probe.
            if (lastAvailability == DataLakeAvailability.Unreachable)
            {
                // Der Speicher war zuletzt nicht erreichbar, die Datasets sind also gerade nicht fällig. Erst eine
                // Probe zeigt, ob er wieder antwortet, und nur dann sind die Puffer wirklich geleert.
                await ProbeForRecoveryAsync(store, providerName, cancellationToken);
            }
            else
            {
                SetStatus(DataLakeStatus.Ready(providerName));
            }

            return;
        }

        // Availability is decided by this tick's flush results only. A single successful round of
        // due sinks restores Ready.
        SetStatus(succeeded
            ? DataLakeStatus.Ready(providerName)
            : DataLakeStatus.Unreachable(providerName, "The last flush could not be written to the store."));
    }

    /// <summary>
    /// Prueft bei nicht erreichbarem Store am Takt, ob er wieder antwortet. Die Flushintervalle skalieren die Haeufigkeit
    /// dieser Pruefung daher indirekt mit.
    /// </summary>
    private async Task ProbeForRecoveryAsync(IDataLakeObjectStore store, string providerName, CancellationToken cancellationToken)
    {
        try
        {
            // Probe exceptions become Unreachable so the tick loop keeps running. Cancellation is
            // rethrown so that shutdown still stops the loop.
            var result = await store.ProbeAsync(cancellationToken);
            SetStatus(result.Succeeded
                ? DataLakeStatus.Ready(providerName)
                : DataLakeStatus.Unreachable(providerName, result.FailureReason ?? "The store did not answer."));
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception exception)
        {
            SetStatus(DataLakeStatus.Unreachable(providerName, exception.Message));
        }
    }

    private async Task FlushOnShutdownAsync()
    {
        // When nothing is buffered, no store is created just for shutdown.
        var pending = sinks.Sum(sink => sink.PendingCount);
        if (pending == 0)
        {
            return;
        }

        var store = storeAccessor.TryGet();
        if (store is null)
        {
            return;
        }

        var providerName = options.CurrentValue.Provider;
        logger.LogInformation("Data lake: writing {RecordCount} buffered record(s) before shutdown.", pending);

        using var timeout = new CancellationTokenSource(ShutdownFlushTimeout);
        try
        {
            var nowUtc = timeProvider.GetUtcNow();
            foreach (var sink in sinks)
            {
                // Every sink is flushed regardless of whether its interval is due. The first
                // exception or timeout skips the remaining sinks.
                await sink.FlushAsync(store, nowUtc, timeout.Token);
            }
        }
        catch (Exception exception)
        {
            logger.LogError(
                exception,
                "Data lake: could not write all buffered records to provider '{Provider}' before shutdown; {RecordCount} record(s) are lost.",
                providerName, sinks.Sum(sink => sink.PendingCount));
        }
    }

    private void LogTransition(DataLakeStatus status)
    {
        switch (status.Availability)
        {
            case DataLakeAvailability.Ready:
                logger.LogInformation(
                    "Data lake: connector active on provider '{Provider}' with {DatasetCount} dataset(s): {Datasets}.",
                    status.ProviderName, sinks.Count, string.Join(", ", sinks.Select(sink => sink.Name)));
                break;

            case DataLakeAvailability.Unreachable:
                logger.LogError(
                    "Data lake: connector is UNREACHABLE on provider '{Provider}'. Records are buffered and no files are written until the store answers again. Reason: {Reason}",
                    status.ProviderName, string.Join(" ", status.Issues));
                break;

            case DataLakeAvailability.Disabled:
                logger.LogInformation("Data lake: connector is disabled, no data is being recorded.");
                break;

            default:
                logger.LogWarning(
                    "Data lake: connector is enabled but not usable yet, no data is being recorded. {Issues}",
                    string.Join(" ", status.Issues));
                break;
        }
    }

    /// <summary>
    /// Merkt sich zu einem Dataset, wie es um den Puffer steht, damit Warnungen und Fehlermeldungen über den Zustand
    /// nur beim Übergang zwischen den Zuständen ausgegeben werden und nicht in jedem Takt.
    /// </summary>
    private sealed class BufferPressure
    {
        public long LastDroppedCount;
        public bool IsUnderPressure;
    }
}
