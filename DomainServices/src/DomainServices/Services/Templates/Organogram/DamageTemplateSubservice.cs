using Common;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Damages;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Organogram;

/// <summary>
/// Service for cloning damage.
/// </summary>
internal sealed class DamageTemplateSubservice : BaseOrganogramComponentTemplateSubservice<Damage>, IDamageTemplateSubservice
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DamageTemplateSubservice" /> class.
    /// </summary>
    /// <param name="damageRepository">Repository for the "Damage" entity.</param>
    public DamageTemplateSubservice(IRepository<Damage> damageRepository) : base(damageRepository)
    {
    }

    /// <summary>
    /// Clones the damage to the specified mission template.
    /// </summary>
    /// <param name="clonedEntityDto">Cloned entity information.</param>
    /// <param name="cloneType">Type of the organogram clone.</param>
    /// <param name="parentId">Represents the parent for cloned components.</param>
    public async Task DoCloning(ClonedEntityDto clonedEntityDto, CloneTypeEnum cloneType, Guid? parentId = null)
    {
        // The parent id is not passed on, so damages are always placed by their area mapping
        // alone.
        await ValidateAndClone(clonedEntityDto, cloneType);
    }

    /// <inheritdoc />
    protected override async Task<IList<Damage>> CloneEntities(ClonedEntityDto clonedEntityDto, CloneTypeEnum cloneType,
        Guid? parentId = null)
    {
        // Only damages of areas already cloned are read, and soft-deleted ones are left out; the
        // indexer below cannot miss because the same keys filter the query.
        return await repository.GetMany(x => clonedEntityDto.ClonedOrganogramAreas.Keys.Contains(x.AreaId) && x.DeleteDate == null)
            .Select(x => CreateEntityCopy(x, clonedEntityDto.ClonedOrganogramAreas[x.AreaId].CloneId, cloneType))
            .ToListAsync();
    }

    /// <inheritdoc />
    protected override void StoreClonedEntities(IList<Damage> entities, ClonedEntityDto clonedEntityDto)
    {
        // Replaces any earlier damage contracts, so later steps see only this run's copies.
        clonedEntityDto.DamageContracts = entities.Select(x => AddDamageContract.FromEntity(x)).ToList();
    }
    
    private static Damage CreateEntityCopy(Damage source, Guid organogramAreaId, CloneTypeEnum cloneType)
    {
        // The copy takes its area from the map, e.g. a damage under source area A lands under the
        // clone of A.
        Damage clone = EntityCloningHelper.Clone(cloneType, source, null);
        clone.AreaId = organogramAreaId;

        return clone;
    }
}
