/*
 * Holds a requested change to an organogram area marker's label, address, position, rotation and
 * links, and converts it to an UpdateOrganogramAreaMarkerDto.
 */
using Newtonsoft.Json;
using Common.Attributes.Validation;
using Common.JsonExt;
using DomainServices.Dto.OrganogramAreas;

namespace DomainServices.Contracts.MapObjects.OrganogramAreas;

/// <summary>
/// Represents the new organogram area map position and appearance
/// </summary>
public class UpdateOrganogramAreaMarkerContract
{
    [TranslatedRequired]
    public Guid? OrganogramAreaId { get; set; }

    [TranslatedRequired]
    public Guid? MapId { get; set; }

    public string SymbolLabel { get; set; }

    public string MapAddress { get; set; }

    [TranslatedRequired]
    public double? MapLongitude { get; set; }

    [TranslatedRequired]
    public double? MapLatitude { get; set; }

    [TranslatedRequired]
    public double? MarkerRotationAngle { get; set; }

    /// <summary>
    /// Besides the converter, JsonProperty fixes the JSON name to lowercase "links", whatever
    /// naming strategy the serializer uses.
    /// </summary>
    [JsonConverter(typeof(JsonStringForceConverter))]
    [JsonProperty("links")]
    public string Links { get; set; }

    /// <summary>
    /// OrganogramAreaId and MarkerRotationAngle must be present, or InvalidOperationException names
    /// the missing one. Null coordinates pass through unchanged. MapId is required by validation
    /// but is not copied into the dto.
    /// </summary>
    public UpdateOrganogramAreaMarkerDto ToDto()
        => new UpdateOrganogramAreaMarkerDto
        {
            Id = this.OrganogramAreaId ?? throw new InvalidOperationException("OrganogramAreaId value is required"),
            SymbolLabel = SymbolLabel,
            MapAddress = MapAddress,
            MapLongitude = MapLongitude,
            MapLatitude = MapLatitude,
            MarkerRotationAngle = MarkerRotationAngle ?? throw new InvalidOperationException("MarkerRotationAngle value is required"),
            Links = Links
        };
}
