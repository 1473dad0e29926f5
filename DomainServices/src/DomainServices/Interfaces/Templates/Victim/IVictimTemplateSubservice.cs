/*
 * Internal contract for cloning victims from cloned-entity data under a clone configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Victim;

internal interface IVictimTemplateSubservice
{
    Task CloneVictims(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
