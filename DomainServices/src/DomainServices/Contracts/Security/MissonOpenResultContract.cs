/*
 * Extends the set-active-roles result. One constructor takes only a success flag; the other copies
 * success and skipped roles from an existing result, which must not be null.
 */
using Common;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Security;

public class MissonOpenResultContract : MiviZo.Infrastructure.UserSession.Contracts.SetActiveRolesResultContract
{
    public MissonOpenResultContract(bool success)
        : base(success)
    {
    }

    public MissonOpenResultContract(MiviZo.Infrastructure.UserSession.Contracts.SetActiveRolesResultContract setRoleResult)
        : base(setRoleResult.Success, setRoleResult.SkippedRoles)
    {
    }
}
