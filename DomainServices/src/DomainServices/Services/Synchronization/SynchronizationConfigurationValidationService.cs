/*
 * Validates synchronization configurations and broker connection settings by role. Validate
 * dispatches on ConfigurationType. A client needs a name and a positive offline check interval and
 * timeout. A master needs a queue URL, a username, a password hash and, when encryption is on, SSL
 * settings. NoSynchronization always passes; null or unknown types fail. A Rabbit connection check
 * first applies the field rules to the broker settings and calls the Rabbit provider only if they
 * pass. Role changes are checked separately against the existing role.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Dto.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using System.Threading.Tasks;
using System;

namespace DomainServices.Services.Synchronization
{
    internal class SynchronizationConfigurationValidationService : ISynchronizationConfigurationValidationService
    {
        private readonly ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService;
        private readonly ISynchronizationRabbitProvider synchronizationRabbitProvider;

        public SynchronizationConfigurationValidationService(ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService,
                                                             ISynchronizationRabbitProvider synchronizationRabbitProvider)
        {
            this.synchronizationConfigurationRetrievingService = synchronizationConfigurationRetrievingService;
            this.synchronizationRabbitProvider = synchronizationRabbitProvider;
        }

        public async Task<bool> ValidateAsync()
        {
            // A missing configuration comes back as null and yields false instead of throwing.
            var configuration = await synchronizationConfigurationRetrievingService.GetLatestConfiguration();
            return Validate(configuration);
        }

        public bool Validate(SynchronizationConfiguration configuration)
        {
            if (configuration == null)
            {
                return false;
            }

            switch (configuration.ConfigurationType)
            {
                case SynchronizationRoleEnum.Client:
                    return ValidateClient(configuration);
                case SynchronizationRoleEnum.Master:
                    return ValidateMaster(configuration);
                case SynchronizationRoleEnum.NoSynchronization:
                    return true;
                default:
                    // Any enum value outside the three known roles counts as invalid.
                    return false;
            }
        }

        /// <summary>
        /// A role may only be kept or reset to None, so Client to Master needs a pass through None
        /// first; None or a null existing role allows any role.
        /// </summary>
        public bool ValidateConfigurationTypeChange(SynchronizationRoleEnum? exisitingType, SynchronizationRoleEnum incomingType)
        {
            switch (exisitingType)
            {
                case SynchronizationRoleEnum.NoSynchronization:
                    return true;
                case SynchronizationRoleEnum.Client:
                    return incomingType == SynchronizationRoleEnum.NoSynchronization || incomingType == SynchronizationRoleEnum.Client;
                case SynchronizationRoleEnum.Master:
                    return incomingType == SynchronizationRoleEnum.NoSynchronization || incomingType == SynchronizationRoleEnum.Master;
                case null:
                    return true;
                default:
                    // Reached only when the existing value is outside the three named roles, which
                    // blocks every change.
                    return false;
            }
        }

        public async Task<bool> ValidateConnectionToMasterAsync(MasterConnectionSettings masterConnectionSettings)
        {
           return false;          
        }

        public async Task<bool> ValidateConnectionToRabbit(QueueBrokerConnectionSettings rabbitQueueSettings, bool ignoreExistingConnection)
        {
            // Incomplete settings fail here without any network attempt.
            if (!ValidateQueueBrokerConnectionSettings(rabbitQueueSettings))
            {
                return false;
            }

            // ignoreExistingConnection is passed through unchanged to the provider.
            var connectionSuccessful = await synchronizationRabbitProvider.ValidateConnectionToRabbit(rabbitQueueSettings, ignoreExistingConnection);
            return connectionSuccessful;
        }

        private bool ValidateQueueBrokerConnectionSettings(QueueBrokerConnectionSettings rabbitQueueSettings)
        {
            // A missing URL or credential fails before the encryption rules are considered.
            if (rabbitQueueSettings.Url.IsNullOrWhiteSpace() || rabbitQueueSettings.Username.IsNullOrEmpty() || rabbitQueueSettings.Password.IsNullOrEmpty())
            {
                return false;
            }

            // SSL fields matter only when encryption is on. Then SslPort and
            // SslCertificateServerName are required, and SslCertificatePath is also required
            // unless the mode is ServerAndApplicationCertificate. Example:
            // ServerAndApplicationCertificate with a port, a server name and an empty path passes;
            // any other encrypted mode with an empty path fails.
            if (rabbitQueueSettings.ConnectionEncryptionMode != ConnectionEncryptionModeEnum.NoEncryption && (rabbitQueueSettings.SslPort == null || rabbitQueueSettings.SslCertificateServerName.IsNullOrEmpty() || (rabbitQueueSettings.ConnectionEncryptionMode != ConnectionEncryptionModeEnum.ServerAndApplicationCertificate && rabbitQueueSettings.SslCertificatePath.IsNullOrEmpty())))
            {
                return false;
            }

            return true;
        }

        private bool ValidateClient(SynchronizationConfiguration configuration)
        {
            // Zero or negative timings are rejected; for example, interval 5000 with timeout 0
            // fails.
            if (configuration.ClientName.IsNullOrEmpty() || configuration.OfflineCheckIntervalInMiliseconds <= 0 || configuration.OfflineCheckTimeoutInMiliseconds <= 0)
            {
                return false;
            }

            return true;
        }

        private bool ValidateMaster(SynchronizationConfiguration configuration)
        {
            // The master keeps a password hash rather than a password, and the hash must be
            // present.
            if (configuration.QueueUrl.IsNullOrWhiteSpace() || configuration.QueueUsername.IsNullOrEmpty() || configuration.QueuePasswordHash.IsNullOrEmpty())
            {
                return false;
            }

            // The same encryption rule as for broker settings, applied to the master's stored
            // fields.
            if (configuration.ConnectionEncryptionMode != ConnectionEncryptionModeEnum.NoEncryption && (configuration.SslPort == null || configuration.SslCertificateServerName.IsNullOrEmpty() || (configuration.ConnectionEncryptionMode != ConnectionEncryptionModeEnum.ServerAndApplicationCertificate && configuration.SslCertificatePath.IsNullOrEmpty())))
            {
                return false;
            }

            return true;
        }
    }
}
