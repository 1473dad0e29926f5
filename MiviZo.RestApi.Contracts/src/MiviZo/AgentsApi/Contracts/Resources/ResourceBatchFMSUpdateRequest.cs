/*
 * Request body that carries one FMS status, plus an optional timestamp, mission status, working
 * status, planned arrival and assignment code, for all resources listed in ResourceIds.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.AgentsApi.Contracts.Resources;

public class ResourceBatchFMSUpdateRequest
{
    /// <summary>
    /// Required rejects a null list and MinLength(1) rejects an empty one, so at least one id must
    /// be sent.
    /// </summary>
    [Required]
    [MinLength(1, ErrorMessage = "At least one resource is required")]
    public List<Guid> ResourceIds { get; set; }
    
    [Required]
    [EnumValidator]
    public FMSResourceStatusEnum FMSStatus { get; set; }
    
    public DateTime? FMSStatusTimestamp { get; set; }
    
    [EnumValidator]
    public ResourceMissionStatusEnum? ResourceMissionStatusEnum { get; set; }
    
    [EnumValidator]
    public ResourceWorkingStatusEnum? ResourceWorkingStatusEnum { get; set; }
    
    public DateTime? PlannedArrivalDateTime { get; set; }
    
    public string MissionAssignementCode { get; set; }
}
