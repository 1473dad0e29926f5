/*
 * Extends the mission-scoped operations with a filtered list query inside one mission.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Base;

    public interface IBaseFilterMissionRestApiService<T, F> : IBaseMissionRestApiService<T>
        where T : BaseRestApiContract
        where F : class
    {
        #region Public Methods

        /// <summary>
        /// The filter comes first and the mission id second, the reverse of how the other mission
        /// methods place their mission id.
        /// </summary>
        Task<List<T>> Get(F filterModel, Guid missionId);

        #endregion
    }
}
