/*
 * Wires a change handler for each of sixteen entity types into a change-handler registry. Each
 * handler is built with its own typed logger from the supplied factory. Each call pairs one
 * handler instance with the entity type given as the generic argument. A handler that is not
 * registered here is not reached through this method, so new entity handlers must be added to this
 * list.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Services.ChangeHandling.Handlers;
using Microsoft.Extensions.Logging;
using Services.ChangeHandling.Handlers;
using Entitites;

namespace Services.ChangeHandling;

/// <summary>
/// Static initializer/compositor for registering all entity change handlers
/// </summary>
public static class EntityChangeHandlerInitializer
{
    /// <summary>
    /// Creates each handler once at registration. As the checklist handlers show, a handler holds
    /// only a logger and resolves its services from the provider passed with each change, so no
    /// scoped service is captured at this point.
    /// </summary>
    public static void RegisterAllHandlers(IEntityChangeHandlerRegistry registry, ILoggerFactory loggerFactory)
    {
        registry.RegisterHandler<Mission>(new MissionChangeHandler(loggerFactory.CreateLogger<MissionChangeHandler>()));
        registry.RegisterHandler<Message>(new MessageChangeHandler(loggerFactory.CreateLogger<MessageChangeHandler>()));
        registry.RegisterHandler<MapEvent>(new MapEventChangeHandler(loggerFactory.CreateLogger<MapEventChangeHandler>()));
        registry.RegisterHandler<Map>(new MapChangeHandler(loggerFactory.CreateLogger<MapChangeHandler>()));
        registry.RegisterHandler<MissionResource>(new MissionResourceChangeHandler(loggerFactory.CreateLogger<MissionResourceChangeHandler>()));
        registry.RegisterHandler<OrganogramArea>(new OrganogramAreaChangeHandler(loggerFactory.CreateLogger<OrganogramAreaChangeHandler>()));
        registry.RegisterHandler<Damage>(new DamageChangeHandler(loggerFactory.CreateLogger<DamageChangeHandler>()));
        registry.RegisterHandler<Victim>(new VictimChangeHandler(loggerFactory.CreateLogger<VictimChangeHandler>()));
        registry.RegisterHandler<LandmarkObject>(new LandmarkObjectChangeHandler(loggerFactory.CreateLogger<LandmarkObjectChangeHandler>()));
        registry.RegisterHandler<LandmarkObjectEquipment>(new LandmarkObjectEquipmentChangeHandler(loggerFactory.CreateLogger<LandmarkObjectEquipmentChangeHandler>()));
        registry.RegisterHandler<MissionEquipment>(new MissionEquipmentChangeHandler(loggerFactory.CreateLogger<MissionEquipmentChangeHandler>()));
        // Session and role-status entities are registered the same way as domain entities, so
        // their changes are handled alongside mission and map data.
        registry.RegisterHandler<UserSessionDataEntity>(new UserSessionDataChangeHandler(loggerFactory.CreateLogger<UserSessionDataChangeHandler>()));
        registry.RegisterHandler<UserRolesAndMissionsStatusEntity>(new UserRolesAndMissionsStatusChangeHandler(loggerFactory.CreateLogger<UserRolesAndMissionsStatusChangeHandler>()));
        registry.RegisterHandler<MobileUserRolesAndMissionsStatusEntity>(new MobileUserRolesAndMissionsStatusChangeHandler(loggerFactory.CreateLogger<MobileUserRolesAndMissionsStatusChangeHandler>()));
        // Checklist state and checklist item changes both end in the mission checklist service's
        // client update, but they pass different ids and operation types.
        registry.RegisterHandler<MissionCheckListState>(new MissionChecklistStateChangeHandler(loggerFactory.CreateLogger<MissionChecklistStateChangeHandler>()));
        registry.RegisterHandler<MissionChecklistItem>(new MissionChecklistItemChangeHandler(loggerFactory.CreateLogger<MissionChecklistItemChangeHandler>()));
    }
}
