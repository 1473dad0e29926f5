/*
 * Supplies synchronization settings from a configuration record fetched through the retrieving
 * service and held in a static field shared by all instances. Every record-based property loads
 * the record first and falls back to NoSynchronization, an empty string or 0 when no record
 * exists. Only SynchronizationType reads application configuration instead.
 */
namespace DomainServices.Services.Synchronization;

using Microsoft.Extensions.Configuration;
using global::Common.Encryption;
using global::Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Dto.Synchronization;
using Interfaces.Synchronization;

public class ConfigSynchronizationSettingsProvider : ISynchronizationSettingsProvider
{
   private readonly IConfiguration configuration;
   private readonly ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService;

   /// <summary>
   /// Because the field is static, the first non-null record fetched by any instance is kept for
   /// the process; while the fetch returns null, every property access retries it.
   /// </summary>
   private static SynchronizationConfiguration synchronizationConfiguration;


   public SynchronizationRoleEnum ConfigurationType
   {
      get
      {
         LoadSynchronizationConfiguration();
         return synchronizationConfiguration?.ConfigurationType ?? SynchronizationRoleEnum.NoSynchronization;
      }
   }

   public string Name
   {
      get
      {
         LoadSynchronizationConfiguration();
         return synchronizationConfiguration?.ClientName ?? string.Empty;
      }
   }

   public string MasterUrl
   {
      get
      {
         LoadSynchronizationConfiguration();
         return synchronizationConfiguration?.MasterUrl ?? string.Empty;
      }
   }

   public string MasterSite
   {
      get
      {
         LoadSynchronizationConfiguration();
         return synchronizationConfiguration?.MasterSite ?? string.Empty;
      }
   }

   public string MasterUsername
   {
      get
      {
         LoadSynchronizationConfiguration();
         return synchronizationConfiguration?.MasterUsername ?? string.Empty;
      }
   }

   public string MasterPassword
   {
      get
      {
         LoadSynchronizationConfiguration();
         // A missing record or an empty hash returns an empty string without decrypting; otherwise
         // the password is decrypted from the stored hash and salt on every access.
         if (string.IsNullOrEmpty(synchronizationConfiguration?.MasterPasswordHash))
         {
            return string.Empty;
         }

         return RijndaelManagedEncryption.DecryptRijndael(synchronizationConfiguration.MasterPasswordHash, synchronizationConfiguration.MasterPasswordSalt);
      }
   }

   public QueueBrokerConnectionSettings QueueBrokerConnectionSettings
   {
      get
      {
         LoadSynchronizationConfiguration();
         // A new settings object is built on each access, filled from the record when present and
         // default-constructed otherwise.
         if (synchronizationConfiguration != null)
         {
            return new QueueBrokerConnectionSettings(synchronizationConfiguration);
         }

         return new QueueBrokerConnectionSettings();
      }
   }

   /// <summary>
   /// Read as an int from the SynchronizationSettings:SynchronizationType key and cast to the enum;
   /// a missing key gives the int default 0.
   /// </summary>
   public SynchronizationTypeEnum SynchronizationType => (SynchronizationTypeEnum)this.GetSynchronizationSetting<int>("SynchronizationType");

   public int OfflineCheckInterval
   {
      get
      {
         LoadSynchronizationConfiguration();
         return synchronizationConfiguration?.OfflineCheckIntervalInMiliseconds ?? 0;
      }
   }

   public int OfflineCheckTimeout
   {
      get
      {
         LoadSynchronizationConfiguration();
         return synchronizationConfiguration?.OfflineCheckTimeoutInMiliseconds ?? 0;
      }
   }

   public ConfigSynchronizationSettingsProvider(IConfiguration configuration, ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService)
   {
      this.configuration = configuration;
      this.synchronizationConfigurationRetrievingService = synchronizationConfigurationRetrievingService;
   }

   private TType GetSynchronizationSetting<TType>(string key)
   {
      return this.configuration.GetValue<TType>("SynchronizationSettings:" + key);
   }

   private void LoadSynchronizationConfiguration()
   {
      // The ??= operator fetches only while the cached record is null, and the async fetch is
      // waited on synchronously, so the calling getter blocks until it completes.
      synchronizationConfiguration ??= this.synchronizationConfigurationRetrievingService.GetLatestConfiguration().GetAwaiter().GetResult();
   }
}
