/*
 * Form contract for a symbol definition that maps both ways to the SymbolDefinition entity:
 * GetEntity writes its values onto a given or fresh entity, and FillFromEntity reads them back.
 * IsInUse and SymbolPreview take part in neither direction.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using MiviZo.SymbolBuilder.Entities;

namespace MiviZo.SymbolBuilder.Contracts;

public class SymbolDefinitionContract : IFormInputContract, IConvertableToEntity<SymbolDefinition>, IFillableFromEntity<SymbolDefinition>
{
    public Guid? Id { get; set; }

    /// <summary>
    /// A null Id becomes Guid.Empty, with an empty collection as the second argument.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract() =>
        new(Id ?? Guid.Empty, []);

    public string? Name { get; set; }
    public ESymbolType SymbolType { get; set; }
    /// <summary>
    /// Both mapping methods assign this dictionary by reference, so the contract and the entity
    /// then share one instance.
    /// </summary>
    public Dictionary<string, string> FeatureData = new();

    public string? FeatureKey { get; set; }

    public string? SymbolPreview { get; set; }

    public Guid? SymbolId { get; set; }

    public SymbolCategoryEnum? ECategory { get; set; }
    public bool IsInUse { get; set; }

    public DateTime? DateCreated { get; set; }
    public DateTime? DateModified { get; set; }
    public bool IsDeactivated { get; set; }
    public DateTime? DeleteDate { get; set; }

    public SymbolDefinition GetEntity(SymbolDefinition? entity = null)
    {
        entity ??= new SymbolDefinition();            
        // Name falls back to FeatureKey, then to "Symbol " plus the entity's Id; the contract's Id
        // is never copied onto the entity.
        entity.Name = Name ?? FeatureKey ?? $"Symbol {entity.Id}";
        entity.SymbolType = SymbolType;
        entity.FeatureData = FeatureData;
        entity.FeatureKey = FeatureKey;
        entity.SymbolId = SymbolId;
        entity.ECategory = ECategory;        
        // Dates overwrite the entity only when set, so a null DeleteDate leaves an existing entity
        // DeleteDate in place.
        if (DateCreated != null)
        {
            entity.DateCreated = DateCreated.GetValueOrDefault();
        }
        if (DateModified != null)
        {
            entity.DateModified = DateModified.GetValueOrDefault();
        }
        if (DeleteDate != null)
        {
            entity.DeleteDate = DeleteDate.GetValueOrDefault();
        }
        // Updates the contract, not the entity: it reflects the entity's DeleteDate after the copy
        // above.
        IsDeactivated = entity.DeleteDate != null;

        return entity;
    }

    public void FillFromEntity(SymbolDefinition entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        SymbolType = entity.SymbolType;
        FeatureData = entity.FeatureData;
        FeatureKey = entity.FeatureKey;
        SymbolId = entity.SymbolId;
        ECategory = entity.ECategory;
        DateCreated = entity.DateCreated;
        DateModified = entity.DateModified;
        DeleteDate = entity.DeleteDate;
        IsDeactivated = entity.DeleteDate != null;
    }
}
