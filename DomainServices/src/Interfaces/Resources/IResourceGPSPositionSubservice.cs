using System.Threading.Tasks;
using Common.Enums.EntityEnums;



namespace Interfaces.Resources
{
    using Contracts = global::Contracts.Mission.Resources;
    using Enums = global::DomainModel.Enums;

    public interface IResourceGPSPositionSubservice
    {
        /// <summary>
        /// Change GPS position of resources.
        /// </summary>
        /// <param name="contract"></param>
        /// <param name="source">The source to evaluate whether to save or omit this gps position. If the position is from Manual source, vehicles cannot update.</param>
        /// <param name="ignorePermissions">Sometimes we need to ignore permission check to update gps position because of the nature of application, eg. Monitor Objects, which has no logged in user.</param>
        /// <returns></returns>
        Task<Enums.ResourceUpdateResultEnum> ChangeGPSPosition(Contracts.ChangeGPSPositionContract contract, ResourceDataSourceEnum source, bool ignorePermissions = false);
        /// <summary>
        /// Reads back the stored position in the same contract shape used for changing it.
        /// </summary>
        Task<Contracts.ChangeGPSPositionContract> GetGPSPosition(Contracts.GetGPSPositionContract  contract);
    }
}
