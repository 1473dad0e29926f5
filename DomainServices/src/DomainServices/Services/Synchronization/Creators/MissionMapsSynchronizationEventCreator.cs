/*
 * Turns the current maps of a mission into a list of synchronization events. It loads every map of
 * the mission whose DeleteDate is null, together with its layers, elements and links to other
 * maps. For each map it emits a create event, then an add event for each of its layers and then
 * for each of its elements. After all maps are done, it emits an add event for each map link.
 * Every event carries the Mission_Maps category, the mission id, the id of the item it describes
 * and the SiteId of the map that owns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Security.Roles;
using Microsoft.EntityFrameworkCore;
using Contracts.Maps;

namespace DomainServices.Services.Synchronization.Creators
{
    /// <summary>
    /// The role, user and mission repositories and the role configuration manager go to the base
    /// class; this class queries only the maps repository itself.
    /// </summary>
    public class MissionMapsSynchronizationEventCreator :
        BaseMissionSynchronizationEventCreator,
        ISynchronizationMissionEventCreator
    {
        private readonly IRepository<Map> mapsRepository;
        private readonly IMasterEventStorage eventsProvider;

        public MissionMapsSynchronizationEventCreator(
            IMasterEventStorage eventsProvider,
            IRepository<Map> mapsRepository,
            IRepository<Role> rolesRepository,
            IRepository<User> usersRepository,
            IRepository<Mission> missionsRepository,
            IRoleConfigurationManager roleConfigurationManager)
            : base(rolesRepository, usersRepository, missionsRepository, roleConfigurationManager)
        {
            this.eventsProvider = eventsProvider;
            this.mapsRepository = mapsRepository;
        }

        /// <summary>
        /// This is an explicit interface implementation, so Order can be read only through an
        /// ISynchronizationEventCreator reference, not on the class type.
        /// </summary>
        int ISynchronizationEventCreator.Order => 10;

        public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
        {
            var events = new List<BaseMissionSynchronizationEvent>();
            // The Include calls load all three child collections in the same query, so the loops
            // below make no further lookups. ToList materializes the maps once, so both passes
            // over the list reuse the same objects.
            var maps = mapsRepository.GetMany(m => m.MissionId == missionId && m.DeleteDate == null)
                .Include(m => m.LinksToMaps)
                .Include(m => m.MapLayers)
                .Include(m => m.MapElements)
                .ToList();

            foreach (var item in maps)
            {
                // FromEntity builds the payload from the whole map entity, and the map's creation
                // date becomes the event timestamp.
                var contract =
                    new BaseSynchronizationCreateContract<AddEditInitialMapContract>(
                        AddEditInitialMapContract.FromEntity(item), item.DateCreated);

                events.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Map_IntialCreate,
                    SynchronizationEventCategory.Mission_Maps, missionId, contract, item.Id, item.SiteId));

                // Layers and elements are added right after their own map, so each map's create
                // event comes before that map's child events in the returned list.
                foreach (var layer in item.MapLayers)
                {
                    // Every layer is sent as MapEventType.Add with its stored JsonData, even
                    // though the event type is Mission_Map_Update_Layer.
                    var mapLayerEventContract = new MapLayerEventContract
                    {
                        ClientId = layer.ClientId,
                        DateCreated = layer.DateCreated,
                        DateModified = layer.DateModified,
                        Id = layer.Id,
                        JsonData = layer.JsonData,
                        LayerType = layer.LayerType,
                        MapId = layer.MapId,
                        EventType = MapEventType.Add
                    };

                    var layerContract =
                        new BaseSynchronizationCreateContract<MapLayerEventContract>(mapLayerEventContract,
                            layer.DateCreated);

                    // The event's item id is the layer id, but the SiteId comes from the parent
                    // map.
                    events.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Map_Update_Layer,
                        SynchronizationEventCategory.Mission_Maps, missionId, layerContract, layer.Id, item.SiteId));
                }

                foreach (var element in item.MapElements)
                {

                    // This is built the same way as the layer contract, but it has no LayerType.
                    var mapElementEventContract = new MapElementEventContract
                    {
                        ClientId = element.ClientId,
                        DateCreated = element.DateCreated,
                        DateModified = element.DateModified,
                        Id = element.Id,
                        JsonData = element.JsonData,
                        MapId = element.MapId,
                        EventType = MapEventType.Add
                    };

                    var layerContract =
                        new BaseSynchronizationCreateContract<MapElementEventContract>(mapElementEventContract,
                            element.DateCreated);

                    events.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Map_Update_Element,
                        SynchronizationEventCategory.Mission_Maps, missionId, layerContract, element.Id, item.SiteId));
                }
            }

            // Links are emitted in a second pass so that every map create event comes first,
            // including the create event of the linked map. For example, if map A links to map B
            // and B is listed after A, the order is A's events, then B's events, then the A-to-B
            // link.
            foreach (var item in maps)
            {
                foreach (var link in item.LinksToMaps)
                {
                    // The link's ElementsMapId becomes LinkedMapId. Unlike layers and elements, no
                    // ClientId is copied.
                    var mapLinkedMapEventContract = new MapLinkedMapEventContract()
                    {
                        DateCreated = link.DateCreated,
                        DateModified = link.DateModified,
                        Id = link.Id,
                        JsonData = link.JsonData,
                        MapId = link.MapId,
                        LinkedMapId = link.ElementsMapId,
                        EventType = MapEventType.Add
                    };

                    var layerContract =
                        new BaseSynchronizationCreateContract<MapLinkedMapEventContract>(mapLinkedMapEventContract,
                        link.DateCreated);

                    events.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Map_LinkedMap_Add,
                        SynchronizationEventCategory.Mission_Maps, missionId, layerContract, link.Id, item.SiteId));
                }
            }

            return events;
        }
    }
}
