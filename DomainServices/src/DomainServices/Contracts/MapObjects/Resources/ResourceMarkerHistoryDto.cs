/*
 * Describes a resource's current position and its past positions for JSON exchange. Each entry
 * holds latitude, longitude and timestamp under fixed lower-camel-case names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DomainServices.Contracts.MapObjects.Resources;

public class ResourceHistoryEntryDto
{
    [JsonProperty("lat")] public double Lat { get; set; }
    [JsonProperty("lon")] public double Lon { get; set; }
    [JsonProperty("timestamp")] public DateTime Timestamp { get; set; }
}

public class ResourceMarkerHistoryDto
{
    [JsonProperty("resourceId")] public Guid ResourceId { get; set; }
    [JsonProperty("missionResourceId")] public Guid MissionResourceId { get; set; }

    [JsonProperty("currentLat")] public double CurrentLat { get; set; }
    [JsonProperty("currentLon")] public double CurrentLon { get; set; }

    /// <summary>
    /// History starts as an empty list, so a new instance serializes an empty array rather than
    /// null.
    /// </summary>
    [JsonProperty("history")] public List<ResourceHistoryEntryDto> History { get; set; } = new();
}
