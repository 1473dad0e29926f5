/*
 * Holds what a message marker on the map shows: position and rotation, sender and receiver names,
 * send date, text, number, type names and category.
 */
using Common.Enums.EntityEnums;
using Common.JsonExt;
using Newtonsoft.Json;

namespace DomainServices.Dto.Messages
{
    /// <summary>
    /// Dto which represnts a marker with mapObjectType = MapObjectType.SituationReportMessage
    /// </summary>
    public class MessageMarkerDto
    {
        public Guid MessageId { get; set; }

        public double MapLongitude { get; set; }

        public double MapLatitude { get; set; }

        public string? MapAddress { get; set; }

        public double MarkerRotationAngle { get; set; }

        /// <summary>
        /// Sender name
        /// </summary>
        public string? SenderName { get; set; }

        /// <summary>
        /// May be null as well as empty, so readers must handle both.
        /// </summary>
        public IEnumerable<string>? ReceiverNames { get; set; }

        public DateTime? DateSent { get; set; }

        /// <summary>
        /// Message text
        /// </summary>
        public string? Message { get; set; }

        public string? MessageNumber { get; set; }

        public string? MessageTypeName { get; set; }

        public string? MessageSubTypeName { get; set; }

        public MessageCategoryEnum MessageCategory { get; set; }

        /// <summary>
        /// Links is written and read through JsonStringForceConverter instead of Newtonsoft.Json's
        /// default string handling.
        /// </summary>
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string? Links { get; set; }
    }
}
