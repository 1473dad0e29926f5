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
/// Meant to be used with SQL Server.
/// </summary>
internal class SqlServerDocumentStorageProviderServiceConfiguration : IDocumentStorageProviderServiceConfiguration
{
    /// <inheritdoc />
    public void AddServices(IServiceCollection services)
    {
        services.AddDocumentArchiveInternals();

        services.AddTransient<SqlServerDocumentStorageProvider>();

        // DataContext.
        services.AddScoped<IDataContextProvider<DocumentArchiveEntitiesContext>, DocumentArchiveEntitiesContextProvider>();
        services.AddTransient(typeof(IDocumentArchiveEntitiesRepository<>), typeof(DocumentArchiveEntitiesRepository<>));
        services.AddTransient<IExecutionContextDataContextScopeFactory, ExecutionContextDataContextScopeFactory>();

        // Subservices.
        services.AddTransient<IDirectoryPathParser, DirectoryPathParser>();
        services.AddTransient<ISqlProviderFileDownloadSubservice, FileDownloadSubservice>();
        services.AddTransient<IFileArchiveBuildingSubservice, FileArchiveBuildingSubservice>();
        services.AddTransient<ISqlProviderDocumentNamingSubservice, DocumentNamingSubservice>();
    }
}
