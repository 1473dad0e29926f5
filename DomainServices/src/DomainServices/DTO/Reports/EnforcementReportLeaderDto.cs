/*
 * Leader block of an enforcement report. It holds two rows of sector text, the name, two contacts
 * with their type labels, the call sign and the radio groups.
 */
namespace DomainServices.Dto.Reports
{
    public class EnforcementReportLeaderDto
    {
        public string LeaderSectorFirstRow { get; set; }
        public string LeaderSectorSecondRow { get; set; }
        public string LeaderNameValue { get; set; }
        public string LeaderContact1 { get; set; }
        public string LeaderContact2 { get; set; }
        public string LeaderContactType1 { get; set; }
        public string LeaderContactType2 { get; set; }
        public string CallSign { get; set; }
        public string RadioGroups { get; set; }
    }
}
