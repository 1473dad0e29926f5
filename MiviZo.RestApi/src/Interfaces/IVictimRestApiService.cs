/*
 * Extends the mission-scoped base service for victims with a cross-mission lookup by external id,
 * a bulk add, and deletes by Guid or by external id.
 */
using MiviZo.RestApi.Contracts.Victim;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IVictimRestApiService : IBaseMissionRestApiService<VictimRestApiContract>
{
    Task<List<VictimRestApiContract>> GetVictimsInActiveMissions(string victimExternalID);

    Task<OperationResultContract> AddMultiple(AddMultipleVictimsRestApiContract addMultipleVictimsRestApiContract, Guid missionId);

    Task<OperationResultContract> DeleteById(Guid missionId, Guid id);

    Task<OperationResultContract> DeleteByExternalId(Guid missionId, string externalId);
}
