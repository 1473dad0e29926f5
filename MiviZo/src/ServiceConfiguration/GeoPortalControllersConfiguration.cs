/*
 * Calls AddControllers and adds the assembly that contains GeoServerSettingController as an
 * application part, so the host discovers and routes the controllers compiled into that separate
 * assembly.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using MiviZo.GeoPORTAL.Controllers;

namespace MiviZo.ServiceConfiguration
{
    public static class GeoPortalControllersConfiguration
    {
        public static void AddGeoPortalControllers(this IServiceCollection services)
        {
            Assembly assembly = typeof(GeoServerSettingController).GetTypeInfo().Assembly;
            Microsoft.AspNetCore.Mvc.ApplicationParts.AssemblyPart part = new(assembly);
            services.AddControllers().ConfigureApplicationPartManager(apm => apm.ApplicationParts.Add(part));
        }
    }
}
