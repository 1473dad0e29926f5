/*
 * Groups the timestamped session changes for one site: removals carry only a Guid, while additions
 * and updates carry whole UserSessionData. The lists are kept as the references passed in, so
 * later changes to them by the caller show through this object.
 */
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services
{
    public class UserSessionDataOperationsDto
    {
        public UserSessionDataOperationsDto(
            Guid siteId,
            IList<UserSessionDataOperation<Guid>> removeOperations,
            IList<UserSessionDataOperation<UserSessionData>> addOperations,
            IList<UserSessionDataOperation<UserSessionData>> updateOperations
        )
        {
            SiteId = siteId;
            RemoveOperations = removeOperations;
            AddOperations = addOperations;
            UpdateOperations = updateOperations;
        }

        public Guid SiteId { get; private set; }
        public IList<UserSessionDataOperation<Guid>> RemoveOperations { get; private set; }
        public IList<UserSessionDataOperation<UserSessionData>> AddOperations { get; private set; }
        public IList<UserSessionDataOperation<UserSessionData>> UpdateOperations { get; private set; }
    }
}
