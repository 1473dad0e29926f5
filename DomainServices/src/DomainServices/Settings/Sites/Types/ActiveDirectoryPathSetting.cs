/*
 * Holds one Active Directory path with its recursion and filter options, copied from the contract
 * type.
 */
using DomainServices.Contracts.Administration.ActiveDirectorySettings;

namespace DomainServices.Settings.Sites.Types
{
    public class ActiveDirectoryPathSetting
    {
        public string Path { get; set; }
        public bool IsRecursive { get; set; }
        public bool IsFilterEnabled { get; set; }
        public string FilterText { get; set; }

        /// <summary>
        /// Allows an empty instance filled later through the property setters.
        /// </summary>
        public ActiveDirectoryPathSetting() { }

        /// <summary>
        /// A null contract throws when its members are read.
        /// </summary>
        public ActiveDirectoryPathSetting(ActiveDirectoryPathContract setting)
        {
            Path = setting.Path;
            IsRecursive = setting.IsRecursive;
            IsFilterEnabled = setting.IsFilterEnabled;
            FilterText = setting.FilterText;
        }
    }
}
