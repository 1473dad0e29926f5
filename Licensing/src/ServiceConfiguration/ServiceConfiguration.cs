/*
 * Registers each licensing interface with its implementation in the dependency injection
 * container, all as scoped services, so each scope gets one instance of each.
 */
using Licensing.Interfaces;
using Licensing.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Licensing.ServiceConfiguration;

public static class ServiceConfiguration
{
    /// <summary>
    /// Calling this twice adds duplicate registrations; resolving a single service then yields the
    /// last one added, while resolving an IEnumerable yields both.
    /// </summary>
    public static void AddLicensingServices(this IServiceCollection services)
    {
        // The order of these lines does not affect resolution. Constructor arguments, such as the
        // ILogger that LicenseKeyVerificationService takes, are resolved from the container when a
        // service is first requested in a scope, not here.
        services.AddScoped<IEmbeddedCertificateProviderService, EmbeddedCertificateProviderService>();
        services.AddScoped<ISignableObjectAsByteArrayProviderService, SignableObjectAsByteArrayProviderService>();

        services.AddScoped<ILicenseKeyVerificationService, LicenseKeyVerificationService>();
        services.AddScoped<ILicenseProviderService, LicenseProviderService>();
        services.AddScoped<IActivationProviderService, ActivationProviderService>();
        services.AddScoped<ISignableObjectVerificationService, SignableObjectVerificationService>();
        services.AddScoped<ILicenseVerificationService, LicenseVerificationService>();
        services.AddScoped<IActivationVerificationService, ActivationVerificationService>();
        services.AddScoped<IMacAddressVerificationService, MacAddressVerificationService>();
        services.AddScoped<ILicenseExpirationDateVerificationService, LicenseExpirationDateVerificationService>();
        services.AddScoped<ILicenseActivationVerificationService, LicenseActivationVerificationService>();
        services.AddScoped<IDataForLicenseActivationProviderService, DataForLicenseActivationProviderService>();
    }
}
