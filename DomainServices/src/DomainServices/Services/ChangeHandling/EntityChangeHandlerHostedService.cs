using DomainServices.Interfaces.ChangeHandling;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Services.ChangeHandling;

namespace DomainServices.Services.ChangeHandling;

/// <summary>
/// Hosted service для регистрации обработчиков изменений сущностей после построения DI контейнера.
/// Регистрация всех обработчиков выполняется в StartAsync, когда IEntityChangeHandlerRegistry
/// уже доступен через DI.
/// </summary>
public class EntityChangeHandlerHostedService : IHostedService
{
    private readonly IEntityChangeHandlerRegistry _registry;
    private readonly ILoggerFactory _loggerFactory;

    public EntityChangeHandlerHostedService(
        IEntityChangeHandlerRegistry registry,
        ILoggerFactory loggerFactory)
    {
        _registry = registry;
        _loggerFactory = loggerFactory;
    }

    /// <summary>
    /// Registration happens here rather than during service configuration, because the registry
    /// singleton only exists once the container is built. Changes dispatched before start find no
    /// handlers.
    /// </summary>
    public Task StartAsync(CancellationToken cancellationToken)
    {
        EntityChangeHandlerInitializer.RegisterAllHandlers(_registry, _loggerFactory);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Handlers stay registered for the life of the process; there is nothing to release.
    /// </summary>
    public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
}
