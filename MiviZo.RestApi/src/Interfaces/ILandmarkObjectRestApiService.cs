/*
 * Adds a combined add-or-update operation to the filtered landmark object operations.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.ObjectManagement;
    using MiviZo.RestApi.FilterModels;
    using DomainServices.Contracts.Common;

    public interface ILandmarkObjectRestApiService : IBaseRestFilterApiService<LandmarkObjectRestApiContract, LandmarkObjectFilterModel>
    {
        #region Public Methods

        /// <summary>
        /// updateOnlyNonNullFields defaults to false, so a caller that leaves it out gets the
        /// default update behaviour and not a partial update.
        /// </summary>
        Task<AddOperationResultContract> AddUpdate(LandmarkObjectRestApiContract contract, bool updateOnlyNonNullFields = false);

        #endregion
    }
}
