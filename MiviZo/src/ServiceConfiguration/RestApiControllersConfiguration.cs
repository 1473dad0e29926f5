/*
 * Calls AddControllers and adds the assembly that contains AuthenticationController as an
 * application part, so the host discovers and routes the controllers compiled into that separate
 * assembly.
 */
namespace MiviZo.ServiceConfiguration
{
    using Microsoft.Extensions.DependencyInjection;
    using System.Reflection;
    using MiviZo.RestApi.Controllers;

    public static class RestApiControllersConfiguration
    {
        public static void AddRestApiController(this IServiceCollection services)
        {
            Assembly assembly = typeof(AuthenticationController).GetTypeInfo().Assembly;
            Microsoft.AspNetCore.Mvc.ApplicationParts.AssemblyPart part = new(assembly);
            services.AddControllers().ConfigureApplicationPartManager(apm => apm.ApplicationParts.Add(part));
        }
    }
}
