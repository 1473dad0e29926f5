/*
 * Form model for a mission resource: its identifying and current status values, radio data, area
 * and favourite flag, together with the option lists the form offers for dispatch, FMS and working
 * statuses, service types and areas.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Resources.Form;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources
{
    public class FormResourceContract
    {
        public Guid? ResourceId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The actual counts are nullable, so a missing count stays distinct from zero.
        /// </summary>
        public int? ActualResourceLeaderCount { get; set; }
        public int? ActualGroupLeaderCount { get; set; }
        public int? ActualStaffCount { get; set; }
        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        public Guid? AreaId { get; set; }
        public ResourceServicesEnum? ServiceType { get; set; }
        public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
        public ResourceWorkingStatusEnum ResourceWorkingStatus { get; set; }
        public FMSResourceStatusEnum? FMSStatus { get; set; }
        public bool? IsFavourite { get; set; }
        public List<ResourceMissionStatusResourceContract> DispatchStatuses { get; set; }
        public List<FMSResourceStatusResourceContract> FMSStatuses { get; set; }
        public List<ServiceTypeResourceFormContract> ServiceTypes { get; set; }
        public List<ResourceWorkingStatusResourceContract> ResourceRealizationsStatuses { get; set; }
        public List<FormOrganogramAreaResourceFormContract> Areas { get; set; }

        /// <summary>
        /// Starts all five option lists empty rather than null, so code filling the form can add
        /// entries without creating the lists first.
        /// </summary>
        public FormResourceContract()
        {
            DispatchStatuses = new List<ResourceMissionStatusResourceContract>();
            FMSStatuses = new List<FMSResourceStatusResourceContract>();
            ServiceTypes = new List<ServiceTypeResourceFormContract>();
            ResourceRealizationsStatuses = new List<ResourceWorkingStatusResourceContract>();
            Areas = new List<FormOrganogramAreaResourceFormContract>();
        }
    }
}
