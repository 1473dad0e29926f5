/*
 * Records that an organogram template was used in a mission and checks whether such a record
 * exists by its id.
 */
using DomainServices.Contracts.Templates;

namespace DomainServices.Interfaces.Templates.Organogram;

public interface IOrganogramTemplateMissionSubservice
{
    Task MarkTemplateAsUsedInMission(AddOrganogramTemplateMissionContract contract);
    Task<bool> CheckIfOrganogramTemplateMissionExists(Guid addOrganogramTemplateMissionId);
}
