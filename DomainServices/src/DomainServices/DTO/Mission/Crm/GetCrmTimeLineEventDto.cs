/*
 * Returns a timeline event with its tasks; every scalar may be null, Tasks starts empty, and
 * EventOrder is a nullable public field defaulting to -1.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Mission.Crm;

namespace DomainServices.Dto.Mission.Crm
{
    public class GetCrmTimeLineEventDto
    {
        public Guid? Id { get; set; }
        public Guid? DepartmentId { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public List<GetCrmTaskResultContract> Tasks { get; set; } = new();
        public int? EventOrder = -1;
    }
}
