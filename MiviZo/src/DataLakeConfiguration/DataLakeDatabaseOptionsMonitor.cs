/*
 * Supplies options through the IOptionsMonitor interface, reading them through a database-backed
 * reader instead of configuration files, and caches one value per monitor instance. The first
 * CurrentValue access reads and maps the settings. A notification from the change notifier runs
 * Reload, which rereads the settings, swaps the cached value under the lock and then calls every
 * registered listener. Subclasses supply only Map, which turns the shared settings record into
 * their own options type.
 */
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Services.DataLakeConfiguration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;

namespace MiviZo.DataLakeConfiguration;

/// <summary>
/// IOptionsMonitor-kompatibel monitor som soker sin verdi fra databasen i stedet for appsettings.json.
/// Verdien lastes ved foerste oppslag. Endringsvarselet til systemvedlikeholdet oppdaterer
/// verdien uten omstart.
/// </summary>
public abstract class DataLakeDatabaseOptionsMonitor<TOptions> : IOptionsMonitor<TOptions>, IDisposable
    where TOptions : class
{
    private readonly IServiceScopeFactory serviceScopeFactory;
    private readonly IDisposable changeSubscription;
    private readonly object gate = new();
    private readonly List<Action<TOptions, string>> listeners = [];
    private TOptions currentValue;
    /// <summary>
    /// Stays false until a read succeeds, so a failed first read is retried on the next access
    /// instead of caching the defaults.
    /// </summary>
    private bool loaded;

    protected DataLakeDatabaseOptionsMonitor(IServiceScopeFactory serviceScopeFactory, IDataLakeConfigurationChangeNotifier changeNotifier)
    {
        this.serviceScopeFactory = serviceScopeFactory;
        // The notifier subscription is kept for the monitor's lifetime and released in Dispose.
        changeSubscription = changeNotifier.OnChange(Reload);
    }

    public TOptions CurrentValue
    {
        get
        {
            lock (gate)
            {
                if (!loaded)
                {
                    if (TryRead(out var settings))
                    {
                        currentValue = Map(settings);
                        loaded = true;
                    }
                    else
                    {
                        // Uten et lest rekordsett holdes standardene; en senere endring varsles via Reload.
                        return Map(new DataLakeConfigurationSettings());
                    }
                }

                return currentValue;
            }
        }
    }

    /// <summary>
    /// The name is ignored, so every named lookup returns the same value as CurrentValue.
    /// </summary>
    public TOptions Get(string name) => CurrentValue;

    public IDisposable OnChange(Action<TOptions, string> listener)
    {
        lock (gate)
        {
            listeners.Add(listener);
        }

        return new Subscription(this, listener);
    }

    public void Dispose() => changeSubscription?.Dispose();

    private void Reload()
    {
        // A failed reread keeps the previous value and notifies no listener.
        if (!TryRead(out var settings))
        {
            return;
        }

        var options = Map(settings);
        Action<TOptions, string>[] listenersSnapshot;

        lock (gate)
        {
            currentValue = options;
            loaded = true;
            // Listeners run on a copy outside the lock, so a listener that subscribes, or disposes
            // its subscription while being called, does not change the list being enumerated.
            listenersSnapshot = [.. listeners];
        }

        foreach (var listener in listenersSnapshot)
        {
            listener(options, Options.DefaultName);
        }
    }

    private bool TryRead(out DataLakeConfigurationSettings settings)
    {
        try
        {
            // A fresh scope per read lets this singleton use a scoped reader and dispose it
            // afterwards; the async read is waited on synchronously because CurrentValue is a
            // property.
            using var scope = serviceScopeFactory.CreateScope();
            settings = scope.ServiceProvider.GetRequiredService<IDataLakeConfigurationReader>().ReadAsync().GetAwaiter().GetResult();
            return true;
        }
        catch
        {
            settings = new DataLakeConfigurationSettings();
            return false;
        }
    }

    private sealed class Subscription(DataLakeDatabaseOptionsMonitor<TOptions> owner, Action<TOptions, string> listener) : IDisposable
    {
        public void Dispose() => owner.Remove(listener);
    }

    protected abstract TOptions Map(DataLakeConfigurationSettings settings);

    private void Remove(Action<TOptions, string> listener)
    {
        lock (gate)
        {
            listeners.Remove(listener);
        }
    }
}
