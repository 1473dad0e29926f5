/*
 * Enforcement organogram tree with its command area and the mission's enforcement information.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Dto.Mission.Enforcement;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementTreeContract : GetOrganogramTreeContract
    {
        public GetEnforcementAreaContract CommandArea { get; set; }
        public GetMissonEnforcementInformationFormContract EnforcementInformation { get; set; }

        /// <summary>
        /// The information form is created up front, so it is non-null after construction;
        /// CommandArea stays null until set.
        /// </summary>
        public GetEnforcementTreeContract()
        {
            EnforcementInformation = new GetMissonEnforcementInformationFormContract();
        }
    }
}
