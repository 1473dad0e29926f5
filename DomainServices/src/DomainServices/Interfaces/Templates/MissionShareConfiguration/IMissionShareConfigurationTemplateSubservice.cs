/*
 * Internal contract for cloning a mission's share configuration from cloned-entity data under a
 * clone configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.MissionShareConfiguration;

internal interface IMissionShareConfigurationTemplateSubservice
{
    Task CloneMissionShareConfiguration(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
