using DocumentArchive.Providers.SqlServer.DataAccess;
using DocumentArchive.Providers.SqlServer.Interfaces;
using DocumentArchive.Abstractions.Storage;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore.Storage;

namespace DocumentArchive.Providers.SqlServer.Services;

/// <summary>
/// A factory class for creating database context scopes based on an <see cref="IDocumentStorageExecutionContext"/>.
/// </summary>
internal class ExecutionContextDataContextScopeFactory : IExecutionContextDataContextScopeFactory
{
    /// <summary>
    /// Provides access to the underlying database context.
    /// </summary>
    private readonly IDataContextProvider<DocumentArchiveEntitiesContext> dataContextProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecutionContextDataContextScopeFactory"/> class
    /// with the specified parameters.
    /// </summary>
    /// <param name="dataContextProvider">An object to set the <see cref="dataContextProvider" /> property value.</param>
    public ExecutionContextDataContextScopeFactory(IDataContextProvider<DocumentArchiveEntitiesContext> dataContextProvider)
    {
        this.dataContextProvider = dataContextProvider;
    }

    /// <inheritdoc />
    public IDisposable CreateSharedScope(IDocumentStorageExecutionContext executionContext)
    {
        ArgumentNullException.ThrowIfNull(executionContext);

        // This context is scoped by both file category and site. The lambda defers creation, so
        // the provider decides when a new context is actually built.
        return dataContextProvider.CreateSharedDataContextScope(() => new DocumentArchiveEntitiesContext(
            executionContext.ConnectionString, executionContext.FileCategory, executionContext.SiteId));
    }

    /// <inheritdoc />
    public IDisposable CreateSharedScopeForMissionFiles(IDocumentStorageExecutionContext executionContext)
    {
        ArgumentNullException.ThrowIfNull(executionContext);

        // Mission files have no category, so this context is built from the connection string and
        // site only.
        return dataContextProvider.CreateSharedDataContextScope(() => new DocumentArchiveEntitiesContext(
            executionContext.ConnectionString, executionContext.SiteId));
    }

    /// <inheritdoc />
    public IDbContextTransaction CreateSharedTransactionScope(IDocumentStorageExecutionContext executionContext)
    {
        ArgumentNullException.ThrowIfNull(executionContext);

        // This uses the same category and site scope as CreateSharedScope, but it returns a
        // transaction that the caller must commit or dispose.
        return dataContextProvider.CreateTransactionScope(() => new DocumentArchiveEntitiesContext(
            executionContext.ConnectionString, executionContext.FileCategory, executionContext.SiteId));
    }
}
