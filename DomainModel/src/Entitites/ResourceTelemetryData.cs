using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    /// <summary>
    /// Telemetry record of a device identified by TelemetryId, which is required and holds at most
    /// 256 characters. The raw payload is kept as JSON text next to a few extracted values.
    /// </summary>
    [Table("ResourceTelemetryData")]
    public class ResourceTelemetryData : SitedEntity
    {
        /// <summary>
        /// ID zařízení sbírající telemetrická data.
        /// </summary>
        /// <remarks>
        /// Může se jednat například i o senzorový kufřík.
        /// </remarks>
        [Required]
        [StringLength(256)]
        public string TelemetryId { get; set; }

        /// <summary>
        /// Serializovaná data z telemetrie.
        /// </summary>
        /// <remarks>
        /// Může se jednat například i o hodnoty ze senzorového kufříku.
        /// </remarks>
        [Required]
        public string TelemetryDataJson { get; set; }

        /// <summary>
        /// Indikuje zda delší dobu nebyl detekován pohyb.
        /// </summary>
        /// <remarks>
        /// Hodnota true může indikovat, že osádka vozidla je zraněna a je nutné její stav řešit.
        /// </remarks>
        public bool AlarmState { get; set; }

        /// <summary>
        /// Naklonění zařízení kolem osy x.
        /// </summary>
        public double? Roll { get; set; }

        /// <summary>
        /// Naklonění zařízení kolem osy y.
        /// </summary>
        public double? Yaw { get; set; }

        /// <summary>
        /// Naklonění zařízení kolem osy z.
        /// </summary>
        public double? Pitch { get; set; }

        /// <summary>
        /// Vitální data pacienta.
        /// </summary>
        public TelemetryDataVitalDataStatusEnum? VitalDataStatus { get; set; }
    }
}
