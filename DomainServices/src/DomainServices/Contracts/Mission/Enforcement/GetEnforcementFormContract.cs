/*
 * Edit form model for an enforcement area: base organogram form fields, contacts, time and place,
 * main task, resources, the available radio channels and the one matched to the area.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementFormContract : GetOrganogramFormContract
    {
        public PoliceOrganogramAreaContactTypeEnum? ContactType1 { get; set; }
        public PoliceOrganogramAreaContactTypeEnum? ContactType2 { get; set; }
        public string? Contact1 { get; set; }
        public string? Contact2 { get; set; }
        public string? TimeAndPlace { get; set; }
        public string? MainTask { get; set; }
        public string Resources { get; set; }
        public List<GetCompactRadioChannelContract> RadioChannels { get; set; }
        public GetCompactRadioChannelContract? RadioChannelCompact { get; set; }

        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public GetEnforcementFormContract()
        {
        }

        /// <summary>
        /// Copies the area's fields. RadioChannels is not assigned here; the list passed in is used
        /// only for the lookup below.
        /// </summary>
        public GetEnforcementFormContract(OrganogramArea organogramArea, List<GetCompactRadioChannelContract> radioChannels = null) : base(organogramArea)
        {
            ContactType1 = organogramArea.ContactType1;
            ContactType2 = organogramArea.ContactType2;
            Contact1 = organogramArea.Contact1;
            Contact2 = organogramArea.Contact2;
            Resources = organogramArea.Resources;
            TimeAndPlace = organogramArea.TimeAndPlace;
            MainTask = organogramArea.MainTask;
            RadioCall = organogramArea.RadioCall;
            RadioChannel = organogramArea.RadioChannel;

            if (radioChannels != null && organogramArea.RadioChannel != null)
            {
                // Runs only when both the list and the area's channel are present. It picks the
                // first channel whose Name contains the area's channel text, ordinal and
                // case-sensitive; for example, area text "North" matches a channel named "North
                // 2". No match leaves null.
                RadioChannelCompact = radioChannels.Find(channel => channel.Name.Contains(organogramArea.RadioChannel));
            }
        }
    }
}
