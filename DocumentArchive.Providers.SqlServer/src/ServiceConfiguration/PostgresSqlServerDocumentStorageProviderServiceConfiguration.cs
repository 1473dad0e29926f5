/*
 * Registers the storage provider with its dependencies in the dependency injection container,
 * using the Postgres context provider and the Postgres scope factory for data access.
 */
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals.Interfaces;
using DocumentArchive.Internals.ServiceConfiguration;
using DocumentArchive.Internals.Services;
using DocumentArchive.Providers.SqlServer.DataAccess;
using DocumentArchive.Providers.SqlServer.DataAccess.Interfaces;
using DocumentArchive.Providers.SqlServer.Interfaces;
using DocumentArchive.Providers.SqlServer.Services;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;

namespace DocumentArchive.Providers.SqlServer.ServiceConfiguration;

/// <summary>
/// Default additional service configuration for the <see cref="SqlServerDocumentStorageProvider" />.
/// Meant to be used with Postgres.
/// </summary>
internal class PostgresSqlServerDocumentStorageProviderServiceConfiguration : IDocumentStorageProviderServiceConfiguration
{
    /// <inheritdoc />
    public void AddServices(IServiceCollection services)
    {
        services.AddDocumentArchiveInternals();

        services.AddTransient<SqlServerDocumentStorageProvider>();

        // DataContext.
        services.AddScoped<IDataContextProvider<DocumentArchiveEntitiesContext>, PostgresDocumentArchiveEntitiesContextProvider>();
        // Open generic registration: a request for IDocumentArchiveEntitiesRepository<FileNode>
        // resolves to DocumentArchiveEntitiesRepository<FileNode>, so every entity type is covered
        // by this one line.
        services.AddTransient(typeof(IDocumentArchiveEntitiesRepository<>), typeof(DocumentArchiveEntitiesRepository<>));
        // Its scopes create PostgresDocumentArchiveEntitiesContext instances through the scoped
        // provider above, so calls within one service scope share that provider.
        services.AddTransient<IExecutionContextDataContextScopeFactory, PostgresExecutionContextDataContextScopeFactory>();

        // Subservices.
        services.AddTransient<IDirectoryPathParser, DirectoryPathParser>();
        // Depends on IFileArchiveBuildingSubservice from the next line; registration order does
        // not matter because resolution happens later.
        services.AddTransient<ISqlProviderFileDownloadSubservice, FileDownloadSubservice>();
        services.AddTransient<IFileArchiveBuildingSubservice, FileArchiveBuildingSubservice>();
        services.AddTransient<ISqlProviderDocumentNamingSubservice, DocumentNamingSubservice>();
    }
}
