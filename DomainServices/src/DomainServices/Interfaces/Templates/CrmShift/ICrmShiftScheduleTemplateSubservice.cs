/*
 * Clones CRM shifts for a cloned entity according to the given clone configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.CrmShift;

public interface ICrmShiftScheduleTemplateSubservice
{
    Task CloneCrmShifts(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
