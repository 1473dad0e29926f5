/*
 * Summary of Active Directory cache contents: whether any user or group is cached, plus the cached
 * user groups.
 */
using System.Collections.Generic;

namespace DomainServices.Dto.Security.ActiveDirectory
{
    public class ActiveDirectoryCacheLogInfoDto
    {
        public bool IsAnyUserCached { get; set; }
        public bool IsAnyGroupCached { get; set; }
        public IList<ActiveDirectoryGroupInfoDto> CachedUserGroups { get; set; }
    }
}
