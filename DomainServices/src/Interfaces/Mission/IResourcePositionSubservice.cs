/*
 * Declares position updates for a resource, either from a loaded Resource entity or by its id.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;

namespace Interfaces.Mission
{
    public interface IResourcePositionSubservice
    {
        /// <summary>
        /// Source defaults to Manual, monitoring id defaults to an empty string, and dateModified
        /// may be null.
        /// </summary>
        Task<OperationResultContract> UpdateResourcePosition(Resource resourceToUpdate, GeoLocation position, ResourceDataSourceEnum mapPositionSource = ResourceDataSourceEnum.Manual, DateTime? dateModified = null, string monitoringId = "");

        /// <summary>
        /// Returns a ResourceUpdateResultEnum instead of an OperationResultContract, and the source
        /// has no default here.
        /// </summary>
        Task<ResourceUpdateResultEnum> UpdateResourcePositionByResourceId(Guid resourceToUpdateId, GeoLocation location, ResourceDataSourceEnum mapPositionSource, DateTime? dateModified = null, string monitoringId = "");
    }
}
