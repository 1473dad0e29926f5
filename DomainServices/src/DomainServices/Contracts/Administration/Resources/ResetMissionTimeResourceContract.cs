/*
 * Carries a mission resource id with its optional mission status and a health status icon string.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources
{
    public class ResetMissionTimeResourceContract
    {
        public Guid MissionResourceId { get; set; }
        public ResourceMissionStatusEnum? ResourceMissionStatus { get; set; }
        public string HealthStatusIcon { get; set; }
    }
}
