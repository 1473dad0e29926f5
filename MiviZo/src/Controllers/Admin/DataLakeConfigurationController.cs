/*
 * Tests a data lake connection using settings an administrator is still editing, before they are
 * saved. The request's S3 fields are flattened into generic probe settings and handed to the
 * status provider. The secret key comes from the request only when the form marks it as changed;
 * otherwise the stored configuration supplies it, so the client need not resend it. The probe
 * result is reshaped into a small JSON object with usability, availability, provider name and
 * issues.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using Common.Enums;
using DataLake.Abstractions.Status;
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Services.DataLakeConfiguration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    [ApiController]
    [Authorize]
    [Route("api/admin/data-lake-configuration")]
    [HasLicenseFeature("AdministrationSystemOther")]
    public class DataLakeConfigurationController : ControllerBase
    {
        private readonly IDataLakeStatusProvider dataLakeStatusProvider;
        private readonly IDataLakeConfigurationReader dataLakeConfigurationReader;

        public DataLakeConfigurationController(IDataLakeStatusProvider dataLakeStatusProvider,
            IDataLakeConfigurationReader dataLakeConfigurationReader)
        {
            this.dataLakeStatusProvider = dataLakeStatusProvider;
            this.dataLakeConfigurationReader = dataLakeConfigurationReader;
        }

        [HttpPost("test-connection")]
        [HasLicenseFeature("DataLakeConnector")]
        public async Task<IActionResult> TestConnection([FromBody] DataLakeConfigurationContract settings, CancellationToken cancellationToken)
        {
            // The secret is resolved before the probe is invoked, so any read of the stored
            // configuration finishes first; the cancellation token reaches only the probe, not
            // that read.
            var status = await dataLakeStatusProvider.ProbeAsync(ToProbeSettings(settings, await ResolveSecretAccessKeyAsync(settings)), cancellationToken);
            return Ok(new
            {
                isUsable = status.IsUsable,
                availability = status.Availability.ToString(),
                provider = status.ProviderName,
                issues = status.Issues
            });
        }

        /// <summary>
        /// Example: an admin changes only the bucket name, so SecretAccessKeyChanged is false and
        /// the persisted key is paired with the new bucket for the probe.
        /// </summary>
        private async Task<string?> ResolveSecretAccessKeyAsync(DataLakeConfigurationContract settings)
        {
            if (settings.S3.SecretAccessKeyChanged)
                return settings.S3.SecretAccessKey;

            var persistedSettings = await dataLakeConfigurationReader.ReadAsync();
            return persistedSettings.S3.SecretAccessKey;
        }

        /// <summary>
        /// The dictionary keys are the provider-setting names handed to the probe; the two flag
        /// values are turned into text with ToString, since every value here is a string.
        /// </summary>
        private static DataLakeProbeSettings ToProbeSettings(DataLakeConfigurationContract settings, string? secretAccessKey) => new()
        {
            Enabled = settings.Enabled,
            Provider = settings.Provider,
            PathPrefix = settings.PathPrefix,
            ProviderSettings = new Dictionary<string, string?>
            {
                ["BucketName"] = settings.S3.BucketName,
                ["ServiceUrl"] = settings.S3.ServiceUrl,
                ["AccessKeyId"] = settings.S3.AccessKeyId,
                ["SecretAccessKey"] = secretAccessKey,
                ["ForcePathStyle"] = settings.S3.ForcePathStyle.ToString(),
                ["Region"] = settings.S3.Region,
                ["AllowInvalidCertificates"] = settings.S3.AllowInvalidCertificates.ToString()
            }
        };
    }
}
