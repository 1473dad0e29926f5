/*
 * Groups the check list being edited with the keyword, role and department lists offered alongside
 * it.
 */
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Missions;

namespace DomainServices.Contracts.Administration.CheckLists;

public class CheckListFormContract
{
    public CheckListAddEditContract CheckList { get; set; }
    public List<AlarmKeywordContract> MissionKeywords { get; set; }
    public List<CheckListRoleContract> Roles { get; set; }
    public List<DepartmentsContract> Departments { get; set; }
}
