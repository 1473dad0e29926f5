/*
 * MediatR notification carrying a victim marker's numbering, name, position, address, rotation,
 * triage value, site, telemetry and links. The mission id is its only nullable id.
 */
using System;
using Common.Enums.EntityEnums;
using Common.JsonExt;
using DomainServices.Contracts.MapObjects.Victims;
using MediatR;
using Newtonsoft.Json;

namespace DomainServices.Notifications;

public class VictimMarkerUpdated : INotification
    {
        public Guid VictimId { get; set; }
        public Guid? MissionId { get; set; }
        public string NumberPrefix { get; set; }
        public int Number { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }
        public VictimTriageEnum TriageEnum { get; set; }

        public Guid SiteId { get; set; }
        /// <summary>
        /// TelemetryId is held as a string, separate from the Telemetry contract object.
        /// </summary>
        public string TelemetryId { get; set; }
        public VictimTelemetryContract Telemetry { get; set; }

        /// <summary>
        /// Links is serialized through JsonStringForceConverter rather than default string
        /// handling.
        /// </summary>
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string Links { get; set; }
    }
