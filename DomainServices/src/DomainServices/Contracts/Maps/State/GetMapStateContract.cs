/*
 * Holds the full state of a map: its identity, type and mission, the viewport and weather JSON,
 * linked maps, layers, and element sources grouped per map. The constructor starts all three
 * collections empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps.State;

public class GetMapStateContract
{
    public Guid Id { get; set; }

    public MapType MapType { get; set; }

    public string Name { get; set; }

    public string ViewportPropertiesJson { get; set; }

    public string WeatherInfoJson { get; set; }

    public Guid MissionId { get; set; }
    
    public bool IsMapSupportingGeolocation { get; set; }

    public ICollection<GetMapLinkedMapStateContract> LinkedMaps { get; set; }

    [Obsolete("To be removed. Use MapElementSources entry filtered by map ID instead.")]
    public ICollection<GetMapElementStateContract> MapElements => MapElementSources?.SingleOrDefault(e => e.MapId == Id)?.MapElements;

    public ICollection<GetMapElementsContract> MapElementSources { get; set; }

    public ICollection<GetMapLayerStateContract> MapLayers { get; set; }

    public GetMapStateContract()
    {
        LinkedMaps = new List<GetMapLinkedMapStateContract>();
        MapElementSources = new List<GetMapElementsContract>();
        MapLayers = new List<GetMapLayerStateContract>();
    }
}
