/*
 * Data for the form that changes the mission status of several resources: the selectable working
 * statuses and organogram areas, the candidate mission resources and the preselected values.
 */
using Common;
using Common.Enums.EntityEnums;
using Microsoft.Extensions.Logging.Abstractions;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources
{
    public class ChangeResourcesMissionStatusFormContract
    {
        public IEnumerable<ResourceWorkingStatusResourceContract> WorkingStatuses { get; set; }
        public IEnumerable<DispatchNoteOrganogramAreaContract> OrganogramAreas { get; set; }
        public int MaxMissionTimeInMinutes { get; set; }
        public IEnumerable<DispatchNoteMissionResourceContract> MissionResources { get; set; }
        public Guid? SelectedOrganogramArea { get; set; }
        public ResourceWorkingStatusResourceContract SelectedWorkingStatus { get; set; }
        public bool SelectedLeader { get; set; }
        /// <summary>
        /// Starts as true unless the code building the form sets it otherwise.
        /// </summary>
        public bool FilterOwnResources { get; set; } = true;
    }
}
