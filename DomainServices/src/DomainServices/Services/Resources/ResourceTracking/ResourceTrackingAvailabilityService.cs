/*
 * Reports whether resource location history can be shown. It checks the license, the site's map
 * history setting and the data lake status in that order, returning at the first check that fails.
 * Any exception along the way is logged and reported as not configured, so callers get a value
 * instead of an error.
 */
using DataLake.Abstractions.Status;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Settings.Sites;
using Common.Enums.EntityEnums;
using Common.Logging;

namespace DomainServices.Services.Resources.ResourceTracking
{
    public sealed class ResourceTrackingAvailabilityService : IResourceTrackingAvailabilityService
    {
        private readonly ILicenseManager licenseManager;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly IDataLakeStatusProvider dataLakeStatusProvider;
        private readonly ILogger logger;

        public ResourceTrackingAvailabilityService(
            ILicenseManager licenseManager,
            ISiteSettingsProvider siteSettingsProvider,
            IDataLakeStatusProvider dataLakeStatusProvider,
            ILogger logger)
        {
            this.licenseManager = licenseManager;
            this.siteSettingsProvider = siteSettingsProvider;
            this.dataLakeStatusProvider = dataLakeStatusProvider;
            this.logger = logger;
        }

        public async Task<ResourceTrackingAvailabilityEnum> GetAsync()
        {
            try
            {
                var license = await licenseManager.GetLicense();
                // A missing license or missing features counts as not licensed.
                if (license?.Features?.DataLakeConnector != true)
                {
                    return ResourceTrackingAvailabilityEnum.NotLicensed;
                }

                // Site settings are read only after the license check passes.
                var mapHistoryResourceEnabled = await siteSettingsProvider.GetValueAsync(settings => settings.MapHistoryResourceSetting);
                if (!mapHistoryResourceEnabled)
                {
                    return ResourceTrackingAvailabilityEnum.FeatureDisabled;
                }

                // The data lake is asked for its status only when both earlier checks pass.
                var status = await dataLakeStatusProvider.GetStatusAsync();
                // Any data lake state other than Ready or Unreachable maps to Unknown.
                return status.Availability switch
                {
                    DataLakeAvailability.Ready => ResourceTrackingAvailabilityEnum.Available,
                    DataLakeAvailability.Unreachable => ResourceTrackingAvailabilityEnum.Unreachable,
                    _ => ResourceTrackingAvailabilityEnum.NotConfigured
                };
            }
            catch (Exception exception)
            {
                logger.Error(exception, "Could not determine whether resource location history is available.");
                // Failures fall back to the same value as an unrecognized data lake state.
                return ResourceTrackingAvailabilityEnum.NotConfigured;
            }
        }
    }
}
