/*
 * Registers change handlers under an entity type, looks them up by table name and lists the
 * watched tables.
 */
namespace DomainServices.Interfaces.ChangeHandling
{
    public interface IEntityChangeHandlerRegistry
    {
        void RegisterHandler<TEntity>(IEntityChangeHandler handler) where TEntity : class;
        IEnumerable<IEntityChangeHandler> GetHandlers(string tableName);
        IEnumerable<string> GetWatchedTableNames();
    }
}
