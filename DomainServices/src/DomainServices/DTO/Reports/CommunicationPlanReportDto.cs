/*
 * Communication plan report data: sector contact rows, resource and command contacts, the
 * enforcement information entity, a leader block and the mission header. It reuses the enforcement
 * report's contact and mission types.
 */
using DomainModel.Entitites;
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports
{
    public class CommunicationPlanReportDto : BaseReportDto
    {
        public List<CommunicationPlanContactDto> Sectors { get; set; }
        public List<EnforcementReportContactDto> ResourcesContacts { get; set; }
        public List<EnforcementReportContactDto> CommandContacts { get; set; }
        public MissionEnforcementInformation EnforcementInformations { get; set; }
        public CommunicationPlanReportLeaderDto Leader { get; set; }
        public EnforcementReportMissionDto Mission { get; set; }

    }
}
