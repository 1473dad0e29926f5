/*
 * Form contract for a site's directory settings. It holds the domain name, the user path filter,
 * the cache refresh schedule and interval, and the outcome of the last run. It also holds one path
 * list for groups and one for users.
 */
using Common.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.ActiveDirectorySettings
{
    public class ActiveDirectorySettingsContract : IFormInputContract
    {
        public string ActiveDirectoryDomainName { get; set; }
        public ActiveDirectoryUserPathFilterEnum UserPathFilter { get; set; }
        public bool IsCacheRefreshEnabled { get; set; }
        public DateTime? RefreshScheduleTime { get; set; }
        public int? RefreshInterval { get; set; }
        public DateTime? LastExecutionDate { get; set; }
        public EnumContract<ActiveDirectoryCacheRefreshStatus> LastExecutionStatus { get; set; }
        public List<ActiveDirectoryPathContract> GroupPaths { get; set; }
        public List<ActiveDirectoryPathContract> UserPaths { get; set; }
        public Guid? Id { get; set; }

        /// <summary>
        /// When Id is null it is passed as Guid.Empty. The domain name is the only value offered
        /// for the uniqueness check.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id.GetValueOrDefault(),
                                           [ActiveDirectoryDomainName]);
        }
    }
}
