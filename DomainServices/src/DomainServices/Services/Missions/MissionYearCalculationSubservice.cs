/*
 * Hands out per-year sequential mission numbers, choosing the method by synchronization role. A
 * client derives each number from the repository as the highest stored YearId in the start year
 * plus one. Other roles keep a static per-year counter, seeded from the repository on a year's
 * first request and incremented in memory afterwards. A static semaphore serializes both paths
 * across all instances, so concurrent calls cannot read the same maximum.
 */
using System.Linq.Expressions;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using Common.Extensions;

namespace DomainServices.Services.Missions;

internal class MissionYearCalculationSubservice(ISynchronizationSettingsService synchronizationSettingsService,
	IRepository<Mission> missionRepository) : IMissionYearCalculationSubservice
{
	private readonly IRepository<Mission> missionRepository = missionRepository;
	private readonly ISynchronizationSettingsService synchronizationSettingsService = synchronizationSettingsService;

	public async Task<int> CalculateMissionYearId(DateTime missionStartDate, MissionCategoryEnum missionCategory,
		int suggestedGlbalId = 0)
	{
		// Clients return a nonzero suggested number unchanged and never cache anything; other
		// roles fold the suggestion into the shared counter instead.
		if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client)
		{

			if (suggestedGlbalId != 0)
				return suggestedGlbalId;
			int globalId = 1;

			await processingSemaphose
				.WaitAsync();
			try
			{
				int processingYear = missionStartDate.Year;
				DateTime startYear = new DateTime(processingYear, 1, 1, 0, 0, 0, DateTimeKind.Utc);

				DateTime endYear = startYear
					.AddYears(1)
					.AddSeconds(-1);
				// The maximum only counts missions that have a GlobalYearId; if the year has
				// missions but none qualify, the null maximum becomes 0 and the result is 1, while
				// a year with no missions keeps the initial 1 and returns 2.
				if (missionRepository.Any(s => s.StartDate > startYear  && s.StartDate < endYear))
				{
					globalId = missionRepository
						.GetMany(s => (s.StartDate > startYear && s.StartDate < endYear) && s.GlobalYearId != null)
						.Max(s => s.YearId)
						.GetValueOrDefault();
				}
				globalId++;
			}
			finally
			{
				processingSemaphose.
					Release();
			}
			return globalId;
		}

		await processingSemaphose
			.WaitAsync();
		try
		{
			int processingYear = missionStartDate.Year;
			if (!globalnumbers.ContainsKey(processingYear))
			{
				DateTime startYear = new DateTime(processingYear, 1, 1, 0, 0, 0, DateTimeKind.Utc);

				DateTime endYear = startYear
					.AddYears(1)
					.AddSeconds(-1);
				int max = 1;
				if (missionRepository.Any(s => s.StartDate > startYear &&
				                               s.StartDate < endYear))
				{
					max = missionRepository
						.GetMany(s => (s.StartDate > startYear && s.StartDate < endYear) && s.GlobalYearId != null)
						.Max(s => s.YearId)
						.GetValueOrDefault();

				}

				// Seeding with the suggestion minus one lets the next line return the suggestion
				// itself: a stored maximum of 5 and a suggestion of 10 seed 9, then Max(10, 10)
				// gives 10.
				globalnumbers
					.Add(processingYear, Math.Max(suggestedGlbalId - 1, max));
			}

			// With a stored maximum of 5 and suggestion 0, the seed is 5 and the result Max(0, 6)
			// is 6; a later call for that year returns 7 without querying.
			globalnumbers[processingYear] = Math.Max(suggestedGlbalId, globalnumbers[processingYear] + 1);
			return globalnumbers[processingYear];
		}
		finally
		{
			processingSemaphose.Release();
		}

	}


	public bool IsMissionYearEqual(DateTime firstMissionStartDate, DateTime secondMissionStartDate)
	{
		return firstMissionStartDate.Year == secondMissionStartDate.Year;
	}

	private static Dictionary<int, int> globalnumbers = new Dictionary<int, int>();
	static SemaphoreSlim processingSemaphose = new SemaphoreSlim(1, 1);
}
