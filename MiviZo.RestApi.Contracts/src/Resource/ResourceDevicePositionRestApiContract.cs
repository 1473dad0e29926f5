/*
 * Position report for a monitored resource: required map coordinates plus an optional address and
 * external timestamp.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Resource;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Resource
{
    public class ResourceDevicePositionRestApiContract : BaseMonitoringRestApiContract
    {
        /// <summary>
        /// Range lets null through, so Required is what rejects a missing coordinate.
        /// </summary>
        [Required]
        [Range(-90.0, 90.0)]
        public decimal? MapLatitude { get; set; }


        [Required]
        [Range(-180.0, 180.0)]
        public decimal? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public DateTime? ExternalTimestamp { get; set; }
    }
}
