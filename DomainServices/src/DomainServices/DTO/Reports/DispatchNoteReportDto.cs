/*
 * Dispatch note report data, combining resource and mission rows, logo and map images in
 * LogoReportDto lists, and the mission entity and the dispatch note message themselves.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Reports;
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports
{
    public class DispatchNoteReportDto : BaseReportDto
    {
        public List<DispatchNoteReportResourceDto> Resources { get; set; }
        public List<DispatchNoteReportMissionDto> Mission { get; set; }
        public List<LogoReportDto> LogoAdministration { get; set; }
        public List<LogoReportDto> MapFile { get; set; }
        public List<LogoReportDto> MapFileAlternative { get; set; }
        /// <summary>
        /// The entity type is written with its full namespace because the name Mission is also used
        /// by the list property above.
        /// </summary>
        public DomainModel.Entitites.Mission MissionEntity { get; set; }
        public Message DispatchNote { get; set; }
    }
}
