/*
 * Creates the object store lazily through the provider named in the current options and hands out
 * that one instance until the options change. A change then drops and disposes it, so the next
 * TryGet builds a fresh client from the new settings.
 */
using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Storage;
using Microsoft.Extensions.Options;

namespace DataLake.Internal;

/// <summary>
/// Erzeugt den Objektspeicher-Client erst, wenn er gebraucht wird, und setzt ihn nach Konfigurationsänderungen neu auf.
/// </summary>
internal sealed class DataLakeObjectStoreAccessor : IAsyncDisposable, IDisposable
{
    private readonly IReadOnlyList<IDataLakeObjectStoreProvider> providers;
    private readonly IOptionsMonitor<DataLakeOptions> options;
    private readonly IDisposable? changeSubscription;
    private readonly Lock gate = new();

    private IDataLakeObjectStore? store;

    public DataLakeObjectStoreAccessor(IEnumerable<IDataLakeObjectStoreProvider> providers, IOptionsMonitor<DataLakeOptions> options)
    {
        this.providers = providers.ToList();
        this.options = options;
        // Every options change calls Invalidate; the subscription is kept so DisposeAsync can stop
        // these calls.
        this.changeSubscription = options.OnChange(_ => Invalidate());
    }

    public IDataLakeObjectStore? TryGet()
    {
        if (store is not null)
        {
            return store;
        }

        // Callers racing past the unlocked check queue here, and ??= lets only the first create a
        // store; if no provider matches, null is returned and nothing is cached, so the next call
        // tries again.
        using (gate.EnterScope())
        {
            var provider = DataLakeStatusEvaluator.FindProvider(options.CurrentValue.Provider, providers);
            return store ??= provider?.CreateStore();
        }
    }

    private void Invalidate()
    {
        IDataLakeObjectStore? previous;
        using (gate.EnterScope())
        {
            previous = store;
            store = null;
        }

        // The old store is disposed outside the lock, so a slow dispose does not hold up TryGet.
        if (previous is null)
        {
            return;
        }

        previous.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }

    public async ValueTask DisposeAsync()
    {
        changeSubscription?.Dispose();

        if (store is not null)
        {
            await store.DisposeAsync();
        }

        store = null;
    }

    public void Dispose() => DisposeAsync().AsTask().GetAwaiter().GetResult();
}
