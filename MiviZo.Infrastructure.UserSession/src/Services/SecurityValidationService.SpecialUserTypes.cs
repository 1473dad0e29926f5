using Common.Enums.EntityEnums;

namespace MiviZo.Infrastructure.UserSession.Services
{
    public partial class SecurityValidationService
    {
        /// <summary>
        /// Service users of the server itself; like for session creation, they are not checked
        /// against the database.
        /// </summary>
        private static readonly TypeOfUserEnum[] SpecialUserTypes =
        {
            TypeOfUserEnum.HostedServiceExecutor,
            TypeOfUserEnum.SynchronizationUser,
        };
    }
}
