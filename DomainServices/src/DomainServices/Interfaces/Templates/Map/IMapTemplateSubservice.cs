/*
 * Clones maps and, through a separate call, map elements; both calls take the same cloned-entity
 * data and clone configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Map;

public interface IMapTemplateSubservice
{
    Task CloneMaps(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);

    Task CloneMapElements(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
