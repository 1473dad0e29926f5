/*
 * Enforcement report data with sector blocks, resource and command contacts, the enforcement
 * information entity, a leader block and the mission header. Its contact and mission types are
 * shared with the communication plan report.
 */
using DomainModel.Entitites;
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports
{
    public class EnforcementReportDto : BaseReportDto
    {
        public List<EnforcementReportAreaDto> Sectors { get; set; }
        public List<EnforcementReportContactDto> ResourcesContacts { get; set; }
        public List<EnforcementReportContactDto> CommandContacts { get; set; }
        public MissionEnforcementInformation EnforcementInformations { get; set; }
        public EnforcementReportLeaderDto Leader { get; set; }
        public EnforcementReportMissionDto Mission { get; set; }
    }
}
