/*
 * Replays the recorded event history of one map to one SignalR user, either on a timer or one
 * event at a time. SetupClient stores the caller context and map id. OpenTacticalMovie then loads
 * the map's events, adds resource, victim and organogram-area marker history converted to map
 * events, sorts the whole buffer by creation time and creates the play state; the playback
 * controls return early until that state exists. PlayMovie, SeekMovie, StepForward and
 * StepBackward move an index into that buffer. SetupInitialMovieState rebuilds the map at a given
 * time, and OnMovieTick sends the client the events between the index and the play time. The play
 * state, buffer, cancellation source and tick task are instance fields shared by the background
 * tick loop and the hub calls.
 */
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.Entitites.Maps;
using DomainModel;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using Microsoft.AspNetCore.SignalR;
using System.ComponentModel;
using System.Text.Json.Nodes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

using Framework.DataAccess.DataContext;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.SignalR.Protocol;
using Enums;

namespace MiviZo.Services.TacticalMovieServices;

/// <summary>
/// Holds the playback state for one client; SetupClient registers the instance in the caller
/// context's Items under the class name.
/// </summary>
public class TacticalMovieViewer
{


    #region Dependencies
    /// <summary>
    /// Pushes messages to the user named by the stored caller context's UserIdentifier.
    /// </summary>
    private readonly ITopicHubContext<TacticalMovieHub> _hub;
    /// <summary>
    /// Creates a data context for each operation; every method here that calls Get disposes that
    /// context in a finally block.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    /// <summary>
    /// Source of the map's stored events, read once by OpenTacticalMovie.
    /// </summary>
    private readonly IRepository<MapEvent> _mapEventRepo;
    #endregion

    #region Const
    /// <summary>
    /// Client method name under which the whole play state object is sent.
    /// </summary>
    private const string
        TacticalMovieStateKey = "TacticalMovieState";
    #endregion


    #region Fields
    /// <summary>
    /// Set by SetupClient. PlayMovie throws while it is null, other methods fall back to
    /// Guid.Empty, and the marker history loaders read .Value and so need it set.
    /// </summary>
    private Guid? _mapId;
    /// <summary>
    /// The send methods throw while this is null, so SetupClient must run before any call that
    /// sends.
    /// </summary>
    private HubCallerContext? _context;
    /// <summary>
    /// Cancels the running tick loop. PlayMovie replaces it on every start, and PauseMovie and
    /// DisposeAsync cancel it and set it to null.
    /// </summary>
    private CancellationTokenSource? _cts;


    /// <summary>
    /// Fixed wait in milliseconds between ticks in Steps mode.
    /// </summary>
    private const int DelayStepping = 850;
    /// <summary>
    /// Base tick length in milliseconds. In timed modes the wait is this divided by the numeric
    /// speed value, for example 250 ms for a value of 4, while AdvancePlayHead still receives the
    /// full 1000.
    /// </summary>
    private const int DelayTimer = 1000;

    #region SQL Queries

