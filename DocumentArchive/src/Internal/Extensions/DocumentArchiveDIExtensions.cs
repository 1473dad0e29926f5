/*
 * Checks that a policy's provider type is a storage provider, then lets the policy's service
 * configuration add the provider's own registrations to the container.
 */
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Abstractions.Storage;

using Microsoft.Extensions.DependencyInjection;

namespace DocumentArchive.Internal.Extensions;

internal static class DocumentArchiveDIExtensions
{
    public static void AddDocumentStorageProvider(this IServiceCollection services, IDocumentStoragePolicy policy)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(policy);

        var type = policy.DocumentStorageProviderType;

        // GetInterfaces also lists inherited interfaces, so indirect implementations pass, and a
        // type without IDocumentStorageProvider is rejected before any services are added.
        if (!type.GetInterfaces().Contains(typeof(IDocumentStorageProvider)))
        {
            throw new DocumentArchiveException($"Type '{type}' in not a valid document storage provider type.");
        }

        var serviceConfiguration = policy.ServiceConfiguration;

        if (serviceConfiguration is null)
        {
            throw new DocumentArchiveException($"There is service configuration class missing for document storage provider type '{type}'.");
        }

        // The configuration object decides what gets registered, and the provider type has to
        // become resolvable so DocumentStorageProviderFactory can find it.
        serviceConfiguration.AddServices(services);
    }
}
