/*
 * Copies a source mission's share configurations onto the cloned mission when
 * CloneMissionShareConfiguration is set. It reads the source and target mission ids from
 * ClonedEntityDto.ClonedMission. Organogram areas are mapped through
 * ClonedEntityDto.ClonedOrganogramAreas, so that map must be filled before this runs.
 */
using Common;
using DomainModel.Entitites;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.MissionShareConfiguration;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.MissionShareConfiguration;

public class MissionShareConfigurationTemplateSubservice : IMissionShareConfigurationTemplateSubservice
{
    private readonly IRepository<DomainModel.Entitites.MissionShareConfiguration> missionShareConfigurationRepository;

    public MissionShareConfigurationTemplateSubservice(IRepository<DomainModel.Entitites.MissionShareConfiguration> missionShareConfigurationRepository)
    {
        this.missionShareConfigurationRepository = missionShareConfigurationRepository;
    }

    public async Task CloneMissionShareConfiguration(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        if (cloneConfiguration.CloneMissionShareConfiguration)
        {
            await DoCloning(clonedEntityDto, cloneConfiguration);
        }
    }

    private async Task DoCloning(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        var missionShareConfigurationsToClone = await missionShareConfigurationRepository.GetMany(x => x.MissionId == clonedEntityDto.ClonedMission.SourceId).ToListAsync();
        var clonedMissionShareConfigurations = new List<DomainModel.Entitites.MissionShareConfiguration>();
        foreach (var missionShareConfiguration in missionShareConfigurationsToClone)
        {
            var clonedMissionShareConfiguration = EntityCloningHelper.Clone(cloneConfiguration.CloneType, missionShareConfiguration);
            // Clearing the navigation leaves MissionId as the only link, so the copy is not tied
            // to the source mission entity.
            clonedMissionShareConfiguration.Mission = null;
            clonedMissionShareConfiguration.MissionId = clonedEntityDto.ClonedMission.CloneId;
            // An area missing from the clone map gives null here, so that copy ends up with no
            // organogram area instead of pointing at the source mission's area.
            clonedMissionShareConfiguration.OrganogramAreaId = clonedEntityDto.ClonedOrganogramAreas.TryGetValueOrNull(missionShareConfiguration.OrganogramAreaId)?.CloneId;
            clonedMissionShareConfigurations.Add(clonedMissionShareConfiguration);
        }

        // All copies are queued in one call after the loop; with no source rows an empty list is
        // passed.
        await missionShareConfigurationRepository.AddRangeAsync(clonedMissionShareConfigurations);
    }
}