    private const string SQL_GetStartElement = @"with mapState as (
  SELECT *, ROW_NUMBER() OVER (PARTITION BY targetId ORDER BY DateCreated DESC) AS rn
  FROM MapEvent AS m
  where mapid = @mapId
  and DateCreated <= @startFrom
)
SELECT * FROM mapState Where rn = 1 and EventType != 3
order by TargetCategory, TargetId;";

    #endregion

    /// <summary>
    /// number of playhead seek iterations needed to progress real time passage
    /// </summary>
    private int playHeadCounter = 0;

    /// <summary>
    /// Playback State
    /// </summary>
    private TacticalMoviePlayState? _playState = null;

    /// <summary>
    /// Playhead in map events.
    /// </summary>
    List<MapEvent> mapEventsBuffer = [];
    #endregion


    /// <summary>
    /// Playback tick event based on state
    /// </summary>
    /// 
    public Task<Task>? EventTickTask { get; set; }

    #region cTor

    public TacticalMovieViewer(

        ITopicHubContext<TacticalMovieHub> hub,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<MapEvent> mapEventRepo

        )
    {
        this._hub = hub;
        this._dataContextProvider = dataContextProvider;
        this._mapEventRepo = mapEventRepo;

        // A source exists before the first play, so the first PlayMovie cancels this unused one
        // and creates its own.
        _cts = new CancellationTokenSource();
        playHeadCounter = 0;
        mapEventsBuffer = [];
    }

    #endregion

    #region Play Event Sourced events

    /// <summary>
    /// Playback movie
    /// </summary>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    public async Task PlayMovie(
        DateTime? startFrom = null
    )
    {


        // Nothing can be played until OpenTacticalMovie has created the play state.
        if (_playState is null) return;

        if (this._mapId is not Guid mapId) throw new Exception("You must setup the client first");


        // current playing state
        if (_playState is { State: Enums.ETacticalMoviePlayState.Playing }) return;



        // check if start time has changed
        bool shouldSeekBeforePlaying =
            _playState.State is Enums.ETacticalMoviePlayState.Stopped
            or Enums.ETacticalMoviePlayState.Error
            || startFrom is not null;

        // A stopped or failed movie, or an explicit start time, rebuilds the map through
        // SeekMovie, while a paused movie resumes from its playhead without a reset. SeekMovie
        // calls PlayMovie again only when it finds Playing, which was ruled out above.
        if (shouldSeekBeforePlaying)
        {
            // seek movie to start time
            await SeekMovie(startFrom ?? _playState.StartTime);
        }


        // kill current playback event tick first
        if (_cts is not null)
        {
            // Cancels the previous loop, which exits at its next delay or loop check instead of
            // advancing the same playhead next to the new loop.
            await _cts.CancelAsync();

            _cts = null;
        }

        if (_cts is null) _cts = new CancellationTokenSource();


        // switch play state
        _playState.State = Enums.ETacticalMoviePlayState.Playing;


        // fire event tick to send all map update events
        var token = _cts.Token;
        // StartNew with an async lambda returns a Task<Task> whose outer task completes at the
        // lambda's first pending await, so EventTickTask does not track the end of the loop. The
        // token is copied first, so later replacement of _cts does not affect this loop.
        EventTickTask = Task.Factory.StartNew(async () =>
        {
            // Cancellation makes Task.Delay throw; the empty catch lets the loop end quietly when
            // that happens.
            try
            {
                // The loop also stops once PauseMovie or the end of the stream moves the state
                // away from Playing.
                while (_playState.State == Enums.ETacticalMoviePlayState.Playing
                      && !token.IsCancellationRequested)
                {
                    // play back
                    if (_playState.Speed == ETacticalMovieSpeed.Steps)
                    {
                        await Task.Delay(DelayStepping, token);

                        // The tick is not awaited, so the next wait starts at once and a slow tick
                        // can overlap the following one.
                        _ = OnMovieTick(false, true);
                    }
                    else
                    {
                        // calculate delay based on current movie playback speed setting
                        int delayTick = DelayTimer / (int)_playState.Speed;
                        await Task.Delay(delayTick, token);

                        // Receives the full base tick whatever the speed, after the shortened wait
                        // above.
                        _playState.AdvancePlayHead(DelayTimer, true);

                        _ = OnMovieTick(false, true);
                    }
                }
            }
            catch
            {
            }
        }, token);


        // sync play state with ui
        await SendTacticalMovieState();
    }



    /// <summary>
    /// Complete one playback event loop tick by sending movie event command
    /// </summary>
    /// <returns></returns>
    private async Task OnMovieTick(
        bool ignoreIsMoviePlaying = false,
        bool playbackDirectionForward = true
    )
    {
        // Step controls pass ignoreIsMoviePlaying so a paused movie can still be stepped; ticks
        // from the loop are dropped once the state is no longer Playing.
        if (_playState is null || (!ignoreIsMoviePlaying && _playState.State != Enums.ETacticalMoviePlayState.Playing))
        {
            return;
        }

        try
        {
            List<MapEvent> events = [];

            if (_playState.Speed == ETacticalMovieSpeed.Steps)
            {
                // Ends the stream when the playhead is already past the last index, for example
                // Count 5 with PlayHeadStep 5.
                if (mapEventsBuffer.Count <= _playState.PlayHeadStep)
                {
                    // send ended event
                    await OnEndOfStreamReached();
                    return;
                }

                if (_playState.PlayHeadStep < 0 && !playbackDirectionForward)
                {
                    // When stepping back, a playhead below 0 is moved to the end of the buffer, so
                    // the step lands on the last event.
                    _playState.PlayHeadStep = mapEventsBuffer.Count;
                }

                if (!playbackDirectionForward)
                {
                    // Stepping back from the first event rebuilds the map at that event's time and
                    // leaves the playhead where SetupInitialMovieState places it.
                    if (_playState.PlayHeadStep - 1 < 0)
                    {
                        await SetupInitialMovieState(mapEventsBuffer[0].DateCreated, this._mapId ?? Guid.Empty);
                        return;
                    }

                    // move playhead one event back and rebuild the map state at that event
                    _playState.PlayHeadStep--;
                    // SetupInitialMovieState then overwrites PlayHeadStep with the buffer index of
                    // the newest row its query returns, which can differ from the value just
                    // decremented.
                    await SetupInitialMovieState(mapEventsBuffer[_playState.PlayHeadStep].DateCreated, this._mapId ?? Guid.Empty);
                    return;
                }

                // A forward step with no later event ends the stream, for example Count 5 with
                // PlayHeadStep 4.
                if (_playState.PlayHeadStep + 1 >= mapEventsBuffer.Count)
                {
                    // send ended event
                    await OnEndOfStreamReached();
                    return;
                }

                // move playhead one event forward
                var item = mapEventsBuffer[++_playState.PlayHeadStep];
                // Play time follows the stepped event, so timed playback and seeks work from the
                // event reached by stepping.
                _playState.CurrentPlayTime = item.DateCreated;
                events.Add(item);
            }
            else
            {
                // query buffered events
                DateTime? currentTime = _playState.CurrentPlayTime is DateTime playTime
                    ? playTime.AddTicks(-(playTime.Ticks % TimeSpan.TicksPerSecond))
                    : null;

                // currentTime is the play time cut to whole seconds, so 12:00:05.700 becomes
                // 12:00:05. EndTime was cut the same way in OpenTacticalMovie. A null play time
                // makes this comparison false and falls through.
                if (currentTime >= _playState.EndTime)
                {
                    // send last event, then ended event
                    if (mapEventsBuffer.Count > 0)
                    {
                        // Sends the buffered events not yet sent, or re-sends the last one when all
                        // were sent, so the final state is shown even if the last tick skipped past it.
                        await SendMapUpdated(ToMapEventContract(mapEventsBuffer.Skip(Math.Min(_playState.PlayHeadStep + 1, mapEventsBuffer.Count - 1))));
                    }
                    await OnEndOfStreamReached();
                    return;
                }

                var buffer = mapEventsBuffer;
                var nextEventIdx = _playState.PlayHeadStep + 1;

                // The buffer is sorted by DateCreated, so the scan stops at the first later event.
                // For example, with the playhead at 2, indexes 3, 4 and 5 at :04, :05 and :07, and
                // currentTime :05, it collects 3 and 4 and moves the playhead to 4.
                while (nextEventIdx < buffer.Count &&
                       buffer[nextEventIdx].DateCreated <= currentTime)
                {
                    events.Add(buffer[nextEventIdx]);

                    nextEventIdx++;
                }

                // push playhead and track progress
                _playState.PlayHeadStep = nextEventIdx - 1;
            }


            // send update event object
            if (events.Count == 0 && _playState.CurrentPlayTime is DateTime time)
            {
                // A tick with no events still sends a StreamTick carrying the play time, so the
                // client receives the current time between recorded events.
                events.Add(new MapEvent() { TargetCategory = MapEventCategory.Map, EventType = MapEventType.StreamTick, MapId = this._mapId ?? Guid.Empty, DateCreated = time });
            }

            if (events.Count > 0)
            {
                var dto = ToMapEventContract(events.OrderBy(n => n.DateCreated));

                // The send starts without being awaited, so this tick completes before delivery
                // and a failed send does not reach the catch below.
                _ = SendMapUpdated(
                    dto
                    );
            }
        }
        catch (Exception)
        {
            // Any failure while the tick is built, such as an unknown TargetCategory, leaves the
            // movie in Error, which the next PlayMovie treats as needing a seek.
            await PauseMovie(ETacticalMoviePlayState.Error);
        }
    }

    private async Task OnEndOfStreamReached()
    {
        if (_playState is null) return;

        // With auto replay the movie is stopped and restarted at StartTime. PlayMovie sees Stopped
        // and an explicit time, seeks, and starts a new loop, while the Stopped pause has
        // cancelled the loop that reached the end.
        if (_playState?.AutoReplay ?? false)
        {
            await PauseMovie(Enums.ETacticalMoviePlayState.Stopped);
            await PlayMovie(_playState.StartTime);
        }
        else
        {
            await PauseMovie(Enums.ETacticalMoviePlayState.Stopped);
        }
    }

    /// <summary>
    /// Prepare map state with curtain events
    /// States captured by the query:
    /// 
    /// Last map event per target up to the start time, skipping targets whose last event is a deletion.
    /// </summary>
    /// <param name="startFrom"></param>
    /// <param name="mapId"></param>
    /// <returns></returns>
    private async Task SetupInitialMovieState(DateTimeOffset? startFrom, Guid mapId)
    {
        if (_playState is null) return;


        // A null start time falls back to the movie's start.
        startFrom ??= new DateTimeOffset(_playState.StartTime);


        // dispatch initial state update events
        var del = new MapEventStreaming()
        {
            MapId = mapId,
            EventType = MapEventType.ResetStream,
            DateCreated = startFrom.Value.UtcDateTime
        };
        var delDto = new MapEventDto(del);
        var delDtoContract = delDto.ToMapEventContract();

        // The ResetStream event is sent on its own here and again at the head of the full state
        // below.
        await SendMapUpdated(
            [
            delDtoContract
            ]
        );

        object?[] sqlParams =
        [
            new SqlParameter("mapId", mapId),
            new SqlParameter("startFrom", startFrom.Value.UtcDateTime)
        ];

        var dbContext = _dataContextProvider.Get();
        try
        {
            var initialStateQuery = dbContext
                .Database
                .SqlQueryRaw<MapEventStreaming>(SQL_GetStartElement, sqlParams);

            // Only these query rows, not the marker rows, are used later to place the playhead.
            List<MapEventStreaming> initialState = await initialStateQuery.ToListAsync();



            // Only MapEventStreaming rows that are also MapEvent instances pass OfType. Marker
            // history events are built in memory and are not in the MapEvent table, so they are
            // restored from the buffer below.
            var initialStateUpdates = ToMapEventContract(initialState.OfType<MapEvent>().ToArray()).ToList();
            // The buffer is sorted by DateCreated and GroupBy keeps that order inside each group,
            // so Last is each target's newest marker event up to the start time.
            var markerState = mapEventsBuffer
                .Where(n => n.TargetCategory is MapEventCategory.MapResource or MapEventCategory.MapVictim or MapEventCategory.MapOrganogramArea
                    && n.DateCreated <= startFrom.Value.UtcDateTime)
                .GroupBy(n => n.TargetId)
                .Select(g => g.Last())
                .Where(n => n.EventType != MapEventType.Remove);
            initialStateUpdates.AddRange(ToMapEventContract(markerState));

            // Final send order: reset, database rows, marker rows, then an Update stamped with the
            // start time.
            initialStateUpdates.Insert(0, delDtoContract);
            // add movie state update with initial time stamp
            var updTime = new MapEventStreaming()
            {
                MapId = mapId,
                EventType = MapEventType.Update,
                DateCreated = startFrom.Value.UtcDateTime
            };
            initialStateUpdates.Add(new MapEventDto(updTime).ToMapEventContract());

            await SendMapUpdated(initialStateUpdates);



            var prevEvents = initialState.OrderBy(n => n.DateCreated);
            var prevEvent = prevEvents.LastOrDefault();

            // The newest database row by DateCreated is looked up by Id in the buffer.
            var playHead = prevEvent is not null ? mapEventsBuffer.FindIndex(n => n.Id == prevEvent.Id) : -1;
            // PlayHeadStep is the buffer index of the latest event already shown. -1, also returned
            // by FindIndex when the id is not in the buffer, means playback continues from the
            // first buffered event.
            _playState.PlayHeadStep = playHead;


        }
        finally
        {
            if (dbContext is not null) await dbContext.DisposeAsync();
        }

    }
    /// <summary>
    /// Converts each event through the DTO type of its TargetCategory. The Select is lazy, so an
    /// unknown category throws SwitchExpressionException only when the result is enumerated, inside
    /// whichever send or ToList uses it.
    /// </summary>
    private static IEnumerable<BaseMapEventContract> ToMapEventContract(IEnumerable<MapEvent> item)
    {
        #region create typed initial state dtos to transfer to client
        return item.Select(n =>
        {
            BaseMapEventContract evContract = default;

            switch (n.TargetCategory)
            {

                // vehicles
                case MapEventCategory.MapResource:
                    evContract = new MapResourceEventDto(n).ToMapEventContract();
                    break;
                case MapEventCategory.MapVictim:
                    evContract = new MapVictimEventDto(n).ToMapEventContract();
                    break;
                case MapEventCategory.MapOrganogramArea:
                    evContract = new MapOrganogramAreaEventDto(n).ToMapEventContract();
                    break;

                // elements and layers
                case MapEventCategory.MapElement:
                    evContract = new MapElementEventDto(n).ToMapEventContract();
                    break;
                case MapEventCategory.MapLinkedMap:
                    evContract = new MapLinkedMapEventDto(n).ToMapEventContract();
                    break;
                case MapEventCategory.MapLayer:
                    evContract = new MapLayerEventDto(n).ToMapEventContract();
                    break;


                // general map event with everything else.
                case MapEventCategory.Map:
                    evContract = new MapEventDto(n).ToMapEventContract();
                    break;

                default:
                    throw new System.Runtime.CompilerServices.SwitchExpressionException(n.TargetCategory);

            }

            return evContract;

        });
        #endregion
    }

    #endregion
    #region signalR Frontend Communication

    /// <summary>
    /// Sends the events under "mapUpdated" together with the map id. Throws when SetupClient has
    /// not stored a context.
    /// </summary>
    public async Task SendMapUpdated(IEnumerable<BaseMapEventContract> events)
    {
        var uid = _context?.UserIdentifier ?? throw new Exception("You must setup the client first");
        await _hub.Clients.User(uid).SendAsync("mapUpdated", this._mapId,
        events
        );
    }

    /// <summary>
    /// Sends the whole play state object to the client so its controls match the server state.
    /// </summary>
    public async Task SendTacticalMovieState()
    {
        var uid = _context?.UserIdentifier ?? throw new Exception("You must setup the client first");
        await _hub.Clients.User(uid).SendAsync(TacticalMovieStateKey, this._playState);
    }

    /// <summary>
    /// Ties the instance to one caller context. A repeat call with the same context only changes
    /// the map id, and a different context throws. The first call adds this viewer to
    /// context.Items, and Add throws if that key already exists.
    /// </summary>
    public void SetupClient(HubCallerContext context, Guid mapId)
    {
        if (this._context is not null && context != this._context) throw new Exception("Client already setup for a different context");

        this._mapId = mapId;

        if (this._context is not null) return;

        this._context = context;
        context.Items.Add(nameof(TacticalMovieViewer), this);
    }

    #endregion

    #region Generic methods
    /// <summary>
    /// Returns the text of the enum member's DescriptionAttribute, or the member name when it has
    /// none.
    /// </summary>
    private string GetFMSEnumDescription(FMSResourceStatusEnum value)
    {
        System.Reflection.FieldInfo? fi = value.GetType().GetField(value.ToString());
        DescriptionAttribute? attr =
                       Attribute.GetCustomAttribute(fi!, typeof(DescriptionAttribute)) as DescriptionAttribute;
        string? returnString = attr?.Description;
        if (returnString == null)
        {
            returnString = value.ToString();
        }
        return returnString;
    }
    #endregion

    #region Resource Historical Markers

    /// <summary>
    /// Builds the JSON payload for a resource marker event. It reads MissionResource and its
    /// Symbol, which GetMissionResourceHistory loads with Include. A missing FMS status becomes an
    /// empty string.
    /// </summary>
    private string GetResurceMapEventJsonData(MissionResourceMarkerHistory resourceHistory)
    {


        var obj = new JsonObject
        {
            ["symbolRendererEnum"] = (int)resourceHistory.MissionResource.Symbol.SymbolRenderer,
            ["symbolId"] = resourceHistory.MissionResource.SymbolId.ToString(),
            ["id"] = resourceHistory.Id.ToString(),
            ["name"] = resourceHistory.Name,
            ["fmsStatusEnum"] = resourceHistory.MissionResource.InMissionFMSStatusEnum.HasValue ? GetFMSEnumDescription(resourceHistory.MissionResource.InMissionFMSStatusEnum.Value) : "",
            ["resourceId"] = resourceHistory.MissionResourceId.ToString(),
            ["mapLongitude"] = resourceHistory.MapLongitude,
            ["mapLatitude"] = resourceHistory.MapLatitude,
            ["mapAddress"] = resourceHistory.MapAddress,
            ["markerRotationAngle"] = resourceHistory.MarkerRotationAngle,
        };
        return obj.ToJsonString();
    }
    /// <summary>
    /// Turns every marker history row of the mission's resources into a MapEvent for this map:
    /// visible rows become Update and hidden rows become Remove. The row's Id and timestamps are
    /// kept, so these events sort and are matched by Id like stored events.
    /// </summary>
    private async Task<List<MapEvent>> GetMissionResourceHistory(Guid missioneId)
    {
        List<MapEvent> result = [];

        var dbContext = _dataContextProvider.Get();
        try
        {



            var resourceMarkerHistoryRows =
               await dbContext.MissionResourceMarkerHistory.Include(x => x.MissionResource)
                     .ThenInclude(x => x.Symbol)
                     .Where(x => x.MissionResource.MissionId == missioneId)
                     .ToListAsync();

            foreach (var historyRow in resourceMarkerHistoryRows)
            {
                var mapEvent = new MapEvent();
                mapEvent.MapId = this._mapId.Value;
                mapEvent.TargetId = historyRow.MissionResourceId;
                mapEvent.TargetCategory = MapEventCategory.MapResource;
                mapEvent.EventType = historyRow.IsVisibleOnMap ? MapEventType.Update : MapEventType.Remove;
                mapEvent.JsonData = GetResurceMapEventJsonData(historyRow);


                mapEvent.Id = historyRow.Id;
                mapEvent.DateCreated = historyRow.DateCreated;
                mapEvent.DateModified = historyRow.DateModified;
                mapEvent.DateInsertedInDatabase = historyRow.DateInsertedInDatabase;
                mapEvent.DateUpdatedInDatabase = historyRow.DateUpdatedInDatabase;

                result.Add(mapEvent);
            }
            return result;
        }
        finally
        {
            if (dbContext is not null) await dbContext.DisposeAsync();
        }

    }
    #endregion

    #region Victim Historical Markers

    /// <summary>
    /// Builds the JSON payload for a victim marker event from the row and its loaded Victim; the
    /// rotation angle is written under both "angle" and "markerRotationAngle".
    /// </summary>
    private string GetVictimMapEventJsonData(VictimMarkerHistory victimMarkerHistory)
    {


        var obj = new JsonObject
        {
            ["victimId"] = victimMarkerHistory.VictimId,
            ["angle"] = victimMarkerHistory.MarkerRotationAngle,
            ["firstName"] = victimMarkerHistory.FirstName,
            ["lastName"] = victimMarkerHistory.LastName,
            ["links"] = victimMarkerHistory.MapLinks,
            ["mapAddress"] = victimMarkerHistory.MapAddress,
            ["mapLatitude"] = victimMarkerHistory.MapLatitude,
            ["mapLongitude"] = victimMarkerHistory.MapLongitude,
            ["markerRotationAngle"] = victimMarkerHistory.MarkerRotationAngle,
            ["number"] = victimMarkerHistory.Victim.Number,
            ["numberPrefix"] = victimMarkerHistory.NumberPrefix,
            ["triageEnum"] = (int)victimMarkerHistory.TriageEnum,
            ["telemetryId"] = victimMarkerHistory.Victim.TelemetryId,
            ["siteId"] = victimMarkerHistory.Victim.SiteId,
            ["missionId"] = victimMarkerHistory.Victim.MissionId
        };
        return obj.ToJsonString();
    }
    /// <summary>
    /// Same conversion as for resources, applied to victim marker history rows of the mission, with
    /// VictimId as the target.
    /// </summary>
    private async Task<List<MapEvent>> GetMissionVictimHistory(Guid missioneId)
    {

        List<MapEvent> result = [];

        var dbContext = _dataContextProvider.Get();
        try
        {
            var victimMarkerHistoryRows =
                await dbContext.VictimMarkerHistory.Include(x => x.Victim)
                      .Where(x => x.Victim.MissionId == missioneId)
                      .ToListAsync();

            foreach (var historyRow in victimMarkerHistoryRows)
            {
                var mapEvent = new MapEvent();
                mapEvent.MapId = this._mapId.Value;
                mapEvent.TargetId = historyRow.VictimId;
                mapEvent.TargetCategory = MapEventCategory.MapVictim;
                mapEvent.EventType = historyRow.IsVisibleOnMap ? MapEventType.Update : MapEventType.Remove;
                mapEvent.JsonData = GetVictimMapEventJsonData(historyRow);


                mapEvent.Id = historyRow.Id;
                mapEvent.DateCreated = historyRow.DateCreated;
                mapEvent.DateModified = historyRow.DateModified;
                mapEvent.DateInsertedInDatabase = historyRow.DateInsertedInDatabase;
                mapEvent.DateUpdatedInDatabase = historyRow.DateUpdatedInDatabase;

                result.Add(mapEvent);
            }
            return result;
        }
        finally
        {
            if (dbContext is not null) await dbContext.DisposeAsync();
        }
    }
    #endregion

    #region Organogram Area Historical Markers

    /// <summary>
    /// Builds the JSON payload for an organogram area marker event; it needs OrganogramArea and its
    /// Symbol loaded.
    /// </summary>
    private string GetOrganogramMapEventJsonData(OrganogramAreaMarkerHistory organogramHistory)
    {
        var obj = new JsonObject
        {
            ["symbolRendererEnum"] = (int)organogramHistory.OrganogramArea.Symbol.SymbolRenderer,
            ["symbolId"] = organogramHistory.OrganogramArea.SymbolId.ToString(),
            ["id"] = organogramHistory.Id.ToString(),
            ["organogramAreaId"] = organogramHistory.OrganogramAreaId.ToString(),
            ["mapLongitude"] = organogramHistory.MapLongitude,
            ["mapLatitude"] = organogramHistory.MapLatitude,
            ["symbolLabel"] = organogramHistory.SymbolLabel,
            ["markerRotationAngle"] = organogramHistory.MarkerRotationAngle,
        };
        return obj.ToJsonString();
    }
    /// <summary>
    /// Same conversion applied to organogram area marker history rows of the mission, with
    /// OrganogramAreaId as the target.
    /// </summary>
    private async Task<List<MapEvent>> GetOrganogramHistory(Guid missioneId)
    {
        List<MapEvent> result = [];

        var dbContext = _dataContextProvider.Get();
        try
        {
            var organogramHistoryMarkerHistoryRows =
                await dbContext.OrganogramAreaMarkerHistory.Include(x => x.OrganogramArea)
                      .ThenInclude(x => x.Symbol)
                      .Where(x => x.OrganogramArea.MissionId == missioneId)
                      .ToListAsync();

            foreach (var historyRow in organogramHistoryMarkerHistoryRows)
            {
                var mapEvent = new MapEvent();
                mapEvent.MapId = this._mapId.Value;
                mapEvent.TargetId = historyRow.OrganogramAreaId;
                mapEvent.TargetCategory = MapEventCategory.MapOrganogramArea;
                mapEvent.EventType = historyRow.IsVisibleOnMap ? MapEventType.Update : MapEventType.Remove;
                mapEvent.JsonData = GetOrganogramMapEventJsonData(historyRow);

                mapEvent.Id = historyRow.Id;
                mapEvent.DateCreated = historyRow.DateCreated;
                mapEvent.DateModified = historyRow.DateModified;
                mapEvent.DateInsertedInDatabase = historyRow.DateInsertedInDatabase;
                mapEvent.DateUpdatedInDatabase = historyRow.DateUpdatedInDatabase;

                result.Add(mapEvent);
            }
            return result;
        }
        finally
        {
            if (dbContext is not null) await dbContext.DisposeAsync();
        }
    }
    #endregion

    #region Play Control Interface
    /// <summary>
    /// Loads and sorts the playback buffer, derives the start and end times, and replaces the play
    /// state, which starts out with the default State and Speed of TacticalMoviePlayState.
    /// </summary>
    public async Task OpenTacticalMovie()
    {
        var dbContext = this._dataContextProvider.Get();
        try
        {

        // Calculate min and max dates to determine position in  the event timeline and the total event time range
        var evs = 
            await this._mapEventRepo.GetAll().Where(n => n.MapId == this._mapId).ToListAsync();


        // The loaded list becomes the buffer itself, and the marker history is appended to it.
        this.mapEventsBuffer = evs;



        // find information to retrieve the mission id
        var map = 
                 await dbContext.Maps.FirstOrDefaultAsync(x => x.Id == this._mapId);

        // A missing map yields Guid.Empty, which skips the marker history.
        var missioneId = map?.MissionId ?? Guid.Empty;



        // Resources
        if (missioneId != Guid.Empty)
        {
            mapEventsBuffer.AddRange(await GetMissionResourceHistory(missioneId));

            // Victims
            mapEventsBuffer.AddRange(await GetMissionVictimHistory(missioneId));

            // Organogram areas
            mapEventsBuffer.AddRange(await GetOrganogramHistory(missioneId));
        }



        // Order by DateCreated after injecting "Marker historical events"
        mapEventsBuffer =
            [.. mapEventsBuffer.OrderBy(x => x.DateCreated)];


        var firstEvent = mapEventsBuffer.FirstOrDefault();
        var lastEvent = mapEventsBuffer.LastOrDefault();


        // Start and end come from the first and last sorted events and are cut to whole seconds,
        // so 08:15:42.613 becomes 08:15:42. An empty buffer uses the current time for both.
        // SpecifyKind only labels the value as UTC and does not convert it.
        DateTime movieStartTime = DateTime.SpecifyKind(firstEvent?.DateCreated ?? DateTimeOffset.UtcNow.DateTime, DateTimeKind.Utc);
        movieStartTime = movieStartTime
     .AddTicks(-(movieStartTime.Ticks % TimeSpan.TicksPerSecond));

        DateTime movieEndTime = DateTime.SpecifyKind(lastEvent?.DateCreated ?? DateTimeOffset.UtcNow.DateTime, DateTimeKind.Utc);
        movieEndTime = movieEndTime
     .AddTicks(-(movieEndTime.Ticks % TimeSpan.TicksPerSecond));

        // specify all times to utc
        mapEventsBuffer.ForEach(n => n.DateCreated = DateTime.SpecifyKind(n.DateCreated, DateTimeKind.Utc));


        // setup state and send to client
        _playState = new TacticalMoviePlayState(movieStartTime, movieEndTime)
        {
            CurrentPlayTime = movieStartTime
        };


        await SendTacticalMovieState();
        }
        finally
        {
            if (dbContext is not null) await dbContext.DisposeAsync();
        }
    }

    /// <summary>
    /// Only cancels and releases the tick loop; the buffer and play state stay on the instance.
    /// </summary>
    public async Task CloseTacticalMovie()
    {
        await this.DisposeAsync();
    }

    /// <summary>
    /// Pause movie and setting a pause state
    /// </summary>
    /// <param name="newState"></param>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    public async Task PauseMovie(
        Enums.ETacticalMoviePlayState newState =
        Enums.ETacticalMoviePlayState.Paused
        )
    {
        if (_playState is null) return;

        if (newState == Enums.ETacticalMoviePlayState.Playing) throw new Exception("Cannot pause to playing state");

        // Cancelling ends the tick loop but keeps the playhead and play time, so resuming from
        // Paused continues where playback stopped.
        if (_cts is not null)
        {
            await _cts.CancelAsync();
            _cts = null;
        }

        this._playState.State = newState;
        await SendTacticalMovieState();
    }

    /// <summary>
    /// Resume movie from last state
    /// </summary>
    /// <returns></returns>
    public async Task ResumeMovie()
    {
        // PlayMovie without a start time seeks only from Stopped or Error; a paused movie just
        // continues.
        if (_playState is null) return;

        await PlayMovie();
    }

    /// <summary>
    /// Configure movie playback settings
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="autoReplay"></param>
    public async void Configure(ETacticalMovieSpeed speed, bool autoReplay)
    {
        if (_playState is null) return;

        // The running loop reads Speed on every pass, so a change takes effect on its next
        // iteration. Switching between Steps and timed modes keeps the current PlayHeadStep.
        _playState.Speed = speed;
        _playState.AutoReplay = autoReplay;

        try
        {
            await SendTacticalMovieState();
        }
        catch (Exception)
        {
            // The settings are kept and reach the client with the next state send.
        }
    }

    #endregion

    /// <summary>
    /// Cancels the loop and disposes the token source and the outer tick task; any exception is
    /// caught here.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        try
        {
            if (_cts is not null)
            {
                await _cts.CancelAsync();
                await DisposeResourceAsync(_cts);
                _cts = null;
            }

            if (EventTickTask is not null)
            {
                await DisposeResourceAsync(EventTickTask);

                EventTickTask = null;
            }
        }
        catch (Exception e )
        {

        }

    }

    /// <summary>
    /// Uses DisposeAsync when the object offers it and Dispose otherwise, and catches any
    /// exception.
    /// </summary>
    internal static async ValueTask DisposeResourceAsync(IDisposable resource)
    {
        try
        {
            if (resource is IAsyncDisposable asyncResource)
                await asyncResource.DisposeAsync();
            else
                resource.Dispose();
        }
        catch (Exception e)
        {

        }
    }

    public async Task SeekMovie(DateTime? startTime)
    {
        if (_playState is null) return;

        startTime ??= _playState.StartTime;


        // store state to resume streaming in case of a playing state
        var playState = _playState.State;


        // ensure limits
        if (startTime < this._playState.StartTime)
        {
            startTime = _playState.StartTime;
        }
        // Times before the start move to the start. A time in the last second before EndTime or
        // later also goes back to the start, so with EndTime 10:00:00 a seek to 09:59:59.5 goes to
        // StartTime.
        if (startTime >= this._playState.EndTime.AddSeconds(-1))
        {
            startTime = _playState.StartTime;
        }



        // set stream start time
        this._playState.CurrentPlayTime = startTime;


        // restart movie playback according to last playback state and initial start time
        await PauseMovie(Enums.ETacticalMoviePlayState.Stopped);



        // The Stopped pause before this has cancelled any tick loop, so no loop keeps ticking
        // through the rebuild. The rebuild also resets PlayHeadStep.
        await SetupInitialMovieState(startTime, this._mapId ?? Guid.Empty);


        // Paused rather than Stopped, so the PlayMovie below does not seek a second time.
        this._playState.State = Enums.ETacticalMoviePlayState.Paused;

        if (playState == Enums.ETacticalMoviePlayState.Playing)
        {
            await PlayMovie();
        }
    }

    /// <summary>
    /// Works only in Steps mode. From Stopped or Error the map is first rebuilt at StartTime and
    /// set to Paused, and the step then moves on from that state.
    /// </summary>
    public async Task StepForward()
    {
        if (_playState is null) return;


        if (_playState.Speed != ETacticalMovieSpeed.Steps)
        {
            return;
        }

        if (_playState.State is Enums.ETacticalMoviePlayState.Stopped
            or Enums.ETacticalMoviePlayState.Error)
        {
            var startTime = _playState.StartTime;
            await SetupInitialMovieState(startTime, this._mapId ?? Guid.Empty);

            _playState.State = ETacticalMoviePlayState.Paused;
            await SendTacticalMovieState();
        }


        // ignoreIsMoviePlaying lets the step run while the movie is paused.
        await OnMovieTick(true, true);
    }

    /// <summary>
    /// Works only in Steps mode. From Stopped or Error the map is first rebuilt at EndTime, so
    /// stepping back starts from the end of the movie.
    /// </summary>
    public async Task StepBackward()
    {
        if (_playState is null) return;


        if (_playState.Speed != ETacticalMovieSpeed.Steps)
        {
            return;
        }

        if (_playState.State is Enums.ETacticalMoviePlayState.Stopped
            or Enums.ETacticalMoviePlayState.Error)
        {
            var startTime = _playState.EndTime;
             await SetupInitialMovieState(startTime, this._mapId ?? Guid.Empty);

            _playState.State = ETacticalMoviePlayState.Paused;
            await SendTacticalMovieState();
        }


        await OnMovieTick(true, false);
    }
}
