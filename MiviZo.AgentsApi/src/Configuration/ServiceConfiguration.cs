/*
 * Registers each agents API service implementation against its interface, so controllers receive
 * them through constructor injection.
 */
using MiviZo.AgentsApi.Interfaces;
using MiviZo.AgentsApi.Services;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.AgentsApi.Configuration;

public static class ServiceConfiguration
{
	public static void AddAgentsApiServices(this IServiceCollection services)
	{
		// Every registration is transient, so each resolution gets a new instance and no state
		// carries over between requests.
		services.AddTransient<IAuthenticationService, AuthenticationService>();
		services.AddTransient<IBaseResourceService, BaseResourceService>();
        services.AddTransient<IIgnisACPResourceService, IgnisACPResourceService>();
        services.AddTransient<IIgnisACPMissionService, IgnisACPMissionService>();
        services.AddTransient<IIgnisACPMessageService, IgnisACPMessageService>();
        services.AddTransient<IIgnisOffsetService, IgnisOffsetService>();
        services.AddTransient<ISimpleResourceService, SimpleResourceService>();
		services.AddTransient<ILicenseService, LicenseService>();
	}
}
