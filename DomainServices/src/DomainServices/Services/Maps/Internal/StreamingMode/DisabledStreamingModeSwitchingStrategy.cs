/*
 * Switches a map to no streaming. Unless the map is already disabled, it stores the new mode,
 * tells stream clients the stream ended, commits buffered state when leaving manual refresh, and
 * clears the map's viewers.
 */
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.Internal.StreamingMode;
using DomainServices.Interfaces.Maps.State;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.StreamingMode;

internal class DisabledStreamingModeSwitchingStrategy
    (IMapSubservice mapSubservice,
     IMapStreamClientNotifier mapStreamClientNotifier,
     IMapStateFacade mapStateFacade,
     IMapSessionManager mapSessionManager,
     IUserSessionManager userSessionManager) : IStreamingModeSwitchingStrategy
{
    public MapStreamingMode NewStreamingMode => MapStreamingMode.Disabled;
    
    
    public async Task SwitchMapStreamingModeAsync(Guid mapId)
    {
        var previousStreamingMode = await mapSubservice.GetStreamingModeAsync(mapId);
        
        // Returning early on the same mode keeps a repeated call from ending the stream or
        // clearing viewers a second time.
        if (previousStreamingMode == NewStreamingMode)
        {
            return;
        }
        
        await mapSubservice.SetStreamingModeAsync(mapId, NewStreamingMode);
        await mapStreamClientNotifier.SendStreamEnded(mapId);

        // We should commit a real changes in a state after new mode set
        if (previousStreamingMode == MapStreamingMode.ManualRefresh)
        {
            mapStateFacade.Commit(mapId);
        }

        var userSession = await userSessionManager.GetCurrentUserSession();

        // With no current mission in the session, GetValueOrDefault passes Guid.Empty as the
        // mission id.
        await mapSessionManager.TryClearMapCurrentViewers(userSession.CurrentMissionId.GetValueOrDefault(), mapId);
    }
}
