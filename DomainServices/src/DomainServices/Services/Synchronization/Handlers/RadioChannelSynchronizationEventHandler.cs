/*
 * Syncs radio channels by passing the radio channel service, its repository, the RadioChannel
 * category and its create, edit and delete-many event types to the shared administrative base
 * handler.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// RadioChannelFormInputContract fills both of the first two type arguments, and ListIdsContract is
/// the third.
/// </summary>
public class RadioChannelSynchronizationEventHandler(
        IRadioChannelService synchronizationEntityService,
        IRepository<RadioChannel> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : AdministrativeEntityBaseSynchronizationEventHandler<RadioChannelFormInputContract, RadioChannelFormInputContract,
        ListIdsContract, RadioChannel>(logger, synchronizationEntityService, repository,
        SynchronizationEventCategory.RadioChannel,
        SynchronizationEventType.RadioChannel_Create,
        SynchronizationEventType.RadioChannel_Edit,
        SynchronizationEventType.RadioChannel_DeleteMany,
        synchronizationHandlerScopeProvider);
