/*
 * A change handler tied to one table name and one entity type, given a service provider on each
 * call.
 */
namespace DomainServices.Interfaces.ChangeHandling
{
    public interface IEntityChangeHandler
    {
        Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider);
        string TableName { get; }
        Type EntityType { get; }
    }

}
