/*
 * Extends the organogram item with the data of a standard tree node. This covers sector channel,
 * phone, mobile, fax, email, share status, shared child missions, resource type summaries and the
 * mission links. The DTO constructor runs the base constructor first, which sorts the resources
 * and copies the shared fields, and then copies the extra fields. It also assigns RadioCall and
 * RadioChannel, which the base constructor leaves unset.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Organogram;
using Dto.Missions;
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class OrganogramStandardItemContract : GetOrganogramItemContract
    {
        public OrganogramStandardItemContract()
        {

            
        }

        public OrganogramStandardItemContract(GetOrganogramStandardItemDto contract) : base(contract)
        {

            RadioCall = contract.RadioCall;
            RadioChannel = contract.RadioChannel;
            SectorChannel = contract.SectorChannel;
            Phone = contract.Phone;
            Mobile = contract.Mobile;
            Fax = contract.Fax;
            Email = contract.Email;
            ShareStatus = contract.ShareStatus;
            SharedChildMissions = contract.SharedChildMissions;
            ResourceTypeSummaries = contract.ResourceTypeSummaries;
            MissionAsOrganogramAreaId = contract.MissionAsOrganogramAreaId;
            MissionId = contract.MissionId;
        }

        public string SectorChannel { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }

        public EnumImageContract<MissionShareStatusEnum> ShareStatus { get; set; }
        public SharedChildMissionsDto SharedChildMissions { get; set; }
        public GetResourceSummaryListContract ResourceTypeSummaries { get; set; }
        public Guid? MissionAsOrganogramAreaId { get; set; }
        /// <summary>
        /// This MissionId hides the base class property of the same name. Code that reads it
        /// through a GetOrganogramItemContract reference sees the base property, which the base
        /// constructor fills from the DTO.
        /// </summary>
        public Guid? MissionId { get; set; }
    }
}
