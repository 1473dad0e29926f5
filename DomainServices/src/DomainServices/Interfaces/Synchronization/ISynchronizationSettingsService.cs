/*
 * Service view of the settings. It returns role and client info as contracts, the broker
 * connection settings, the role and type enums, and the offline check interval and timeout as
 * TimeSpan instead of the raw ints of ISynchronizationSettingsProvider.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Synchronization;

namespace DomainServices.Interfaces.Synchronization
{
    public interface ISynchronizationSettingsService
    {
        SynchronizationRoleContract GetSynchronizationRoleInfo();

        SynchronizationClientContract GetSynchronizationClientInfo();

        QueueBrokerConnectionSettings GetSynchronizationQueueBrokerConnectionSettings();

        SynchronizationRoleEnum GetSynchronizationRole();

        SynchronizationTypeEnum GetSynchronizationType();

        TimeSpan GetOfflineCheckInterval();

        TimeSpan GetOfflineCheckTimeout();
    }
}
