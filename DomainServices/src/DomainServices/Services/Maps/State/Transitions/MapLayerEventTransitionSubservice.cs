/*
 * Checks map layer event transitions and picks the rule set from the layer type carried in the
 * event itself. Resource management object layers and all other layers each get their own
 * Stateless machine, built on each call, whose states and triggers are the same event types.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Transitions;
using Stateless;
using System.Collections.Generic;

namespace DomainServices.Services.Maps.State.Transitions
{
    internal class MapLayerEventTransitionSubservice : IMapEventTransitionSubservice
    {
        public MapEventCategory EventCategory { get; } = MapEventCategory.MapLayer;

        public bool IsTransitionAllowed(MapEventType? fromEventType, MapEventType toEventType, BaseMapEventDto context)
        {
            // The layer type is only available on MapLayerEventDto, so any other context is
            // refused outright.
            if (!(context is MapLayerEventDto eventContext))
            {
                return false;
            }

            if (eventContext.LayerType == MapLayerType.ResourceManagementObjectLayer)
            {
                return CheckResourceManagementObjectLayer(fromEventType, toEventType);
            }

            return CheckDefault(fromEventType, toEventType);
        }

        /// <summary>
        /// There is no Update here. From no previous event, Add or Remove is allowed; Add may be
        /// followed only by Remove, and Remove only by another Remove. So Remove followed by Add
        /// returns false, unlike default layers.
        /// </summary>
        private static bool CheckResourceManagementObjectLayer(MapEventType? fromEventType, MapEventType toEventType)
        {
            var fsm = new StateMachine<MapEventType?, MapEventType>(fromEventType.GetValueOrDefault());
            fsm.Configure(default(MapEventType))
                .Permit(MapEventType.Add, MapEventType.Add)
                .Permit(MapEventType.Remove, MapEventType.Remove);

            fsm.Configure(MapEventType.Add)
                .Permit(MapEventType.Remove, MapEventType.Remove);

            fsm.Configure(MapEventType.Remove)
                .PermitReentry(MapEventType.Remove);
            return fsm.CanFire(toEventType);
        }

        /// <summary>
        /// Default layers: created, then changed any number of times, then deleted. After a
        /// delete, delete may repeat and the layer may be created again.
        /// </summary>
        private static bool CheckDefault(MapEventType? fromEventType, MapEventType toEventType)
        {
            var fsm = new StateMachine<MapEventType?, MapEventType>(fromEventType.GetValueOrDefault());
            fsm.Configure(default(MapEventType))
                .Permit(MapEventType.Add, MapEventType.Add);
            fsm.Configure(MapEventType.Add)
                .Permit(MapEventType.Remove, MapEventType.Remove)
                .Permit(MapEventType.Update, MapEventType.Update);

            fsm.Configure(MapEventType.Remove)
                .PermitReentry(MapEventType.Remove)
                .Permit(MapEventType.Add, MapEventType.Add);

            fsm.Configure(MapEventType.Update)
                .PermitReentry(MapEventType.Update)
                .Permit(MapEventType.Remove, MapEventType.Remove);
            // For example, from Update both Update and Remove return true and Add returns false,
            // while a null previous type allows only Add.
            return fsm.CanFire(toEventType);
        }
    }
}
