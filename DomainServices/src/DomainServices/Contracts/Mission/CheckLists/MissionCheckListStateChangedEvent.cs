/*
 * Carries a mission checklist change: the mission, the kind of action, and the checklist in its
 * REST shape, which may be null.
 */
using Common.Enums.EntityEnums;
using MiviZo.RestApi.Contracts.MissionCheckList;

namespace DomainServices.Contracts.Mission.CheckLists;

public class MissionCheckListStateChangedEvent
{
    public Guid MissionId { get; set; }
    public ActionTypeEnum ActionType { get; set; }
    public MissionCheckListRestApiContract? CheckList { get; set; }
    public MissionCheckListStateChangedEvent()
    {
        
    }
}
