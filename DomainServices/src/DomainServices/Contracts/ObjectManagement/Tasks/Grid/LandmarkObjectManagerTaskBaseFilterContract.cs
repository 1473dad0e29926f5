/*
 * Holds task grid filter criteria: free text, sort column and direction, and an optional landmark
 * object. It also holds lists of section and subsection pairs, statuses, tabs, senders and
 * recipients. Sort fields and the landmark object id are nullable.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System.ComponentModel;

namespace DomainServices.Contracts.ObjectManagement.Tasks.Grid;

public class LandmarkObjectManagerTaskBaseFilterContract
{
    public string SearchText { get; set; }
    public LandmarkObjectManagerTaskFilterSortColumnEnum? SortColumn { get; set; }
    public ListSortDirection? SortDirection { get; set; }
    public Guid? LandmarkObjectId { get; set; }
    public List<LandmarkObjectManagerTaskSectionSubSectionContract> SectionsSubSections { get; set; }
    public List<EnumContract<LandmarkObjectManagerTaskStatusEnum>> Statuses { get; set; }
    public List<EnumContract<LandmarkObjectManagerTaskTabEnum>> Tabs { get; set; }
    public List<string> Senders { get; set; }
    public List<string> Recipients { get; set; }
}
