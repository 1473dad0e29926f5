/*
 * Declares the service for mission priorities. Its grid data and single lookup are synchronous,
 * while the id lookup by name is asynchronous.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.MissionPriorities
{
    public interface IMissionPriorityService : ISynchronizedAdministrativeEntityService<MissionPriorityFormInputContract, MissionPriorityFormInputContract, ListIdsContract>,
		IAddableEntityService<MissionPriorityFormInputContract>,
		IEditableEntityService<MissionPriorityFormInputContract>,
		IUniqueEntityService,
		IExportableEntityService<MissionPriorityFormInputContract>
	{
        GridDataContract GetAllDataForGrid();

		/// <summary>
		/// Returns the MissionPriority entity itself, not a contract, looked up by priority name.
		/// </summary>
		MissionPriority Get(string PriorityName);
		Task<Guid?> GetIdByNameAsync(string s);
		bool Any(Guid id);
	}
}
