/*
 * Maps a map event DTO to the notification object to publish for it.
 */
using System;

using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Notifications;

using MediatR;

namespace DomainServices.Services.Maps.State.Storage.Factories
{
    class MapEventNotificationFactory : IMapEventNotificationFactory
    {
        public INotification Create(BaseMapEventDto mapEventDto)
        {
            if (mapEventDto == null)
            {
                throw new ArgumentNullException(nameof(mapEventDto));
            }

            // Only map element events produce a MapElementChanged; every other event type gets an
            // EmptyNotification rather than null.
            return mapEventDto switch
            {
                MapElementEventDto e => new MapElementChanged(e),
                _ => new EmptyNotification()
            };
        }
    }
}
