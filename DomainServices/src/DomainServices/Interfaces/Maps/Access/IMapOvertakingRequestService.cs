/*
 * Declares the lifecycle of map overtaking requests (adding, accepting, rejecting, removing and
 * cancelling), each reporting success as a boolean and addressed by map id. Most operations come
 * in pairs: one takes explicit ids, and its FromEvent counterpart takes a
 * MapOvertakingRequestContract instead. The current request for a map is returned as a nullable
 * DTO, so callers must handle a map without one.
 */
using Contracts.Maps;
using DomainServices.Dto.Maps.Events.Access;

namespace DomainServices.Interfaces.Maps.Access;

public interface IMapOvertakingRequestService
{
    Task<MapOvertakingRequestDto?> GetCurrentRequestOrNullAsync(Guid mapId);
    Task<bool> TryAddRequestAsync(Guid siteId, Guid missionId, Guid mapId, Guid requestingUserId, string mapName, bool isMapSupportingGeolocation);
    Task<bool> TryAddRequestAsyncFromEvent(MapOvertakingRequestContract contract);
    Task<bool> TryAcceptRequestAsync(Guid mapId, Guid acceptingUserId);
    Task<bool> TryAcceptRequestAsyncFromEvent(MapOvertakingRequestContract contract);
    Task<bool> TryRejectRequestAsync(Guid mapId, Guid rejectingUserId);
    Task<bool> TryRejectRequestAsyncFromEvent(MapOvertakingRequestContract contract);
    Task<bool> TryRemoveRequestAsync(Guid mapId, Guid requestId);
    Task<bool> TryRemoveRequestAsyncFromEvent(MapOvertakingRequestContract contract);

    Task<bool> TryCancelRequest(Guid mapId, Guid mapOwnerUserId, Guid requestingUserId);
    Task<bool> TryCancelRequestFromEvent(MapOvertakingRequestContract contract);
}
