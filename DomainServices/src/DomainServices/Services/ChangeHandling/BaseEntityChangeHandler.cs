using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using DomainServices.Interfaces.ChangeHandling;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling;

/// <summary>
/// Базовый класс для обработчиков изменений сущностей с поддержкой автоматического определения имени таблицы
/// </summary>
public abstract class BaseEntityChangeHandler<TEntity> : IEntityChangeHandler where TEntity : class
{
    protected readonly ILogger Logger;

    protected BaseEntityChangeHandler(ILogger logger)
    {
        Logger = logger;
    }

    /// <summary>
    /// Автоматически определяет имя таблицы из атрибута Table на TEntity
    /// </summary>
    public string TableName => GetTableName();

    public Type EntityType => typeof(TEntity);

    public abstract Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider);

    /// <summary>
    /// Resolves on every read: the Table attribute name if present, else the CLR class name. Must
    /// match the key used by EntityChangeHandlerRegistry, which applies the same rule to the type
    /// argument it is given.
    /// </summary>
    private static string GetTableName()
    {
        var tableAttribute = typeof(TEntity).GetCustomAttribute<TableAttribute>();
        return tableAttribute?.Name ?? typeof(TEntity).Name;
    }
}
