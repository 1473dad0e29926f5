/*
 * Defines CRUD-style operations for items that live inside a mission, so every method requires a
 * mission id in addition to its own key.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Base;
    using DomainServices.Contracts.Common;

    public interface IBaseMissionRestApiService<T>
        where T : BaseRestApiContract
    {
        #region Public Methods

        Task<T> Get(Guid id, Guid missionId);
        Task<T> GetByExternalId(string externalId, Guid missionId);
        Task<List<T>> Get(Guid missionId);
        Task<AddOperationResultContract> Add(T contract, Guid missionId);
        /// <summary>
        /// Parameter order here is contract, id, missionId, unlike IBaseRestApiService.Update,
        /// which takes the id first.
        /// </summary>
        Task<OperationResultContract> Update(T contract, Guid id, Guid missionId);
        /// <summary>
        /// Uniqueness is checked per mission, so the same external id can pass this check in two
        /// different missions.
        /// </summary>
        Task<bool> IsExternalIdUnique(string externalId, Guid missionId);

        #endregion
    }
}
