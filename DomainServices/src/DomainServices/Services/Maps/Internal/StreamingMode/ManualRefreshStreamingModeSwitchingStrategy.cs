/*
 * Switches a map to manual refresh and does nothing if it is already in that mode.
 */
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.Internal.StreamingMode;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.StreamingMode;

internal class ManualRefreshStreamingModeSwitchingStrategy
    (IMapSubservice mapSubservice,
     IMapHubService mapHubService) : IStreamingModeSwitchingStrategy
{
    public MapStreamingMode NewStreamingMode => MapStreamingMode.ManualRefresh;


    public async Task SwitchMapStreamingModeAsync(Guid mapId)
    {
        var previousStreamingMode = await mapSubservice.GetStreamingModeAsync(mapId);
        
        if (previousStreamingMode == NewStreamingMode)
        {
            return;
        }

        await mapSubservice.SetStreamingModeAsync(mapId, NewStreamingMode);

        // Only a map coming from Disabled needs a fresh stream group key; coming from
        // LiveStreaming, nothing is refreshed or committed.
        if (previousStreamingMode == MapStreamingMode.Disabled)
        {
            mapHubService.RefreshCurrentMapStreamGroupKey(mapId);
        }
    }
}
