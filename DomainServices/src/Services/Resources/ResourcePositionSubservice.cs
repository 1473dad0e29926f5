/*
 * Updates a resource's map position, either on a resource the caller already holds or on one
 * loaded by its id. The by-id path queries the repository with the resource's three device
 * collections included. It then hands the entity to the same update method, which stamps the
 * position with the given date or the current UTC time and saves it through the repository.
 */
using DomainServices.Contracts.Common;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainModel.Common;
using ResourceDataSourceEnum = Common.Enums.EntityEnums.ResourceDataSourceEnum;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel.Enums;
using DomainServices.Interfaces.Security;

namespace Services.Resources
{
    public class ResourcePositionSubservice : Interfaces.Mission.IResourcePositionSubservice
    {
        private readonly IRepository<Resource> resourceRepository;
        private readonly IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider;
        private readonly ISecurityContextProvider securityContextProvider;

        public ResourcePositionSubservice(IRepository<Resource> resourceRepository, IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider, ISecurityContextProvider securityContextProvider)
        {
            this.resourceRepository = resourceRepository;
            this.getCurrentUserSessionSettingsProvider = getCurrentUserSessionSettingsProvider;
            this.securityContextProvider = securityContextProvider;
        }

        public async Task<OperationResultContract> UpdateResourcePosition(Resource resourceToUpdate, GeoLocation location,
            ResourceDataSourceEnum mapPositionSource, DateTime? dateModified, string monitoringId)
        {
            // A null location skips both the position change and the save, yet the caller still
            // gets a default result and no error is raised.
            if (location != null)
            {

                // When no modification time is given the current UTC time is used, so reading
                // Value below cannot fail; for example, a null dateModified at 10:00 UTC stamps
                // 10:00.
                DateTime? mapPositionDate = dateModified ?? DateTime.UtcNow;
                resourceToUpdate.SetMapPosition(location, mapPositionSource, mapPositionDate.Value);
                await resourceRepository.UpdateAsync(resourceToUpdate);
                
            }

            return new OperationResultContract();
        }
        public async Task<ResourceUpdateResultEnum> UpdateResourcePositionByResourceId(Guid resourceToUpdateId, GeoLocation location, 
            ResourceDataSourceEnum mapPositionSource, DateTime? dateModified, string monitoringId)
        {
            // The device collections are loaded together with the entity, so they are present on
            // the object that is passed on and updated.
            var resourceToUpdate = await resourceRepository
                        .GetAll()
                        .Include(o => o.ResourceDevices)
                        .Include(o => o.SingleMissionResourceDevices)
                        .Include(o => o.GroupingResourceDevices)
                        .Where(o => o.Id == resourceToUpdateId)
                        .FirstOrDefaultAsync();

            // An unknown id yields NoDevicesUpdated rather than an exception.
            if (resourceToUpdate == null)
            {
                return ResourceUpdateResultEnum.NoDevicesUpdated;
            }
            else
            {
                await UpdateResourcePosition(resourceToUpdate, location, mapPositionSource, dateModified, monitoringId);
                // Saved is returned whenever the resource exists, even when a null location meant
                // nothing was written.
                return ResourceUpdateResultEnum.Saved;


            }
        }
    }
}
