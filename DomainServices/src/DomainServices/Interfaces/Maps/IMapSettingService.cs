/*
 * Declares adding or updating a map setting from a contract and reading one back through a query
 * contract.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.MapSettings;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
	public interface IMapSettingService
	{
		Task<OperationResultContract> AddOrUpdateMapSettingAsync(MapSettingContract contract);

		Task<MapSettingContract> GetMapSettingAsync(GetMapSettingContract contract);
	}
}
