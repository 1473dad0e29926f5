/*
 * Presents an organogram area as a map marker, copied from an OrganogramAreaMarkerDto. It carries
 * id, symbol, label, name, abbreviation, optional coordinates, address, rotation, renderer choice
 * and links.
 */
using DomainModel.Enums;
using Newtonsoft.Json;
using Common.JsonExt;
using DomainServices.Dto.OrganogramAreas;

namespace DomainServices.Contracts.MapObjects.OrganogramAreas;
public class GetOrganogramAreaMarkerContract
{
    public Guid OrganogramAreaId { get; set; }
    public Guid? SymbolId { get; set; }
    public string SymbolLabel { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public string MapAddress { get; set; }
    public double MarkerRotationAngle { get; set; }
    public SymbolRendererEnum SymbolRendererEnum { get; set; }
    /// <summary>
    /// Links is serialized through JsonStringForceConverter rather than Newtonsoft's default string
    /// handling.
    /// </summary>
    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }

    public GetOrganogramAreaMarkerContract() { }

    /// <summary>
    /// SymbolId is copied as is, so it stays null when the dto has none; no default symbol is
    /// substituted here. A null dto throws ArgumentNullException first.
    /// </summary>
    public GetOrganogramAreaMarkerContract(OrganogramAreaMarkerDto dto)
    {
        if (dto == null)
        {
            throw new ArgumentNullException(nameof(dto));
        }

        OrganogramAreaId = dto.OrganogramAreaId;
        SymbolId = dto.SymbolId;
        SymbolLabel = dto.SymbolLabel;
        Name = dto.Name;
        Abbreviation = dto.Abbreviation;
        MapLongitude = dto.MapLongitude;
        MapLatitude = dto.MapLatitude;
        MapAddress = dto.MapAddress;
        MarkerRotationAngle = dto.MarkerRotationAngle;
        SymbolRendererEnum = dto.SymbolRendererEnum;
        Links = dto.Links;
    }
}
