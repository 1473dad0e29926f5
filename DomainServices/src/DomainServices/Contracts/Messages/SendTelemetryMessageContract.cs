/*
 * Request to send the telemetry readings of one mission resource as a message within a mission.
 */
using MiviZo.RestApi.Contracts.Resource;
using System;

namespace DomainServices.Contracts.Messages
{
    public class SendTelemetryMessageContract
    {
        public TelemetryDataRowRestApiContract[] TelemetryDataValues { get; set; }

        public Guid MissionResourceId { get; set; }

        public string MissionResourceName { get; set; }

        public Guid MissionId { get; set; }

        public Guid? ResourceDepartmentId { get; set; }

        public Guid? MissionDepartmentId { get; set; }

        /// <summary>
        /// The resource's department wins when set. With ResourceDepartmentId null, the mission's
        /// department is returned, and with both null the result is null.
        /// </summary>
        public Guid? GetDepartmentId() { return ResourceDepartmentId ?? MissionDepartmentId; }
    }
}
