/*
 * Declares publishers for CRM shift schedule changes, with one method for each change kind,
 * matching the edit operations of the shift schedule service. Each method takes the affected
 * record's id, a site id and a timestamp. The add and edit methods also carry the DTO, and the
 * delete methods carry only the ids.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Dto.Mission.Crm;

namespace Interfaces.Mission
{
    public interface ICrmShiftScheduleSynchronizationService
    {
        Task PublishAddShiftEvent(CrmShiftDefinitionDto contract, Guid id, Guid siteId, DateTime dateCreated);
        Task PublishEditShiftEvent(CrmShiftDefinitionDto contract, Guid id, Guid siteId, DateTime dateUpdated);
        Task PublishDeleteShiftEvent(Guid id, Guid siteId, DateTime dateDeleted);
        Task PublishAddShiftScheduleEntryEvent(CrmShiftScheduleEntryDto contract, Guid id, Guid siteId, DateTime dateCreated);
        Task PublishEditShiftScheduleEntryEvent(CrmShiftScheduleEntryDto contract, Guid id, Guid siteId, DateTime dateUpdated);
        Task PublishDeleteShiftScheduleEntry(Guid id, Guid siteId, DateTime dateDeleted);
        Task PublishUpdateRolesEvent(List<CrmShiftScheduleRoleDto> contract, Guid id, Guid siteId, DateTime dateUpdated);
        Task PublishAddCrmShiftScheduleEvent(CrmShiftScheduleDto schedule, Guid scheduleId, Guid scheduleSiteId, DateTime scheduleDateCreated);
    }
}
