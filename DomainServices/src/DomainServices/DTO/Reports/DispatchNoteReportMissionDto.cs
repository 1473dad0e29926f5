/*
 * Mission header text for a dispatch note, with every value held as a string ready to print,
 * YearId included.
 */
namespace DomainServices.Dto.Reports
{
    public class DispatchNoteReportMissionDto
    {
        public string DispatchNumber { get; set; }
        public string Keyword { get; set; }
        public string Abbreviation { get; set; }
        public string Detail { get; set; }
        public string AdressLine1 { get; set; }
        public string AdressLine2 { get; set; }
        public string ObjectName { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public string YearId { get; set; }
    }
}
