/*
 * Describes one mission resource on a dispatch note: its identity, radio details, the working and
 * mission status, area and leader flag chosen for it, and its service type.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class DispatchNoteMissionResourceContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string RadioCall { get; set; }
        public string RadioChannelName { get; set; }
        public ResourceWorkingStatusEnum SelectedWorkingStatus { get; set; }
        public ResourceMissionStatusEnum SelectedMissionStatus { get; set; }
        public Guid? SelectedOrganogramArea { get; set; }
        public bool IsLeader { get; set; }
        /// <summary>
        /// One optional maximum time per service kind, each in minutes.
        /// </summary>
        public int? MaxTimeArmyInMinutes { get; set; }
        public int? MaxTimeEMSInMinutes { get; set; }
        public int? MaxTimeFireInMinutes { get; set; }
        public int? MaxTimeOtherInMinutes { get; set; }
        public int? MaxTimePoliceInMinutes { get; set; }
        public int? MaxTimeUsarInMinutes { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
    }
}
