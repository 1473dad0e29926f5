/*
 * Names one mission for a single synchronized operation; the id cannot change after construction.
 */
using Microsoft.AspNetCore.Http;
using MediatR;

namespace DomainServices.Contracts.Synchronization.Mission;

public class SingleMissionOperationSynchronizationContract
{
    public Guid MissionId { get; }

    public SingleMissionOperationSynchronizationContract(Guid missionId)
    {
        MissionId = missionId;
    }
}
