/*
 * Declares role readiness operations: reading active roles for an optional mission, optionally
 * narrowed to one user, and four change calls. Each change call takes one contract, covering
 * readiness, presence, expected return date or substitution.
 */
using DomainServices.Contracts.Mission.Crm;

namespace DomainServices.Interfaces.Mission;

public interface ICrmService
{
    Task<IEnumerable<CrmMissionActiveRoleContract>> GetMissionActiveRoles(Guid? missionId);
    Task<IEnumerable<CrmMissionActiveRoleContract>> GetUserActiveRoles(Guid? missionId, Guid userId);
    Task ChangeReadiness(CrmChangeReadinessContract changeContract);
    Task ChangeRoleIsPresent(CrmChangeRoleIsPresentContract changeContract);
    Task ChangeRoleExpectedReturnDate(CrmChangeRoleExpectedReturnDateContract changeContract);
    Task ChangeRoleSubstitution(CrmChangeRoleSubstitutionContract changeContract);
}
