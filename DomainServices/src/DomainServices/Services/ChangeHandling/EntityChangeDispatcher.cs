/*
 * Routes each entity change to every handler the registry returns for the change's table name,
 * running them one after another in the order the registry gives. A handler that throws is logged,
 * and the remaining handlers still run. The returned task therefore completes normally even when
 * handlers fail. The same service provider is passed to every handler, and each one resolves its
 * own dependencies from it.
 */
using DomainServices.Interfaces.ChangeHandling;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling;

/// <summary>
/// Диспетчер изменений сущностей. Получает контекст изменения и направляет его
/// зарегистрированным обработчикам для конкретной таблицы.
/// Использует IEntityChangeHandlerRegistry для определения обработчиков.
/// </summary>
public class EntityChangeDispatcher : IEntityChangeDispatcher
{
    private readonly IEntityChangeHandlerRegistry _handlerRegistry;
    private readonly ILogger<EntityChangeDispatcher> _logger;

    public EntityChangeDispatcher(
        IEntityChangeHandlerRegistry handlerRegistry,
        ILogger<EntityChangeDispatcher> logger)
    {
        _handlerRegistry = handlerRegistry;
        _logger = logger;
    }

    public async Task DispatchAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        // The lookup uses context.TableName. With EntityChangeHandlerRegistry the match ignores
        // case, and a table with no handlers gives an empty sequence rather than null.
        var handlers = _handlerRegistry.GetHandlers(context.TableName);
        
        if (!handlers.Any())
        {
            _logger.LogDebug("Table {TableName} has no registered handlers, skipping", context.TableName);
            return;
        }

        foreach (var handler in handlers)
        {
            try
            {
                // Each handler is awaited before the next starts, so a slow handler delays every
                // handler after it.
                await handler.HandleChangeAsync(context, serviceProvider);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                    "Error in handler {HandlerType} for {Operation} on table {TableName}",
                    handler.GetType().Name,
                    context.OperationType,
                    context.TableName);
            }
        }
    }
}
