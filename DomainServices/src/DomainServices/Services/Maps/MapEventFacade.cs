/*
 * Serves as the entry point for recording map events and reading back the latest stored ones. Each
 * AddEventAsync overload opens a shared data context scope, rejects a null contract and checks the
 * edit permission that fits the contract type. It then calls AddEventInternal, which checks the
 * map's write-access status, picks an event-adding strategy from the map's streaming mode and lets
 * that strategy store the event. Element events flagged IsSymbolFromBraneMexLive skip the
 * permission check and are instead copied to every map of every mission opened in an active user
 * session. The GetLast methods check permissions and, except for the plain layer read, the
 * write-access status, then query the state facade.
 */
using MiviZo.Infrastructure.UserSession.Models;

namespace DomainServices.Services.Maps;

using global::Common.Enums;
using global::Common.Enums.EntityEnums;

using DomainModel;

using global::Common.Exceptions;

using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.Internal.EventAdding;
using DomainServices.Interfaces.Maps.State;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;


using Framework.Exceptions;

using System.Threading.Tasks;

/// <summary>
/// The Map facade.
/// </summary>
internal class MapEventFacade : IMapEventFacade
{
    /// <summary>
    /// The map write access manager.
    /// </summary>
    private readonly IMapWriteAccessManager mapWriteAccessManager;

    /// <summary>
    /// The map state facade.
    /// </summary>
    private readonly IMapStateFacade mapStateFacade;

    /// <summary>
    /// The map subservice.
    /// </summary>
    private readonly IMapSubservice mapSubservice;

    /// <summary>
    /// The user map permissions service.
    /// </summary>
    private readonly IUserMapPermissionsService userMapPermissionsService;

    /// <summary>
    /// The event adding strategy factory.
    /// </summary>
    private readonly IEventAddingStrategyFactory eventAddingStrategyFactory;

    /// <summary>
    /// The map resource layer validation subservice.
    /// </summary>
    private readonly IMapResourceLayerValidationSubservice mapResourceLayerValidationSubservice;

    /// <summary>
    /// The map resource layer configuration subservice.
    /// </summary>
    private readonly IMapResourceLayerConfigurationSubservice mapResourceLayerConfigurationSubservice;

