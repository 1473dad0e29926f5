/*
 * Read model of one enforcement area in the organogram, built from a GetEnforcementAreaDto. It
 * holds the base organogram item fields plus two typed contacts, time and place, resources, main
 * task, tasks, share status, and radio call and channel.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Dto.Mission.Enforcement;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementAreaContract : GetOrganogramItemContract
    {
        public EnumContract<PoliceOrganogramAreaContactTypeEnum> ContactType1 { get; set; }
        public EnumContract<PoliceOrganogramAreaContactTypeEnum> ContactType2 { get; set; }
        public string? Contact1 { get; set; }
        public string? Contact2 { get; set; }       
        public string? TimeAndPlace { get; set; }
        public string? EnforcementResources { get; set; }
        public string? MainTask { get; set; }
        public List<GetEnforcementTaskContract> Tasks { get; set; }

        public EnumImageContract<MissionShareStatusEnum> ShareStatus { get; set; }

        public GetEnforcementAreaContract(GetEnforcementAreaDto getEnforcementAreaDto) : base(getEnforcementAreaDto)
        {
            // The contact types are wrapped only when the DTO has them. Otherwise ContactType1 and
            // ContactType2 stay null rather than holding a default enum value.
            if (getEnforcementAreaDto.ContactType1 != null)
                ContactType1 = new EnumContract<PoliceOrganogramAreaContactTypeEnum>((PoliceOrganogramAreaContactTypeEnum)getEnforcementAreaDto.ContactType1);

            if (getEnforcementAreaDto.ContactType2 != null)
                ContactType2 = new EnumContract<PoliceOrganogramAreaContactTypeEnum>((PoliceOrganogramAreaContactTypeEnum)getEnforcementAreaDto.ContactType2);

            Contact1 = getEnforcementAreaDto.Contact1;
            Contact2 = getEnforcementAreaDto.Contact2;
            TimeAndPlace = getEnforcementAreaDto.TimeAndPlace;
            // The DTO's Resources is exposed under the name EnforcementResources.
            EnforcementResources = getEnforcementAreaDto.Resources;
            MainTask = getEnforcementAreaDto.MainTask;
            Tasks = getEnforcementAreaDto.Tasks;
            ShareStatus = getEnforcementAreaDto.ShareStatus;
            // RadioCall and RadioChannel are inherited members. They are set here after the base
            // constructor has already run on the same DTO.
            RadioCall = getEnforcementAreaDto.RadioCall;
            RadioChannel = getEnforcementAreaDto.RadioChannel;
        }
    }
}
