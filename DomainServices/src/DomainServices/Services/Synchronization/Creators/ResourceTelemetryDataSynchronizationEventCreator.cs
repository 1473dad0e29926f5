/*
 * Configures the generic administrative creator for resource telemetry data, with the telemetry
 * order, category and telemetry payload contract. It passes the create event type, where the other
 * administrative creators shown pass an edit type. No include paths are passed.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;

namespace DomainServices.Services.Synchronization.Creators;

class ResourceTelemetryDataSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<ResourceTelemetryData, ResourceTelemetryDataContract>, IResourceTelemetryDataSynchronizationEventCreator
{

    public ResourceTelemetryDataSynchronizationEventCreator(IRepository<ResourceTelemetryData> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_ResourceTelemetryData, SynchronizationEventCategory.ResourceTelemetryData, SynchronizationEventType.ResourceTelemetryData_Create)
    { }
}
