/*
 * Wraps a payload with the name of a site setting and a date. The payload is fixed at
 * construction, while the setting name and date stay settable. TModel has no class constraint, so
 * value types are allowed.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class BaseSynchronizationDatabaseSiteSettingsSetValueContract<TModel>
    {
        public TModel Contract { get; }
        public string SettingName { get; set; }
        public DateTime Date { get; set; }

        public BaseSynchronizationDatabaseSiteSettingsSetValueContract(TModel contract, string settingName, DateTime date)
        {
            this.Contract = contract;
            this.SettingName = settingName;
            this.Date = date;
        }

    }
}
