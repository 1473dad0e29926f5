/*
 * MediatR notification carrying a map marker's name, position, address, rotation, site and links,
 * with a nullable mission id. Links goes through JsonStringForceConverter instead of default
 * string serialization.
 */
using System;
using Common.JsonExt;
using MediatR;
using Newtonsoft.Json;

namespace DomainServices.Notifications
{
    public class MapMarkerUpdated : INotification
    {
        public Guid MapMarkerId { get; set; }
        public Guid? MissionId { get; set; }

        public string Name { get; set; }

        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }

        public Guid SiteId { get; set; }

        [JsonConverter(typeof(JsonStringForceConverter))]
        public string Links { get; set; }
    }
}
