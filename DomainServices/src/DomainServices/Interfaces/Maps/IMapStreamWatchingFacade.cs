using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.State;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
	/// <summary>
	/// Read-only watching of streamed maps, for live viewers and tactical movies.
	/// </summary>
	public interface IMapStreamWatchingFacade
	{
		/// <summary>
		/// Returns read-only information about map, which user requested to watch.
		/// </summary>
		/// <param name="mapId">Id of a map to watch.</param>
		/// <returns></returns>
		Task<GetMapForWatchingResultContract> GetMapForWatchingAsync(Guid mapId);

        /// <summary>
        /// Returns read-only information about map, which user requested to watch.
        /// </summary>
        /// <param name="mapId">Id of a map to watch.</param>
        /// <returns></returns>
        Task<GetMapForWatchingResultContract> GetMapForTacticalMovieAsync(Guid mapId);

        /// <summary>
        /// Get elements contained in linked map.
        /// </summary>
        /// <param name="mapId">Current map id.</param>
        /// <param name="linkedMapId">Map link.</param>
        /// <returns></returns>
        Task<IEnumerable<GetMapElementStateContract>> GetLinkedMapElementsAsync(Guid mapId, Guid linkedMapId);

        /// <summary>
        /// Exit watching of the map.
        /// </summary>
        /// <param name="mapId">Id of previously watched map.</param>
        /// <returns></returns>
        Task<OperationResultContract> ExitWatchingAsync(Guid mapId);
    }
}
