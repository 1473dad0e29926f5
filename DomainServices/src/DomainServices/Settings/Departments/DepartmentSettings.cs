/*
 * Exposes department-level settings as properties that a settings provider selects by lambda. The
 * property name becomes the stored setting key.
 */
using DomainServices.Settings.Departments.Types;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Core;
using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.Departments
{
    public class DepartmentSettings
    {
        private readonly SettingsContext context;

        // Shared Settings

        public IModifiableSetting<ArcgisAccountSetting> ArcgisAccount
        {
            // Resolved from the container on every get, so no setting object is held between
            // calls.
            get
            {
                return context.AddModifiableSetting<ArcgisAccountSetting, DatabaseDepartmentSetting<ArcgisAccountSetting>>();
            }
        }

        public DepartmentSettings(SettingsContext context)
        {
            this.context = context;
        }
    }
}
