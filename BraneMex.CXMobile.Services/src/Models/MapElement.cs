using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace BraneMex.CXMobile.Services.Models
{
    /// <summary>
    /// Map drawing stored as opaque JSON. It is required, so an empty string is the unset state.
    /// </summary>
    [Table("MapElement")]
    public class MapElement : SitedEntity
    {
        /// <summary>
        /// Client that by which the map element was created. Used to prevent the client to receive his own changes.
        /// </summary>
        public Guid ClientId { get; set; }

        [Required]
        public string JsonData { get; set; } = string.Empty;

        /// <summary>
        /// Hidden from JSON, so clients never see which map the element belongs to.
        /// </summary>
        [JsonIgnore]
        public Guid MapId { get; set; }
    }
}
