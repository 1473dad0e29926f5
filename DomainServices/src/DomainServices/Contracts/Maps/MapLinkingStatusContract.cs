/*
 * Reports, for a linked map, whether a user is editing it and which user.
 */
using System;

namespace DomainServices.Contracts.Maps;

public class MapLinkingStatusContract
{
    public Guid LinkingMapId { get; set; }
    
    public bool HasEditingUser { get; set; }

    public Guid? EditingUserId { get; set; }
}
