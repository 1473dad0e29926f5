/*
 * Adds a full resource update to the inherited GPS and FMS operations for the Ignis ACP
 * controller.
 */
using MiviZo.AgentsApi.Contracts.Resources;

namespace MiviZo.AgentsApi.Interfaces;

public interface IIgnisACPResourceService : IBaseResourceService
{
	Task<ResourceUpdateResponseContract> UpdateResourece(UpdateResourceContract updateResourceContract);
}
