/*
 * Converts a mission checklist between its stored entity, an add/edit form contract and the REST
 * shape. The entity constructor fills the contract for editing. GetEntity builds or overwrites an
 * entity wholesale, while UpdateEntity merges the contract's items into an existing entity by item
 * Id. GetUniqueValueContract supplies the Id and Name used for a uniqueness check, and
 * ToRestApiContract produces the outward form.
 */
using Attributes;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using Interfaces.CommonServices;
using MiviZo.RestApi.Contracts.MissionCheckList;
using Enums;

namespace DomainServices.Contracts.Mission.CheckLists;

public class MissionCheckListAddEditContract : IResolveNoneExistsDependenciesContract, IFormInputContract
{
    public Guid? Id { get; set; }

    public Guid? CheckListId { get; set; }

    public string? Name { get; set; }
    public string? Description { get; set; }

    public string? MissionKeywords { get; set; }

    public List<MissionChecklistItemContract> Items { get; set; }

    public Guid MissionId { get; set; }

    [ResolveIfNotExists(ResolveTypeEnum.Department)]
    public Guid? DepartmentStationId { get; set; }

    public List<Guid> RoleIds { get; set; }

    public MissionCheckListAddEditContract()
    {
    }

    public MissionCheckListAddEditContract(MissionCheckListState entity)
    {
        Id = entity.Id;
        DepartmentStationId = entity.DepartmentStationId;
        MissionId = entity.MissionId;
        Name = entity.Name;
        Description = entity.Description;
        MissionKeywords = entity.MissionKeywords;

        CheckListId = entity.ChecklistId;
        // Items stays null when the entity has no item list, unlike RoleIds below, which falls
        // back to an empty list.
        Items = entity.Items?
            .Select(x => new MissionChecklistItemContract(x))
            .ToList();
        CheckListId = entity.ChecklistId;
        RoleIds = entity.Roles?.Select(x => x.Id).ToList() ?? new List<Guid>();
    }

    public UniqueValueContract GetUniqueValueContract()
    {
        // A new checklist without an Id is checked as Guid.Empty, and Name is the only compared
        // value.
        return new UniqueValueContract(Id ?? Guid.Empty, [Name]);
    }

    /// <summary>
    /// Items must be non-null here because Select is called on it directly. The entity's item list
    /// is replaced as a whole, and a null Id becomes Guid.Empty.
    /// </summary>
    public MissionCheckListState GetEntity(MissionCheckListState entity = null)
    {
        entity ??= new MissionCheckListState();
        entity.Id = Id ?? Guid.Empty;
        entity.MissionId = MissionId;
        entity.DepartmentStationId = DepartmentStationId;
        entity.Name = Name;
        entity.Description = Description;
        entity.MissionKeywords = MissionKeywords;
        entity.ChecklistId = CheckListId;
        // An item with Guid.Empty gets a fresh Guid and the others keep theirs, so every item in
        // the rebuilt list has a set Id.
        entity.Items = Items.Select(x => new MissionChecklistItem()
        {
            Id = x.Id != Guid.Empty ? x.Id : Guid.NewGuid(),
            Name = x.Name,
            IsChecked = x.IsChecked,
        }).ToList();
        return entity;
    }

    /// <summary>
    /// Leaves entity.Id untouched and keeps existing item objects where the Ids match. Example:
    /// entity items A and B with contract items A (renamed) and one with Guid.Empty gives this
    /// result: B is removed, A is renamed in place, and a new item is added.
    /// </summary>
    public MissionCheckListState UpdateEntity(MissionCheckListState entity)
    {
        entity ??= new MissionCheckListState();

        entity.MissionId = MissionId;
        entity.DepartmentStationId = DepartmentStationId;
        entity.Name = Name;
        entity.Description = Description;
        entity.MissionKeywords = MissionKeywords;

        entity.ChecklistId = CheckListId;
        entity.Items ??= new List<MissionChecklistItem>();

        // ازالة الاصناف المحذوفه
        var itemsToRemove = entity.Items
            .Where(x => Items.All(i => i.Id != x.Id))
            .ToList();
        // Removal loops over the separate itemsToRemove snapshot, so entity.Items is not changed
        // while it is being enumerated.
        foreach (var item in itemsToRemove)
        {
            entity.Items.Remove(item);
        }

        // تحديث الاصناف المتغيره وإضافه الجديده
        foreach (var item in Items)
        {
            var existing = entity.Items.FirstOrDefault(x => x.Id == item.Id);

            if (existing != null)
            {
                existing.Name = item.Name;
                existing.IsChecked = item.IsChecked;
            }
            else
            {
                // New items get no Id here, so they keep whatever Id MissionChecklistItem gives by
                // default.
                entity.Items.Add(new MissionChecklistItem
                {
                    Name = item.Name,
                    IsChecked = item.IsChecked
                });
            }
        }
        return entity;
    }

    public MissionCheckListRestApiContract ToRestApiContract()
    {
        // Keywords are split on commas without trimming, so "a, b" yields "a" and " b". Null or
        // empty keywords and a null RoleIds give empty lists.
        return new MissionCheckListRestApiContract
        {
            Id = Id ?? Guid.Empty,
            ChecklistId = CheckListId,
            Name = Name,
            Description = Description,
            DepartmentStationId = DepartmentStationId,
            Items = Items?.Select(x => x.ToRestApiContract()).ToList() ?? new(),
            MissionKeywords = string.IsNullOrEmpty(MissionKeywords) ? new() : [.. MissionKeywords.Split(',')],
            RoleIds = RoleIds ?? new()
        };
    }
}
