using Contracts.Missions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Templates;

namespace DomainServices.Interfaces.Templates;

/// <summary>
/// Serves mission and organogram template handling.
/// </summary>
public interface ITemplateServiceFacade
{
    /// <summary>
    /// Creates mission template based on an existing mission.
    /// </summary>
    Task<AddOperationResultContract> CreateMissionTemplate(Guid missionId);

    /// <summary>
    /// Creates an organogram template based on a contract.
    /// </summary>
    /// <returns>Result of the add operation.</returns>
    Task<AddOperationResultContract> CreateOrganogramTemplate(AddTemplateSimpleContract contract);

    /// <summary>
    /// Gets organogram template.
    /// </summary>
    /// <returns>Organogram template.</returns>
    Task<GetOrganogramTemplatesContract> GetOrganogramTemplates(Guid missionId, Guid? parentId);

    /// <summary>
    /// With no search contract given, the default null is passed on to the implementation.
    /// </summary>
    Task<GetTemplatesContract> GetMissionTemplates(GetMissionSearchContract? missionSearchContract = null);

    Task<UseMissionTemplateResultContract> UseMissionTemplate(UseMissionTemplateContract contract);
    Task<OperationResultContract> UseOrganogramTemplate(UseTemplateContract useTemplateContract);

    /// <summary>
    /// Overload that fetches only the templates whose ids are listed.
    /// </summary>
    Task<GetTemplatesContract> GetMissionTemplates(IEnumerable<Guid> templateIds);
    /// <summary>
    /// Checks the departments referenced by the template and reports the outcome as a boolean.
    /// </summary>
    Task<bool> ValidateTemplateDepartments(Guid templateId);
    Task<OperationResultContract> DeleteOrganogramTemplate(Guid templateId);
    /// <summary>
    /// A null id is accepted, so the same call can serve both new and existing template details.
    /// </summary>
    Task<AddOperationResultContract> SaveTemplateDetails(Guid? id, SimulationDetailsContract simulationDetailsContract);
    Task<GetSimulationDetailsContract> GetMissionTemplate(GetSimulationDetailsSearchContract simulationDetailsSearchContract);
    /// <summary>
    /// Takes a nullable id and returns the result of adding the copy.
    /// </summary>
    Task<AddOperationResultContract> DuplicateTemplate(Guid? id);
}
