/*
 * Extends the basic reads with external-id lookup, add, update and an external-id uniqueness check
 * for items that are not scoped to a mission.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Base;
    using DomainServices.Contracts.Common;

    public interface IBaseRestApiService<T> : IBaseGetRestApiService<T>
        where T : BaseRestApiContract
    {
        #region Public Methods

        public Task<T> GetByExternalId(string externalId);

        public Task<AddOperationResultContract> Add(T contract);

        /// <summary>
        /// The id comes before the contract, the opposite order from the mission-scoped Update.
        /// </summary>
        public Task<OperationResultContract> Update(System.Guid id, T contract);

        public Task<bool> IsExternalIdUnique(string externalId);

        #endregion
    }
}
