/*
 * Builds a GeoServerContext on each call from three sources: GeoServer connection settings, a
 * stored password in site settings, and a data path in configuration. The server URL and user name
 * come from IGeoPortalSettingService, while the password comes from the site settings'
 * GeoPortalSettings entry after DecryptStoredPassword. A new client from IHttpClientFactory gets a
 * Basic authorization header, so requests sent through the returned context carry those
 * credentials.
 */
using Interfaces.Administration.GeoPortal;
using Common.Encryption;
using DomainServices.Contracts.Administration.GeoPortal;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Headers;
using System.Text;

namespace MiviZo.GeoPORTAL
{
    public class GeoServerContextFactory
    {
        private readonly IGeoPortalSettingService _geoSettingService;
        private readonly IHttpClientFactory _httpFactory;
        private readonly ISiteSettingsProvider _siteSettingsProvider;
        private readonly IConfiguration _configuration;

        public GeoServerContextFactory(IGeoPortalSettingService geoSettingService, IHttpClientFactory httpFactory, ISiteSettingsProvider siteSettingsProvider, IConfiguration configuration)
        {
            _geoSettingService = geoSettingService;
            _httpFactory = httpFactory;
            _siteSettingsProvider = siteSettingsProvider;
            _configuration = configuration;
        }

        public async Task<GeoServerContext> CreateAsync()
        {
            var settings = await _geoSettingService.GetAsync();

            // A missing settings record or a blank server URL stops here, before any password
            // lookup or client creation.
            if (settings == null || string.IsNullOrWhiteSpace(settings.ServerUrl))
                throw new InvalidOperationException("GeoServer configuration not found.");

            var setting = await _siteSettingsProvider.GetValueAsync(s => s.GeoPortalSettings);
            var password = DecryptStoredPassword(setting);
            var httpClient = _httpFactory.CreateClient();
            // The header value is "UserName:password" as ASCII bytes in Base64, as HTTP Basic
            // expects; an empty password yields "UserName:".
            var authToken = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{settings.UserName}:{password}"));

            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authToken);

            // A missing "GeoPORTAL:DataPath" key leaves DataFolderPath null.
            string dataFolderPath = _configuration.GetValue<string>(Utils.GeoPortalDataPath);

            return new GeoServerContext
            {
                BaseUrl = settings.ServerUrl.TrimEnd('/'),
                Client = httpClient,
                DataFolderPath = dataFolderPath
            };
        }

        /// <summary>
        /// No stored password gives an empty string, and no salt means the stored text is used as
        /// is. A decryption error also falls back to the stored text, so it never reaches
        /// CreateAsync.
        /// </summary>
        static string DecryptStoredPassword(OGCServerSetting? setting)
        {
            if (setting == null || string.IsNullOrEmpty(setting.Password))
                return string.Empty;

            if (string.IsNullOrEmpty(setting.PasswordSalt))
                return setting.Password;

            try
            {
                return RijndaelManagedEncryption.DecryptRijndael(setting.Password, setting.PasswordSalt);
            }
            catch
            {
                return setting.Password;
            }
        }
    }
}
