/*
 * Builds a station cockpit row from either a mission resource or a base resource. The constructor
 * used sets IsMissionResource and decides how IsDeactivated is worked out.
 */
using System;
using System.Linq;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace Contracts.Missions
{
    public class StationCockpitResourceContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string RadioCall { get; set; }
        public Guid ResourceId { get; set; }
        public FMSResourceStatusEnum? InMissionFMSStatusEnum { get; set; }
        public Guid? SymbolId { get; set; }
        public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
        public bool IsDeactivated { get; set; } = false;
        public bool IsMissionResource { get; set; } = false;

        public StationCockpitResourceContract(MissionResource dto)
        {
            Id = dto.Id;
            ResourceId = dto.ResourceId;
            Name = dto.Name;
            RadioCall = dto.RadioCall;
            InMissionFMSStatusEnum = dto.InMissionFMSStatusEnum;
            SymbolId = dto.SymbolId;
            ResourceMissionStatusEnum = dto.ResourceMissionStatusEnum;
            // A mission resource counts as deactivated when it is deleted, or when it is Defect
            // while its mission status is Available.
            IsDeactivated = (dto.DeleteDate != null || (dto.ResourceWorkingStatusEnum == ResourceWorkingStatusEnum.Defect && dto.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Available));
            IsMissionResource = true;
        }

        public StationCockpitResourceContract(Resource dto)
        {
            Id = dto.Id;
            ResourceId = dto.Id;
            Name = dto.Name;
            RadioCall = dto.RadioCall;
            InMissionFMSStatusEnum = dto.FMSStatusEnum;
            SymbolId = dto.SymbolId;

            // Base resources always report Staging as their mission status, whatever their mission
            // resources show.
            ResourceMissionStatusEnum = ResourceMissionStatusEnum.Staging;
            if (dto.MissionResources != null && dto.MissionResources.Any())
            {
                // A mission resource is active if it is not deleted, not Defect and not Available,
                // its mission is not deleted, and that mission is either active or unlocked.
                // Reading mr.Mission needs that navigation loaded.
                var active = dto.MissionResources.Any(mr =>
                    mr.DeleteDate == null &&
                    mr.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Defect && mr.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Available &&
                    mr.Mission.DeleteDate == null &&
                    ((mr.Mission.IsActive.GetValueOrDefault() || !mr.Mission.IsLocked)));

                // A deleted resource, or one with any active mission resource, is deactivated.
                // With null or empty MissionResources, IsDeactivated keeps its false default.
                IsDeactivated = (dto.DeleteDate != null || active);
            }
            IsMissionResource = false;
        }
    }
}
