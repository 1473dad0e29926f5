/*
 * Mission-level template operations: creating full or simplified templates from a mission,
 * applying templates back, duplicating templates and saving their details. The create and use
 * calls take a ClonedEntityDto and return the affected Mission entity, except UseMissionTemplate,
 * which returns only a Task. Duplicate and save take a nullable template id and return an add
 * result.
 */
using Common.Enums;
using Entitites = DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation;
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Mission;

public interface IMissionTemplateSubservice
{
    Task<DomainModel.Entitites.Mission> CreateMissionTemplate(Guid missionId, ClonedEntityDto clonedEntityDto);
    
    Task<DomainModel.Entitites.Mission> CreateSimplifiedMissionTemplate(Guid missionId, string templateName,
        ClonedEntityDto clonedEntityDto);

    Task<AddOperationResultContract> DuplicateTemplate(Guid? id);
    Task<AddOperationResultContract> SaveTemplateDetails(Guid? id, SimulationDetailsContract simulationDetailsContract);
    Task UseMissionTemplate(Guid templateId, ClonedEntityDto clonedEntityDto);
    Task<DomainModel.Entitites.Mission> UseSimplifiedMissionTemplate(Guid templateId, Guid targetMissionId,
        ClonedEntityDto clonedEntityDto);
}
