/*
 * Hands out EF Core contexts per call or per ambient scope, and layers a flowing transaction with
 * after-commit callbacks on top of them. Get returns the context stored in an AsyncLocal slot
 * while a shared scope is open, and otherwise a fresh context from the subclass's CreateDbContext.
 * Every context created either way is kept in createdContexts until DisposeCreatedContexts
 * disposes it. Opening a transaction scope first opens a shared context scope, then begins a
 * database transaction on that context unless one already flows in the current async flow.
 * Callbacks queued through EnqueueNotification are keyed by transaction id and run only after the
 * outermost scope commits, and disposing that scope drops any that are still queued.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Framework.DataAccess.Exceptions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Framework.DataAccess.DataContext;

/// <summary>
/// Subclasses only supply CreateDbContext; the ambient slots belong to each instance, so scopes
/// opened on one provider are not seen by Get on another.
/// </summary>
public abstract class DataContextProvider<TContext> : IDataContextProvider<TContext>, IDisposable
    where TContext : DbContext
{
    /// <summary>
    /// AsyncLocal value set inside a scope flows into awaited continuations and into tasks started
    /// afterwards, but a value set in a child flow does not propagate back to the caller.
    /// </summary>
    private readonly AsyncLocal<TContext?> sharedScopeDbContext = new();
    /// <summary>
    /// Outermost transaction of the current async flow; null means no transaction scope is open, so
    /// a new scope begins one, while a nested scope joins the existing one.
    /// </summary>
    private readonly AsyncLocal<IDbContextTransaction?> sharedTransactionScope = new();
    /// <summary>
    /// Created by the first transaction scope and then reused for the provider's lifetime.
    /// </summary>
    private TransactionNotificationManager? notificationManager;

    /// <summary>
    /// Holds every context this provider created, through Get or through a shared scope; entries
    /// leave the list only in DisposeCreatedContexts.
    /// </summary>
    public readonly List<TContext> createdContexts = [];

    protected abstract TContext CreateDbContext();

    /// <summary>
    /// When a transaction is open, the callback runs only after the outermost scope commits, and
    /// never if that scope is disposed without committing.
    /// </summary>
    public void EnqueueNotification(Func<Task> notification)
    {
        // Without an active transaction there is nothing to queue the notification on
        if (sharedTransactionScope.Value is null)
        {
            return;
        }

        // Enqueue notification in notification manager
        notificationManager?.EnqueueNotification(sharedTransactionScope.Value, notification);
    }

    /// <summary>
    /// Outside a shared scope each call yields a distinct context that stays tracked until
    /// DisposeCreatedContexts; inside a scope every call returns the same instance.
    /// </summary>
    public TContext Get()
    {
        if (sharedScopeDbContext.Value is null)
        {
            var with = CreateDbContext();
            createdContexts.Add(with);
            return with;
        }

        return sharedScopeDbContext.Value;
    }

    public void Dispose() =>
        DisposeCreatedContexts();

    /// <summary>
    /// Disposes each tracked context, including one still used as the shared context, then empties
    /// the list so that a second call does nothing.
    /// </summary>
    public void DisposeCreatedContexts()
    {
        if (createdContexts is null)
            return;

        foreach (var createdContext in createdContexts)
        {
            createdContext.Dispose();
        }

        createdContexts.Clear();
    }

    /// <summary>
    /// Scopes nest: only the outermost one creates the shared context and later clears it, while
    /// inner ones reuse it.
    /// </summary>
    public IDisposable CreateSharedDataContextScope() =>
        new SharedDataContextScope(this);

    /// <summary>
    /// The factory is invoked only if no shared context is active yet; otherwise it is ignored.
    /// </summary>
    public IDisposable CreateSharedDataContextScope(Func<TContext> dbContextFactory) =>
        new SharedDataContextScope(
            this,
            dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory)));

    /// <summary>
    /// Commit and Rollback act only in the outermost scope; disposing the returned object ends both
    /// the transaction and its shared context scope.
    /// </summary>
    public IDbContextTransaction CreateTransactionScope() =>
        new TransactionDataContextScope(this);

    public IDbContextTransaction CreateTransactionScope(Func<TContext> dbContextFactory) =>
        new TransactionDataContextScope(
            this,
            dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory)));

    private sealed class SharedDataContextScope : IDisposable
    {
        private readonly DataContextProvider<TContext> currentDataContextProvider;
        /// <summary>
        /// True when a shared context already existed at construction, meaning this scope neither
        /// created it nor clears it.
        /// </summary>
        private readonly bool alreadyShared;

        public SharedDataContextScope(DataContextProvider<TContext> currentDataContextProvider)
        {
            this.currentDataContextProvider = currentDataContextProvider ?? throw new ArgumentNullException(
                                                  nameof(currentDataContextProvider));

            // No needs to create a new one - we're sharing the existing
            alreadyShared = currentDataContextProvider.sharedScopeDbContext.Value is not null;

            if (alreadyShared)
                return;

            // Creating a new shared context
            currentDataContextProvider.sharedScopeDbContext.Value = currentDataContextProvider.CreateDbContext();

            // Tracking the context here is what lets DisposeCreatedContexts dispose it later;
            // disposing the scope only clears the slot.
            currentDataContextProvider.createdContexts.Add(currentDataContextProvider.sharedScopeDbContext.Value);
        }

        public SharedDataContextScope(DataContextProvider<TContext> currentDataContextProvider,
            Func<TContext> dbContextFactory)
        {
            if (dbContextFactory is null)
                throw new ArgumentNullException(nameof(dbContextFactory));

            this.currentDataContextProvider = currentDataContextProvider ?? throw new ArgumentNullException(
                                                  nameof(currentDataContextProvider));

            // No needs to create a new one - we're sharing the existing
            alreadyShared = currentDataContextProvider.sharedScopeDbContext.Value is not null;

            if (alreadyShared)
                return;

            // Creating a new shared context
            currentDataContextProvider.sharedScopeDbContext.Value = dbContextFactory();

            currentDataContextProvider.createdContexts.Add(currentDataContextProvider.sharedScopeDbContext.Value);
        }

        /// <summary>
        /// Clears the slot without disposing the context, so the next Get outside a scope creates a
        /// fresh one while the old one stays tracked.
        /// </summary>
        public void Dispose()
        {
            // if we've created data context - we clearing it
            if (alreadyShared)
                return;

            currentDataContextProvider.sharedScopeDbContext.Value = null;
        }
    }

    private sealed class TransactionNotificationManager
    {
        /// <summary>
        /// Queued callbacks per transaction id; the dictionary handles concurrent add and remove,
        /// and each list is locked on its own while it is appended to.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, List<Func<Task>>> transactionNotifications = new();

        public void RegisterTransaction(IDbContextTransaction transaction)
        {
            // TryAdd keeps the existing list when a nested scope registers the joined transaction
            // again, so callbacks already queued are kept.
            if (transaction is null) throw new ArgumentNullException(nameof(transaction));
            // Add placeholder list for notifications of this transaction
            transactionNotifications.TryAdd(transaction.TransactionId, []);
        }

        public void EnqueueNotification(IDbContextTransaction transaction, Func<Task> notification)
        {
            if (transaction is null) throw new ArgumentNullException(nameof(transaction));

            // The transaction must be registered first; an id that is unknown here, for example
            // one already removed after commit or dispose, throws.
            if (transactionNotifications.TryGetValue(transaction.TransactionId, out var notifications))
            {
                // Lock is used to block concurrent access to the specific transaction notifications in
                // case of asynchronous service methods execution
                lock (notifications)
                {
                    notifications.Add(notification);
                }
            }
            else
            {
                throw new InvalidOperationException(
                    $"Transaction {transaction.TransactionId} not registered with notification manager");
            }
        }

        public async Task ExecutePendingNotificationsForTransactionAsync(IDbContextTransaction transaction)
        {
            if (transaction is null) throw new ArgumentNullException(nameof(transaction));

            // TryRemove takes the list out before running it, so a second call for the same
            // transaction runs nothing; callbacks run one at a time in enqueue order, and an
            // exception from one stops the rest.
            if (transactionNotifications.TryRemove(transaction.TransactionId, out var notifications))
            {
                foreach (var notification in notifications)
                {
                    await notification();
                }
            }
        }

        public void ClearNotificationsForTransaction(IDbContextTransaction transaction)
        {
            if (transaction is null) throw new ArgumentNullException(nameof(transaction));
            // Called on dispose; after a commit the list was already removed, so this does
            // nothing.
            transactionNotifications.TryRemove(transaction.TransactionId, out _);
        }
    }

    private sealed class TransactionDataContextScope : IDbContextTransaction
    {
        private const string InnerTransactionRollbackError =
            "Transaction rollback operation called by the inner transaction scope. " +
            "Please make sure that it's a desired behaviour.";

        private readonly DataContextProvider<TContext> currentDataContextProvider;
        private readonly SharedDataContextScope sharedDataContextScope;
        /// <summary>
        /// True when this scope joined a transaction that was already flowing; such a scope leaves
        /// commit and disposal of the transaction to the outer scope.
        /// </summary>
        private readonly bool alreadyShared;

        /// <summary>
        /// Reads the ambient transaction at call time rather than one captured at construction.
        /// </summary>
        public Guid TransactionId =>
            currentDataContextProvider.sharedTransactionScope.Value.TransactionId;
        public TransactionDataContextScope(DataContextProvider<TContext> currentDataContextProvider)
        {
            this.currentDataContextProvider = currentDataContextProvider ?? throw new ArgumentNullException(
                                                  nameof(currentDataContextProvider));

            // Ensure DataContext creation
            sharedDataContextScope = new SharedDataContextScope(currentDataContextProvider);

            // No needs to create a new one - we're sharing the existing
            alreadyShared = currentDataContextProvider.sharedTransactionScope.Value is not null;

            // Creating a new shared context transaction
            if (!alreadyShared)
            {
                // The transaction is begun on the shared context set up just above, so Get inside
                // the scope returns the context that carries it.
                currentDataContextProvider.sharedTransactionScope.Value =
                    currentDataContextProvider.Get().Database.BeginTransaction();
            }

            currentDataContextProvider.notificationManager ??= new TransactionNotificationManager();
            // Inner scopes register too; for example, an outer scope begins transaction T, an
            // inner scope joins T, both register T, and only one list exists.
            currentDataContextProvider.notificationManager.RegisterTransaction(currentDataContextProvider.sharedTransactionScope.Value);
        }

        public TransactionDataContextScope(
            DataContextProvider<TContext> currentDataContextProvider,
            Func<TContext> dbContextFactory)
        {
            if (dbContextFactory is null)
                throw new ArgumentNullException(nameof(dbContextFactory));

            this.currentDataContextProvider = currentDataContextProvider ?? throw new ArgumentNullException(
                                                  nameof(currentDataContextProvider));

            // Ensure DataContext creation
            sharedDataContextScope = new SharedDataContextScope(currentDataContextProvider, dbContextFactory);

            // No needs to create a new one - we're sharing the existing
            alreadyShared = currentDataContextProvider.sharedTransactionScope.Value is not null;

            // Creating a new shared context transaction
            if (!alreadyShared)
            {
                currentDataContextProvider.sharedTransactionScope.Value =
                    currentDataContextProvider.Get().Database.BeginTransaction();
            }

            currentDataContextProvider.notificationManager ??= new TransactionNotificationManager();
            currentDataContextProvider.notificationManager.RegisterTransaction(currentDataContextProvider.sharedTransactionScope.Value);
        }

        /// <summary>
        /// Inner scopes return without doing anything, so only the outermost Commit reaches the
        /// database; notifications then run synchronously, blocking the calling thread.
        /// </summary>
        public void Commit()
        {
            if (alreadyShared)
                return;

            currentDataContextProvider.sharedTransactionScope.Value.Commit();
            
            // Execute all pending notifications after successful commit
            currentDataContextProvider.notificationManager.ExecutePendingNotificationsForTransactionAsync(currentDataContextProvider.sharedTransactionScope.Value).GetAwaiter().GetResult();
        }

        public async Task CommitAsync(CancellationToken cancellationToken = default)
        {
            if (alreadyShared)
                return;

            await currentDataContextProvider.sharedTransactionScope.Value.CommitAsync(cancellationToken);
            
            // Execute all pending notifications after successful commit
            await currentDataContextProvider.notificationManager.ExecutePendingNotificationsForTransactionAsync(currentDataContextProvider.sharedTransactionScope.Value);
        }

        /// <summary>
        /// An inner scope throws instead of rolling back the joined transaction, leaving the
        /// rollback decision to the caller and the outer scope.
        /// </summary>
        public void Rollback()
        {
            if (alreadyShared)
                throw new TransactionRollbackException(InnerTransactionRollbackError);

            currentDataContextProvider.sharedTransactionScope.Value.Rollback();
        }

        public async Task RollbackAsync(CancellationToken cancellationToken = default)
        {
            if (alreadyShared)
                throw new TransactionRollbackException(InnerTransactionRollbackError);

            await currentDataContextProvider.sharedTransactionScope.Value.RollbackAsync(cancellationToken);
        }

        /// <summary>
        /// Clearing notifications before disposing drops the callbacks of an uncommitted
        /// transaction, and resetting the slot lets the next scope begin a new transaction; the
        /// shared context scope is disposed last, for inner and outer scopes alike.
        /// </summary>
        public void Dispose()
        {
            // if no shared scope - dispose transaction
            if (!alreadyShared)
            {
                currentDataContextProvider.notificationManager.ClearNotificationsForTransaction(currentDataContextProvider.sharedTransactionScope.Value);
                currentDataContextProvider.sharedTransactionScope.Value.Dispose();
                currentDataContextProvider.sharedTransactionScope.Value = null;
            }

            // Dispose shared data context scope
            sharedDataContextScope.Dispose();
        }

        /// <summary>
        /// Follows the same order as Dispose, awaiting the transaction's asynchronous disposal.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // if no shared scope - dispose transaction
            if (!alreadyShared)
            {
                currentDataContextProvider.notificationManager.ClearNotificationsForTransaction(currentDataContextProvider.sharedTransactionScope.Value);
                await currentDataContextProvider.sharedTransactionScope.Value.DisposeAsync();
                currentDataContextProvider.sharedTransactionScope.Value = null;
            }

            // Dispose shared data context scope
            sharedDataContextScope.Dispose();
        }
    }
}
