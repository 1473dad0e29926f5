/*
 * Copies a Damage entity's id, symbol id, count and map position into a flat DTO through its only
 * constructor. The DTO stores those values, not the entity itself.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;

namespace DomainServices.Dto.Mission.Organogram;

public class GetOrganogramItemDamageDto
{
    /// <summary>
    /// The damage argument is dereferenced without a check, so passing null throws
    /// NullReferenceException.
    /// </summary>
    public GetOrganogramItemDamageDto(Damage damage)
    {
        DamageId = damage.Id;
        SymbolId = damage.SymbolId;
        Count = damage.Count;
        MapLatitude = damage.MapLatitude;
        MapLongitude = damage.MapLongitude;
        MapAddress = damage.MapAddress;
    }

    public Guid DamageId { get; set; }
    public Guid? SymbolId { get; set; }
    public int? Count { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public string MapAddress { get; set; }
}
