/*
 * Declares publishing create, edit and delete damage events carrying id, mission, site and
 * timestamp; create and edit also carry the damage contract.
 */
using DomainServices.Contracts.Mission.Damages;

namespace DomainServices.Interfaces.Mission;

public interface IDamageSynchronizationSubservice
{
    Task PublishCreateDamageEvent(AddDamageContract addDamageContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId);

    Task PublishEditDamageEvent(AddDamageContract addDamageContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);

    Task PublishDeleteDamageEvent(Guid id, Guid missionId, DateTime dateDeleted, Guid siteId);
}
