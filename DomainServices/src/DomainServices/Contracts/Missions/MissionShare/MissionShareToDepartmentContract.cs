/*
 * Asks to share one mission with one department station and organogram area at a given share
 * status. Every member except the optional ExternalId is marked TranslatedRequired.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Missions.MissionShare
{
    public class MissionShareToDepartmentContract
    {
        [TranslatedRequired]
        public Guid MissionId { get; set; }

        [TranslatedRequired]
        public Guid DepartmentStationId { get; set; }

        [TranslatedRequired]
        public Guid OrganogramAreaId { get; set; }

        [TranslatedRequired]
        public MissionShareStatusEnum ShareStatus { get; set; }

        public string ExternalId { get; set; }
    }
}