    /// <summary>
    /// The data context provider.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    /// <summary>
    /// The user session manager.
    /// </summary>
    private readonly IUserSessionManager userSessionManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="MapEventFacade"/> class.
    /// </summary>
    /// <param name="dataContextProvider">The data context provider.</param>
    /// <param name="mapWriteAccessManager">The map write access manager.</param>
    /// <param name="mapStateFacade">The map state facade.</param>
    /// <param name="mapSubservice">The map subservice.</param>
    /// <param name="userMapPermissionsService">The user map permissions service.</param>
    /// <param name="eventAddingStrategyFactory">The event adding strategy factory.</param>
    /// <param name="mapResourceLayerValidationSubservice">The map resource layer validation subservice.</param>
    /// <param name="mapResourceLayerConfigurationSubservice">The map resource layer configuration subservice.</param>
    /// <param name="userSessionManager">The user session manager.</param>
    public MapEventFacade(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IMapWriteAccessManager mapWriteAccessManager,
                          IMapStateFacade mapStateFacade,
                          IMapSubservice mapSubservice,
                          IUserMapPermissionsService userMapPermissionsService,
                          IEventAddingStrategyFactory eventAddingStrategyFactory,
                          IMapResourceLayerValidationSubservice mapResourceLayerValidationSubservice,
                          IMapResourceLayerConfigurationSubservice mapResourceLayerConfigurationSubservice,
                          IUserSessionManager userSessionManager)
    {
        this.mapWriteAccessManager = mapWriteAccessManager;
        this.mapStateFacade = mapStateFacade;
        this.mapSubservice = mapSubservice;
        this.userMapPermissionsService = userMapPermissionsService;
        this.eventAddingStrategyFactory = eventAddingStrategyFactory;
        this.mapResourceLayerValidationSubservice = mapResourceLayerValidationSubservice;
        this.mapResourceLayerConfigurationSubservice = mapResourceLayerConfigurationSubservice;
        this.dataContextProvider = dataContextProvider;
        this.userSessionManager = userSessionManager;
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> AddEventAsync(MapEventContract contract)
    {
        // The scope is declared before the null check, so it is disposed by the using declaration
        // even when the method throws.
        using var dataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // For plain map events, the map-level edit permission is checked, with true as the second
        // argument.
        if (!await this.userMapPermissionsService.CanEditMapAsync(contract.MapId, true))
        {
            throw new ForbiddenOperationException();
        }

        // Write-access checking and strategy selection happen inside AddEventInternal, after the
        // permission check has passed.
        return await this.AddEventInternal(contract);
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> AddEventAsync(MapElementEventContract contract)
    {
        using var dataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Flagged symbols return here before CanEditMapElementsAsync is reached, so no per-map
        // permission is checked for them.
        if (contract.IsSymbolFromBraneMexLive)
        {
            return await this.AddEventInternalBraneMexLive(contract);
        }

        // Element and linked-map events share the element-edit permission, whereas layer events
        // use the layer-edit permission.
        if (!await this.userMapPermissionsService.CanEditMapElementsAsync(contract.MapId))
        {
            throw new ForbiddenOperationException();
        }

        return await this.AddEventInternal(contract);
    }

    /// <summary>
    /// Stores a batch of element events with no permission or write-access check. The streaming
    /// mode, and with it the strategy, is looked up again for each contract, so one batch can mix
    /// maps that use different modes.
    /// </summary>
    public async Task<OperationResultContract> AddSimulationEventAsync(List<MapElementEventContract> contracts)
    {
        // Starts as true, so an empty list returns a successful result.
        bool result = true;
        using var dataContextScope = this.dataContextProvider.CreateSharedDataContextScope();
        foreach (var contract in contracts)
        {
            var mapStreamingMode = await this.mapSubservice.GetStreamingModeAsync(contract.MapId);
            IEventAddingStrategy eventAddingStrategy = this.eventAddingStrategyFactory.Create(mapStreamingMode);
            // Each iteration overwrites result, so the returned flag is the outcome of the last
            // contract in the list.
            result = eventAddingStrategy.TryAddEvent(contract);
        }
        return new OperationResultContract (result);
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> AddEventAsync(MapLayerEventContract contract)
    {
        using var dataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Layer events require the layer-edit permission rather than the element-edit permission.
        if (!await this.userMapPermissionsService.CanEditMapLayersAsync(contract.MapId))
        {
            throw new ForbiddenOperationException();
        }

        return await this.AddEventInternal(contract);
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> AddEventAsync(MapResourceLayerEventContract contract)
    {
        using var dataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        if (!await this.userMapPermissionsService.CanEditMapLayersAsync(contract.MapId))
        {
            throw new ForbiddenOperationException();
        }

        // Validation runs before any state lookup; an invalid payload returns a failed result with
        // a message instead of throwing.
        if (!this.mapResourceLayerValidationSubservice.IsValid(contract))
        {
            return new OperationResultContract(false, "Invalid JSON event data.");
        }

        // The map id is passed both as the map and as the client id, so a resource layer is
        // tracked as the layer whose client id equals its map id.
        var eventDto = await mapStateFacade.GetLastMapLayerEventAsync(contract.MapId, contract.MapId);
        // The caller's EventType is overwritten: with no stored event the contract becomes an Add,
        // and otherwise it becomes an Update. A second submission for the same map is therefore
        // always stored as an Update.
        contract.EventType = eventDto == null ? MapEventType.Add : MapEventType.Update;

        return await this.AddEventInternal(contract);
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> AddEventAsync(MapLinkedMapEventContract contract)
    {
        using var dataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Linked-map events are gated by the element-edit permission.
        if (!await this.userMapPermissionsService.CanEditMapElementsAsync(contract.MapId))
        {
            throw new ForbiddenOperationException();
        }

        return await this.AddEventInternal(contract);
    }

    /// <inheritdoc />
    public async Task<GetLastEventResultContract> GetLastMapElementEventAsync(GetLastMapElementEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // MapId and ClientId are read through .Value, so a contract with either left null throws
        // InvalidOperationException.
        if (!await userMapPermissionsService.CanEditMapElementsAsync(contract.MapId.Value))
        {
            throw new ForbiddenOperationException();
        }

        // The read goes ahead only when the status is exactly AlreadyProcessingOtherRequest; any
        // other status throws ForbiddenOperationException. This is the same gate AddEventInternal
        // applies.
        if (await mapWriteAccessManager.GetWriteAccessStatusAsync(contract.MapId.Value, false) !=
            MapWriteAccessStatus.AlreadyProcessingOtherRequest)
        {
            throw new ForbiddenOperationException();
        }

        // The most recent element event is looked up by map and client id.
        var eventDto = await mapStateFacade.GetLastMapElementEventAsync(contract.MapId.Value, contract.ClientId.Value);
        if (eventDto == null)
        {
            throw new ObjectNotFoundException("No matching event found.");
        }

        // Only the event type and JSON payload are copied into the result.
        return new GetLastEventResultContract { EventType = eventDto.EventType, JsonData = eventDto.JsonData };
    }

    /// <inheritdoc />
    public async Task<GetLastEventResultContract> GetLastMapLinkedMapEventAsync(
        GetLastMapLinkedMapEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Linked-map reads use the map-level edit permission, while linked-map writes in
        // AddEventAsync use the element-edit permission.
        if (!await userMapPermissionsService.CanEditMapAsync(contract.MapId.Value, true))
        {
            throw new ForbiddenOperationException();
        }

        if (await mapWriteAccessManager.GetWriteAccessStatusAsync(contract.MapId.Value, false) !=
            MapWriteAccessStatus.AlreadyProcessingOtherRequest)
        {
            throw new ForbiddenOperationException();
        }

        // The lookup is keyed by the linked map's id within the map.
        var eventDto =
            await mapStateFacade.GetLastMapLinkedMapEventAsync(contract.MapId.Value, contract.LinkedMapId.Value);
        if (eventDto == null)
        {
            throw new ObjectNotFoundException("No matching event found.");
        }

        // Only EventType is set, so JsonData keeps its default in this result.
        return new GetLastEventResultContract { EventType = eventDto.EventType };
    }

    /// <inheritdoc />
    public async Task<GetLastEventResultContract> GetLastMapEventAsync(GetLastMapEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Reading a map-level event requires map edit rights plus the write-access status below.
        if (!await userMapPermissionsService.CanEditMapAsync(contract.MapId.Value, true))
        {
            throw new ForbiddenOperationException();
        }

        if (await mapWriteAccessManager.GetWriteAccessStatusAsync(contract.MapId.Value, false) !=
            MapWriteAccessStatus.AlreadyProcessingOtherRequest)
        {
            throw new ForbiddenOperationException();
        }

        // Map-level events are found by their event type rather than by a client id.
        var eventDto = await mapStateFacade.GetLastMapEventAsync(contract.MapId.Value, contract.EventType.Value);
        if (eventDto == null)
        {
            throw new ObjectNotFoundException("No matching event found.");
        }

        return new GetLastEventResultContract
        {
            EventType = eventDto.EventType,
            JsonData = eventDto.JsonData
        };
    }

    /// <inheritdoc />
    public async Task<GetLastEventResultContract> GetLastMapLayerEventAsync(GetLastMapLayerEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Unlike the other reads, this one needs only read permission and skips the write-access
        // check.
        if (!await userMapPermissionsService.CanReadMapAsync(contract.MapId.Value))
        {
            throw new ForbiddenOperationException();
        }

        // ClientId is read through .Value, so it must be set.
        var eventDto = await mapStateFacade.GetLastMapLayerEventAsync(contract.MapId.Value, contract.ClientId.Value);
        if (eventDto == null)
        {
            throw new ObjectNotFoundException("No matching event found.");
        }

        return new GetLastEventResultContract { EventType = eventDto.EventType, JsonData = eventDto.JsonData };
    }

    /// <inheritdoc />
    public async Task<GetLastEventResultContract> GetLastMapResourceLayerEventAsync(
        GetLastMapResourceLayerEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // The same layer-edit permission is checked here as when adding resource layer events.
        if (!await this.userMapPermissionsService.CanEditMapLayersAsync(contract.MapId.Value))
        {
            throw new ForbiddenOperationException();
        }

        if (await this.mapWriteAccessManager.GetWriteAccessStatusAsync(contract.MapId.Value, false) !=
            MapWriteAccessStatus.AlreadyProcessingOtherRequest)
        {
            throw new ForbiddenOperationException();
        }

        // The same map-id-as-client-id key is used here as when adding resource layer events. A
        // missing event is not an error in this method.
        var eventDto = await this.mapStateFacade.GetLastMapLayerEventAsync(contract.MapId.Value, contract.MapId.Value);

        // The map properties are loaded to obtain the mission id, which the configuration step
        // needs.
        var mapProperties = await this.mapSubservice.GetMapPropertiesAsync(contract.MapId.Value);
        // A null JSON payload is passed through when no event exists, and the configuration
        // subservice builds the returned JSON from that payload and the mission id.
        var updatedJsonData =
            await this.mapResourceLayerConfigurationSubservice.GetUpdatedConfiguration(eventDto?.JsonData,
                mapProperties.MissionId);

        // The type is always Update, whether or not a stored event was found.
        return new GetLastEventResultContract
        {
            EventType = MapEventType.Update, JsonData = updatedJsonData
        };
    }

    /// <summary>
    /// The add event internal.
    /// </summary>
    /// <param name="contract">
    /// The contract.
    /// </param>
    /// <returns>
    /// The <see cref="OperationResultContract"/>.
    /// </returns>
    private async Task<OperationResultContract> AddEventInternalBraneMexLive(
                                                  MapElementEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Every active user session is scanned for opened missions.
        var activeUsers = await this.userSessionManager.GetActiveUsersSessions();
        // Sessions with no opened missions are skipped. Distinct keeps a mission that is opened in
        // several sessions from being processed twice.
        var openMissions = activeUsers
            .Where(x => x.OpenedMissions != null)
            .SelectMany(x => x.OpenedMissions)
            .Select(mission => mission.MissionId)
            .Distinct()
            .ToList();
        // One task is started per mission, and they run concurrently; within a mission, maps are
        // processed one after another.
        var tasks = openMissions.Select(async missionId =>
        {
            // Null is passed as the second argument to the mission's map-id lookup.
            var maps = await this.mapSubservice.GetMissionMapIdsAsync(missionId, null);
            var resultsInternal = new List<bool>();
            foreach (var mapId in maps)
            {
                var mapStreamingModeInternal = await mapSubservice.GetStreamingModeAsync(mapId);
                IEventAddingStrategy eventAddingStrategyInternal = eventAddingStrategyFactory.Create(mapStreamingModeInternal);
                // A copy of the incoming contract is made for each map, with its MapId replaced.
                // Every map in every open mission therefore gets the same event type, payload and
                // client id.
                var contractInternal = new MapElementEventContract()
                {
                    MapId = mapId,
                    EventType = contract.EventType,
                    JsonData = contract.JsonData,
                    IsSymbolFromBraneMexLive = contract.IsSymbolFromBraneMexLive,
                    ClientId = contract.ClientId
                };
                
                // Each map's strategy is chosen from that map's own streaming mode, and no
                // write-access check is made on this path.
                var resultInternal = eventAddingStrategyInternal.TryAddEvent(contractInternal);
                resultsInternal.Add(resultInternal);
            }
            return resultsInternal.ToArray();
        });

        // All missions are awaited, so an exception in any task reaches the caller.
        var results = await Task.WhenAll(tasks);
        // Success is reported regardless of the per-map results collected above.
        return new OperationResultContract(true);
    }

    /// <summary>
    /// The add event internal.
    /// </summary>
    /// <param name="contract">
    /// The contract.
    /// </param>
    /// <returns>
    /// The <see cref="OperationResultContract"/>.
    /// </returns>
    private async Task<OperationResultContract> AddEventInternal(BaseMapEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // AddEventInternal lets the event through only when the write-access status is exactly
        // AlreadyProcessingOtherRequest; any other status throws ForbiddenOperationException.
        if (await this.mapWriteAccessManager.GetWriteAccessStatusAsync(contract.MapId, false) !=
            MapWriteAccessStatus.AlreadyProcessingOtherRequest)
        {
            throw new ForbiddenOperationException();
        }

        var mapStreamingMode = await this.mapSubservice.GetStreamingModeAsync(contract.MapId);
        // The factory returns a strategy for the map's current streaming mode, so maps in
        // different modes store the event differently.
        IEventAddingStrategy eventAddingStrategy = this.eventAddingStrategyFactory.Create(mapStreamingMode);
        // TryAddEvent reports failure through its return value, which becomes the success flag of
        // the result without a message.
        var result = eventAddingStrategy.TryAddEvent(contract);

        return new OperationResultContract(result);
    }
}
