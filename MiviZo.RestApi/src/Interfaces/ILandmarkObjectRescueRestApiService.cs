/*
 * Reads and writes the rescue data attached to one landmark object, keyed by the landmark object
 * id, and can resolve an external id to that key.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.ObjectManagement;
    using DomainServices.Contracts.Common;

    public interface ILandmarkObjectRescueRestApiService
    {
        #region Public Methods

        Task<LandmarkObjectRescueRestApiContract> Get(Guid landmarkObjectId);
        /// <summary>
        /// A single call either creates or updates, depending on whether rescue data already exists
        /// for that landmark object.
        /// </summary>
        Task<OperationResultContract> AddOrUpdateByLandmarkObjectId(Guid landmarkObjectId, LandmarkObjectRescueRestApiContract landmarkObjectRescuContract);
        /// <summary>
        /// The nullable result must be checked before it is passed as the landmarkObjectId to the
        /// other two methods.
        /// </summary>
        Task<Guid?> GetLandmarkObjectIdByExternalId(string externalId);

        #endregion
    }
}
