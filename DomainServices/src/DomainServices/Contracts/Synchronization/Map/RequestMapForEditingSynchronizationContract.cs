/*
 * Carries a map's id, the write-access status requested for it and the modification time.
 */
using Common.Enums.EntityEnums;
using MediatR;

namespace DomainServices.Contracts.Synchronization.Map;

public class RequestMapForEditingSynchronizationContract
{
    public Guid MapId { get; set; }

    public MapWriteAccessStatus MapWriteAccessStatus { get; set; }

    public DateTime? DateModified { get; set; }

    /// <summary>
    /// The constructor takes a non-null DateTime, so an instance built here always has DateModified
    /// set; only the property setter can make it null.
    /// </summary>
    public RequestMapForEditingSynchronizationContract(Guid mapId, MapWriteAccessStatus mapWriteAccessStatus, DateTime dateModified)
    {
        MapId = mapId;
        MapWriteAccessStatus = mapWriteAccessStatus;
        DateModified = dateModified;
    }
}
