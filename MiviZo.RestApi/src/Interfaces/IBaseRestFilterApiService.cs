/*
 * Gathers filtered reads and writes for one contract type without inheriting
 * IBaseGetRestApiService.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Base;
    using DomainServices.Contracts.Common;

    public interface IBaseRestFilterApiService<T, F>
         where T : BaseRestApiContract
         where F : class

    {
        #region Public Methods

        /// <summary>
        /// Because this interface does not inherit the base get interface, there is no
        /// parameterless Get; listing always goes through a filter model.
        /// </summary>
        Task<List<T>> Get(F filterModel);
        Task<T> Get(Guid id);
        Task<T> GetByExternalId(string externalId);
        Task<AddOperationResultContract> Add(T contract);
        Task<OperationResultContract> Update(Guid id, T contract);
        Task<bool> IsExternalIdUnique(string externalId);

        #endregion
    }
}
