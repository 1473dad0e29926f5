/*
 * Root of the event creator interfaces, exposing only an integer Order that the global and mission
 * creators inherit.
 */
using DomainServices.Contracts.Synchronization.Events;
using Common.Enums.EntityEnums;
namespace DomainServices.Interfaces.Synchronization.Creators
{
    public interface ISynchronizationEventCreator
    {
        int Order { get; }
    }
}
