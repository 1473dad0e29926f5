/*
 * Calls AddControllers and adds the assembly that contains OfflineMapLayerController as an
 * application part, so the host discovers and routes the controllers compiled into that assembly.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using MiviZo.OfflineMapsServer.Controllers;

namespace MiviZo.ServiceConfiguration;

public static class OfflineMapsControllersConfiguration
{
    public static void AddOfflineMapsServerControllers(this IServiceCollection services)
    {
        Assembly assembly = typeof(OfflineMapLayerController).GetTypeInfo().Assembly;
        Microsoft.AspNetCore.Mvc.ApplicationParts.AssemblyPart part = new(assembly);
        services.AddControllers().ConfigureApplicationPartManager(apm => apm.ApplicationParts.Add(part));
    }
}
