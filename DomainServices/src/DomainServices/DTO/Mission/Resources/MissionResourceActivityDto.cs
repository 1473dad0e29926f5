/*
 * Combines a mission resource's activity timing and status with the mission's maximum times per
 * service type. The entity constructor reads resource.Resource and resource.Mission without null
 * checks, so both navigations must be loaded first. The parameterless constructor allows filling
 * the object property by property.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System;

namespace DomainServices.Dto.Mission.Resources
{
    public class MissionResourceActivityDto
    {
        public long? MissionActivityDuration { get; set; }
        public long? MissionActivityBreakDuration { get; set; }
        public DateTime? MissionActivityStartDate { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
        public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }

        public ResourceWorkingStatusEnum ResourceWorkingStatus { get; set; }
        public int? MaxMissionTimeInMinutes { get; set; }
        
        /// <summary>
        /// All six per-service limits are copied from the mission. None is chosen here by
        /// ServiceType; a consumer must pick the one that matches.
        /// </summary>
        public int? MaxTimeArmyInMinutes { get; set; }
        public int? MaxTimeEMSInMinutes { get; set; }
        public int? MaxTimeFireInMinutes { get; set; }
        public int? MaxTimeOtherInMinutes { get; set; }
        public int? MaxTimePoliceInMinutes { get; set; }
        public int? MaxTimeUsarInMinutes { get; set; }

        public MissionResourceActivityDto()
        { }

        /// <summary>
        /// MaxMissionTimeInMinutes comes from the resource itself, while the six service limits
        /// come from its mission.
        /// </summary>
        public MissionResourceActivityDto(MissionResource missionResource)
        {
            MissionActivityDuration = missionResource.MissionActivityDuration;
            MissionActivityBreakDuration = missionResource.MissionActivityBreakDuration;
            MissionActivityStartDate = missionResource.MissionActivityStartDate;
            ServiceType = missionResource.Resource.ServiceType;
            ResourceMissionStatus = missionResource.ResourceMissionStatusEnum;
            ResourceWorkingStatus = missionResource.ResourceWorkingStatusEnum;
            MaxMissionTimeInMinutes = missionResource.MaxMissionTimeInMinutes;
            MaxTimeArmyInMinutes = missionResource.Mission.MaxTimeArmyInMinutes;
            MaxTimeEMSInMinutes = missionResource.Mission.MaxTimeEMSInMinutes;
            MaxTimeFireInMinutes = missionResource.Mission.MaxTimeFireInMinutes;
            MaxTimeOtherInMinutes = missionResource.Mission.MaxTimeOtherInMinutes;
            MaxTimePoliceInMinutes = missionResource.Mission.MaxTimePoliceInMinutes;
            MaxTimeUsarInMinutes = missionResource.Mission.MaxTimeUsarInMinutes;
        }
    }
}
