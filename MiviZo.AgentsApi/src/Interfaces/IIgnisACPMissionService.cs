/*
 * Saves an Ignis ACP mission and returns the response sent back to the caller.
 */
using MiviZo.AgentsApi.Contracts.Mission;

namespace MiviZo.AgentsApi.Interfaces;

public interface IIgnisACPMissionService
{
	Task<IgnisACPMissionUpdateResponseContract> SaveMission(IgnisACPMissionContract contract);
}
