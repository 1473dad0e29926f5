/*
 * Enforcement data for one organogram area, layered on the base organogram data.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementDataContract : GetOrganogramDataContract
    {
        public EnumContract<PoliceOrganogramAreaContactTypeEnum> ContactType1 { get; set; }
        public EnumContract<PoliceOrganogramAreaContactTypeEnum> ContactType2 { get; set; }
        public string? Contact1 { get; set; }
        public string? Contact2 { get; set; }
        public string? TimeAndPlace { get; set; }
        public string? EnforcementResources { get; set; }
        public string? MainTask { get; set; }
        public List<GetEnforcementTaskContract> Tasks { get; set; }

        /// <summary>
        /// Only the base fields come from the area. Contacts, time and place, resources and main
        /// task stay null, and Tasks starts empty for the caller to fill.
        /// </summary>
        public GetEnforcementDataContract(OrganogramArea organogramArea) : base(organogramArea)
        {
            Tasks = new List<GetEnforcementTaskContract>();
        }
    }
}
