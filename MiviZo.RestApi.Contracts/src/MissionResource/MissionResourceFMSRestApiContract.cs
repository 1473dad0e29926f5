/*
 * Holds a mission resource's id, its external id, and the time each FMS status (alarmed, march,
 * arrived, finished, station) was reached; each time is null when not set.
 */
using System;

namespace MiviZo.RestApi.Contracts.MissionResource
{
    public class MissionResourceFMSRestApiContract
    {
        public Guid Id { get; set; }
        public string ExternalId { get; set; }
        public DateTime? FMSStatusAlarmed { get; set; }
        public DateTime? FMSStatusMarch { get; set; }
        public DateTime? FMSStatusArrived { get; set; }
        public DateTime? FMSStatusFinished { get; set; }
        public DateTime? FMSStatusStation { get; set; }
    }
}
