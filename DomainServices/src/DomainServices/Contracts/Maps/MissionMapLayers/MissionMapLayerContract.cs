/*
 * Map entry in mission map layers, holding the map id and name.
 */
using System;

namespace DomainServices.Contracts.Maps.MissionMapLayers;

public class MissionMapLayerContract
{
    public Guid MapId { get; set; }
    public string MapName { get; set; }
}
