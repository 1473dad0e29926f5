/*
 * Common shape of map events, where each subclass fixes EventCategory and supplies ToDto, which
 * builds the matching event DTO from itself. ToDto is internal, so conversion happens only inside
 * this assembly.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Events;

public abstract class BaseMapEventContract
{
    public Guid? Id { get; set; }
    public Guid MapId { get; set; }
    public abstract MapEventCategory EventCategory { get; }
    public MapEventType EventType { get; set; }
    public string JsonData { get; set; }
    public DateTime? DateCreated { get; set; }
    public DateTime? DateModified { get; set; }
    public bool IsSymbolFromBraneMexLive { get; set; }

    internal abstract BaseMapEventDto ToDto();
}
