using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    /// <summary>
    /// Builds the standard organogram form data for one area on top of the base form contract. It
    /// covers radio, sector and staging channels with their speed dials, phone, mobile, fax, email
    /// and mission id. The entity constructor first sets a critical-incident flag. It then asks
    /// ShouldUseInfoFromChildMissionForMissionArea for a substitute area; when one comes back, the
    /// contact data is read from that area instead of the given one. RadioChannels is initialized
    /// only by the parameterless constructor.
    /// </summary>
    public class GetOrganogramStandardFormContract : GetOrganogramFormContract
    {
        public GetOrganogramStandardFormContract()
        {
            RadioChannels = new List<GetCompactRadioChannelContract>();
            
        }

        public GetOrganogramStandardFormContract(OrganogramArea organogramArea) : base(organogramArea)
        {
            // True only when the area's mission has a MissionAsOrganogramArea with an id and the
            // area itself is of type Command. Any null along the Mission chain makes the whole
            // check false.
            OrganogramAreaIsChildDispatchAreaInCriticalIncident =
                organogramArea.Mission?.MissionAsOrganogramArea?.Id is not null
                && organogramArea.Type == OrganogramAreaTypeEnum.Command;

            // A non-null result means the contact data must come from that area rather than from
            // the given one; null falls through to the given area's own values.
            OrganogramArea relevantOrganogramArea = ShouldUseInfoFromChildMissionForMissionArea(organogramArea);

            if (relevantOrganogramArea != null)
            {
                RadioCall = relevantOrganogramArea.RadioCall;
                RadioChannel = relevantOrganogramArea.RadioChannel;
                RadioChannelSpeedDial = relevantOrganogramArea.RadioChannelSpeedDial;

                SectorChannel = relevantOrganogramArea.SectorLeadingChannel;
                SectorChannelSpeedDial = relevantOrganogramArea.SectorLeadingChannelSpeedDial;

                StagingChannel = relevantOrganogramArea.StagingLeadingChannel;
                StagingChannelSpeedDial = relevantOrganogramArea.StagingLeadingChannelSpeedDial;

                Phone = relevantOrganogramArea.PhoneNumber;
                Mobile = relevantOrganogramArea.Mobile;
                Fax = relevantOrganogramArea.Fax;
                Email = relevantOrganogramArea.Email;

                // The early return skips the code below, so MissionId is not assigned by this
                // constructor when the substitute area is used.
                return;
            }

            RadioCall = organogramArea.RadioCall;
            RadioChannel = organogramArea.RadioChannel;
            RadioChannelSpeedDial = organogramArea.RadioChannelSpeedDial;

            SectorChannel = organogramArea.SectorLeadingChannel;
            SectorChannelSpeedDial = organogramArea.SectorLeadingChannelSpeedDial;

            StagingChannel = organogramArea.StagingLeadingChannel;
            StagingChannelSpeedDial = organogramArea.StagingLeadingChannelSpeedDial;
            
            Phone = organogramArea.PhoneNumber;
            Mobile = organogramArea.Mobile;
            Fax = organogramArea.Fax;
            Email = organogramArea.Email;
            MissionId = organogramArea.MissionId;
        }

        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        public int? RadioChannelSpeedDial { get; set; }

        public string SectorChannel { get; set; }
        public int? SectorChannelSpeedDial { get; set; }

        public string StagingChannel { get; set; }
        public int? StagingChannelSpeedDial { get; set; }

        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public Guid? MissionId { get; set; }
        public bool OrganogramAreaIsChildDispatchAreaInCriticalIncident { get; set; }

        public List<GetCompactRadioChannelContract> RadioChannels { get; set; }
    }
}
