/*
 * Configures synchronization of predefined map layers through the generic administrative base
 * creator and replaces how the add contract for one layer is built. The base class receives the
 * layer repository, the ordering slot, the event category and the create event type, and this
 * class overrides its GetAddContract hook.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators
{
    internal class MapPredefinedLayerSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<MapPredefinedLayer, MapPredefinedLayerInputContract>, IMapPredefinedLayerSynchronizationEventCreator
    {
        /// <summary>
        /// MapPredefinedLayerSynchronizationEventCreator constructor
        /// </summary>
        public MapPredefinedLayerSynchronizationEventCreator(IRepository<MapPredefinedLayer> repository,
                                                             IMapLayerFileSubservice mapLayerFileSubservice,
                                                             IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory)
            : base(repository, SynchronizationCreatorOrderEnum.Administration_MapPredefinedLayer, SynchronizationEventCategory.MapPredefinedLayer, SynchronizationEventType.MapPredefinedLayer_Create)
        { }

        /// <summary>
        /// Builds the add contract for one layer by creating an empty contract and letting the
        /// contract copy its own values from the entity. Nothing is awaited, so the returned task
        /// completes synchronously.
        /// </summary>
        protected override async Task<MapPredefinedLayerInputContract> GetAddContract(MapPredefinedLayer entity)
        {
            MapPredefinedLayerInputContract addContract = new MapPredefinedLayerInputContract();

            addContract.FillFromEntity(entity);

            return addContract;
        }
    }
}
