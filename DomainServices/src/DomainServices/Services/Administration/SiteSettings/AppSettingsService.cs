/*
 * Reads and writes application-wide settings through an app settings provider. Reads flatten
 * several settings groups into one contract, and writes split that contract back into groups. Data
 * lake configuration is converted by ToContract on the way out, which reports only whether an S3
 * secret exists and does not copy the secret itself. On the way in, Merge and MergeS3 combine the
 * submitted configuration with the stored one, so the encrypted secret and its salt are kept
 * unless the caller flags a change. The data lake change notifier is called only after a data lake
 * write.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.AppSettings;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.AppSettings.Types;
using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Services.Administration.SiteSettings
{
    /// <summary>
    /// The provider supplies all reads and writes. The notifier is used only when data lake
    /// configuration is part of a modify request.
    /// </summary>
    public class AppSettingsService(
        IAppSettingsProvider appSettingsProvider,
        DomainServices.Services.DataLakeConfiguration.IDataLakeConfigurationChangeNotifier dataLakeConfigurationChangeNotifier)
        : IAppSettingsService
    {
        /// <summary>
        /// Awaits six provider reads one after another. Members of the Els cleaner, mission
        /// archive, login attempt and data lake groups are read directly, so each group must be
        /// present in the provider.
        /// </summary>
        public async Task<AppSettingsContract> GetAsync()
        {
            var branemexLiveTubAnalysisUrl = await appSettingsProvider
                .GetValueAsync<string>(x => x.BranemexLiveTubAnalysisUrlSettings);
            var branemexLiveVideoProcessorUrl = await appSettingsProvider
                .GetValueAsync<string>(x => x.BranemexLiveVideoProcessorUrlSettings);
            var elsCleanerSettings = await appSettingsProvider
                .GetValueAsync<ElsCleanerSettings>(x => x.ElsCleanerSettings);
            var missionArchiveSettings = await appSettingsProvider
                .GetValueAsync<MissionArchiveSettings>(x => x.MissionArchiveSettings);
            var maxInvalidLoginAttemptsSettings = await appSettingsProvider
                .GetValueAsync<MaxInvalidLoginAttemptsSettings>(x => x.MaxInvalidLoginAttemptsSetting);
            var dataLakeConfiguration = await appSettingsProvider
                .GetValueAsync<DataLakeConfigurationSettings>(x => x.DataLakeConfiguration);

            // Flattens the grouped settings into one contract. Only the data lake part stays
            // nested.
            return new AppSettingsContract
            {
                DataLakeConfiguration = ToContract(dataLakeConfiguration),
                BranemexLiveTubAnalysisUrl = branemexLiveTubAnalysisUrl,
                BranemexLiveVideoProcessorUrl = branemexLiveVideoProcessorUrl,
                ElsCleanerBasedOnTimeEnabled = elsCleanerSettings.BasedOnTimeEnabled,
                ElsCleanerDeleteAfterTimeInHours = elsCleanerSettings.DeleteAfterTimeInHours,
                ElsCleanerMaxNumberOfEntriesThatCanBeDeleted = elsCleanerSettings.MaxNumberOfEntriesThatCanBeDeleted,
                ElsCleanerElsMissionsLimit = elsCleanerSettings.ElsMissionsLimit,
                ElsCleanerExecutionIntervalInMilliseconds = elsCleanerSettings.ExecutionIntervalInMilliseconds,
                ElsCleanerDeleteNonOpenedElsMissionsEnabled = elsCleanerSettings.DeleteNonOpenedElsMissionsEnabled,
                MissionArchiveDeleteAfterTimeInHours = missionArchiveSettings.DeleteAfterTimeInHours,
                MissionArchiveEnabled = missionArchiveSettings.Enabled,
                MaxInvalidLoginAttempts = maxInvalidLoginAttemptsSettings.MaxInvalidLoginAttempts
            };
        }

        /// <summary>
        /// Writes each group with its own awaited call in a fixed order. If one call throws, the
        /// calls before it have already completed. Returns success with an empty message whenever
        /// no exception escapes.
        /// </summary>
        public async Task<OperationResultContract> ModifyAsync(AppSettingsContract modifyContract)
        {
            // Builds a fresh group from the contract, replacing every field rather than merging
            // with stored values as the data lake path does.
            var missionArchiveSetting = new MissionArchiveSettings
            {
                Enabled = modifyContract.MissionArchiveEnabled,
                DeleteAfterTimeInHours = modifyContract.MissionArchiveDeleteAfterTimeInHours
            };
            var elsCleanerSetting = new ElsCleanerSettings
            {
                BasedOnTimeEnabled = modifyContract.ElsCleanerBasedOnTimeEnabled,
                DeleteAfterTimeInHours = modifyContract.ElsCleanerDeleteAfterTimeInHours,
                MaxNumberOfEntriesThatCanBeDeleted = modifyContract.ElsCleanerMaxNumberOfEntriesThatCanBeDeleted,
                ElsMissionsLimit = modifyContract.ElsCleanerElsMissionsLimit,
                ExecutionIntervalInMilliseconds = modifyContract.ElsCleanerExecutionIntervalInMilliseconds,
                DeleteNonOpenedElsMissionsEnabled = modifyContract.ElsCleanerDeleteNonOpenedElsMissionsEnabled
            };

            // Mission archive and Els cleaner groups are written first, then the two Branemex
            // URLs, then the login limit.
            await appSettingsProvider.SetValueAsync(x => x.MissionArchiveSettings, missionArchiveSetting);
            await appSettingsProvider.SetValueAsync(x => x.ElsCleanerSettings, elsCleanerSetting);
            await appSettingsProvider.SetValueAsync(x => x.BranemexLiveTubAnalysisUrlSettings,
                modifyContract.BranemexLiveTubAnalysisUrl);
            await appSettingsProvider.SetValueAsync(x => x.BranemexLiveVideoProcessorUrlSettings,
                modifyContract.BranemexLiveVideoProcessorUrl);
            // The single contract value is wrapped in its settings group type before storing.
            await appSettingsProvider.SetValueAsync(x => x.MaxInvalidLoginAttemptsSetting,
                new MaxInvalidLoginAttemptsSettings { MaxInvalidLoginAttempts = modifyContract.MaxInvalidLoginAttempts });
            // A null data lake section means no change: the stored data lake configuration and the
            // notifier are both left untouched.
            if (modifyContract.DataLakeConfiguration != null)
            {
                // The stored configuration is read so MergeS3 can carry over the existing
                // encrypted secret and salt, which the contract does not carry back.
                var stored = await appSettingsProvider
                    .GetValueAsync<DataLakeConfigurationSettings>(x => x.DataLakeConfiguration);
                await appSettingsProvider.SetValueAsync(x => x.DataLakeConfiguration,
                    Merge(modifyContract.DataLakeConfiguration, stored));
                // Called only after the merged configuration has been written, so listeners that
                // reread settings see the new values.
                dataLakeConfigurationChangeNotifier.NotifyChanged();
            }

            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Requires settings and settings.S3 to be non-null. HasSecretAccessKey is true for any
        /// non-empty stored secret; a null or empty stored secret gives false.
        /// </summary>
        private static DataLakeConfigurationContract ToContract(DataLakeConfigurationSettings settings) => new()
        {
            Enabled = settings.Enabled,
            Provider = settings.Provider,
            PathPrefix = settings.PathPrefix,
            S3 = new DataLakeS3ConfigurationContract
            {
                BucketName = settings.S3.BucketName,
                ServiceUrl = settings.S3.ServiceUrl,
                AccessKeyId = settings.S3.AccessKeyId,
                HasSecretAccessKey = !string.IsNullOrEmpty(settings.S3.SecretAccessKey),
                ForcePathStyle = settings.S3.ForcePathStyle,
                AllowInvalidCertificates = settings.S3.AllowInvalidCertificates,
                Region = settings.S3.Region
            },
            Flush = settings.Flush,
            ResourceTracking = settings.ResourceTracking
        };

        /// <summary>
        /// Every top-level field comes from the submitted contract. Only the S3 part consults the
        /// stored settings.
        /// </summary>
        private static DataLakeConfigurationSettings Merge(DataLakeConfigurationContract submitted,
            DataLakeConfigurationSettings stored) => new()
        {
            Enabled = submitted.Enabled,
            Provider = submitted.Provider,
            PathPrefix = submitted.PathPrefix,
            S3 = MergeS3(submitted.S3, stored.S3),
            Flush = submitted.Flush,
            ResourceTracking = submitted.ResourceTracking
        };

        /// <summary>
        /// There are three cases. If the flag is unset, the stored secret and salt are kept. If the
        /// flag is set with an empty secret, both are cleared. If the flag is set with a value, it
        /// is encrypted and both are replaced. Non-secret S3 fields always come from the submitted
        /// contract.
        /// </summary>
        private static DataLakeS3ConfigurationSettings MergeS3(DataLakeS3ConfigurationContract submitted,
            DataLakeS3ConfigurationSettings stored)
        {
            // Starts from the stored secret and salt, so keeping them is the default result.
            var s3 = new DataLakeS3ConfigurationSettings
            {
                BucketName = submitted.BucketName,
                ServiceUrl = submitted.ServiceUrl,
                AccessKeyId = submitted.AccessKeyId,
                SecretAccessKey = stored.SecretAccessKey,
                SecretAccessKeySalt = stored.SecretAccessKeySalt,
                ForcePathStyle = submitted.ForcePathStyle,
                AllowInvalidCertificates = submitted.AllowInvalidCertificates,
                Region = submitted.Region
            };

            // Only touch the stored secret when the caller flags it as changed.
            if (!submitted.SecretAccessKeyChanged)
                return s3;

            // For example, SecretAccessKeyChanged true with a null or empty SecretAccessKey
            // reaches this branch.
            if (string.IsNullOrEmpty(submitted.SecretAccessKey))
            {
                // Deliberately cleared — drop any stored secret too.
                s3.SecretAccessKey = null;
                // The salt is cleared together with the secret so no orphaned salt remains.
                s3.SecretAccessKeySalt = null;
                return s3;
            }

            // Only the encrypted value and its salt are kept; the plain secret from the contract
            // is not stored.
            var encrypted = global::Common.Encryption.RijndaelManagedEncryption.EncryptRijndael(submitted.SecretAccessKey);
            // The value and salt are replaced together, so the stored salt always belongs to the
            // stored value.
            s3.SecretAccessKey = encrypted.EncryptedValue;
            s3.SecretAccessKeySalt = encrypted.Salt;
            return s3;
        }
    }
}
