/*
 * Combines site settings and app settings into one contract for reading and saving. Reads fetch
 * the site settings first, then the app settings. Saves write site settings first and write app
 * settings only if that succeeded.
 */
using DomainServices.Contracts.Administration.SystemSettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.AppSettings;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Administration.SystemSettings;

namespace DomainServices.Services.Administration.SystemSettings
{
    public class SystemSettingsService : ISystemSettingsService
    {
        private readonly IAppSettingsService appSettingsService;
        private readonly ISiteSettingsService siteSettingsService;

        public SystemSettingsService(IAppSettingsService appSettingsService, ISiteSettingsService siteSettingsService)
        {
            this.appSettingsService = appSettingsService;
            this.siteSettingsService = siteSettingsService;
        }

        public async Task<SystemSettingsContract> Get()
        {
            var siteSettings = await siteSettingsService.GetAsync();
            var appSettings = await appSettingsService.GetAsync();
            return new SystemSettingsContract() { SiteSettings = siteSettings, AppSettings = appSettings };
        }

        /// <summary>
        /// Returns the site-settings failure as is, without touching app settings. Otherwise it
        /// returns the app-settings result. A failed app-settings save leaves the site-settings
        /// change already made in place, since this method does nothing to undo it.
        /// </summary>
        public async Task<OperationResultContract> Modify(SystemSettingsContract modifyContract)
        {
            var settingsSaveResult = await siteSettingsService.ModifyAsync(modifyContract.SiteSettings);
            if (settingsSaveResult.Success)
            {
                settingsSaveResult = await appSettingsService.ModifyAsync(modifyContract.AppSettings);
            }
            return settingsSaveResult;
        }
    }
}
