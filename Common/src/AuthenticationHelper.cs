using Common.Enums;
using EntityEnums = Common.Enums.EntityEnums;

namespace Common;

/// <summary>
/// Provides generic methods around authentication and authorization.
/// </summary>
public static class AuthenticationHelper
{
    /// <summary>
    /// Gets all forbidden user types.
    /// </summary>
    public static EntityEnums.TypeOfUserEnum[] ForbiddenUserTypes => new[]
    {
        EntityEnums.TypeOfUserEnum.SystemMonitoring,
        EntityEnums.TypeOfUserEnum.HostedServiceExecutor,
        EntityEnums.TypeOfUserEnum.BranemexConfigurationUser,
        EntityEnums.TypeOfUserEnum.SynchronizationUser,
        EntityEnums.TypeOfUserEnum.OnlyImportFromCommandx,
        EntityEnums.TypeOfUserEnum.SiteAdministrator,
        EntityEnums.TypeOfUserEnum.LastLoginDateServiceExecutor,
    };
}
