/*
 * Carries one mission's shift schedule: its definitions, entries, roles and available personnel.
 * Every list starts empty rather than null, so callers can add to it or enumerate it without first
 * checking for null.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Mission.Crm
{
    public class CrmShiftScheduleDto
    {
        public Guid? Id { get; set; }
        public Guid MissionId { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public List<CrmShiftDefinitionDto> ShiftDefinitions { get; set; } = new();
        public List<CrmShiftScheduleEntryDto> ShiftScheduleEntries { get; set; } = new();
        public List<CrmShiftScheduleRoleDto> AvailableRoles { get; set; } = new();
        public List<CrmShiftScheduleRoleDto> Roles { get; set; } = new();
        public List<CrmShiftPersonelDto> AvailablePersonels { get; set; } = new();
    }
}
