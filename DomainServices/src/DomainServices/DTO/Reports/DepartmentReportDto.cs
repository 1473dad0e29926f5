/*
 * Department report data as a flat list in which each item points to its parent through ParentId,
 * so any tree has to be rebuilt from those links.
 */
using Dto.Reports;
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports
{
    public class DepartmentReportDto : BaseReportDto
    {
        public List<DepartmentReportItemDto> Departments { get; set; }
    }

    public class DepartmentReportItemDto {
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public string DisplayName { get; set; }
    }

}
