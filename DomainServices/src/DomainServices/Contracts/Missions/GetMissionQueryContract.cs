/*
 * Wraps a mission search with department scope and query flags. IsMultiMission and
 * IsParentSelection default to false.
 */
namespace DomainServices.Contracts.Missions;

public class GetMissionQueryContract
{
    public GetMissionSearchContract SearchContract { get; set; }
    /// <summary>
    /// Department Ids used together with ApplyDepartmentFiltering; IdOfCurrentDepartment may be
    /// null.
    /// </summary>
    public List<Guid> IdOfCurrentDepartmentWithItsChildren { get; set; }
    public Guid? IdOfCurrentDepartment { get; set; }
    public bool ApplyDepartmentFiltering { get; set; }
    public bool UseDefaultSortingIfNotProvided { get; set; }
    public bool ExcludeDeleted { get; set; }
    public bool IsMultiMission { get; set; } = false;
    public bool IsParentSelection { get; set; } = false;
}
