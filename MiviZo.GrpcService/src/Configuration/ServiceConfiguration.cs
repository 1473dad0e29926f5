/*
 * Sets up the gRPC server for dependency injection and maps its endpoints. AddGrpcServices belongs
 * in service registration, and AddGrpcEndpoint belongs in the request pipeline; ASP.NET Core needs
 * UseRouting before UseEndpoints. Stream services and stream providers are singletons, so one
 * instance of each is shared for the life of the application by every gRPC call and notification
 * handler that resolves it. MediatR finds the notification handlers in both scanned assemblies,
 * and those handlers push domain changes to the stream services.
 */
using MiviZo.GrpcService.Interfaces;
using MiviZo.GrpcService.Providers;
using MiviZo.GrpcService.Services;
using DomainServices.Notifications.Grpc;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace MiviZo.GrpcService.Configuration;

public static class ServiceConfiguration
{
    public static void AddGrpcServices(this IServiceCollection services)
    {
        // With detailed errors on, exception messages from service methods reach clients in the
        // RPC status detail.
        services.AddGrpc(opts => { opts.EnableDetailedErrors = true; });
        services.AddGrpcReflection();

        // Scoped lifetime gives each request scope its own accessor, so handlers resolved in that
        // scope all see the same invoker.
        services.AddScoped<IGrpcInvokerAccessor, GrpcInvokerAccessor>();

        // Each service is registered under its interface only, which is the type that notification
        // handlers depend on.
        services.AddSingleton<IGrpcMessageStreamService, GrpcMessageService>();
        services.AddSingleton<IGrpcVictimStreamService, GrpcVictimService>();
        services.AddSingleton<IGrpcSessionStreamService, GrpcSessionService>();
        services.AddSingleton<IGrpcOrganogramAreaService, GrpcOrganogramAreaService>();
        services.AddSingleton<IGrpcMissionResourceOrganogramService, GrpcMissionResourceOrganogramService>();
        services.AddSingleton<IGrpcMissionService, GrpcMissionService>();
        services.AddSingleton<IGrpcMissionResourceService, GrpcMissionResourceService>();

        // There is one provider per message type, and each is a separate singleton. Session
        // changes use the list provider type, not the single-stream provider.
        services.AddSingleton<IGrpcStreamProvider<GrpcMessageRequest>, GrpcStreamProvider<GrpcMessageRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcMessageTetraRequest>, GrpcStreamProvider<GrpcMessageTetraRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcVictimRequest>, GrpcStreamProvider<GrpcVictimRequest>>();
        services.AddSingleton<IGrpcStreamListProvider<GrpcSessionChangedRequest>, GrpcStreamListProvider<GrpcSessionChangedRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcOrganogramAreaStructureRequest>, GrpcStreamProvider<GrpcOrganogramAreaStructureRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcOrganogramAreaModificationRequest>, GrpcStreamProvider<GrpcOrganogramAreaModificationRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcOrganogramAreaPositionRequest>, GrpcStreamProvider<GrpcOrganogramAreaPositionRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcAssignResourceToOrganogramRequest>, GrpcStreamProvider<GrpcAssignResourceToOrganogramRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcMissionRequest>, GrpcStreamProvider<GrpcMissionRequest>>();
        services.AddSingleton<IGrpcStreamProvider<GrpcMissionResourceNotification>, GrpcStreamProvider<GrpcMissionResourceNotification>>();

        // One registration for both assemblies: they are the same assembly when built into one library, and
        // registering it twice would run every notification handler twice.
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblies(typeof(AddMessageNotification).Assembly, System.Reflection.Assembly.GetExecutingAssembly()));

        services.AddGrpcReflection();
    }

    /// <summary>
    /// Call this after UseRouting, because UseEndpoints depends on the routing set up there.
    /// </summary>
    public static void AddGrpcEndpoint(this IApplicationBuilder appbuilder, IWebHostEnvironment env)
    {
        appbuilder.UseEndpoints(app =>
        {
            app.MapGrpcService<GrpcMessageService>();
            app.MapGrpcService<GrpcVictimService>();
            app.MapGrpcService<GrpcSessionService>();
            app.MapGrpcService<GrpcOrganogramAreaService>();
            app.MapGrpcService<GrpcMissionResourceOrganogramService>();
            app.MapGrpcService<GrpcMissionService>();
            app.MapGrpcService<GrpcMissionResourceService>();
            // Reflection lets tools discover services at runtime, so it is exposed only when the
            // host runs in the Development environment.
            if (env.IsDevelopment())
            {
                app.MapGrpcReflectionService();
            }
        });
    }
}
