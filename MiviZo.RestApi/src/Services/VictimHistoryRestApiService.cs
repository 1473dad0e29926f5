/*
 * Returns the change history of one victim within a mission as REST contracts. Get first checks
 * that the victim belongs to the given mission, and only then loads its history rows.
 * GetByExternalId resolves an external id to the internal id within that mission and then hands
 * off to Get.
 */
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

public class VictimHistoryRestApiService : IVictimHistoryRestApiService
{
    private readonly IRepository<Victim> victimRepository;
    private readonly IRepository<VictimHistory> victimHistoryRepository;
    private readonly IVictimService victimService;

    public VictimHistoryRestApiService(IRepository<Victim> victimRepository, IRepository<VictimHistory> victimHistoryRepository)
    {
        this.victimRepository = victimRepository;
        this.victimHistoryRepository = victimHistoryRepository;
    }

    public async Task<List<VictimHistoryRestApiContract>> Get(Guid missionId, Guid victimId)
    {
        // This check ties the victim to the mission, so a victim id from another mission loads no
        // history.
        var victimExists = await victimRepository.AnyAsync(o => o.MissionId == missionId && o.Id == victimId);
        if (victimExists)
        {
            // User.Name and Victim.ExternalId are read inside the projection, so they are fetched
            // as part of this query.
            return await victimHistoryRepository.GetAll()
               .Where(o => o.VictimId == victimId)
               .Select(o => new VictimHistoryRestApiContract
               {
                   VictimId = o.VictimId,
                   Value = o.Value,
                   VictimField = o.VictimField,
                   UserName = o.User.Name,
                   DateModified = o.DateModified,
                   VictimExternalId = o.Victim.ExternalId,
               }).ToListAsync();
        }


        // An unknown victim and a mission mismatch both give an empty list, which looks the same
        // as a victim that has no history.
        return new();
    }

    public async Task<List<VictimHistoryRestApiContract>> GetByExternalId(Guid missionId, string victimExternalId)
    {
        // SingleOrDefaultAsync gives default(Guid) when nothing matches, and throws when two
        // victims in the mission share the external id.
        var victim = await victimRepository.GetAll()
            .Where(o => o.MissionId == missionId && o.ExternalId == victimExternalId)
            .Select(o => o.Id)
            .SingleOrDefaultAsync();

        // Get repeats the mission check on the resolved id before reading any history.
        return await Get(missionId, victim);
    }
}
