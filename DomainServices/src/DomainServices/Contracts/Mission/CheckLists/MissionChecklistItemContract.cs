/*
 * Represents one checklist item in the contract layer, copied field by field from the entity item
 * and out to the REST item shape.
 */
using DomainModel.Entitites;
using MiviZo.RestApi.Contracts.MissionCheckList;

namespace DomainServices.Contracts.Mission.CheckLists;

public class MissionChecklistItemContract
{
    public MissionChecklistItemContract() { }
    public MissionChecklistItemContract(MissionChecklistItem item)
    {
        Id = item.Id;
        Name = item.Name;
        IsChecked = item.IsChecked;

    }
    /// <summary>
    /// Guid.Empty here marks a new item: GetEntity gives it a fresh Guid, and UpdateEntity adds it
    /// as a new entity item.
    /// </summary>
    public Guid Id { get; set; }
    public string Name { get; set; }
    public bool IsChecked { get; set; }

    public MissionCheckListItemRestApiContract ToRestApiContract()
    {
        return new MissionCheckListItemRestApiContract
        {
            Id = Id,
            Name = Name,
            IsChecked = IsChecked,
        };
    }
}
