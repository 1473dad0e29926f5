/*
 * MediatR notification carrying a damage marker's current state: map position, address, rotation,
 * symbol, organogram area name, count, site and links. Mission, symbol and count are nullable, so
 * an absent value stays distinct from Guid.Empty or zero.
 */
using System;
using Common.JsonExt;
using MediatR;
using Newtonsoft.Json;

namespace DomainServices.Notifications
{
    public class DamageMarkerUpdated : INotification
    {
        public Guid DamageId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid? SymbolId { get; set; }

        public string OrganogramAreaName { get; set; }
        public int? Count { get; set; }

        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }

        public Guid SiteId { get; set; }

        /// <summary>
        /// Links is serialized through JsonStringForceConverter rather than Newtonsoft's default
        /// string handling.
        /// </summary>
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string Links { get; set; }

    }
}
