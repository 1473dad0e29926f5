/*
 * Keeps a map from table name to a list of handlers, so one table can have several subscribers.
 * RegisterHandler<TEntity> builds the key from the entity type's Table attribute name, or the type
 * name when there is none, and appends the handler. Handlers therefore keep their registration
 * order. GetHandlers and GetWatchedTableNames read the same dictionary that registration writes
 * to, and no locking is done.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using DomainServices.Interfaces.ChangeHandling;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling;

/// <summary>
/// Реестр обработчиков изменений. Поддерживает множественную подписку на одну таблицу:
/// несколько обработчиков могут быть зарегистрированы для одной таблицы, и все они
/// будут вызваны при изменении записей в этой таблице.
/// </summary>
public class EntityChangeHandlerRegistry : IEntityChangeHandlerRegistry
{
    private readonly ILogger<EntityChangeHandlerRegistry> _logger;
    private readonly Dictionary<string, List<IEntityChangeHandler>> _handlers;

    public EntityChangeHandlerRegistry(ILogger<EntityChangeHandlerRegistry> logger)
    {
        _logger = logger;
        // Keys are compared with OrdinalIgnoreCase, so "Damage" and "damage" reach the same list.
        _handlers = new Dictionary<string, List<IEntityChangeHandler>>(StringComparer.OrdinalIgnoreCase);
    }

    public void RegisterHandler<TEntity>(IEntityChangeHandler handler) where TEntity : class
    {
        var tableName = GetTableName<TEntity>();

        if (!_handlers.ContainsKey(tableName))
        {
            _handlers[tableName] = new List<IEntityChangeHandler>();
        }

        // Duplicates are not filtered: registering the same handler twice makes it run twice for
        // each change.
        _handlers[tableName].Add(handler);

        _logger.LogDebug(
            "Registered entity change handler {HandlerType} for table {TableName}",
            handler.GetType().Name,
            tableName);
    }

    public IEnumerable<IEntityChangeHandler> GetHandlers(string tableName)
    {
        // Returns the stored list itself, not a copy, and an empty sequence for an unknown name.
        return _handlers.TryGetValue(tableName, out var handlers)
            ? handlers
            : Enumerable.Empty<IEntityChangeHandler>();
    }

    public IEnumerable<string> GetWatchedTableNames()
    {
        // Returns the dictionary's live key collection, one entry per table that has at least one
        // handler.
        return _handlers.Keys;
    }

    private static string GetTableName<T>() where T : class
    {
        var tableAttribute = typeof(T).GetCustomAttribute<TableAttribute>();
        // Example: a class Foo marked [Table("foo_rows")] is keyed as foo_rows, and an unmarked
        // Foo is keyed as Foo.
        return tableAttribute?.Name ?? typeof(T).Name;
    }
}
