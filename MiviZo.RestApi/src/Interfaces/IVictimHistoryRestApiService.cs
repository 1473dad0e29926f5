/*
 * Returns a victim's history within a mission, keyed either by the victim's Guid or by its
 * external id.
 */
using MiviZo.RestApi.Contracts.Victim;

namespace MiviZo.RestApi.Interfaces;

public interface IVictimHistoryRestApiService
{
    Task<List<VictimHistoryRestApiContract>> Get(Guid missionId, Guid victimId);

    Task<List<VictimHistoryRestApiContract>> GetByExternalId(Guid missionId, string victimExternalId);
}
