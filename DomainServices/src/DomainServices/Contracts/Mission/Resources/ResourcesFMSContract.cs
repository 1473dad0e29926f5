/*
 * Holds a resource's FMS status with its data source, status date, creation date and mission
 * assignment code. Only the status is nullable; both dates are non-nullable.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourcesFMSContract {
    public Guid ResourceId { get; set; }
    public FMSResourceStatusEnum? FMSStatus { get; set; }
    public ResourceDataSourceEnum Source { get; set; }
    public DateTime FMSStatusDate { get; set; }

    public DateTime DateCreated { get; set; }
    public string MissionAssignmentCode { get; set; }
}
