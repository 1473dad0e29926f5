/*
 * Reads and writes the site-wide default map configuration through the site settings provider.
 * GetDefault builds a fresh contract without touching storage. AddAsync overwrites the stored
 * setting with values copied from the contract.
 */
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.DefaultMapSettings;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.DefaultMapSettings
{
    public class DefaultMapSettingsService : IDefaultMapSettingsService
    {
        private readonly ISiteSettingsProvider siteSettingsProvider;

        public DefaultMapSettingsService(ISiteSettingsProvider siteSettingsProvider)
        {
            this.siteSettingsProvider = siteSettingsProvider;
        }

        public async Task<DefaultMapSettingsContract> GetAsync()
        {
            // The selector picks the DefaultMapSiteSetting entry; the contract constructor then
            // maps its fields.
            var basemap = await siteSettingsProvider.GetValueAsync(c => c.DefaultMapSiteSetting);
            return new DefaultMapSettingsContract(basemap);
        }

        public DefaultMapSettingsContract GetDefault()
        {
            return new DefaultMapSettingsContract();
        }

        public async  Task<OperationResultContract> AddAsync(DefaultMapSettingsContract mapSettingsContract)
        {
            // Only these six properties are copied, so any other data on the contract is not
            // persisted.
            var defaultMapSiteSetting = new DefaultMapSiteSetting
            {
                Basemap = mapSettingsContract.Basemap,
                DefaultGeoPortalBasemap = mapSettingsContract.DefaultGeoPortalBasemap,
                ViewportSettings = mapSettingsContract.ViewportSettings,
                UseAnonymousPortalSettingsIfPossible = mapSettingsContract.UseAnonymousPortalSettingsIfPossible,
                UsePortalSettings = mapSettingsContract.UsePortalSettings,
                DefaultBasemapType = mapSettingsContract.DefaultBasemapType
            };
            // The whole stored setting is replaced, not merged. An empty result contract is
            // returned without checking what was stored.
            await siteSettingsProvider.SetValueAsync(c => c.DefaultMapSiteSetting, defaultMapSiteSetting);
            return new OperationResultContract();
        }
    }
}
