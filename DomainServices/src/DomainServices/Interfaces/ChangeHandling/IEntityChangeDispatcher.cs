/*
 * Async dispatch of an entity change context using a service provider that the caller supplies.
 */
namespace DomainServices.Interfaces.ChangeHandling
{
    public interface IEntityChangeDispatcher
    {
        Task DispatchAsync(EntityChangeContext context, IServiceProvider serviceProvider);
    }
}
