/*
 * Picks the in-memory map event handler for an event by matching its category and type against the
 * handlers supplied to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums.EntityEnums;
using DomainServices.Exceptions;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps
{
    internal class LmimsEventHandlerFactory : ILmimsEventHandlerFactory
    {
        private readonly IEnumerable<ILmimsEventHandler> eventHandlers;

        public LmimsEventHandlerFactory(IEnumerable<ILmimsEventHandler> eventHandlers)
        {
            this.eventHandlers = eventHandlers;
        }

        public ILmimsEventHandler Create(MapEventCategory eventCategory, MapEventType eventType)
        {
            // SingleOrDefault throws if two handlers share the same category and type pair. With
            // no match it returns null, which becomes MapEventHandlerNotFoundException. The
            // enumerable is walked on every call.
            var handler = eventHandlers.SingleOrDefault(h => h.EventCategory == eventCategory && h.EventType == eventType);
           
            if (handler == null)
                throw new MapEventHandlerNotFoundException(eventCategory, eventType);

            return handler;

        }
    }
}
