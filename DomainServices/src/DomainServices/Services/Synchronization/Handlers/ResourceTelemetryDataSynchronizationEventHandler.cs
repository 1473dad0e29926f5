/*
 * Sends synchronization events for resource telemetry data through the shared administrative base
 * handler. The constructor supplies the telemetry data service, the telemetry repository, the
 * ResourceTelemetryData category and the create, edit and delete-many event types, and the class
 * adds no code of its own. ResourceTelemetryDataContract fills the first two type arguments and
 * ListIdsContract the third.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ResourceTelemetryDataSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<ResourceTelemetryDataContract, ResourceTelemetryDataContract, ListIdsContract, ResourceTelemetryData>, ISynchronizationEventHandler
    {
        public ResourceTelemetryDataSynchronizationEventHandler(IResourceTelemetryDataService synchronizationEntityService,
            IRepository<ResourceTelemetryData> repository,
            ILogger logger,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(
                logger,
                synchronizationEntityService,
                repository,
                SynchronizationEventCategory.ResourceTelemetryData,
                SynchronizationEventType.ResourceTelemetryData_Create,
                SynchronizationEventType.ResourceTelemetryData_Edit,
                SynchronizationEventType.ResourceTelemetryData_DeleteMany,
                synchronizationHandlerScopeProvider)
        {
        }
    }
}
