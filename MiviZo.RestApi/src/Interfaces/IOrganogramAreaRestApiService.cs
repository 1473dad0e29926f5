/*
 * Declares organogram area operations for a mission. These are filtered and base access, delete,
 * add-or-update, Guid lookup from an external id, simple listings and an existence check.
 */
using MiviZo.RestApi.Contracts.OrganogramArea;
using MiviZo.RestApi.FilterModels;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IOrganogramAreaRestApiService : IBaseFilterMissionRestApiService<OrganogramAreaRestApiContract, OrganogramAreaFilterModel>, IBaseMissionRestApiService<OrganogramAreaRestApiContract>
{
    Task<OperationResultContract> Delete(Guid missionId, Guid organogramId);

    Task<OperationResultContract> AddUpdateOrganogramArea(Guid missionId, OrganogramAreaRestApiContract contract);
    Task<Guid> GetGuidAsync(Guid missionId, string externalId);
    Task<List<OrganogramAreaRestApiContract>> GetSimple(Guid missionId);
    /// <summary>
    /// Takes both a nullable Guid and an external id as possible keys for the area, as Exist below
    /// does.
    /// </summary>
    Task<OrganogramAreaRestApiContract> GetSimple(Guid missionId, Guid? organogramAreaId, string organogramAreaExternalId);
    Task<bool> Exist(Guid missionId, Guid? id, string externalId);
}
