/*
 * Gives a resource id with a latitude and longitude; these coordinates have no Range check.
 */
using System;

namespace MiviZo.RestApi.Contracts.Resource
{
    public class UpdateGroupResourcePositionRequest
    {
        public Guid? ResourceId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
