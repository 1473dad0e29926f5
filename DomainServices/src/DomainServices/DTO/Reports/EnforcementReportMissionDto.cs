/*
 * Mission header of the enforcement and communication plan reports, with the definition, alarm
 * detail, department, and start and modified dates already formatted as strings.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Dto.Reports;

namespace DomainServices.Dto.Reports
{
    public class EnforcementReportMissionDto
    {
        public string MissionDefinitionValue { get; set; }
        public string MissionAlarmDetailValue { get; set; }
        public string Department { get; set; }
        public string MissionStartDateString { get; set; }
        public string ModifiedDateString { get; set; }
    }
}
