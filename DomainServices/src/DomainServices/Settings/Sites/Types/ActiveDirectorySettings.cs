/*
 * Holds the Active Directory domain, the user path filter, and the lists of group and user paths.
 */
using System.Collections.Generic;
using Common.Enums;

namespace DomainServices.Settings.Sites.Types
{
    public class ActiveDirectorySettings
    {
        public string DomainName { get; set; }
        public ActiveDirectoryUserPathFilterEnum? UserPathFilter { get; set; }
        public List<ActiveDirectoryPathSetting> GroupPaths { get; set; }
        public List<ActiveDirectoryPathSetting> UserPaths { get; set; }
    }
}
