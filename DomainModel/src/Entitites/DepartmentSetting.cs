/*
 * Holds one key/value setting for a department station. The station ID is a non-nullable Guid, so
 * each row carries a station ID. The key is required and capped at 450 characters, while the value
 * has no length limit.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("DepartmentSetting")]
    public class DepartmentSetting : SitedEntity
    {
        /// <summary>
        /// ID Department station
        /// </summary>
        public Guid DepartmentStationId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }

        /// <summary>
        /// Klíč
        /// </summary>
        [Required]
        [StringLength(450)]
        public string Key { get; set; }

        /// <summary>
        /// Hodnota
        /// </summary>
        public string Value { get; set; }
    }
}
