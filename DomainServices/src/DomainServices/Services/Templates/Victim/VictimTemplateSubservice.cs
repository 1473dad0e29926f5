/*
 * Copies every victim of the source mission into the cloned mission, together with its three
 * history lists. DoCloning loads the victims with those histories and clones each one. It moves
 * each clone to the clone mission and maps its sector and its transport and doctor resources
 * through the source-to-clone maps in ClonedEntityDto. It then attaches the cloned histories and
 * adds the victim. The three history helpers share one pattern: clone each row, point VictimId at
 * the new victim and clear the Victim reference.
 */
using Common;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.Victim;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Victim;

public class VictimTemplateSubservice : IVictimTemplateSubservice
{
    private readonly IRepository<DomainModel.Entitites.Victim> victimRepository;

    public VictimTemplateSubservice(IRepository<DomainModel.Entitites.Victim> victimRepository)
    {
        this.victimRepository = victimRepository;
    }

    public async Task CloneVictims(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        // Skips all work when victims are not to be cloned.
        if (cloneConfiguration.CloneVictims)
        {
            await DoCloning(clonedEntityDto, cloneConfiguration.CloneType);
        }
    }

    private async Task DoCloning(ClonedEntityDto clonedEntityDto, CloneTypeEnum cloneType)
    {
        // Histories are loaded with the victims because the helpers iterate over them.
        var victimsToClone =
            await victimRepository.GetMany(x => x.MissionId == clonedEntityDto.ClonedMission.SourceId,
                    nameof(DomainModel.Entitites.Victim.VictimHistory),
                    nameof(DomainModel.Entitites.Victim.VictimMarkerHistory),
                    nameof(DomainModel.Entitites.Victim.VictimTriageHistory)).ToListAsync();

        foreach (var victimToClone in victimsToClone)
        {
            var clonedVictim = EntityCloningHelper.Clone(cloneType,
                victimToClone);
            // Cleared so that the copied navigation does not point at the source mission while
            // MissionId names the clone.
            clonedVictim.Mission = null;
            clonedVictim.MissionId = clonedEntityDto.ClonedMission.CloneId;
            // For example, sector S mapped to S' gives S'. When the lookup yields null, the ?.
            // operator leaves the id null.
            clonedVictim.SectorId = clonedEntityDto.ClonedOrganogramAreas.TryGetValueOrNull(victimToClone.SectorId)?.CloneId;
            // Transport and doctor references use the mission resource map filled by resource
            // cloning.
            clonedVictim.TransportResourceId = clonedEntityDto.ClonedMissionResources.GetValueOrNull(victimToClone.TransportResourceId)?.CloneId;
            clonedVictim.DoctorResourceId = clonedEntityDto.ClonedMissionResources.GetValueOrNull(victimToClone.DoctorResourceId)?.CloneId;
            // Histories take clonedVictim.Id as it stands after Clone, so they link to the copy
            // and not to the source.
            clonedVictim.VictimHistory = CloneVictimHistory(victimToClone.VictimHistory,
                clonedVictim.Id,
                cloneType);
            clonedVictim.VictimMarkerHistory = CloneVictimMarkerHistory(victimToClone.VictimMarkerHistory,
                clonedVictim.Id,
                cloneType);
            clonedVictim.VictimTriageHistory = CloneVictimTriageHistory(victimToClone.VictimTriageHistory,
                clonedVictim.Id,
                cloneType);
            // There is one add per victim; its history lists go along as its collections rather
            // than through separate calls.
            await victimRepository.AddAsync(clonedVictim);
        }
    }

    /// <summary>
    /// Returns a new list; an empty source list gives an empty list.
    /// </summary>
    private IList<VictimTriageHistory> CloneVictimTriageHistory(IList<VictimTriageHistory> victimHistoryList, Guid victimId, CloneTypeEnum cloneType)
    {
        var clonedVictimHistoryList = new List<VictimTriageHistory>();
        foreach (var victimHistory in victimHistoryList)
        {
            var clonedVictimHistory = EntityCloningHelper.Clone(cloneType,
                victimHistory);
            clonedVictimHistory.VictimId = victimId;
            // Cleared so that the row links to its victim only by VictimId and does not carry the
            // source victim.
            clonedVictimHistory.Victim = null;
            clonedVictimHistoryList.Add(clonedVictimHistory);
        }
        return clonedVictimHistoryList;
    }

    private IList<VictimMarkerHistory> CloneVictimMarkerHistory(IList<VictimMarkerHistory> victimMarkerHistoryList, Guid victimId, CloneTypeEnum cloneType)
    {
        var clonedVictimMarkerHistory = new List<VictimMarkerHistory>();
        foreach (var victimMarkerHistory in victimMarkerHistoryList)
        {
            var clonedVictimMarkerHistoryEntity = EntityCloningHelper.Clone(cloneType,
                victimMarkerHistory);
            clonedVictimMarkerHistoryEntity.VictimId = victimId;
            clonedVictimMarkerHistoryEntity.Victim = null;
            clonedVictimMarkerHistory.Add(clonedVictimMarkerHistoryEntity);
        }
        return clonedVictimMarkerHistory;
    }

    private IList<VictimHistory> CloneVictimHistory(IList<VictimHistory> victimMarkerHistoryList, Guid victimId, CloneTypeEnum cloneType)
    {
        var clonedVictimMarkerHistory = new List<VictimHistory>();
        foreach (var victimMarkerHistory in victimMarkerHistoryList)
        {
            var clonedVictimHistoryEntity = EntityCloningHelper.Clone(cloneType,
                victimMarkerHistory);
            clonedVictimHistoryEntity.VictimId = victimId;
            clonedVictimHistoryEntity.Victim = null;
            clonedVictimMarkerHistory.Add(clonedVictimHistoryEntity);
        }
        return clonedVictimMarkerHistory;
    }
}
