using Common.Enums.EntityEnums;
using DomainServices.Contracts.Maps.State;

namespace DomainServices.Contracts.Maps;

/// <summary>
/// Indicates result of requesting map for editing, there are situations when
/// Bool | Status combinations:
/// True | Granted, we can edit
/// True | Read Request, we can start reading file from upload file storage
/// True | MissionEnded, we can open mission in view mode
/// True | NoConnection, we can open map for which we have right access AND which are in online mode AND we can open that map if we have read access to mission which is linked to this map (even if it is not on great maps list)  
/// True | NoInternet, we can open map for which we have right access AND which are in flight mode
/// False | Denied
/// False | Taken
/// False | PendingTakeover
/// False | InternalServerError
/// False | NotFound
/// </summary>
public class RequestMapForEditingResultContract
{
    /// <summary>
    /// See the table above for which statuses count as success.
    /// </summary>
    public MapWriteAccessStatus Result { get; set; }

    public GetMapStateContract MapState { get; set; }

    /// <summary>
    /// Contract contains map linking options for user e.q. may user change map as not accessible in other departments.
    /// This contract will be send together with <see cref="GetMapStateContract"/>
    /// </summary>
    public GetMapSharingOptionsContract MapSharingOptions { get; set; }
}
