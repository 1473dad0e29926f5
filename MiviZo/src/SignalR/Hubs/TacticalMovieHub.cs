/*
 * Lets an authorized client control playback of a tactical movie for one map. On connect, the
 * mapId query parameter must parse as a Guid and pass the tactical movie permission check;
 * otherwise the caller gets connectionRefused and is aborted. When accepted, the tactical movie
 * service creates a viewer from the hub context and map id. Every control method afterwards looks
 * for a TacticalMovieViewer under the "TacticalMovieViewer" key in Context.Items and forwards the
 * call to it, and that viewer is disposed on disconnect.
 */
using MiviZo.Services.TacticalMovieServices;
using MiviZo.SignalR.Abstracts;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Primitives;

namespace MiviZo.SignalR.Hubs;

[Authorize]
public class TacticalMovieHub : TopicHub
{
    private readonly IMapHubService _mapHubService;
    private readonly ITacticalMovieService _tacticalMovieService;

    public TacticalMovieHub(IMapHubService mapHubService, ITacticalMovieService tacticalMovieService,IHubSubscriptionStore store) : base(store)
    {
        _mapHubService = mapHubService;
        _tacticalMovieService = tacticalMovieService;
    }

    private const string MapIdQueryStringKey = "mapId";

    /// <summary>
    /// Retrieves the mapId query string parameter value, and creates a tactical movie viewer for that map.
    /// </summary>
    public override async Task OnConnectedAsync()
    {
     
        await base.OnConnectedAsync();

        var httpContext = Context.GetHttpContext()!;

        if (!httpContext.Request.Query.TryGetValue(MapIdQueryStringKey, out StringValues mapIdParams))
        {
            await AbortConnection($"Query string parameter '{MapIdQueryStringKey}' is required.");
            return;
        }

        var mapIdParamValue = mapIdParams.First()!;

        if (!Guid.TryParse(mapIdParamValue, out Guid mapId))
        {
            await AbortConnection($"Query string parameter '{MapIdQueryStringKey}' has invalid value.");
            return;
        }

        if (!await _mapHubService.CanUserConnectToTacticalMovieAsync(mapId))
        {
            await AbortConnection($"User does not have enough permission to connect or stream is not available.");
            return;
        }

        // Runs only after all three checks pass, so a refused connection never gets a viewer and
        // its later calls fall through the lookups below.
        _tacticalMovieService.CreateNewViewer(Context, mapId);
    }

    /// <summary>
    /// Base cleanup runs before the viewer is disposed.
    /// </summary>
    public override async Task OnDisconnectedAsync(Exception? exception)
    {
       
        await base.OnDisconnectedAsync(exception);

        // The pattern match covers both a missing key and an entry of another type; in either case
        // nothing is disposed.
        if(Context.Items.TryGetValue("TacticalMovieViewer",out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.DisposeAsync();
        }
    }

    /// <summary>
    /// Notifies caller that connection is being closed, and aborts connection.
    /// </summary>
    private async Task AbortConnection(string reason)
    {
        await Clients.Caller.SendAsync("connectionRefused", reason);
        Context.Abort();
    }

    /// <summary>
    /// Each control method repeats the same lookup and simply returns when no viewer is found, so a
    /// client calling after a refused connect gets no error.
    /// </summary>
    public async Task StepForward()
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.StepForward();
        }
    }

    public async Task StepBackward()
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.StepBackward();
        }
    }

    public async Task OpenTacticalMovie(int? param)
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.OpenTacticalMovie();
        }
    }

    public async Task CloseTacticalMovie(int? param)
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.CloseTacticalMovie();
        }
    }

    /// <summary>
    /// The only synchronous control method; speed and autoReplay go straight to the viewer.
    /// </summary>
    public void Configure(Enums.ETacticalMovieSpeed speed, bool autoReplay)
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            tacticalMovieViewer.Configure(speed, autoReplay);
        }
    }
    /// <summary>
    /// Play and Seek both pass the optional start time through unchanged, so a null start time is
    /// left for the viewer to interpret.
    /// </summary>
    public async Task Play(DateTime? startTime)
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.PlayMovie(startTime);
        }
    }
    public async Task Seek(DateTime? startTime)
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.SeekMovie(startTime);
        }
    }
    public async Task Resume(int? param)
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.ResumeMovie();
        }
    }
    /// <summary>
    /// Pause always requests the Paused play state on the viewer.
    /// </summary>
    public async Task Pause(int? param)
    {
        if (Context.Items.TryGetValue("TacticalMovieViewer", out var viewerObject) && viewerObject is TacticalMovieViewer tacticalMovieViewer)
        {
            await tacticalMovieViewer.PauseMovie(Enums.ETacticalMoviePlayState.Paused);
        }
    }
}
