/*
 * Internal contract for cloning resource devices of one mission resource under a clone
 * configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Resource;

internal interface IResourceDeviceTemplateSubservice
{
    Task CloneResourceDeviceForSingleMissionResource(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
