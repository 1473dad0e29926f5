/*
 * Defines the minimal read contract that the other base interfaces build on: list everything, or
 * get one item by id.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Base;

    public interface IBaseGetRestApiService<T>
        where T : BaseRestApiContract
    {
        #region Public Methods
         
        Task<List<T>> Get();
        /// <summary>
        /// Overload of the parameterless Get.
        /// </summary>
        Task<T> Get(Guid id);
        #endregion
    }
}
