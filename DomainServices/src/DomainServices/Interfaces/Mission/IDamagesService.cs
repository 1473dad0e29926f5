/*
 * Declares adding, updating and removing damages, plus map queries for all damages in a mission or
 * for a single damage. Add, update and remove each take an optional timestamp that defaults to
 * null.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Damages;
using DomainServices.Dto.Damages;

namespace DomainServices.Interfaces.Mission;

public interface IDamagesService
{
    Task<AddOperationResultContract> AddDamage(AddDamageContract addDamageContract, DateTime? dateCreated = null);

    Task<GetDamagesForMapContract> GetDamagesForMap(Guid missionId, string searchPhrase = "");

    Task<DamageMarkerDto> GetDamageForMap(Guid missionId, Guid damageId);

    Task RemoveDamage(Guid id, DateTime? dateDeleted = null);

    Task<OperationResultContract> UpdateDamage(Guid id, AddDamageContract addDamageContract, DateTime? dateModified = null);
}
