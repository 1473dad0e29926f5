/*
 * Declares how callers get a TContext, share one context across a disposable scope, open a
 * transaction, queue asynchronous notifications and dispose created contexts; each scope and
 * transaction method has an overload taking a context factory.
 */
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

using System;
using System.Threading.Tasks;

namespace Framework.DataAccess.DataContext;

public interface IDataContextProvider<TContext> where TContext : DbContext
{
    void EnqueueNotification(Func<Task> notification);
    TContext Get();
    IDisposable CreateSharedDataContextScope();
    IDisposable CreateSharedDataContextScope(Func<TContext> dbContextFactory);
    IDbContextTransaction CreateTransactionScope();
    IDbContextTransaction CreateTransactionScope(Func<TContext> dbContextFactory);
    void DisposeCreatedContexts();
}
