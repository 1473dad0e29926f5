/*
 * Adds a filtered list query to the plain list and by-id reads it inherits.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Base;

    public interface IBaseFilterGetRestApiService<T, F> : IBaseGetRestApiService<T>
       where T : BaseRestApiContract
       where F : class
    {
        #region Public Methods
        /// <summary>
        /// F is constrained only to reference types, so any class can act as the filter model.
        /// </summary>
        Task<List<T>> Get(F filterModel);
        #endregion
    }
}
