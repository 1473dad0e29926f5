/*
 * Manages the one stored synchronization configuration: it reads the latest record for display,
 * validates and saves changes, tests connections to the master and the queue broker, and builds a
 * RabbitMQ server SSL configuration file. A save in UpsertAsync runs in a fixed order. It checks
 * the site count, checks the role change against the stored role, copies the contract onto the
 * entity, validates it, persists it and updates the cache. Only then does it test the connection
 * and start or stop the hosted services. Stored passwords are kept as Rijndael-encrypted values
 * with their salt, and are decrypted again whenever a connection test reuses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Encryption;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainServices.Contracts.Administration.SynchronizationConfiguration;
using DomainServices.Interfaces.Administration.Synchronization;
using DomainServices.Interfaces.Administration.InitialData;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Repositories;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Synchronization;
using DomainServices.Settings.Sites;
using Common.Logging;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Synchronization
{
    /// <summary>
    /// Coordinates the repository, the validation service, the cache and the master and client
    /// synchronization services; it holds no state of its own beyond the injected services.
    /// </summary>
    internal class SynchronizationConfigurationService : ISynchronizationConfigurationService
    {
        private readonly ISynchronizationConfigurationRepository<SynchronizationConfiguration> synchronizationConfigurationRepository;
        private readonly ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService;
        private readonly ISiteEntitiesRepository<Site> siteRepository;
        private readonly ISynchronizationConfigurationValidationService synchronizationConfigurationValidationService;
        private readonly ISynchronizationControllingService synchronizationControllingService;
        private readonly ISynchronizationMasterService synchronizationMasterService;
        /// <summary>
        /// Used in two ways: to check whether initial symbol data exists, and to ask whether
        /// initial data was already selected.
        /// </summary>
        private readonly IInitialDataService initialDateService;
        private readonly ILogger logger;
        private readonly ILicenseManager licenseManager;
        /// <summary>
        /// Given every configuration right after it is written, so cached readers see the saved
        /// entity.
        /// </summary>
        private readonly ISynchronizationConfigurationCacheService synchronizationRoleCacheService;
        /// <summary>
        /// Written only by UpsertAsync, which sets the initial-data-selected setting when the role
        /// is NoSynchronization and initial symbol data exists.
        /// </summary>
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly ISynchronizationClientService synchronizationClientService;

        public SynchronizationConfigurationService(ISynchronizationConfigurationRepository<SynchronizationConfiguration> synchronizationConfigurationRepository,
                                                  ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService,
                                                  ISiteEntitiesRepository<Site> siteRepository,
                                                  ISynchronizationConfigurationValidationService synchronizationConfigurationValidationService,
                                                  ISynchronizationControllingService synchronizationControllingService,
                                                  ISynchronizationMasterService synchronizationMasterService,
                                                  IInitialDataService initialDateService,
                                                  ILogger logger,
                                                  ISynchronizationRabbitProvider synchronizationRabbitProvider,
                                                  ISynchronizationQueueManager synchronizationQueueManager,
                                                  ILicenseManager licenseManager,
                                                  ISynchronizationConfigurationCacheService synchronizationRoleCacheService,
                                                  ISiteSettingsProvider siteSettingsProvider,
                                                  ISynchronizationClientService synchronizationClientService)
        {
            this.synchronizationConfigurationRepository = synchronizationConfigurationRepository;
            this.synchronizationConfigurationRetrievingService = synchronizationConfigurationRetrievingService;
            this.siteRepository = siteRepository;
            this.synchronizationConfigurationValidationService = synchronizationConfigurationValidationService;
            this.synchronizationControllingService = synchronizationControllingService;
            this.synchronizationMasterService = synchronizationMasterService;
            this.initialDateService = initialDateService;
            this.logger = logger;
            this.licenseManager = licenseManager;
            this.synchronizationRoleCacheService = synchronizationRoleCacheService;
            this.siteSettingsProvider = siteSettingsProvider;
            this.synchronizationClientService = synchronizationClientService;
        }

        /// <summary>
        /// Gets configuration for grid.
        /// </summary>
        /// <returns>Configuration.</returns>
        public async Task<SynchronizationConfigurationContract> GetConfigurationAsync()
        {
            // The retrieving service can return null, which the form and role list below treat as
            // nothing saved yet; ToContract receives that value as it is.
            var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();
            return SynchronizationConfigurationContract.ToContract(configuration);
        }

        /// <summary>
        /// Gets configuration for form.
        /// </summary>
        /// <returns>Configuration form.</returns>
        public async Task<SynchronizationConfigurationFormContract> GetFormAsync()
        {
            var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();

            // The form holds three things: whether saving is allowed at all, the stored role (null
            // before the first save) and the roles the user may pick from the current one.
            return new SynchronizationConfigurationFormContract
            {
                IsSynchronizationPossible = await IsSynchronizationPossible(),
                SynchronizationRoleEnum = configuration?.ConfigurationType,
                ConfigurationTypes = GetAvailableSynchronizationRoles(configuration)
            };
        }

        /// <summary>
        /// Upserts configuration.
        /// </summary>
        /// <param name="contract">Contract.</param>
        public async Task<OperationResultContract> UpsertAsync(SynchronizationConfigurationContract contract)
        {
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }

            // Synchronization needs exactly one active, non-system site; otherwise the call
            // returns an error key and nothing is read or written.
            if (!await IsSynchronizationPossible())
            {
                return new OperationResultContract(false, "SynchronizationConfiguration_SynchronizationNotPossibleError");
            }

            var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();
            // The requested role is checked against the stored role before any field is copied, so
            // a rejected change returns before the entity is modified.
            if (!synchronizationConfigurationValidationService.ValidateConfigurationTypeChange(configuration?.ConfigurationType, contract.SynchronizationRole))
            {
                return new OperationResultContract(false, "SynchronizationConfiguration_RoleChangeError");
            }

            // Captured before FillConfiguration, because that method creates a new entity when
            // none exists, after which configuration is never null. The flag chooses between
            // Update and Add, and on a first save it also triggers EnableSynchronization.
            var configurationExists = configuration != null;
            configuration = FillConfiguration(contract, configuration);

            // Validation runs on the filled entity; on failure the method returns before the
            // repository or the cache is touched.
            if (!synchronizationConfigurationValidationService.Validate(configuration))
            {
                return new OperationResultContract(false, "SynchronizationConfiguration_InvalidPropertyValueError");
            }

            await UpsertConfigurationAsync(configuration, configurationExists);

            // The connection is tested only after saving, so settings are stored even when the
            // master or broker is unreachable; the result decides the hosted-service action and
            // the returned message.
            var isConnectionAvailable = await IsConnectionAvailable(configuration);
            // True only when the new role is NoSynchronization and initial symbol data exists;
            // because of the short-circuit, the data check is skipped entirely for Master and
            // Client.
            var wasDataInitialized = configuration.ConfigurationType == SynchronizationRoleEnum.NoSynchronization && await initialDateService.CheckIfInitialSymbolDataExists();

            if (wasDataInitialized)
            {
                await siteSettingsProvider.SetValueAsync(s => s.IsInitialDataAlreadySelectedSetting, true);
            }

            // The data-initialized argument comes from a fresh call to WasDataInitialized, read
            // after the setting above may have been written, and not from the local variable.
            await HandleSynchronizationHostedServiceState(isConnectionAvailable, configurationExists, await WasDataInitialized(), configuration.ConfigurationType);

            licenseManager.Refresh();

            // Past this point the result is always a success. The warning key is added only when
            // the connection failed and the role is Master or Client. Example: a Client with an
            // unreachable master gets true plus SavedWithConnectionError, while NoSynchronization,
            // for which IsConnectionAvailable is always false, gets an empty message.
            return new OperationResultContract(true, !isConnectionAvailable && configuration.ConfigurationType != SynchronizationRoleEnum.NoSynchronization ? "SynchronizationConfiguration_SavedWithConnectionError" : string.Empty);
        }

        /// <summary>
        /// Tests a client's connection to a master using the values typed in the form; the result
        /// message is always empty, and only the boolean carries the outcome.
        /// </summary>
        public async Task<OperationResultContract> TestClientConnection(TestSynchronizationConfigurationConnectionClientContract contract)
        {
            var password = contract.Password;

            if (!contract.IsPasswordChanged)
            {
                var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();
                // When the user left the password untouched, the stored master password is
                // decrypted with its salt and reused. With no stored value, or no configuration at
                // all, an empty password is sent.
                password = string.IsNullOrEmpty(configuration?.MasterPasswordHash) ? string.Empty : RijndaelManagedEncryption.DecryptRijndael(configuration.MasterPasswordHash, configuration.MasterPasswordSalt);
            }

            return new OperationResultContract(
                await synchronizationConfigurationValidationService.ValidateConnectionToMasterAsync(
                    new MasterConnectionSettings
                    {
                        Password = password,
                        Url = contract.Url,
                        Username = contract.Username,
                        Site = contract.Site,
                        ClientName = contract.Name
                    }
                ),
                ""
            );
        }

        /// <summary>
        /// Builds broker settings from the form and passes ignoreExistingConnection as true, unlike
        /// the post-save check in IsConnectionAvailable, which passes false.
        /// </summary>
        public async Task<OperationResultContract> TestMasterConnection(TestSynchronizationConfigurationConnectionContract contract)
        {
            var rabbitQueueSettings = await CreateQueueBrokerConnectionSettings(contract);
            var result = await synchronizationConfigurationValidationService.ValidateConnectionToRabbit(rabbitQueueSettings, ignoreExistingConnection: true);

            return new OperationResultContract(
                result,
                ""
            );
        }

        /// <summary>
        /// Maps the test contract onto broker settings. Unlike the overload that takes the entity,
        /// it reads unsaved form values and substitutes the stored queue password only when the
        /// password was not changed.
        /// </summary>
        private async Task<QueueBrokerConnectionSettings> CreateQueueBrokerConnectionSettings(TestSynchronizationConfigurationConnectionContract contract)
        {
            var password = contract.Password;

            if (!contract.IsPasswordChanged)
            {
                var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();
                // Same reuse rule as for the master password, but applied to the queue password
                // and its salt.
                password = string.IsNullOrEmpty(configuration?.QueuePasswordHash) ? string.Empty : RijndaelManagedEncryption.DecryptRijndael(configuration.QueuePasswordHash, configuration.QueuePasswordSalt);
            }

            var result = new QueueBrokerConnectionSettings
            {
                Url = contract.Url,
                Username = contract.Username,
                IsSTOMP = contract.IsSTOMP,
                Password = password,
                ConnectionEncryptionMode = contract.ConnectionEncryptionMode,
                ManagementUsername = contract.ManagementUsername ?? string.Empty,
                ManagementPassword = contract.ManagementPassword ?? string.Empty,
                ManagementUrl = contract.ManagementUrl ?? string.Empty
            };

            // VirtualHost and Port overwrite the settings object only when supplied; otherwise
            // whatever QueueBrokerConnectionSettings starts with is kept.
            if (!string.IsNullOrEmpty(contract.VirtualHost))
            {
                result.VirtualHost = contract.VirtualHost;
            }

            if (contract.Port.HasValue)
            {
                result.Port = contract.Port.Value;
            }

            // SSL port and server name are copied for any encryption mode except NoEncryption. The
            // certificate path and password are copied only for ServerCertificate, so another
            // encrypted mode leaves them unset.
            if (contract.ConnectionEncryptionMode != ConnectionEncryptionModeEnum.NoEncryption)
            {
                result.SslPort = contract.SslPort;
                result.SslCertificateServerName = contract.SslCertificateServerName;

                if (contract.ConnectionEncryptionMode == ConnectionEncryptionModeEnum.ServerCertificate)
                {
                    result.SslCertificatePath = contract.SslCertificatePath;
                    result.SslCertificatePassword = contract.SslCertificatePassword;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads every active, non-system site and requires exactly one. Zero sites or two or more
        /// sites both give false.
        /// </summary>
        private async Task<bool> IsSynchronizationPossible()
        {
            var sites = await siteRepository.GetMany(x => !x.IsSystem && x.IsActive).ToListAsync();
            return sites.Count() == 1;
        }

        private async Task<bool> WasDataInitialized()
        {
            return await initialDateService.IsInitialDataAlreadySelected();
        }

        /// <summary>
        /// Copies the contract onto the stored entity, or onto a new one when none exists. Each
        /// password is re-encrypted only when its changed-flag is set, so a form that sends no
        /// password keeps the stored encrypted value and salt.
        /// </summary>
        private static SynchronizationConfiguration FillConfiguration(SynchronizationConfigurationContract configurationContract, SynchronizationConfiguration configuration)
        {
            if (configuration == null)
            {
                configuration = new SynchronizationConfiguration();
            }

            configuration.ConfigurationType = configurationContract?.SynchronizationRole ?? SynchronizationRoleEnum.NoSynchronization;
            // Switching to NoSynchronization blanks every master, queue, offline-check and SSL
            // field. The management settings and IsSTOMP are not listed, so they keep their stored
            // values.
            if (configurationContract.SynchronizationRole == SynchronizationRoleEnum.NoSynchronization)
            {
                configuration.ClientName = null;
                configuration.MasterPasswordHash = null;
                configuration.MasterPasswordSalt = null;
                configuration.MasterSite = null;
                configuration.MasterUrl = null;
                configuration.Port = null;
                configuration.VirtualHost = string.Empty;
                configuration.MasterUsername = null;
                configuration.OfflineCheckIntervalInMiliseconds = 0;
                configuration.OfflineCheckTimeoutInMiliseconds = 0;
                configuration.QueuePasswordHash = null;
                configuration.QueuePasswordSalt = null;
                configuration.QueueUrl = null;
                configuration.QueueUsername = null;

                configuration.ConnectionEncryptionMode = ConnectionEncryptionModeEnum.NoEncryption;
                configuration.SslPort = null;
                configuration.SslCertificatePath = null;
                configuration.SslCertificatePassword = null;
                configuration.SslCertificateServerName = null;

                configuration.SslServerCaCertificatePath = null;
                configuration.SslServerCertificatePath = null;
                configuration.SslServerCertificateKeyPath = null;
                configuration.SslServerCertificateKeyPassword = null;
                configuration.SslServerConnectionEncryptionMode = null;
            }
            else
            {
                configuration.QueueUrl = configurationContract.QueueUrl;
                configuration.QueueUsername = configurationContract.QueueUsername;
                configuration.ManagementUsername = configurationContract.ManagementUsername;
                // An empty new password clears both the encrypted value and the salt; otherwise
                // both are replaced together from one EncryptRijndael result, so the pair always
                // matches for DecryptRijndael.
                if (configurationContract.IsManagementPasswordChanged)
                {
                    if (configurationContract.ManagementPassword.IsNullOrEmpty())
                    {
                        configuration.ManagementPasswordHash = null;
                        configuration.ManagementPasswordSalt = null;
                    }
                    else
                    {
                        var encryptResult = RijndaelManagedEncryption.EncryptRijndael(configurationContract.ManagementPassword);
                        configuration.ManagementPasswordHash = encryptResult.EncryptedValue;
                        configuration.ManagementPasswordSalt = encryptResult.Salt;
                    }
                }
                configuration.ManagementUrl = configurationContract.ManagementUrl;
                configuration.IsSTOMP = configurationContract.IsSTOMP;
                configuration.Port = configurationContract.Port;
                configuration.VirtualHost = configurationContract.VirtualHost;

                configuration.ConnectionEncryptionMode = configurationContract.ConnectionEncryptionMode;
                configuration.SslPort = configurationContract.SslPort;
                configuration.SslCertificatePath = configurationContract.SslCertificatePath;
                configuration.SslCertificatePassword = configurationContract.SslCertificatePassword;
                configuration.SslCertificateServerName = configurationContract.SslCertificateServerName;

                // The queue password follows the same changed-flag rule as the management password
                // above.
                if (configurationContract.IsQueuePasswordChanged)
                {
                    if (configurationContract.QueuePassword.IsNullOrEmpty())
                    {
                        configuration.QueuePasswordHash = null;
                        configuration.QueuePasswordSalt = null;
                    }
                    else
                    {
                        var encryptResult = RijndaelManagedEncryption.EncryptRijndael(configurationContract.QueuePassword);
                        configuration.QueuePasswordHash = encryptResult.EncryptedValue;
                        configuration.QueuePasswordSalt = encryptResult.Salt;
                    }
                }

                // A Client copies the master connection details and the offline-check interval and
                // timeout. Any other synchronizing role, in practice Master, copies the
                // server-side SSL settings instead. Each branch leaves the other branch's fields
                // unchanged.
                if (configurationContract.SynchronizationRole == SynchronizationRoleEnum.Client)
                {
                    configuration.ClientName = configurationContract.Name;
                    configuration.MasterSite = configurationContract.MasterSite;
                    configuration.MasterUrl = configurationContract.MasterUrl;
                    configuration.MasterUsername = configurationContract.MasterUsername;
                    configuration.OfflineCheckIntervalInMiliseconds = configurationContract.OfflineIntervalInMiliseconds;
                    configuration.OfflineCheckTimeoutInMiliseconds = configurationContract.OfflineTimeoutInMiliseconds;

                    if (configurationContract.IsMasterPasswordChanged)
                    {
                        if (configurationContract.MasterPassword.IsNullOrEmpty())
                        {
                            configuration.MasterPasswordHash = null;
                            configuration.MasterPasswordSalt = null;
                        }
                        else
                        {
                            var encryptResult = RijndaelManagedEncryption.EncryptRijndael(configurationContract.MasterPassword);
                            configuration.MasterPasswordHash = encryptResult.EncryptedValue;
                            configuration.MasterPasswordSalt = encryptResult.Salt;
                        }
                    }
                }
                else
                {
                    configuration.SslServerCaCertificatePath = configurationContract.SslServerCaCertificatePath;
                    configuration.SslServerCertificatePath = configurationContract.SslServerCertificatePath;
                    configuration.SslServerCertificateKeyPath = configurationContract.SslServerCertificateKeyPath;
                    configuration.SslServerCertificateKeyPassword = configurationContract.SslServerCertificateKeyPassword;
                    configuration.SslServerConnectionEncryptionMode = configurationContract.SslServerConnectionEncryptionMode;
                }
            }

            return configuration;
        }

        private static IEnumerable<EnumContract<SynchronizationRoleEnum>> GetAvailableSynchronizationRoles(SynchronizationConfiguration configuration)
        {
            // With nothing saved, every role can be chosen. After that, only the current role or
            // NoSynchronization is offered, so Master and Client cannot be swapped directly. From NoSynchronization, every
            // role is offered again.
            if (configuration == null)
            {
                return EnumHelper.GetEnumContractList<SynchronizationRoleEnum>();
            }

            // Any role value not listed falls to the last arm, which offers only
            // NoSynchronization.
            return configuration.ConfigurationType switch
            {
                SynchronizationRoleEnum.Master => EnumHelper.GetEnumContractList(SynchronizationRoleEnum.Master, SynchronizationRoleEnum.NoSynchronization),
                SynchronizationRoleEnum.Client => EnumHelper.GetEnumContractList(SynchronizationRoleEnum.Client, SynchronizationRoleEnum.NoSynchronization),
                SynchronizationRoleEnum.NoSynchronization => EnumHelper.GetEnumContractList<SynchronizationRoleEnum>(),
                _ => EnumHelper.GetEnumContractList(SynchronizationRoleEnum.NoSynchronization),
            };
        }

        /// <summary>
        /// Builds broker settings from the saved entity, unlike the async overload, which reads the
        /// form contract.
        /// </summary>
        private QueueBrokerConnectionSettings CreateQueueBrokerConnectionSettings(SynchronizationConfiguration configuration)
        {
            return new QueueBrokerConnectionSettings(configuration);
        }

        /// <summary>
        /// Chooses the check by role. Master tests the queue broker with the saved settings, and
        /// Client also contacts the master.
        /// </summary>
        private async Task<bool> IsConnectionAvailable(SynchronizationConfiguration configuration)
        {
            if (configuration.ConfigurationType == SynchronizationRoleEnum.Master)
            {
                return await this.synchronizationConfigurationValidationService.ValidateConnectionToRabbit(
                    CreateQueueBrokerConnectionSettings(configuration), ignoreExistingConnection: false);
            }
            else if (configuration.ConfigurationType == SynchronizationRoleEnum.Client)
            {
                // Uses the saved entity; the master password is decrypted from its stored pair,
                // and each missing text field becomes an empty string.
                var connectionToMasterValidationResult = await this.synchronizationConfigurationValidationService.ValidateConnectionToMasterAsync(
                    new MasterConnectionSettings
                    {
                        Password = string.IsNullOrEmpty(configuration.MasterPasswordHash) ? string.Empty : RijndaelManagedEncryption.DecryptRijndael(configuration.MasterPasswordHash, configuration.MasterPasswordSalt),
                        Url = configuration.MasterUrl ?? string.Empty,
                        Username = configuration.MasterUsername ?? string.Empty,
                        Site = configuration.MasterSite ?? string.Empty,
                        ClientName = configuration.ClientName ?? string.Empty
                    });

                return await this.synchronizationConfigurationValidationService.ValidateConnectionToRabbit(
                    CreateQueueBrokerConnectionSettings(configuration), ignoreExistingConnection: false);
            }

            // NoSynchronization reaches this line, so UpsertAsync then stops the hosted services
            // for that role.
            return false;
        }

        /// <summary>
        /// The caller decides between Update and Add from whether a configuration was loaded. The
        /// cache is set only after the write completes, so a repository exception leaves the cache
        /// unchanged.
        /// </summary>
        private async Task UpsertConfigurationAsync(SynchronizationConfiguration configuration, bool configurationExists)
        {
            if (configurationExists)
            {
                await synchronizationConfigurationRepository.UpdateAsync(configuration);
            }
            else
            {
                await synchronizationConfigurationRepository.AddAsync(configuration);
            }

            this.synchronizationRoleCacheService.Set(configuration);
        }

        /// <summary>
        /// Only Client and Master have a connection to remove; NoSynchronization, the role passed
        /// after switching synchronization off, matches no case and does nothing here.
        /// </summary>
        private async Task DeleteRabbitConnection(SynchronizationRoleEnum synchronizationRoleEnum)
        {
            switch (synchronizationRoleEnum)
            {
                case SynchronizationRoleEnum.Client:
                    {
                        await synchronizationClientService.DeleteRabbitConnection();
                    } break;

                case SynchronizationRoleEnum.Master:
                    {
                        await synchronizationMasterService.DeleteRabbitConnection();
                    } break;
            }
        }

        /// <summary>
        /// When the connection check failed, the hosted services are stopped and the role's broker
        /// connection is deleted. Otherwise they are restarted, and on a first save the master
        /// service also enables synchronization with the data-initialized flag. Any exception is
        /// logged and swallowed, so a save that already succeeded is still reported as a success.
        /// </summary>
        private async Task HandleSynchronizationHostedServiceState(bool isConnectionAvailable, bool configurationExists, bool wasDataInitialized,
                                                                   SynchronizationRoleEnum synchronizationRoleEnum)
        {
            try
            {
                if (!isConnectionAvailable)
                {
                    await synchronizationControllingService.StopSynchronizationHostedServicesAsync();
                    await DeleteRabbitConnection(synchronizationRoleEnum);
                }
                else
                {
                    await synchronizationControllingService.RestartSynchronizationHostedServicesAsync();
                    if (!configurationExists)
                    {
                        await synchronizationMasterService.EnableSynchronization(wasDataInitialized);
                    }
                }
            }
            catch (Exception e)
            {
                logger.ErrorWithId(e, $"Failed to restart or stop synchronization hosted services after configuration change");
            }
        }

        public async Task<ResetMasterSynchronizationResultContract> RunMasterSynchronizationResetIfNotStarted()
        {
            var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();

            return new ResetMasterSynchronizationResultContract
            {
                Success = false,
                IsInvalidSynchronizationRole = true
            };
        }

        /// <summary>
        ///  !!!!!!!!!!!!!!!!! This should only be used for debugging issues !!!!!!!!!!!!
        ///  
        ///  This one is using internal queue structure, don't use this method without
        ///  synchronization service knowledge!
        ///  This method clears synchronization queues, so use it only when you know what you are doing!
        /// </summary>
        public async Task<bool> ClearSynchronizationQueues()
        {
            var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();

            // Only a Master clears its queues; every other role returns false without touching
            // them.
            return configuration.ConfigurationType == SynchronizationRoleEnum.Master
                ? await synchronizationMasterService.ClearSynchronizationQueues()
                : false;
        }

        public async Task<bool> ResetRabbitMQSynchronization()
        {
            // The reset result is returned as it is, even though the master connection is started
            // again after it.
            var res = await synchronizationMasterService.ResetRabbitMQSynchronization();

            // after reset, start new master connection, because synchronisation connection is closed
            await synchronizationMasterService.InitializeMasterConnection(true);
            return res;
        }

        /// <summary>
        /// Fills the embedded RabbitMQ template by plain text replacement of placeholder tokens.
        /// Client certificates count as required only when the server encryption mode is
        /// ServerCertificate.
        /// </summary>
        public RabbitServerConfigurationFileContract GetRabbitServerConfigFile(RabbitServerConfigurationFileGenerateContract rabbitConfigContract)
        {
            string config = EmbeddedFileProviderExtension.RabbitMqConfigTemplate;

            var isClientCertificateRequired = rabbitConfigContract.SslServerConnectionEncryptionMode == ConnectionEncryptionModeEnum.ServerCertificate;

            // FailIfNoPeerCert receives the lowercase text of the boolean, giving "true" or
            // "false".
            config = config
                .Replace(RabbitServerSslFileExtension.PortPlaceholder, rabbitConfigContract.SslPort.ToString())
                .Replace(RabbitServerSslFileExtension.CertificatePathPlaceholder, RabbitServerSslFileExtension.ToConfigPath(rabbitConfigContract.SslServerCertificatePath))
                .Replace(RabbitServerSslFileExtension.CertificateKeyPathPlaceholder, RabbitServerSslFileExtension.ToConfigPath(rabbitConfigContract.SslServerCertificateKeyPath))
                .Replace(RabbitServerSslFileExtension.VerifyPeerPlaceholder, RabbitServerSslFileExtension.GetVerifyPeerValue(isClientCertificateRequired))
                .Replace(RabbitServerSslFileExtension.FailIfNoPeerCertPlaceholder, isClientCertificateRequired.ToString().ToLower());

            // The locked password marker is swapped for the password entry only when both a key
            // path and a key password are given; otherwise the marker stays in the output as it
            // was.
            if (!string.IsNullOrEmpty(rabbitConfigContract.SslServerCertificateKeyPath) && !string.IsNullOrEmpty(rabbitConfigContract.SslServerCertificateKeyPassword))
            {
                config = config
                    .Replace(RabbitServerSslFileExtension.CertificatePasswordLocked, RabbitServerSslFileExtension.CertificatePassword)
                    .Replace(RabbitServerSslFileExtension.CertificatePasswordPlaceholder, rabbitConfigContract.SslServerCertificateKeyPassword);
            }

            // The CA certificate entry is unlocked only when client certificates are required.
            // With any other mode, the CA marker and its placeholder remain in the file untouched.
            if (isClientCertificateRequired)
            {
                config = config
                    .Replace(RabbitServerSslFileExtension.CaCertificatePathLocked, RabbitServerSslFileExtension.CaCertificatePath)
                    .Replace(RabbitServerSslFileExtension.CaCertificatePathPlaceholder, RabbitServerSslFileExtension.ToConfigPath(rabbitConfigContract.SslServerCaCertificatePath));
            }

            // Returned as UTF-8 bytes with a fixed file name and a generic binary content type,
            // ready to download.
            return new RabbitServerConfigurationFileContract(
                RabbitServerSslFileExtension.ConfigurationFileName,
                "application/octet-stream",
                System.Text.Encoding.UTF8.GetBytes(config)
            );
        }
    }
}
