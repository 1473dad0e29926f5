/*
 * Names the mission resource whose leader assignment is synchronized.
 */
using MediatR;

namespace DomainServices.Contracts.Synchronization.Organogram;

public class LeaderAssignmentSynchronizationContract
{
    public Guid MissionResourceId { get; set; }

    public LeaderAssignmentSynchronizationContract(Guid missionResourceId)
    {
        MissionResourceId = missionResourceId;
    }
}
