/*
 * Describes one directory path used by the settings contract's group and user path lists. It holds
 * a recursion flag and a filter text together with its own on/off flag. The second constructor
 * copies all four values from an ActiveDirectoryPathSetting.
 */
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Contracts.Administration.ActiveDirectorySettings
{
    public class ActiveDirectoryPathContract
    {
        public string Path { get; set; }
        public bool IsRecursive { get; set; }
        public bool IsFilterEnabled { get; set; }
        public string FilterText { get; set; }

        public ActiveDirectoryPathContract()
        {
        }

        public ActiveDirectoryPathContract(ActiveDirectoryPathSetting setting)
        {
            Path = setting.Path;
            IsRecursive = setting.IsRecursive;
            IsFilterEnabled = setting.IsFilterEnabled;
            FilterText = setting.FilterText;
        }
    }
}
