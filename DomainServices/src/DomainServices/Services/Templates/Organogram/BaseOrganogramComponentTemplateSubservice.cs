/*
 * Defines the shared flow for cloning one kind of template entity. ValidateAndClone checks the
 * input, asks the subclass to build the clones, adds them to the repository in one batch, then
 * lets the subclass record them in the ClonedEntityDto.
 */
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;
using DomainServices.Dto.Templates;

namespace DomainServices.Services.Templates.Organogram;

internal abstract class BaseOrganogramComponentTemplateSubservice<TEntity> where TEntity : class, IEntity
{
    protected readonly IRepository<TEntity> repository;

    protected abstract Task<IList<TEntity>> CloneEntities(ClonedEntityDto clonedEntityDto, global::Common.Enums.CloneTypeEnum cloneType, Guid? parentId = null);

    protected abstract void StoreClonedEntities(IList<TEntity> entities, ClonedEntityDto clonedEntityDto);

    protected BaseOrganogramComponentTemplateSubservice(IRepository<TEntity> repository)
    {
        this.repository = repository;
    }

    protected virtual void Validate(ClonedEntityDto clonedEntityDto)
    {
        if (clonedEntityDto == null)
        {
            throw new ArgumentNullException(nameof(clonedEntityDto));
        }
    }

    /// <summary>
    /// The order matters. A null DTO throws before CloneEntities runs, and StoreClonedEntities runs
    /// only after AddRangeAsync, so the subclass records the entities as they stand once added.
    /// </summary>
    protected virtual async Task ValidateAndClone(ClonedEntityDto clonedEntityDto, global::Common.Enums.CloneTypeEnum cloneType, Guid? parentId = null)
    {
        Validate(clonedEntityDto);

        IList<TEntity> entities = await CloneEntities(clonedEntityDto, cloneType, parentId);

        await repository.AddRangeAsync(entities);

        StoreClonedEntities(entities, clonedEntityDto);
    }
}
