/*
 * Request for the status-change form: the mission, the target mission status and the chosen
 * mission resources, all required.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources
{
    public class GetChangeResourcesMissionStatusFormContract
    {
        [TranslatedRequired]
        public Guid? MissionId { get; set; }
        [TranslatedRequired]
        public ResourceMissionStatusEnum? MissionStatus { get; set; }
        [TranslatedRequired]
        public IEnumerable<Guid> MissionResourceIds { get; set; }
    }
}
