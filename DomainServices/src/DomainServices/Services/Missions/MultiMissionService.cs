/*
 * Reads single facts about missions from the mission repository: the parent or topmost ancestor, a
 * display label, the direct children and the main department station.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Common.Extensions;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using DomainServices.Services.Missions.Querying;

namespace DomainServices.Services.Missions;

internal class MultiMissionService(IRepository<Mission> missionRepository) : IMultiMissionService
{
	private readonly IRepository<Mission> missionRepository = missionRepository;

	public async Task<Guid> GetParentMissionId(Guid missionId, bool topMost = false)
	{
		var parentMissionId = await missionRepository
			.GetAll()
			.Where(n => n.Id == missionId)
			.Select(n => n.ParentMissionId)
			.FirstOrDefaultAsync();

		// With topMost set, recursion climbs until a mission has no parent; for C under B under A
		// it returns A, because the last call falls back to its own id.
		if (topMost && parentMissionId.HasValue)
		{
			return await GetParentMissionId(parentMissionId.Value, true);
		}

		// A mission that is not found also yields null here, so the input id comes back.
		return parentMissionId.GetValueOrDefault(missionId);
	}

	public Task<string> GetMissionName(Guid missionId, bool showAlarmKeyword = true,
		Expression<Func<Mission, string>>? selectExpression = null)
	{
		if (selectExpression != null)
		{
			return missionRepository
				.GetAll()
				.Where(n => n.Id == missionId)
				.Select(selectExpression)
				.FirstOrDefaultAsync();
		}

		// The label is the dispatch number or, when that is blank, the start year and YearId
		// joined by a hyphen, with " - " and the alarm keyword appended when requested and
		// non-blank; the result is null when no mission matches.
		return missionRepository
			.GetAll()
			.Where(n => n.Id == missionId)
			.Select(n => showAlarmKeyword && !string.IsNullOrWhiteSpace(n.AlarmKeyword)
				? $"{(string.IsNullOrWhiteSpace(n.DispatchNumber) ? $"{n.StartDate:yyyy}-{n.YearId}" : n.DispatchNumber)} - {n.AlarmKeyword}"
				: (string.IsNullOrWhiteSpace(n.DispatchNumber) ? $"{n.StartDate:yyyy}-{n.YearId}" : n.DispatchNumber))
			.FirstOrDefaultAsync();
	}

	/// <summary>
	/// Only direct children are returned, and the query runs as the result is enumerated.
	/// </summary>
	public IAsyncEnumerable<Guid> GetChildMissionIds(Guid missionId)
	{
		return missionRepository
			.GetAll()
			.Where(n => n.ParentMissionId == missionId)
			.Select(n => n.Id)
			.AsAsyncEnumerable();
	}

	public Task<Guid?> GetDepartmentId(Guid missionId)
	{
		return missionRepository
			.GetAll()
			.Where(n => n.Id == missionId)
			.Select(n => n.MainDepartmentStationId)
			.FirstOrDefaultAsync();
	}
}
