/*
 * Declares how a mission's CRM shift schedule is read and changed piece by piece: the whole
 * schedule, its shift definitions, its entries and its roles.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Dto.Mission.Crm;

namespace Interfaces.Mission
{
    public interface ICrmShiftScheduleService
    {
        Task<CrmShiftScheduleDto> GetShiftSchedule(Guid missionId);
        Task AddCRMSchedule(CrmShiftScheduleDto dto);
        Task<CrmShiftDefinitionDto> AddShiftDefinition(CrmShiftDefinitionDto shiftDefinition);
        Task<CrmShiftDefinitionDto> EditShiftDefinition(CrmShiftDefinitionDto shiftDefinition);
        Task DeleteShiftDefinition(Guid shiftDefinitionId);
        Task<CrmShiftScheduleEntryDto> AddShiftScheduleEntry(CrmShiftScheduleEntryDto shiftScheduleEntry);
        Task<CrmShiftScheduleEntryDto> EditShiftScheduleEntry(CrmShiftScheduleEntryDto shiftScheduleEntry);
        Task DeleteShiftScheduleEntry(Guid shiftScheduleEntryId);
        /// <summary>
        /// Roles are sent as one list for a schedule id, while definitions and entries are handled
        /// one item at a time.
        /// </summary>
        Task<List<CrmShiftScheduleRoleDto>> UpdateRoles(Guid shiftScheduleId, List<CrmShiftScheduleRoleDto> roles);
    }
}
