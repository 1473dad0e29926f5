/*
 * Declares an internal sink that accepts records of active-role-in-mission changes, one item per
 * call.
 */
using DomainServices.Dto.Security;

namespace MiviZo.Infrastructure.UserSession.Interfaces;

internal interface IActiveRoleInMissionChangeOperationContext
{
    void Add(ActiveRoleInMissionChangeOperationInfoDto item);
}
