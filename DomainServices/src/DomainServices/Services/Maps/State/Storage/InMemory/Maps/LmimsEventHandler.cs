/*
 * Base for the in-memory map event handlers. Handle checks its arguments, casts the event to the
 * handler's own event type and runs the subclass's HandleEvent on the given state. EventCategory
 * and EventType are the pair the factory matches on to pick a handler. Bad arguments throw, while
 * exceptions inside HandleEvent are logged and become a false result.
 */
using System;
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps
{
    internal abstract class LmimsEventHandler<TEvent> : ILmimsEventHandler where TEvent : BaseMapEventDto
    {
        public abstract global::Common.Enums.EntityEnums.MapEventCategory EventCategory { get; }
        public abstract global::Common.Enums.EntityEnums.MapEventType EventType { get; }

        private readonly ILogger logger;

        protected LmimsEventHandler(ILogger logger)
        {
            this.logger = logger;
        }

        protected abstract void HandleEvent(TEvent eventDto, Dto.Maps.State.MapStateDto mapState);


        public bool Handle(BaseMapEventDto eventDto, Dto.Maps.State.MapStateDto mapState)
        {

            if (eventDto == null)
            throw new ArgumentNullException(nameof(eventDto));

            if (mapState == null)
                throw new ArgumentNullException(nameof(mapState));



            // An event whose runtime type isn't TEvent, such as a layer event passed to an element
            // handler, throws here instead of returning false, because this check sits outside the
            // try.
            if (!(eventDto is TEvent eventToProcess))
                throw new ArgumentException($"Provided event type {eventDto.GetType().Name} not valid for selected handler.", nameof(eventDto));

            // This method rolls back nothing, so any change HandleEvent made before throwing stays
            // in mapState.
            try
            {
                HandleEvent(eventToProcess, mapState);
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e,
                    $"Error handling in-memory map storage event. Event details: {eventDto.ToString()}");
                return false;
            }
            
        }
    }
}
