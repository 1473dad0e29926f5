/*
 * Area overview report data, with organogram areas, their damages and their resources kept in
 * three separate lists on top of the shared report base.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports
{
    public class AreaOverviewReportDto : BaseReportDto
    {
        /// <summary>
        /// All three lists start empty, so callers can add rows without a null check.
        /// </summary>
        public AreaOverviewReportDto()
        {
            OrganogramArea = new List<OrganogramAreaReportDto>();
            Damages = new List<OrganogramAreaDamageReportDto>();
            Resources = new List<OrganogramAreaResourceReportDto>();
        }

        public List<OrganogramAreaReportDto> OrganogramArea { get; set; }
        public List<OrganogramAreaDamageReportDto> Damages { get; set; }
        public List<OrganogramAreaResourceReportDto> Resources { get; set; }
    }
}
