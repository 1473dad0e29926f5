
namespace DomainServices.Services.DataLakeConfiguration;

/// <summary>
/// <see cref="IDataLakeConfigurationChangeNotifier"/> implementation that keeps a list of listener delegates
/// and invokes each of them when the data-lake configuration changes.
/// </summary>
public sealed class DataLakeConfigurationChangeNotifier : IDataLakeConfigurationChangeNotifier
{
    private readonly object gate = new();
    private readonly List<Action> listeners = new();

    /// <inheritdoc />
    public void NotifyChanged()
    {
        Action[] snapshot;

        // Copying under the lock lets listeners subscribe or unsubscribe during notification
        // without modifying the list being iterated.
        lock (gate)
        {
            snapshot = listeners.ToArray();
        }

        foreach (var listener in snapshot)
        {
            // Listeners run outside the lock and in registration order; an exception stops the
            // remaining listeners and propagates to the caller.
            listener();
        }
    }

    /// <inheritdoc />
    public IDisposable OnChange(Action listener)
    {
        ArgumentNullException.ThrowIfNull(listener);

        lock (gate)
        {
            // The same delegate may be added more than once; each registration is notified
            // separately.
            listeners.Add(listener);
        }

        return new Subscription(this, listener);
    }

    /// <summary>
    /// Removes a previously registered listener. Called by <see cref="Subscription"/>.
    /// </summary>
    /// <param name="listener">The listener to remove.</param>
    private void Remove(Action listener)
    {
        lock (gate)
        {
            // List.Remove drops only the first equal delegate, so each disposal removes one
            // registration; disposing twice may remove another registration of the same delegate.
            listeners.Remove(listener);
        }
    }

    /// <summary>
    /// Disposable handle that unregisters its listener from the owning notifier.
    /// </summary>
    private sealed class Subscription : IDisposable
    {
        private readonly DataLakeConfigurationChangeNotifier owner;
        private readonly Action listener;

        public Subscription(DataLakeConfigurationChangeNotifier owner, Action listener)
        {
            this.owner = owner;
            this.listener = listener;
        }

        public void Dispose() => owner.Remove(listener);
    }
}
