/*
 * Calls AddControllers and adds the assembly that contains AuthenticationsController as an
 * application part, so the host discovers and routes the controllers compiled into that separate
 * assembly.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using MiviZo.AgentsApi.Controllers;

namespace MiviZo.ServiceConfiguration
{
    public static class AgentsApiControllersConfiguration
    {
        public static void AddAgentsApiControllers(this IServiceCollection services)
        {
            Assembly assembly = typeof(AuthenticationsController).GetTypeInfo().Assembly;
            Microsoft.AspNetCore.Mvc.ApplicationParts.AssemblyPart part = new(assembly);
            services.AddControllers().ConfigureApplicationPartManager(apm => apm.ApplicationParts.Add(part));
        }
    }
}
