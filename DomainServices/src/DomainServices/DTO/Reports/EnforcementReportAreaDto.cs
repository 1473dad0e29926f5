/*
 * One sector block of an enforcement report. It holds the colors, name and leader, two contacts
 * each paired with its type label, and the resources, time and place, location and tasks as text.
 */
namespace DomainServices.Dto.Reports
{
    public class EnforcementReportAreaDto
    {
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
        public string Name { get; set; }
        public string Leader { get; set; }
        public string ContactTypeString1 { get; set; }
        public string Contact1 { get; set; }
        public string ContactTypeString2 { get; set; }
        public string Contact2 { get; set; }
        public string Resources { get; set; }
        public string TimeAndPlace { get; set; }
        public string MarkerLocation { get; set; }
        public string MapAddress { get; set; }
        public string MainTask { get; set; }
        public string SubtasksString { get; set; }
        /// <summary>
        /// Order starts at 0, so areas that never set it share the same position.
        /// </summary>
        public int Order { get; set; } = 0;
    }
}
