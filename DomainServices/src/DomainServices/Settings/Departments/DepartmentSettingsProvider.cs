/*
 * Binds the generic settings provider to DepartmentSettings, adding no behaviour beyond the base
 * class.
 */
using DomainServices.Settings.Core;

namespace DomainServices.Settings.Departments
{
    internal class DepartmentSettingsProvider : BaseSettingsProvider<DepartmentSettings>, IDepartmentSettingsProvider
    {
        public DepartmentSettingsProvider(DepartmentSettings settingsConfiguration) : base(settingsConfiguration)
        {
        }
    }
}
