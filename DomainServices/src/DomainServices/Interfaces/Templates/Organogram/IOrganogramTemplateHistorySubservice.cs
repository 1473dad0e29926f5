/*
 * Internal contract for cloning organogram history from cloned-entity data under a clone
 * configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Organogram;

internal interface IOrganogramTemplateHistorySubservice
{
    Task CloneOrganogramHistory(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
