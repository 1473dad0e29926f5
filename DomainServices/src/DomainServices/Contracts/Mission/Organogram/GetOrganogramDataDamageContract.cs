/*
 * Read model of one damage entry for organogram data, with symbol, count, map position and texts.
 * The constructor copies each value one to one from a Damage entity. The parameterless constructor
 * serves reflection-based conversion.
 */
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramDataDamageContract
    {
        public Guid DamageId { get; set; }
        public Guid? SymbolId { get; set; }
        public int? Count { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string? MapAddress { get; set; }
        public string? Description { get; set; }
        public string? ShortName { get; set; }

        /// <summary>
        /// Only for reflection usage when converting to tipped data
        /// </summary>
        public GetOrganogramDataDamageContract()
        {
        }

        /// <summary>
        /// Nullable values are copied as they are, so they stay null where the damage has none.
        /// </summary>
        public GetOrganogramDataDamageContract(Damage damage)
        {
            DamageId = damage.Id;
            SymbolId = damage.SymbolId;
            Count = damage.Count;
            MapLatitude = damage.MapLatitude;
            MapLongitude = damage.MapLongitude;
            MapAddress = damage.MapAddress;
            Description = damage.Description;
            ShortName = damage.ShortName;
        }
    }
}
