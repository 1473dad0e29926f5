/*
 * Builds a MediatR notification from a map event DTO.
 */
using DomainServices.Dto.Maps.Events;
using MediatR;

namespace DomainServices.Interfaces.Maps.State.Storage.Factories;

internal interface IMapEventNotificationFactory
{
    INotification Create(BaseMapEventDto mapEventDto);
}
