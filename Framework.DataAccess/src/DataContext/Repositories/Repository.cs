namespace Framework.DataAccess.DataContext.Repositories;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;

using global::Framework.DataAccess.Entities;
using global::Framework.Exceptions;

/// <summary>
/// Default EF DataContext repository implementation with additional Add, AddRange, Any and Truncate methods
/// </summary>
/// <typeparam name="TEntity"></typeparam>
/// <typeparam name="TContext"></typeparam>
public abstract class Repository<TEntity, TContext> : IRepository<TEntity>, ISyncRepository<TEntity>, IAsyncRepository<TEntity> where TEntity : class, IEntity where TContext : DbContext
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IDataContextProvider<TContext> m_DataContextProvider;

    /// <summary>
    /// Every operation fetches its context from this provider on each call, so whether calls share
    /// tracking state depends on the provider's lifetime.
    /// </summary>
    protected Repository(IDataContextProvider<TContext> dataContextProvider) => this.m_DataContextProvider = dataContextProvider;

    /// <summary>
    /// Adds a new object and save the changes
    /// </summary>
    public async Task<Guid> AddAsync(TEntity entity)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        _ = dbContext.Set<TEntity>().Add(entity);
        _ = await dbContext.SaveChangesAsync();
        return entity.Id;
    }

    /// <summary>
    /// Adds a range of new objects and save the changes
    /// </summary>
    /// <param name="entities">The object to add</param>
    public async Task<IEnumerable<Guid>> AddRangeAsync(IEnumerable<TEntity> entities)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        List<TEntity> entityList = entities.ToList();
        dbContext.Set<TEntity>().AddRange(entityList);
        _ = await dbContext.SaveChangesAsync();
        // The caller's sequence is enumerated once into a list, so the ids are the ones the saved
        // entities hold after SaveChanges.
        return entityList.Select(a => a.Id);
    }

    /// <summary>
    /// Updates a changed object and save the changes
    /// </summary>
    /// <param name="entity">The object with the changes</param>
    public async Task UpdateAsync(TEntity entity)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        // Update marks every scalar property as modified, so the whole row is written, including
        // values the caller never loaded.
        _ = dbContext.Set<TEntity>().Update(entity);
        _ = await dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Updates a specific property of an entity and save the changes
    /// </summary>
    /// <typeparam name="TProperty">Entity Type property type</typeparam>
    /// <param name="entity">The object with the changes</param>
    /// <param name="property">Property to update</param>
    public async Task UpdateSinglePropertyAsync<TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> property)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        // Attach marks the entity Unchanged and then flags only this one property, so SaveChanges
        // writes just that column. This relies on the key being set; an entity with a default key
        // would be attached as Added instead.
        _ = dbContext.Attach(entity).Property(property).IsModified = true;
        _ = await dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Updates list of object properties and save the changes
    /// </summary>
    /// <param name="entity">The object with the changes</param>
    /// <param name="properties">Properties to update</param>
    public async Task UpdateSpecificPropertiesAsync(TEntity entity, IEnumerable<Expression<Func<TEntity, object>>> properties)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        // Each listed property is flagged modified; all other columns stay untouched. An empty
        // list attaches the entity and saves nothing.
        EntityEntry<TEntity> dbEntryEntity = dbContext.Attach(entity);
        foreach (Expression<Func<TEntity, object>> property in properties)
        {
            _ = dbEntryEntity.Property(property).IsModified = true;
        }

        _ = await dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Updates a range of objects and save changes
    /// </summary>
    public async Task UpdateRangeAsync(IEnumerable<TEntity> entities)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        dbContext.Set<TEntity>().UpdateRange(entities);
        _ = await dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes an object and save changes
    /// </summary>
    /// <param name="entity">The object to delete</param>
    public async Task DeleteAsync(TEntity entity)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        _ = dbContext.Set<TEntity>().Remove(entity);
        _ = await dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes a range of objects and save changes
    /// </summary>
    /// <param name="entities">Objects to delete</param>
    public async Task DeleteRangeAsync(IEnumerable<TEntity> entities)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        dbContext.Set<TEntity>().RemoveRange(entities);
        _ = await dbContext.SaveChangesAsync();
    }

    #region Get

    /// <summary>
    /// Gets the first entity from all entities. (It does not include references.)
    /// </summary>
    public async Task<TEntity> GetFirstOrDefaultAsync()
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        return await dbContext.Set<TEntity>().FirstOrDefaultAsync();
    }

    /// <summary>
    /// Gets the first entity from all entities. (It does not include references.)
    /// </summary>
    /// <param name="expression">The expression to use</param>
    public async Task<TEntity> GetFirstOrDefaultAsync(Expression<Func<TEntity, bool>> expression)
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        return await dbContext.Set<TEntity>().FirstOrDefaultAsync(expression);
    }

    /// <summary>
    /// Gets the first entities in the of the specified entity filtered with a specified expression.
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public async Task<TEntity> GetFirstOrDefaultAsync(Expression<Func<TEntity, bool>> expression, params string[] includePropertyPaths)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        IQueryable<TEntity> queryable = dbContext.Set<TEntity>();

        foreach (string includeProperty in includePropertyPaths)
        {
            queryable = queryable.Include(includeProperty);
        }

        return await queryable.FirstOrDefaultAsync(expression);
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    public async Task<TEntity> GetSingleByIdAsync(Guid id)
    {
        return await this.GetSingleAsync(e => e.Id == id, $"Could not find entity '{typeof(TEntity)}' of ID {id}");
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    /// <param name="errorMessageFactory">The factory to return error message</param>
    public async Task<TEntity> GetSingleByIdAsync(Guid id, Func<Guid, string> errorMessageFactory)
    {
        // The factory is invoked eagerly, before the query runs, even when the entity turns out to
        // exist.
        string errorMessage = errorMessageFactory?.Invoke(id) ?? throw new ArgumentNullException(nameof(errorMessageFactory));
        return await this.GetSingleAsync(e => e.Id == id, errorMessage);
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public async Task<TEntity> GetSingleByIdAsync(Guid id, params string[] includePropertyPaths)
    {
        return await this.GetSingleAsync(e => e.Id == id, $"Cannot find '{typeof(TEntity)}' entity with ID = {id}", includePropertyPaths);
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    /// <param name="errorMessageFactory">The factory to return error message</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public async Task<TEntity> GetSingleByIdAsync(Guid id, Func<Guid, string> errorMessageFactory, params string[] includePropertyPaths)
    {
        string errorMessage = errorMessageFactory?.Invoke(id) ?? throw new ArgumentNullException(nameof(errorMessageFactory));
        return await this.GetSingleAsync(e => e.Id == id, errorMessage, includePropertyPaths);
    }

    /// <summary>
    /// Gets an entity of the specified expression 
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <exception cref="ObjectNotFoundException">Throws if entity doesn't exist or filtered with specified expression</exception>
    public async Task<TEntity> GetSingleAsync(Expression<Func<TEntity, bool>> expression)
    {
        return await this.GetSingleAsync(expression, $"Cannot find requested '{typeof(TEntity)}' entity", Enumerable.Empty<string>(), false);
    }

    /// <summary>
    /// Gets an entity of the specified expression
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="errorMessage">An error message to be thrown if an entity doesn't exist or filtered with specified expression</param>
    /// <exception cref="ObjectNotFoundException">Throws if entity doesn't exist or filtered with specified expression</exception>
    public async Task<TEntity> GetSingleAsync(Expression<Func<TEntity, bool>> expression, string errorMessage)
    {
        return await this.GetSingleAsync(expression, errorMessage, Enumerable.Empty<string>(), false);
    }

    /// <summary>
    /// Gets an entity of the specified expression with including all references.
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public async Task<TEntity> GetSingleAsync(Expression<Func<TEntity, bool>> expression, IEnumerable<string> includePropertyPaths)
    {
        return await this.GetSingleAsync(expression, $"Could not find requested '{typeof(TEntity)}' entity ", includePropertyPaths);
    }

    /// <summary>
    /// Get an entity by specified expression with references
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <exception cref="ObjectNotFoundException">Returns null if entity doesn't exist or filtered with specified expression</exception>
    public async Task<TEntity> GetSingleOrDefaultAsync(Expression<Func<TEntity, bool>> expression)
    {
        return await this.GetSingleAsync(expression, $"Cannot find requested '{typeof(TEntity)}' entity", Enumerable.Empty<string>(), true);
    }

    /// <summary>
    /// Gets an entity of the specified expression with including all references.
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="errorMessage">An error message to be thrown if an entity doesn't exist or filtered with specified expression</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    /// <param name="returnNullResult">If true and result is not found, the function does not throw an exception and null is returned instead</param>
    /// <exception cref="ObjectNotFoundException">Throws if entity doesn't exist or filtered with specified expression and <paramref name="returnNullResult"/> is false</exception>
    public async Task<TEntity> GetSingleAsync(Expression<Func<TEntity, bool>> expression,
                                              string errorMessage,
                                              IEnumerable<string> includePropertyPaths,
                                              bool returnNullResult = false)
    {
        if (expression is null)
        {
            throw new ArgumentNullException(nameof(expression));
        }

        if (errorMessage == null)
        {
            throw new ArgumentNullException(nameof(errorMessage));
        }

        if (includePropertyPaths == null)
        {
            throw new ArgumentNullException(nameof(includePropertyPaths));
        }

        TContext dbContext = this.m_DataContextProvider.Get();

        IQueryable<TEntity> queryable = dbContext.Set<TEntity>();

        foreach (string? includeProperty in includePropertyPaths)
        {
            queryable = queryable.Include(includeProperty);
        }

        // Include child missions if entity has ChildMissions navigation
        if (typeof(TEntity).GetProperty("ChildMissions") != null)
        {
            queryable = queryable.Include("ChildMissions");
        }

        // SingleOrDefault throws when more than one row matches, so a predicate that is not unique
        // fails with InvalidOperationException rather than ObjectNotFoundException.
        TEntity? result = await queryable.SingleOrDefaultAsync(expression);

        // When returnNullResult is true, a missing row returns null despite the non-nullable
        // return type; callers of GetSingleOrDefaultAsync must check for null.
        return result is null
            ? returnNullResult
                ? null!
                : throw new ObjectNotFoundException(errorMessage)
            : result;
    }

    #endregion

    #region Any

    /// <summary>
    /// Checks the existence of any entity in the table that satisfy the expression
    /// </summary>
    /// <param name="expression">The expression to use</param>
    public async Task<bool> AnyAsync(Expression<Func<TEntity, bool>> expression = null)
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        // A null expression checks whether the table has any rows at all.
        return expression != null ? await dbContext.Set<TEntity>().AnyAsync(expression) : await dbContext.Set<TEntity>().AnyAsync();
    }

    #endregion

    #region Utility

    public async Task TruncateAsync()
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        var entityType = dbContext.Model.FindEntityType(typeof(TEntity));
        // The schema-qualified name comes from the EF model and not from user input. A null
        // entityType, meaning TEntity is not mapped, throws here. TRUNCATE bypasses change
        // tracking, so entities already loaded in this context become stale.
        _ = await dbContext.Database.ExecuteSqlRawAsync("TRUNCATE TABLE " + entityType.GetSchemaQualifiedTableName() + ";");
    }

    #endregion

    #region Synchronous

    /// <summary>
    /// Adds a new object and save the changes
    /// </summary>
    public Guid Add(TEntity entity)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        _ = dbContext.Set<TEntity>().Add(entity);
        _ = dbContext.SaveChanges();
        return entity.Id;
    }

    /// <summary>
    /// Adds a range of new objects and save the changes
    /// </summary>
    /// <param name="entities">The object to add</param>
    public IEnumerable<Guid> AddRange(IEnumerable<TEntity> entities)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        List<TEntity> entityList = entities.ToList();
        dbContext.Set<TEntity>().AddRange(entityList);
        _ = dbContext.SaveChanges();
        // Same single enumeration of the caller's sequence as AddRangeAsync.
        return entityList.Select(a => a.Id);
    }

    /// <summary>
    /// Checks the existence of any entity in the table that satisfy the expression
    /// </summary>
    /// <param name="expression">The expression to use</param>
    public bool Any(Expression<Func<TEntity, bool>> expression = null)
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        return expression != null ? dbContext.Set<TEntity>().Any(expression) : dbContext.Set<TEntity>().Any();
    }

    /// <summary>
    /// Deletes an object and save changes
    /// </summary>
    /// <param name="entity">The object to delete</param>
    public void Delete(TEntity entity)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        _ = dbContext.Set<TEntity>().Remove(entity);
        _ = dbContext.SaveChanges();
    }

    /// <summary>
    /// Deletes a range of objects and save changes
    /// </summary>
    /// <param name="entities">Objects to delete</param>
    public void DeleteRange(IEnumerable<TEntity> entities)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        dbContext.Set<TEntity>().RemoveRange(entities);
        _ = dbContext.SaveChanges();
    }

    /// <summary>
    /// Gets all entities of the specified type.
    /// </summary>
    public IQueryable<TEntity> GetAll()
    {
        // The returned query is deferred and bound to the provider's context, so it must be
        // enumerated while that context is still alive.
        TContext dbContext = this.m_DataContextProvider.Get();
        return dbContext.Set<TEntity>();
    }

    /// <summary>
    /// Gets all entities of the specified type with references.
    /// </summary>
    /// <param name="includePropertyPaths">The references to include</param>
    public IQueryable<TEntity> GetAll(params string[] includePropertyPaths)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        IQueryable<TEntity> queryable = dbContext.Set<TEntity>();
        foreach (string includeProperty in includePropertyPaths)
        {
            queryable = queryable.Include(includeProperty);
        }

        return queryable;
    }

    /// <summary>
    /// Gets all entities of the specified type filtered by specified expression
    /// </summary>
    /// <param name="expression">The expression to use</param>
    public IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> expression)
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        return dbContext.Set<TEntity>().Where(expression);
    }

    /// <summary>
    /// Gets all entities of the specified type filtered by specified expression with including all references.
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> expression, params string[] includePropertyPaths)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        IQueryable<TEntity> queryable = dbContext.Set<TEntity>();

        foreach (string includeProperty in includePropertyPaths)
        {
            queryable = queryable.Include(includeProperty);
        }

        return queryable.Where(expression);
    }

    /// <summary>
    /// Gets the first entity from all entities. (It does not include references.)
    /// </summary>
    public TEntity GetFirstOrDefault()
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        return dbContext.Set<TEntity>().FirstOrDefault();
    }

    /// <summary>
    /// Gets the first entity from all entities. (It does not include references.)
    /// </summary>
    /// <param name="expression">The expression to use</param>
    public TEntity GetFirstOrDefault(Expression<Func<TEntity, bool>> expression)
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        return dbContext.Set<TEntity>().FirstOrDefault(expression);
    }

    /// <summary>
    /// Gets the first entities in the of the specified entity filtered with a specified expression.
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public TEntity GetFirstOrDefault(Expression<Func<TEntity, bool>> expression, params string[] includePropertyPaths)
    {
        TContext dbContext = this.m_DataContextProvider.Get();
        IQueryable<TEntity> queryable = dbContext.Set<TEntity>();

        foreach (string includeProperty in includePropertyPaths)
        {
            queryable = queryable.Include(includeProperty);
        }

        return queryable.FirstOrDefault(expression);
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    public TEntity GetSingleById(Guid id)
    {
        return this.GetSingle(e => e.Id == id, $"Could not find entity '{typeof(TEntity)}' of ID {id}");
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    /// <param name="errorMessageFactory">The factory to return error message</param>
    public TEntity GetSingleById(Guid id, Func<Guid, string> errorMessageFactory)
    {
        string errorMessage = errorMessageFactory?.Invoke(id) ?? throw new ArgumentNullException(nameof(errorMessageFactory));
        return this.GetSingle(e => e.Id == id, errorMessage);
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public TEntity GetSingleById(Guid id, params string[] includePropertyPaths)
    {
        return this.GetSingle(e => e.Id == id, $"Cannot find '{typeof(TEntity)}' entity with ID = {id}", includePropertyPaths);
    }

    /// <summary>
    /// Gets an entity of the specified id with including all references.
    /// </summary>
    /// <param name="id">The id to search for</param>
    /// <param name="errorMessageFactory">The factory to return error message</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public TEntity GetSingleById(Guid id, Func<Guid, string> errorMessageFactory, params string[] includePropertyPaths)
    {
        string errorMessage = errorMessageFactory?.Invoke(id) ?? throw new ArgumentNullException(nameof(errorMessageFactory));
        return this.GetSingle(e => e.Id == id, errorMessage, includePropertyPaths);
    }

    /// <summary>
    /// Gets an entity of the specified expression 
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <exception cref="ObjectNotFoundException">Throws if entity doesn't exist or filtered with specified expression</exception>
    public TEntity GetSingle(Expression<Func<TEntity, bool>> expression)
    {
        return this.GetSingle(expression, $"Cannot find requested '{typeof(TEntity)}' entity", Enumerable.Empty<string>());
    }

    /// <summary>
    /// Gets an entity of the specified expression
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="errorMessage">An error message to be thrown if an entity doesn't exist or filtered with specified expression</param>
    /// <exception cref="ObjectNotFoundException">Throws if entity doesn't exist or filtered with specified expression</exception>
    public TEntity GetSingle(Expression<Func<TEntity, bool>> expression, string errorMessage)
    {
        return this.GetSingle(expression, errorMessage, Enumerable.Empty<string>());
    }

    /// <summary>
    /// Gets an entity of the specified expression with including all references.
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    public TEntity GetSingle(Expression<Func<TEntity, bool>> expression, IEnumerable<string> includePropertyPaths)
    {
        return this.GetSingle(expression, $"Could not find requested '{typeof(TEntity)}' entity ", includePropertyPaths);
    }

    /// <summary>
    /// Gets an entity of the specified expression with including all references.
    /// </summary>
    /// <param name="expression">The expression to use</param>
    /// <param name="errorMessage">An error message to be thrown if an entity doesn't exist or filtered with specified expression</param>
    /// <param name="includePropertyPaths">Reference properties to include</param>
    /// <exception cref="ObjectNotFoundException">Throws if entity doesn't exist or filtered with specified expression</exception>
    public TEntity GetSingle(Expression<Func<TEntity, bool>> expression, string errorMessage, IEnumerable<string> includePropertyPaths)
    {
        if (expression is null)
        {
            throw new ArgumentNullException(nameof(expression));
        }

        if (errorMessage == null)
        {
            throw new ArgumentNullException(nameof(errorMessage));
        }

        if (includePropertyPaths == null)
        {
            throw new ArgumentNullException(nameof(includePropertyPaths));
        }

        TContext dbContext = this.m_DataContextProvider.Get();

        IQueryable<TEntity> queryable = dbContext.Set<TEntity>();

        foreach (string includeProperty in includePropertyPaths)
        {
            queryable = queryable.Include(includeProperty);
        }

        // Include child missions if entity has ChildMissions navigation
        if (typeof(TEntity).GetProperty("ChildMissions") != null)
        {
            queryable = queryable.Include("ChildMissions");
        }

        TEntity? result = queryable.SingleOrDefault(expression);

        // This synchronous version has no returnNullResult option and always throws when no row is
        // found.
        return result ?? throw new ObjectNotFoundException(errorMessage);
    }

    /// <summary>
    /// Updates a changed object and save the changes
    /// </summary>
    /// <param name="entity">The object with the changes</param>
    public void Update(TEntity entity)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        _ = dbContext.Set<TEntity>().Update(entity);
        _ = dbContext.SaveChanges();
    }

    /// <summary>
    /// Updates a specific property of an entity and save the changes
    /// </summary>
    /// <typeparam name="TProperty">Entity Type property type</typeparam>
    /// <param name="entity">The object with the changes</param>
    /// <param name="property">Property to update</param>
    public void UpdateSingleProperty<TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> property)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        _ = dbContext.Attach(entity).Property(property).IsModified = true;
        _ = dbContext.SaveChanges();
    }

    /// <summary>
    /// Updates a range of objects and save changes
    /// </summary>
    public void UpdateRange(IEnumerable<TEntity> entities)
    {
        TContext dbContext = this.m_DataContextProvider.Get();

        dbContext.Set<TEntity>().UpdateRange(entities);
        _ = dbContext.SaveChanges();
    }
    #endregion

    /// <summary>
    /// Executes a sql command on the DbContext
    /// </summary>
    /// <param name="sql">Raw DB SQL</param>
    /// <returns>Returns the number of rows impact in DB after SQL run</returns>
    public async Task<int> ExecuteSqlRaw(FormattableString sql)
    {
        var dbContext = this.m_DataContextProvider.Get();

        // Interpolated values in the FormattableString are sent as database parameters and not
        // spliced into the SQL text.
        return await dbContext.Database.ExecuteSqlInterpolatedAsync(sql);
    }

    public async Task SaveChangesAsync()
    {
        var dbContext = this.m_DataContextProvider.Get();
        // Persists whatever is already tracked by the shared context, including changes staged by
        // other callers of the same provider.
        await dbContext.SaveChangesAsync();
    }

    #region Is entity(s) referenced

    /// <summary>
    /// Checks if entity is referenced by other table(s).
    /// </summary>
    /// <param name="id">Id of entity.</param>
    /// <param name="ignoreTypes">Entity types in which to ignore referential relations.</param>
    /// <returns>True = entity is referenced by other table(s). False = entity is not referenced by other tables.</returns>
    public async Task<bool> IsEntityReferencedAsync(Guid id, params Type[] ignoreTypes)
    {
        var result = await this.AreEntitiesReferencedInternalAsync(new[] { id }, ignoreTypes);
        // Returns false for Guid.Empty, because the internal call filters it out and the returned
        // dictionary then has no entry for it.
        return result.TryGetValue(id, out bool isReferenced) && isReferenced;
    }

    /// <summary>
    /// Checks which entities are referenced by any other table row.
    /// </summary>
    /// <param name="ids">Entity ids.</param>
    /// <param name="ignoreTypes">Entity types in which to ignore referential relations.</param>
    /// <returns>Key value pairs of references, where key is entity id and value is reference status.</returns>
    public async Task<Dictionary<Guid, bool>> AreEntitiesReferencedAsync(IEnumerable<Guid> ids, params Type[] ignoreTypes)
    {
        // Only ids is checked for null here; a null ignoreTypes is accepted further down.
        if (ids == null)
        {
            throw new ArgumentNullException(nameof(ids));
        }

        return await this.AreEntitiesReferencedInternalAsync(ids, ignoreTypes);
    }

    /// <summary>
    /// Every id in the input is reported false unless some dependent row points at it. Empty Guids
    /// and duplicates are dropped first, so they never appear as keys in the returned dictionary.
    /// If nothing is left, the database is not queried at all.
    /// </summary>
    private async Task<Dictionary<Guid, bool>> AreEntitiesReferencedInternalAsync(IEnumerable<Guid> ids, Type[] ignoreTypes)
    {
        var idList = ids.Where(id => id != Guid.Empty).Distinct().ToList();
        if (idList.Count == 0)
        {
            return new Dictionary<Guid, bool>();
        }

        TContext context = this.m_DataContextProvider.Get();
        var entityType = context.Model.FindEntityType(typeof(TEntity));
        if (entityType == null)
        {
            throw new InvalidOperationException($"Entity type '{typeof(TEntity)}' not found in current model");
        }

        // Every remaining id starts as false and is only ever flipped to true, so the result
        // always has one entry per distinct, non-empty input id.
        Dictionary<Guid, bool> result = idList.ToDictionary(id => id, _ => false);
        // A null ignoreTypes array is treated the same as an empty one.
        HashSet<Type> ignoreSet = new HashSet<Type>(ignoreTypes ?? Array.Empty<Type>());

        // Walks every entity type in the model and looks for foreign keys whose principal is
        // TEntity. This issues one query for each such foreign key, so cost grows with the number
        // of relationships that point at TEntity.
        foreach (var otherEntityType in context.Model.GetEntityTypes())
        {
            Type dependentClrType = otherEntityType.ClrType;
            // Matching is by exact CLR type, so a derived type is not skipped when only its base
            // type is listed.
            if (ignoreSet.Contains(dependentClrType))
            {
                continue;
            }

            // Find all foreign keys where this entity is the principal (foreign key target)
            var relevantForeignKeys = otherEntityType.GetForeignKeys()
                .Where(fk => fk.PrincipalEntityType == entityType)
                .ToList();

            if (relevantForeignKeys.Count == 0)
            {
                continue;
            }

            // Check references for each foreign key found
            foreach (var foreignKey in relevantForeignKeys)
            {
                var referencedIds = await GetReferencedIdsAsync(context, dependentClrType, foreignKey, idList);
                foreach (var referencedId in referencedIds)
                {
                    result[referencedId] = true;
                }
                
                // Early exit if all ids are referenced
                if (result.Values.All(v => v))
                {
                    return result;
                }
            }
        }

        return result;
    }

    private static async Task<List<Guid>> GetReferencedIdsAsync(TContext context, Type dependentClrType, Microsoft.EntityFrameworkCore.Metadata.IForeignKey foreignKey, List<Guid> ids)
    {
        // Find the source property name on the dependent entity
        var property = foreignKey.Properties.FirstOrDefault();
        if (property == null)
        {
            return new List<Guid>();
        }

        var declaringType = foreignKey.DeclaringEntityType;
        if (declaringType.HasSharedClrType && dependentClrType == typeof(Dictionary<string, object>))
        {
            string sharedPropertyName = property.Name;
            return await context.Set<Dictionary<string, object>>(declaringType.Name)
                .Where(e => ids.Contains(EF.Property<Guid>(e, sharedPropertyName)))
                .Select(e => EF.Property<Guid>(e, sharedPropertyName))
                .Distinct()
                .ToListAsync();
        }

        // The generic helper is found by name through reflection and closed over the dependent CLR
        // type, because Set<TDependent>() needs a compile-time type argument. Renaming
        // GetReferencedIdsAsyncGeneric or changing its visibility or static modifier would make
        // this lookup fail.
        var helperMethod = typeof(Repository<TEntity, TContext>)
            .GetMethod(nameof(GetReferencedIdsAsyncGeneric), BindingFlags.NonPublic | BindingFlags.Static)
            ?.MakeGenericMethod(dependentClrType);

        if (helperMethod == null)
        {
            throw new InvalidOperationException("Unable to build helper for referenced id lookup");
        }

        // The argument array must match the helper's parameter order exactly: context, property
        // name, ids.
        var task = (Task<List<Guid>>)helperMethod.Invoke(null, new object[] { context, property.Name, ids });
        return await task.ConfigureAwait(false);
    }

    /// <summary>
    /// Cached once per closed generic type, so building each predicate does not repeat the
    /// reflection call.
    /// </summary>
    private static readonly MethodInfo ListContainsGuidMethod = typeof(List<Guid>).GetMethod(nameof(List<Guid>.Contains), new[] { typeof(Guid) });

    /// <summary>
    /// Builds Where(e =&gt; ids.Contains(e.Prop)).Select(e =&gt; e.Prop).Distinct() by hand because
    /// the dependent type and the FK property name are only known at run time. The ids list is
    /// embedded as a constant, so EF Core translates Contains into an IN-style filter; a list of 3
    /// ids becomes a filter with 3 values.
    /// </summary>
    private static async Task<List<Guid>> GetReferencedIdsAsyncGeneric<TDependent>(TContext context, string propertyName, List<Guid> ids) where TDependent : class
    {
        var parameter = Expression.Parameter(typeof(TDependent), "entity");
        var efProperty = context.Model.FindEntityType(typeof(TDependent))?.FindProperty(propertyName);
        Expression propertyAccess = efProperty != null && efProperty.IsShadowProperty()
            ? Expression.Call(typeof(EF), nameof(EF.Property), new[] { efProperty.ClrType }, parameter, Expression.Constant(propertyName))
            : Expression.Property(parameter, propertyName);

        // Handle nullable properties
        Expression? idExpression = null;
        // A nullable FK needs the HasValue check before Value in the predicate; rows whose FK is
        // null can never match an id and are skipped here.
        if (propertyAccess.Type == typeof(Guid?))
        {
            idExpression = Expression.Property(propertyAccess, "Value");
            // Also filter out null values
            Expression? hasValue = Expression.Property(propertyAccess, "HasValue");
            var listConstant = Expression.Constant(ids);
            var contains = Expression.Call(listConstant, ListContainsGuidMethod, idExpression);
            var condition = Expression.AndAlso(hasValue, contains);
            var predicate = Expression.Lambda<Func<TDependent, bool>>(condition, parameter);
            
            var selectExpr = Expression.Lambda<Func<TDependent, Guid>>(idExpression, parameter);
            return await context.Set<TDependent>()
                .Where(predicate)
                .Select(selectExpr)
                .Distinct()
                .ToListAsync();
        }
        
        // Only Guid and Guid? foreign keys are handled; any other key type yields an empty list,
        // so such references are never reported.
        if (propertyAccess.Type == typeof(Guid))
        {
            idExpression = propertyAccess;
        }
        else
        {
            // Not a Guid or Guid? property
            return new List<Guid>();
        }

        var listConst = Expression.Constant(ids);
        var condition2 = Expression.Call(listConst, ListContainsGuidMethod, idExpression);
        var predicate2 = Expression.Lambda<Func<TDependent, bool>>(condition2, parameter);
        
        var selectExpr2 = Expression.Lambda<Func<TDependent, Guid>>(idExpression, parameter);
        return await context.Set<TDependent>()
            .Where(predicate2)
            .Select(selectExpr2)
            .Distinct()
            .ToListAsync();
    }

    #endregion
}
