using System;
using System.Text.Json;
using Framework.DataAccess;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.Services.TacticalMovieServices;

public class TacticalMovieService : ITacticalMovieService
{
    /// <summary>
    /// The service holds a scope factory rather than scoped services, so each viewer gets its own
    /// scope.
    /// </summary>
    private readonly IServiceScopeFactory scopeFactory; // we need to create multiple scopes to receive movie events from the db

    public TacticalMovieService(IServiceScopeFactory scopeFactory)
    {
        this.scopeFactory = scopeFactory;
    }

    public void CreateNewViewer(HubCallerContext context, Guid mapId)
    {
        // The scope is disposed when this method returns, so scoped dependencies resolved here end
        // with it.
        using var scope = scopeFactory.CreateScope(); // we need to create multiple scopes to receive movie events from the db

        var viewer = scope.ServiceProvider.GetService<TacticalMovieViewer>();   // scope create a new Connection to the DB and serviceprovider create a new service per scope
        // If TacticalMovieViewer is not registered, GetService returns null and no client is set
        // up.
        viewer?.SetupClient(context, mapId);
    }
}
