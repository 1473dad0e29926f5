/*
 * Asynchronously clones simulation items described by a cloned-entity DTO under a clone
 * configuration.
 */
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

public interface ISimulationTemplateCloneItemService
{
    Task CloneSimulationItems(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
