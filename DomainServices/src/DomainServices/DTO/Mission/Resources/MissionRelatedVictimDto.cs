/*
 * Row describing one victim in a mission, with identity, triage, location and destination. Gender
 * and age categories are carried as enum-image contracts.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Dto.Mission.Resources
{
    public class MissionRelatedVictimDto
    {
        public Guid? MissionId { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// The visible victim number is made of this prefix together with Number.
        /// </summary>
        public string NumberPrefix { get; set; }
        public int Number { get; set; }
        public VictimTriageEnum? Triage { get; set; }
        public EnumImageContract<TimelineLocationSymbolEnum> TimelineLocationSymbol { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public EnumImageContract<VictimGenderAgeEnum> GenderAge { get; set; }
        public EnumImageContract<VictimAgeEnum> Age { get; set; }
        public EnumImageContract<GenderEnum> Gender { get; set; }

        public string Location { get; set; }
        public string Destination { get; set; }
        public DateTime TriageDate { get; set; }
        public bool IsParentMission { get; set; }

        public MissionRelatedVictimDto() { }
    }
}
