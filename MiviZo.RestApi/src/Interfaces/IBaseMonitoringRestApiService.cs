/*
 * Reads and writes monitoring contracts by any one of three keys: a monitoring id string, a
 * resource Guid, or a resource external id string. Each read, add and update exists once for each
 * key, and the two string keys get different method names because overloads that both take a
 * single string could not be told apart. Unlike the other base interfaces, the Add methods here
 * return a plain OperationResultContract.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Base;
    using DomainServices.Contracts.Common;

    public interface IBaseMonitoringRestApiService<T, TFilterModel>
        where T : BaseMonitoringRestApiContract
        where TFilterModel : class
    {
        #region Public Methods

        public Task<T> GetByMonitoringId(string monitoringId);

        public Task<T> GetByResourceId(System.Guid resourceId);

        public Task<T> GetByResourceExternalId(string resourceExternalId);

        /// <summary>
        /// TFilterModel is the only parameter, so list queries are not restricted by any of the
        /// three keys.
        /// </summary>
        public Task<List<T>> Get(TFilterModel filterModel);

        public Task<OperationResultContract> AddByMonitoringId(T contract, string monitoringId);

        public Task<OperationResultContract> AddByResourceId(T contract, System.Guid resourceId);

        public Task<OperationResultContract> AddByResourceExternalId(T contract, string resourceExternalId);

        public Task<OperationResultContract> UpdateByMonitoringId(T contract, string monitoringId);

        public Task<OperationResultContract> UpdateByResourceId(T contract, System.Guid resourceId);

        public Task<OperationResultContract> UpdateByResourceExternalId(T contract, string resourceExternalId);

        #endregion
    }
}
