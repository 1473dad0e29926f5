/*
 * MediatR notification carrying an organogram area marker's symbol, label, name, abbreviation,
 * position, renderer, external ids, modification time, site and links.
 */
using System;
using Common.JsonExt;
using DomainModel.Enums;
using MediatR;
using Newtonsoft.Json;

namespace DomainServices.Notifications
{
    public class OrganogramAreaMarkerUpdated : INotification
    {
        public Guid OrganogramAreaId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid? SymbolId { get; set; }

        public string SymbolLabel { get; set; }

        public string Name { get; set; }
        public string Abbreviation { get; set; }

        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }
        public Guid SiteId { get; set; }
        public SymbolRendererEnum SymbolRendererEnum { get; set; }
        public string ExternalId { get; set; }
        public DateTime DateModified { get; set; }
        /// <summary>
        /// required makes the compiler demand that object initializers set MissionExternalId. The
        /// null! initializer only silences the nullable-reference warning.
        /// </summary>
        public required string MissionExternalId { get; set; } = null!;
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string Links { get; set; }
    }
}
