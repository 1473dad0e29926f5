/*
 * Map marker read model for a damage, filled field by field from a DamageMarkerDto. The empty
 * constructor leaves defaults, while the DTO constructor throws ArgumentNullException on null.
 */
using Common.JsonExt;
using DomainServices.Dto.Damages;
using Newtonsoft.Json;

namespace DomainServices.Contracts.MapObjects.Damages
{
    public class GetDamageMarkerContract
    {
        public GetDamageMarkerContract()
        { }

        public GetDamageMarkerContract(DamageMarkerDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            DamageId = dto.DamageId;
            SymbolId = dto.SymbolId;
            OrganogramAreaName = dto.OrganogramAreaName;
            Count = dto.Count;
            MapLongitude = dto.MapLongitude;
            MapLatitude = dto.MapLatitude;
            MapAddress = dto.MapAddress;
            MarkerRotationAngle = dto.MarkerRotationAngle;
            Links = dto.Links;
        }

        public Guid DamageId { get; set; }

        public Guid? SymbolId { get; set; }

        public string OrganogramAreaName { get; set; }

        public int? Count { get; set; }

        public double? MapLongitude { get; set; }

        public double? MapLatitude { get; set; }

        public string MapAddress { get; set; }

        public double MarkerRotationAngle { get; set; }

        /// <summary>
        /// When serialized with Newtonsoft.Json, Links goes through JsonStringForceConverter
        /// instead of the default string handling.
        /// </summary>
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string? Links { get; set; }
    }
}
