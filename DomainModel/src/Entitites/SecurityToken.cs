/*
 * Ties a token row to a required user and an optional department station, and stores a
 * LastWebSocketKey string. Only that string and the inherited fields reach JSON output, because
 * the keys and navigations are ignored.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Common;

namespace DomainModel.Entitites
{
    [Table("SecurityToken")]
    public class SecurityToken : SitedEntity
    {
        [Required, ForeignKey(nameof(User))]
        [JsonIgnore]
        public Guid UserId { get; set; }
        [JsonIgnore]
        public User User { get; set; }

        /// <summary>
        /// Nullable, so a token can exist without any station.
        /// </summary>
        [ForeignKey(nameof(DepartmentStation))]
        [JsonIgnore]
        public Guid? DepartmentStationId { get; set; }
        [JsonIgnore]

        public DepartmentStation DepartmentStation { get; set; }

        public string LastWebSocketKey { get; set; }
    }
}
