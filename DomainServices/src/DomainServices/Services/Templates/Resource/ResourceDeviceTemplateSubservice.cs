/*
 * Points resource devices that are bound to a single-mission resource at that resource's clone. It
 * reads the source-to-clone resource map in ClonedEntityDto, finds which sources are
 * single-mission resources, loads the devices bound to them and rewrites their
 * SingleMissionResourceId in place. Nothing is added or saved here.
 */
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.Resource;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Resource;

public class ResourceDeviceTemplateSubservice : IResourceDeviceTemplateSubservice
{
    private readonly IRepository<DomainModel.Entitites.Resource> resourceRepository;
    private readonly IRepository<ResourceDevice> resourceDeviceRepository;

    public ResourceDeviceTemplateSubservice(IRepository<DomainModel.Entitites.Resource> resourceRepository, 
        IRepository<ResourceDevice> resourceDeviceRepository)
    {
        this.resourceDeviceRepository = resourceDeviceRepository;
        this.resourceRepository = resourceRepository;
    }

    public async Task CloneResourceDeviceForSingleMissionResource(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        if (!cloneConfiguration.CloneResources)
        {
            return;
        }
        // Source ids come from the map's values; for example, an entry A -> (A, A') yields A.
        var resourceToCloneIds = clonedEntityDto.ClonedResources.Select(s => s.Value.SourceId).ToList();
        var singleMissionResourceIds = await resourceRepository.GetMany(x => resourceToCloneIds.Contains(x.Id) && x.IsSingleMissionResource).Select(s => s.Id).ToListAsync();
        var resourceDevicesToReplaceResourceIdList = await resourceDeviceRepository
            .GetMany(x => x.SingleMissionResourceId.HasValue && singleMissionResourceIds.Contains(x.SingleMissionResourceId.Value)).ToListAsync();
        foreach (var resourceDevice in resourceDevicesToReplaceResourceIdList)
        {
            // Each device was matched on a source id taken from the map, so the indexer finds it;
            // for example, a device bound to A now points at A'.
            resourceDevice.SingleMissionResourceId = clonedEntityDto.ClonedResources[resourceDevice.SingleMissionResourceId.Value].CloneId;
        }
    }
}
