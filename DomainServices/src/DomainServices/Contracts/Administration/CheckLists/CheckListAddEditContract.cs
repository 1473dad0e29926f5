/*
 * Converts between the CheckList entity and the check list form contract. On the entity, Items is
 * stored as one JSON string. GetEntity wraps the list in CheckListItemsJsonContract and serializes
 * it, and FillFromEntity deserializes the string and unwraps the list. Roles and department
 * stations are only read into id lists, and GetEntity does not write them back.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using Newtonsoft.Json;

namespace DomainServices.Contracts.Administration.CheckLists;

public class CheckListAddEditContract : CheckListContract, IFormInputContract, IConvertableToEntity<CheckList>,
    IFillableFromEntity<CheckList>
{
    public CheckListAddEditContract()
    {
    }

    public CheckListAddEditContract(CheckList checkList)
    {
        FillFromEntity(checkList);
    }
    public UniqueValueContract GetUniqueValueContract()
    {
        // A new check list has no Id, so Guid.Empty is passed, and Name is the only unique value.
        return new UniqueValueContract(Id ?? Guid.Empty, [Name]);
    }
    public CheckList GetEntity(CheckList entity = null)
    {
        entity ??= new CheckList();
        entity.Name = Name;
        entity.Description = Description;
        entity.MissionKeyword = MissionKeyword;
        entity.AddOnMissionKeywordMatch = AddOnMissionKeywordMatch;
        // A null Items list is written as an empty list inside the wrapper.
        entity.Items = JsonConvert.SerializeObject(new CheckListItemsJsonContract(Items));
        return entity;
    }

    public void FillFromEntity(CheckList entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        Description = entity.Description;
        MissionKeyword = entity.MissionKeyword;
        AddOnMissionKeywordMatch = entity.AddOnMissionKeywordMatch;
        Items = JsonConvert.DeserializeObject<CheckListItemsJsonContract>(entity.Items)?.Items;
        // Missing navigation collections produce empty id lists rather than null.
        RoleIds = entity.Roles?.Select(r => r.Id).ToList() ?? [];
        DepartmentStationIds =
            entity.DepartmentStations?.Select(d => d.Id).ToList() ?? [];
    }
}
