using DocumentArchive.Internals.Services;
using DocumentArchive.Internals.Thubmnails;

using Microsoft.Extensions.DependencyInjection;

namespace DocumentArchive.Internals.ServiceConfiguration;

/// <summary>
/// Service configuration helper for document archive internals.
/// </summary>
public static class ServiceConfiguration
{
    /// <summary>
    /// Adds internal services for document archive internals.
    /// </summary>
    /// <param name="services">Service collection.</param>
    public static void AddDocumentArchiveInternals(this IServiceCollection services)
    {
        if (services is null)
        {
            throw new ArgumentNullException(nameof(services));
        }

        // The generator keeps no state, so a new transient instance for each resolve is enough.
        // Only the thumbnail generator is registered here, so the path parser and the subservices
        // must be registered elsewhere.
        services.AddTransient<IThumbnailGenerator, ThumbnailGenerator>();
    }
}
