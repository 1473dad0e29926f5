/*
 * Reads mission history records from the repository and maps them into REST contracts. All three
 * public Get overloads go through one private query builder. It narrows the repository query by id
 * and by modification date, projects each row, and runs the query once asynchronously.
 */
using MiviZo.RestApi.Contracts.Mission;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Security.Licenses;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;
public class MissionHistoryRestApiService : IMissionHistoryRestApiService
{
    private readonly IRepository<MissionHistory> missionHistoryRepository;

    public MissionHistoryRestApiService(IRepository<MissionHistory> missionHistoryRepository,
        ILicenseManager licenseManager)
    {
        this.missionHistoryRepository = missionHistoryRepository;
    }
    public async Task<List<MissionHistoryRestApiContract>> Get()
    {
        return await this.GetMissionHistoryQuery();
    }

    private async Task<List<MissionHistoryRestApiContract>> GetMissionHistoryQuery(Guid? id = null,
       MissionHistoryFilterModel filterModel = null)
    {
        var missionHistories = this.missionHistoryRepository.GetAll();

        if (id.HasValue)
            missionHistories = missionHistories.Where(m => m.Id == id);

        // The comparison is strict, so a row modified exactly at DateModifiedAfter is left out. A
        // null filter model or a null date keeps all rows.
        if (filterModel?.DateModifiedAfter is not null)
            missionHistories = missionHistories.Where(m => m.DateModified > filterModel.DateModifiedAfter.Value);

        return await missionHistories
            .Select(o => new MissionHistoryRestApiContract
            {
                DateModified = o.DateModified,
                MissionField = o.MissionField,
                Value = o.Value,
                MissionId = o.Mission.Id,
                Id = o.Id,
                MissionExternalId = o.Mission.ExternalId != null ? o.Mission.ExternalId :
                    o.Mission.ElsMissionTakeOverHistories.Where(e => e.IsMainElsMission)
                    .Select(e => e.Mission.ExternalId).FirstOrDefault()
            })
            .ToListAsync();

    }

    public async Task<MissionHistoryRestApiContract> Get(Guid id)
    {
        // Returns null when no record matches the id, because the list is empty.
        return (await this.GetMissionHistoryQuery(id)).FirstOrDefault();
    }

    public async Task<List<MissionHistoryRestApiContract>> Get(MissionHistoryFilterModel filterModel)
    {
        return await this.GetMissionHistoryQuery(filterModel: filterModel);
    }
}
