using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Providers.SqlServer.DataAccess;
using DocumentArchive.Providers.SqlServer.Interfaces;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore.Storage;

namespace DocumentArchive.Providers.SqlServer.Services;

/// <summary>
/// A factory class for creating database context scopes in Postgres based on an <see cref="IDocumentStorageExecutionContext"/>.
/// </summary>
internal class PostgresExecutionContextDataContextScopeFactory : IExecutionContextDataContextScopeFactory
{
    /// <summary>
    /// Provides access to the underlying database context.
    /// </summary>
    private readonly IDataContextProvider<DocumentArchiveEntitiesContext> dataContextProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="PostgresExecutionContextDataContextScopeFactory"/> class
    /// with the specified parameters.
    /// </summary>
    /// <param name="dataContextProvider">An object to set the <see cref="dataContextProvider" /> property value.</param>
    public PostgresExecutionContextDataContextScopeFactory(IDataContextProvider<DocumentArchiveEntitiesContext> dataContextProvider)
    {
        this.dataContextProvider = dataContextProvider;
    }

    /// <inheritdoc />
    public IDisposable CreateSharedScope(IDocumentStorageExecutionContext executionContext)
    {
        ArgumentNullException.ThrowIfNull(executionContext);

        // This factory mirrors the SQL Server factory, but it builds
        // PostgresDocumentArchiveEntitiesContext with the same category and site scoping.
        return dataContextProvider.CreateSharedDataContextScope(() => new PostgresDocumentArchiveEntitiesContext(
            executionContext.ConnectionString, executionContext.FileCategory, executionContext.SiteId));
    }

    /// <inheritdoc />
    public IDisposable CreateSharedScopeForMissionFiles(IDocumentStorageExecutionContext executionContext)
    {
        ArgumentNullException.ThrowIfNull(executionContext);

        // The mission scope omits the file category, which matches
        // CreateSharedScopeForMissionFiles in the SQL Server factory.
        return dataContextProvider.CreateSharedDataContextScope(() => new PostgresDocumentArchiveEntitiesContext(
            executionContext.ConnectionString, executionContext.SiteId));
    }
    
    /// <inheritdoc />
    public IDbContextTransaction CreateSharedTransactionScope(IDocumentStorageExecutionContext executionContext)
    {
        ArgumentNullException.ThrowIfNull(executionContext);

        // The transaction uses the category-scoped Postgres context, in the same way as
        // CreateSharedScope.
        return dataContextProvider.CreateTransactionScope(() => new PostgresDocumentArchiveEntitiesContext(
            executionContext.ConnectionString, executionContext.FileCategory, executionContext.SiteId));
    }
}
