using Common;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Organogram;

/// <summary>
/// Service for cloning enforcement task.
/// </summary>
internal sealed class EnforcementTaskTemplateSubservice
    : BaseOrganogramComponentTemplateSubservice<EnforcementTask>, IEnforcementTaskTemplateSubservice
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EnforcementTaskTemplateSubservice" /> class.
    /// </summary>
    /// <param name="enforcementTaskRepository">"EnforcementTask" entity repository.</param>
    public EnforcementTaskTemplateSubservice(IRepository<EnforcementTask> enforcementTaskRepository)
        : base(enforcementTaskRepository)
    {
    }

    /// <summary>
    /// Clones the enforcement tasks to the specified mission template.
    /// </summary>
    /// <param name="clonedEntityDto">Cloned entity information.</param>
    /// <param name="cloneType">Type of the organogram clone.</param>
    /// <param name="parentId">Represents the parent for cloned components.</param>
    public async Task DoCloning(ClonedEntityDto clonedEntityDto, CloneTypeEnum cloneType, Guid? parentId = null)
    {
        // The parent id is dropped, so tasks are placed only through the area mapping.
        await ValidateAndClone(clonedEntityDto, cloneType);
    }

    /// <inheritdoc />
    protected override async Task<IList<EnforcementTask>> CloneEntities(ClonedEntityDto clonedEntityDto,
        CloneTypeEnum cloneType, Guid? parentId = default)
    {
        // Only tasks of cloned areas are read; no delete-date filter is applied, unlike damages.
        return await repository.GetMany(x => clonedEntityDto.ClonedOrganogramAreas.Keys.Contains(x.OrganogramAreaId))
            .Select(x =>
                CreateEntityCopy(x, clonedEntityDto.ClonedOrganogramAreas[x.OrganogramAreaId].CloneId, cloneType))
            .ToListAsync();
    }

    /// <inheritdoc />
    protected override void StoreClonedEntities(IList<EnforcementTask> entities, ClonedEntityDto clonedEntityDto)
    {
        // Replaces any earlier task contracts with this run's copies.
        clonedEntityDto.EnforcementTaskContracts =
            entities.Select(x => AddEnforcementTaskContract.FromEntity(x)).ToList();
    }

    private static EnforcementTask CreateEntityCopy(EnforcementTask source, Guid organogramAreaId,
        CloneTypeEnum cloneType)
    {
        EnforcementTask clone = EntityCloningHelper.Clone(cloneType, source, null);
        // Each copy moves under the clone of its source area.
        clone.OrganogramAreaId = organogramAreaId;

        return clone;
    }
}
