/*
 * Generic envelope that puts a reference-type payload under a Data property.
 */
using MediatR;

namespace DomainServices.Contracts.Synchronization.Rabbit;

public class QueueMessage<T> where T : class
{
    public T Data { get; set; }
    public QueueMessage(T data)
    {
        Data = data;
    }
}
