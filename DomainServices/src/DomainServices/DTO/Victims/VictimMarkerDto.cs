/*
 * Map marker data for a victim: identity, numbering, position, rotation, triage, an optional
 * location symbol and telemetry values.
 */
using Common.Enums.EntityEnums;
using Common.JsonExt;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Dto;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace DomainServices.Dto.Victims
{
    public class VictimMarkerDto
    {
        public Guid VictimId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string NumberPrefix { get; set; }

        public int Number { get; set; }
        /// <summary>
        /// Unlike in UpdateVictimMarkerDto, these coordinates are non-nullable, so an unset
        /// position reads as 0.
        /// </summary>
        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }
        public VictimTriageEnum TriageEnum { get; set; }
        public TimelineLocationSymbolEnum? LocationSymbolEnum { get; set; }

        public string TelemetryId { get; set; }

        public string TelemetryDataJson { get; set; }

        /// <summary>
        /// Links is written and read through JsonStringForceConverter instead of Newtonsoft's
        /// default string handling.
        /// </summary>
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string Links { get; set; }
    }
}
