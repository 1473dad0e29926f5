/*
 * Extends the organogram item view with radio channels, contact details, external ids and the
 * modification date. The base constructor runs first, then this one copies the extra fields from
 * the same area. ShareStatus, SharedChildMissions and ResourceTypeSummaries are not set here and
 * remain null until a caller fills them.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Dto.Missions;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using System;

namespace DomainServices.Dto.Mission.Organogram
{
    public class GetOrganogramStandardItemDto : GetOrganogramItemDto
    {
        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        public string SectorChannel { get; set; }
        public string StagingChannel { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public EnumImageContract<MissionShareStatusEnum> ShareStatus { get; set; }
        public string ExternalId { get; set; }
        public string Description { get; set; }
        public DateTime DateModified { get; set; }
        public string MissionExternalId { get; set; }
        /// <summary>
        /// This property and IsPlanned are declared again here and hide the base properties of the
        /// same names. The constructor sets both copies from the same source, SortingIndex and
        /// IsPlanned.
        /// </summary>
        public int? SortIndex { get; set; }
        public bool IsHiddenExternally { get; set; }
        public bool IsPlanned { get; set; }
        public SharedChildMissionsDto SharedChildMissions { get; set; }
        public GetResourceSummaryListContract ResourceTypeSummaries { get; set; }

        public GetOrganogramStandardItemDto(OrganogramArea organogramArea) : base(organogramArea)
        {
            RadioCall = organogramArea.RadioCall;
            RadioChannel = organogramArea.RadioChannel;
            // Sector and staging channels come from the area's leading-channel fields.
            SectorChannel = organogramArea.SectorLeadingChannel;
            StagingChannel = organogramArea.StagingLeadingChannel;
            Phone = organogramArea.PhoneNumber;
            Mobile = organogramArea.Mobile;
            Email = organogramArea.Email;
            Fax = organogramArea.Fax;
            ExternalId = organogramArea.ExternalId;
            Description = organogramArea.Description;
            DateModified = organogramArea.DateModified;
            // Empty string when the area has no Mission loaded.
            MissionExternalId = organogramArea.Mission?.ExternalId ?? string.Empty;
            SortIndex = organogramArea.SortingIndex;
            IsHiddenExternally = organogramArea.IsHiddenExternally;
            IsPlanned = organogramArea.IsPlanned;
        }
    }
}
