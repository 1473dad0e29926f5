/*
 * Registers the hard-drive storage provider and its helpers with dependency injection.
 * IFileService is scoped, so every service resolved within one scope shares a single instance; the
 * other registrations are transient.
 */
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals.Interfaces;
using DocumentArchive.Internals.Services;
using DocumentArchive.Providers.HardDrive.Interfaces;
using DocumentArchive.Providers.HardDrive.Services;
using Microsoft.Extensions.DependencyInjection;


namespace DocumentArchive.Providers.HardDrive.ServiceConfiguration
{
    internal class HardDriveDocumentStorageProviderServiceConfiguration : IDocumentStorageProviderServiceConfiguration
    {
        public void AddServices(IServiceCollection services)
        {
            services.AddTransient<HardDriveDocumentStorageProvider>();

            services.AddScoped<IFileService, FileService>();
            // The open generic registration lets IMetadataFileService<DirectoryNode> and
            // IMetadataFileService<FileNode> each resolve to MetadataFileService of the same node
            // type.
            services.AddTransient(typeof(IMetadataFileService<>), typeof(MetadataFileService<>));
            services.AddTransient<IDirectoryPathParser, DirectoryPathParser>();
            services.AddTransient<IExecutionContextDataContextScopeFactory, ExecutionContextDataContextScopeFactory>();

            services.AddTransient<IHardDriveProviderDocumentNamingSubservice, DocumentNamingSubservice>();
            services.AddTransient<IHardDriveFileDownloadSubservice, FileDownloadSubservice>();
            services.AddTransient<IFileArchiveBuildingSubservice, FileArchiveBuildingSubservice>();
        }
    }
}
