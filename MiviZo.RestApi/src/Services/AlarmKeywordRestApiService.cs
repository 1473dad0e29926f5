/*
 * Serves alarm keywords to the REST API. Reads go straight to the repository through one query
 * helper that applies optional id, external-id and keyword filters and projects the rows into REST
 * contracts. Writes go through the alarm keyword service by mapping the REST contract into its
 * form input. An external-id uniqueness check is also offered for use before adding.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.AlarmKeywords;
using MiviZo.RestApi.FilterModels;
using Microsoft.EntityFrameworkCore;
using Framework.DataAccess.DataContext.Repositories;

namespace MiviZo.RestApi.Services;

public class AlarmKeywordRestApiService
	(
	IAlarmKeywordService alarmKeywordService,
	IRepository<AlarmKeyword> alarmKeywordRepository
	) : IAlarmKeywordRestApiService
{
	private readonly IAlarmKeywordService alarmKeywordService = alarmKeywordService;
	private readonly IRepository<AlarmKeyword> alarmKeywordRepository = alarmKeywordRepository;

	public async Task<List<AlarmKeywordRestApiContract>> Get(AlarmKeywordFilterModel filterModel)
	{
		var result = await GetAlarmKeywordsForRestApi(filterModel: filterModel);
		return result;
	}

	public async Task<AlarmKeywordRestApiContract?> Get(Guid id)
	{
		var result = await GetAlarmKeywordsForRestApi(id);
		// A lookup by id yields at most one row, so FirstOrDefault returns that row or null.
		return result.FirstOrDefault();
	}

	public async Task<AlarmKeywordRestApiContract?> GetByExternalId(string externalId)
	{
		var result = await GetAlarmKeywordsForRestApi(externalId: externalId);
		return result.FirstOrDefault();
	}

	public async Task<DomainServices.Contracts.Common.AddOperationResultContract> Add(AlarmKeywordRestApiContract contract)
	{
		// Add copies ExternalId, so a new keyword keeps the caller's external key.
		return await alarmKeywordService.Add(new FormAlarmKeywordInputContract
		{
			ExternalId = contract.ExternalId,
			Keyword = contract.Keyword,
			Name = contract.Name,
			ImportAsRegularMission = contract.ImportAsRegularMission,
			MissionType = contract.MissionType,
			ShowInELS = contract.ShowInEls,
			IsLifeInDanger = contract.IsLifeInDanger
		});
	}
	public async Task<DomainServices.Contracts.Common.OperationResultContract> Update(Guid id, AlarmKeywordRestApiContract contract)
	{
		// Edit is built from the id argument and the editable fields; the contract's ExternalId is
		// not copied into the input.
		return await alarmKeywordService.Edit(new FormAlarmKeywordInputContract
		{
			Id = id,
			Keyword = contract.Keyword,
			Name = contract.Name,
			ImportAsRegularMission = contract.ImportAsRegularMission,
			MissionType = contract.MissionType,
			ShowInELS = contract.ShowInEls,
			IsLifeInDanger = contract.IsLifeInDanger
		});
	}

	/// <summary>
	/// Filters combine with AND; calling with no arguments returns every alarm keyword.
	/// </summary>
	private async Task<List<AlarmKeywordRestApiContract>> GetAlarmKeywordsForRestApi(Guid? id = null, string? externalId = null, AlarmKeywordFilterModel? filterModel = null)
	{
		var alarmKeywords = alarmKeywordRepository.GetAll();

		if (id.HasValue)
			alarmKeywords = alarmKeywords.Where(m => m.Id == id);

		// A null or empty external id adds no filter, so GetByExternalId("") behaves like an
		// unfiltered query and returns the first keyword of the full set.
		if (!string.IsNullOrEmpty(externalId))
			alarmKeywords = alarmKeywords.Where(m => m.ExternalId == externalId);

		// The keyword filter is an exact equality match, and blank or whitespace keywords are
		// ignored.
		if (filterModel != null && !string.IsNullOrWhiteSpace(filterModel.Keyword))
			alarmKeywords = alarmKeywords.Where(m => m.Keyword == filterModel.Keyword);

		// The query is composed lazily and runs once, at ToListAsync, with the projection done
		// inside the query.
		return await alarmKeywords
			.Select(o => new AlarmKeywordRestApiContract
			{
				ExternalId = o.ExternalId,
				Id = o.Id,
				Keyword = o.Keyword,
				Name = o.Name,
				ImportAsRegularMission = o.ImportAsRegularMission,
				MissionType = o.MissionType,
				ShowInEls = o.ShowInELS,
				IsLifeInDanger = o.IsLifeInDanger
			}).ToListAsync();
	}

	public async Task<bool> IsExternalIdUnique(string externalId)
	{
		// AnyAsync is true when some keyword already has this external id, so the negation is true
		// only when none does.
		var result = !await alarmKeywordRepository.AnyAsync(o => o.ExternalId == externalId);
		return result;
	}
}
