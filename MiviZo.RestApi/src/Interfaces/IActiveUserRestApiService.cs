/*
 * Reads active users, either as a full list or as one user looked up by user id.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.User;

    public interface IActiveUserRestApiService
    {
        #region Public Methods
 
        Task<List<ActiveUserRestApiContract>> Get();
        /// <summary>
        /// Takes a user id rather than a contract id, because ActiveUserRestApiContract is not tied
        /// to the generic base interfaces.
        /// </summary>
        Task<ActiveUserRestApiContract> Get(Guid userId);

        #endregion
    }
}
