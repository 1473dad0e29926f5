/*
 * Switches a map to live streaming and does nothing if it already streams live.
 */
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.Internal.StreamingMode;
using DomainServices.Interfaces.Maps.State;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.StreamingMode;

internal class LiveStreamingModeSwitchingStrategy
    (IMapSubservice mapSubservice,
     IMapHubService mapHubService,
     IMapStateFacade mapStateFacade) : IStreamingModeSwitchingStrategy
{
    public MapStreamingMode NewStreamingMode => MapStreamingMode.LiveStreaming;


    public async Task SwitchMapStreamingModeAsync(Guid mapId)
    {
        var previousStreamingMode = await mapSubservice.GetStreamingModeAsync(mapId);
        
        if (previousStreamingMode == NewStreamingMode)
        {
            return;
        }

        await mapSubservice.SetStreamingModeAsync(mapId, NewStreamingMode);

        // Coming from Disabled, the map's stream group key is refreshed; coming from
        // ManualRefresh, the buffered events are committed; any other previous mode needs no extra
        // step.
        switch (previousStreamingMode)
        {
            case MapStreamingMode.Disabled:
                mapHubService.RefreshCurrentMapStreamGroupKey(mapId);
                break;
            case MapStreamingMode.ManualRefresh:
                mapStateFacade.Commit(mapId);
                break;
        }
    }
}
