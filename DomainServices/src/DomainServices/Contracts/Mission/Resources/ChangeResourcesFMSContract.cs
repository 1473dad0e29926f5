/*
 * Carries an FMS status update for one resource, tagged with its data source; the nullable fields,
 * such as mission status, working status, planned arrival and mission id, may be left unset when
 * an update does not carry them.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class ChangeResourcesFMSContract
    {
        public Guid ResourceId { get; set; }
        public FMSResourceStatusEnum? FMSStatus { get; set; }
        public ResourceDataSourceEnum Source { get; set; }
        public DateTime? DateModified { get; set; }
        public string MonitoringId { get; set; }
        public ResourceMissionStatusEnum? ResourceMissionStatusEnum { get; set; }
        public ResourceWorkingStatusEnum? ResourceWorkingStatusEnum { get; set; }
        public DateTime? PlannedArrivalDateTime { get; set; }
        public Guid? MissionId { get; set; }
        public string MissionAssignmentCode { get; set; }
    }
}
