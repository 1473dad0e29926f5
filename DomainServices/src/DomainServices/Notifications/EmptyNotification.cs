/*
 * A MediatR notification that carries no data at all.
 */
using MediatR;

namespace DomainServices.Notifications;

public class EmptyNotification : INotification
{
    
}
