/*
 * Groups a RabbitMQ async consumer, a channel and an async handler that takes a ConsumableMessage
 * and returns a bool.
 */
using RabbitMQ.Client.Events;
using DomainServices.Contracts.Synchronization.Rabbit;
using RabbitMQ.Client;

namespace DomainServices.Services.Synchronization.Internal;

public class ConsumerData
{
    public AsyncEventingBasicConsumer Consumer;

    public Func<ConsumableMessage, Task<bool>> ConsumingFunction;

    public IChannel Channel;
}
