/*
 * Stores a required JSON telemetry payload under a required telemetry id of at most 256
 * characters. No victim link is declared on this class.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;

namespace DomainModel.Entitites
{
    [Table("VictimTelemetryData")]
    public class VictimTelemetryData: SitedEntity
    {
        [Required]
        [StringLength(256)]
        public string TelemetryId { get; set; }
        
        [Required]
        public string TelemetryDataJson { get; set; } 

    }
}
