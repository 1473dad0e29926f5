/*
 * Records resource positions into the data lake ingestor, skipping any point that a series of
 * checks rejects. In order, it requires the license's DataLakeConnector feature, the site's map
 * history setting and an enabled ingestor. It then normalises the timestamp to UTC and asks
 * ResourceTrackGate whether this mission resource's point should be kept. A kept point is queued
 * without waiting, and the gate hears of it only after it is accepted; any failure is logged and
 * swallowed, so callers never see an exception.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DataLake.Abstractions.Ingest;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Settings.Sites;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;

namespace DomainServices.Services.Resources.ResourceTracking
{
    /// <inheritdoc/>
    public sealed class ResourceTrackRecorder : IResourceTrackRecorder
    {
        private readonly IDataLakeIngestor<ResourceTrackPoint> ingestor;

        private readonly ISiteSettingsProvider siteSettingsProvider;

        private readonly ILicenseManager licenseManager;

        private readonly ResourceTrackGate gate;

        private readonly IOptionsMonitor<ResourceTrackingOptions> options;

        private readonly ILogger logger;

        public ResourceTrackRecorder(
            IDataLakeIngestor<ResourceTrackPoint> ingestor,
            ISiteSettingsProvider siteSettingsProvider,
            ILicenseManager licenseManager,
            ResourceTrackGate gate,
            IOptionsMonitor<ResourceTrackingOptions> options,
            ILogger logger)
        {
            this.ingestor = ingestor;
            this.siteSettingsProvider = siteSettingsProvider;
            this.licenseManager = licenseManager;
            this.gate = gate;
            this.options = options;
            this.logger = logger;
        }

        /// <inheritdoc/>
        public async Task RecordAsync(
            System.Guid siteId,
            System.Guid resourceId,
            System.Guid missionResourceId,
            System.Guid missionId,
            double latitude,
            double longitude,
            System.DateTime timestampUtc,
            ResourceDataSourceEnum source)
        {
            try
            {
                // A null license or feature set counts as the feature being off.
                var license = await licenseManager.GetLicenseForUnknownUser().ConfigureAwait(continueOnCapturedContext: false);
                if (license?.Features?.DataLakeConnector != true)
                {
                    return;
                }

                var mapHistoryEnabled = await siteSettingsProvider
                    .GetValueAsync(settings => settings.MapHistoryResourceSetting)
                    .ConfigureAwait(continueOnCapturedContext: false);
                if (!mapHistoryEnabled || !ingestor.IsEnabled)
                {
                    return;
                }

                // Unspecified kind is taken as UTC and Local kind is converted, so the gate and
                // the stored point always compare UTC values.
                var utc = timestampUtc.Kind == System.DateTimeKind.Local
                    ? timestampUtc.ToUniversalTime()
                    : System.DateTime.SpecifyKind(timestampUtc, System.DateTimeKind.Utc);

                // CurrentValue is read on each call, so changed tracking options apply to the next
                // point.
                var trackingOptions = options.CurrentValue;
                if (!gate.ShouldRecord(missionResourceId, latitude, longitude, utc, trackingOptions))
                {
                    return;
                }

                // Source is stored as the name of the enum member.
                var point = new ResourceTrackPoint
                {
                    SiteId = siteId,
                    ResourceId = resourceId,
                    MissionResourceId = missionResourceId,
                    MissionId = missionId,
                    TimestampUtc = utc,
                    Latitude = latitude,
                    Longitude = longitude,
                    Source = source.ToString()
                };

                // TryEnqueue does not wait; when it returns false the point is dropped and the
                // gate is not marked with it.
                var enqueued = ingestor.TryEnqueue(point);
                if (enqueued)
                {
                    gate.MarkRecorded(missionResourceId, latitude, longitude, utc);
                }
            }
            catch (System.Exception ex)
            {
                // The resource id goes into the log entry so the failing resource can be
                // identified.
                logger.Error(ex, "Data lake: could not record the position of resource {0}.", resourceId);
            }
        }
    }
}
