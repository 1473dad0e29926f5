/*
 * Declares the communication device handler entirely through its base class, which receives the
 * device service and repository plus the CommunicationDevice category and its Create, Edit and
 * DeleteMany event types.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

using Common.Enums.EntityEnums;
using Common.Logging;

namespace DomainServices.Services.Synchronization.Handlers;

public class CommunicationDeviceSynchronizationEventHandler(
    ICommunicationDeviceService synchronizationEntityService,
    IRepository<CommunicationDevice> repository,
    ILogger logger,
    ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : AdministrativeEntityBaseSynchronizationEventHandler<CommunicationDeviceFormInputContract, CommunicationDeviceFormInputContract, ListIdsContract, CommunicationDevice>(logger, synchronizationEntityService, repository,
    SynchronizationEventCategory.CommunicationDevice, SynchronizationEventType.CommunicationDevice_Create, SynchronizationEventType.CommunicationDevice_Edit, SynchronizationEventType.CommunicationDevice_DeleteMany, synchronizationHandlerScopeProvider)
{
}
