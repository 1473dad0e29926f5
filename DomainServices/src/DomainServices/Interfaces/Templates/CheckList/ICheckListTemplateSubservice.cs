/*
 * Internal contract for cloning a mission's checklist from cloned-entity data under a clone
 * configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.CheckList;

internal interface ICheckListTemplateSubservice
{   
    Task CloneMissionCheckList(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
