/*
 * One resource row of a dispatch note, linking resource and mission ids to staff text, the name
 * and the alarmed, march, arrived, finished and station FMS statuses, all held as strings.
 */
using System;

namespace DomainServices.Dto.Reports
{
    public class DispatchNoteReportResourceDto
    {
        public Guid ResourceId { get; set; }
        public Guid MissionId { get; set; }
        public string Staff { get; set; }
        public string Name { get; set; }
        public string FMSStatusAlarmed { get; set; }
        public string FMSStatusMarch { get; set; }
        public string FMSStatusArrived { get; set; }
        public string FMSStatusFinished { get; set; }
        public string FMSStatusStation { get; set; }
    }
}
