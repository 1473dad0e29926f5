/*
 * Manages write access to a map: querying it, requesting it or doing both in one call, releasing
 * it, clearing its write-access data, and accepting or rejecting overtaking requests. The status
 * query takes an optional flag, false by default, that skips the Cul license check.
 */
using DomainServices.Contracts.Common;
using DomainServices.Dto.Maps.State;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.Access;

internal interface IMapWriteAccessManager
{
    Task<MapWriteAccessStatus> GetWriteAccessStatusAsync(Guid mapId, bool skipValidatiationOfLicenseGeomapCul = false);
    Task<MapWriteAccessStatus> RequestWriteAccessAsync(Guid mapId);
    Task<MapWriteAccessStatus> GetAndRequestWriteAccessStatusAsync(Guid mapId);
    Task<bool> TryReleaseWriteAccessAsync(Guid mapId);
    Task<bool> TryClearMapWriteAccessDataAsync(Guid mapId);
    Task<OperationResultContract> AcceptMapOvertakingRequestAsync(Guid mapId);
    Task<OperationResultContract> RejectMapOvertakingRequestAsync(Guid MapId);
}
