/*
 * Request carrying a damage's map position, address, rotation and links. It is checked by
 * TranslatedRequired attributes and turned into an UpdateDamageMarkerDto by ToDto.
 */
using Common.Attributes.Validation;
using Common.JsonExt;
using DomainServices.Dto.Damages;
using Newtonsoft.Json;

namespace DomainServices.Contracts.MapObjects.Damages
{
    public class UpdateDamageMarkerContract
    {
        [TranslatedRequired]
        public Guid? DamageId { get; set; }

        [TranslatedRequired]
        public Guid? MapId { get; set; }

        public string? MapAddress { get; set; }

        [TranslatedRequired]
        public double? MapLongitude { get; set; }

        [TranslatedRequired]
        public double? MapLatitude { get; set; }

        [TranslatedRequired]
        public double? MarkerRotationAngle { get; set; }

        [JsonConverter(typeof(JsonStringForceConverter))]
        public string? Links { get; set; }
        /// <summary>
        /// ToDto checks DamageId and MarkerRotationAngle again and throws InvalidOperationException
        /// when either is null, even if attribute validation did not run. Longitude and latitude
        /// pass on as nullable values, and MapId is not copied.
        /// </summary>
        public UpdateDamageMarkerDto ToDto()
        {
            return new UpdateDamageMarkerDto
            {
                Id = DamageId ?? throw new InvalidOperationException("DamageId value is required"),
                MapAddress = MapAddress,
                MapLongitude = MapLongitude,
                MapLatitude = MapLatitude,
                MarkerRotationAngle = MarkerRotationAngle ?? throw new InvalidOperationException("MarkerRotationAngle value is required"),
                Links = Links
            };
        }
    }
}
