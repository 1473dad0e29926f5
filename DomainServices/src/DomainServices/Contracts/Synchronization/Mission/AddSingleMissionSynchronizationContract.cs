/*
 * Mission-add payload carrying one mission DTO.
 */
using MediatR;
using DomainServices.Dto.Missions;

namespace DomainServices.Contracts.Synchronization.Mission;

public class AddSingleMissionSynchronizationContract : AddMissionSynchronizationContract
{
    public AddEditMissionDto MissionDto { get; set; }
}
