/*
 * Projects an enforcement area's organogram record into a view object. The base constructor runs
 * first and fills the standard organogram fields. This constructor then copies the contact pair,
 * time and place, resources and main task from the same area. RadioCall and RadioChannel are
 * assigned again from the same source values. Tasks is not touched by the constructor, so it stays
 * null until a caller assigns it.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Dto.Mission.Organogram;
using System.Collections.Generic;

namespace DomainServices.Dto.Mission.Enforcement
{
    public class GetEnforcementAreaDto : GetOrganogramStandardItemDto
    {
        public PoliceOrganogramAreaContactTypeEnum? ContactType1 { get; set; }
        public PoliceOrganogramAreaContactTypeEnum? ContactType2 { get; set; }
        public string Contact1 { get; set; }
        public string Contact2 { get; set; }
        public string TimeAndPlace { get; set; }
        public string Resources { get; set; }
        public string MainTask { get; set; }
        public List<GetEnforcementTaskContract> Tasks { get; set; }

        public GetEnforcementAreaDto(OrganogramArea enforcementArea)
        : base(enforcementArea)
        {
            ContactType1 = enforcementArea.ContactType1;
            ContactType2 = enforcementArea.ContactType2;
            Contact1 = enforcementArea.Contact1;
            Contact2 = enforcementArea.Contact2;
            TimeAndPlace = enforcementArea.TimeAndPlace;
            Resources = enforcementArea.Resources;
            MainTask = enforcementArea.MainTask;
            RadioCall = enforcementArea.RadioCall;
            RadioChannel = enforcementArea.RadioChannel;
        }
    }
}
