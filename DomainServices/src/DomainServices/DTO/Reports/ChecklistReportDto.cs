/*
 * Checklist report data as one flat row per checklist item, with items grouped only by the
 * repeated ChecklistId and ChecklistName.
 */
using Dto.Reports;
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports
{
    public class ChecklistReportDto : BaseReportDto
    {
        /// <summary>
        /// Items is never initialized here, so it stays null until it is set.
        /// </summary>
        public List<ChecklistReportItemDto> Items { get; set; }
    }

    public class ChecklistReportItemDto {

        public Guid ChecklistId { get; set; }
        public string ChecklistName { get; set; }
        public string ItemName { get; set; }
        public bool IsChecked { get; set; }    
        public string CheckMark { get; set; }
    }

}
