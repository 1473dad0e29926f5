/*
 * Mission-add payload for the multiple-mission path, with its edit contract and mission info.
 */
using MediatR;
using DomainServices.Contracts.Missions;
using DomainServices.Dto.Synchronization.Mission;

namespace DomainServices.Contracts.Synchronization.Mission;

public class AddMultipleMissionSynchronizationContract : AddMissionSynchronizationContract
{
    public AddEditMultipleMissionContract Contract { get; set; }
    public MissionInfoDto MissionInfo { get; set; }
}
