/*
 * Carries the check list fields shared by its add/edit subclass, where items are named entries and
 * roles and department stations appear only as ids.
 */
namespace DomainServices.Contracts.Administration.CheckLists;

public class CheckListContract
{
    public Guid? Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string MissionKeyword { get; set; }
    public bool AddOnMissionKeywordMatch { get; set; }
    public List<CheckListItemContract> Items { get; set; }
    public List<Guid> RoleIds { get; set; }
    public List<Guid> DepartmentStationIds { get; set; }
}
