using Common.Encryption;
using Common.Logging;
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Settings.AppSettings;

namespace DomainServices.Services.DataLakeConfiguration;

/// <summary>
/// Reads the data-lake configuration from the application settings store and decrypts the managed-storage
/// secret access key.
/// </summary>
public sealed class DataLakeConfigurationReader : IDataLakeConfigurationReader
{
    private readonly IAppSettingsProvider appSettingsProvider;
    private readonly ILogger logger;

    public DataLakeConfigurationReader(IAppSettingsProvider appSettingsProvider, ILogger logger)
    {
        this.appSettingsProvider = appSettingsProvider;
        this.logger = logger;
    }

    /// <inheritdoc />
    public async Task<DataLakeConfigurationSettings> ReadAsync()
    {
        // Every value is copied from the stored settings; only the secret access key is
        // transformed.
        var stored = await appSettingsProvider.GetValueAsync(x => x.DataLakeConfiguration);

        return new DataLakeConfigurationSettings
        {
            Enabled = stored.Enabled,
            Provider = stored.Provider,
            PathPrefix = stored.PathPrefix,
            S3 = new DataLakeS3ConfigurationSettings
            {
                BucketName = stored.S3.BucketName,
                ServiceUrl = stored.S3.ServiceUrl,
                AccessKeyId = stored.S3.AccessKeyId,
                SecretAccessKey = Decrypt(stored.S3.SecretAccessKey, stored.S3.SecretAccessKeySalt),
                ForcePathStyle = stored.S3.ForcePathStyle,
                AllowInvalidCertificates = stored.S3.AllowInvalidCertificates,
                Region = stored.S3.Region
            },
            Flush = stored.Flush,
            ResourceTracking = stored.ResourceTracking
        };
    }

    /// <summary>
    /// Decrypts a stored secret using its per-secret salt. Returns <c>null</c> when either value is absent
    /// or when decryption fails, so a corrupt value degrades to "no credential" rather than crashing the
    /// configuration read.
    /// </summary>
    /// <param name="encryptedValue">Rijndael ciphertext.</param>
    /// <param name="salt">Per-secret salt.</param>
    private string Decrypt(string encryptedValue, string salt)
    {
        // Both ciphertext and salt are required; an empty string in either counts as absent, so
        // decryption is not attempted.
        if (string.IsNullOrEmpty(encryptedValue) || string.IsNullOrEmpty(salt))
        {
            return null;
        }

        try
        {
            return RijndaelManagedEncryption.DecryptRijndael(encryptedValue, salt);
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Data lake: the stored secret access key could not be decrypted.");
            return null;
        }
    }
}
