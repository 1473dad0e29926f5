/*
 * Copies every mission checklist state of a source mission onto its cloned mission, but only when
 * the clone configuration's CloneVictims flag is set.
 */
using Common;
using DomainModel.Entitites;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.CheckList;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Common.Enums;

namespace DomainServices.Services.Templates.CheckList;

public class CheckListTemplateSubservice : ICheckListTemplateSubservice
{
    private readonly IRepository<MissionCheckListState> missionCheckListStateRepository;

    public CheckListTemplateSubservice(IRepository<MissionCheckListState> missionCheckListStateRepository)
    {
        this.missionCheckListStateRepository = missionCheckListStateRepository;
    }

    public async Task CloneMissionCheckList(ClonedEntityDto clonedEntityDto,
        CloneConfigurationDto cloneConfiguration)
    {
        if (cloneConfiguration.CloneVictims)
        {
            await this.DoCloning(clonedEntityDto);
        }
    }

    private async Task DoCloning(ClonedEntityDto clonedEntityDto)
    {
        // All rows of the source mission are loaded, with no delete-date filter, before any copies
        // are added.
        var missionCheckListToClone = await this.missionCheckListStateRepository
            .GetMany(x => x.MissionId == clonedEntityDto.ClonedMission.SourceId)
            .ToListAsync();

        foreach (var item in missionCheckListToClone)
        {
            var clonedmissionCheckList =
                EntityCloningHelper.Clone(CloneTypeEnum.Mission, item, null);
            // Clearing the navigation property and setting only the foreign key makes the copy
            // point to the cloned mission by id rather than through any Mission reference it
            // carries.
            clonedmissionCheckList.Mission = null;
            clonedmissionCheckList.MissionId = clonedEntityDto.ClonedMission.CloneId;
            await this.missionCheckListStateRepository.AddAsync(clonedmissionCheckList);
        }
    }
}
