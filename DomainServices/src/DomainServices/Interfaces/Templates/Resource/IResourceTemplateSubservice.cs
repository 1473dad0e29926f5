/*
 * Clones resources for a cloned entity, with a flag on whether resource state changes in other
 * missions.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Resource;

public interface IResourceTemplateSubservice
{
    Task CloneResources(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration,
        bool changeResourceStateInotherMissions);
}
