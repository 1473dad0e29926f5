/*
 * Copies a mission's CRM shift schedules onto a cloned mission when the clone configuration asks
 * for it. Each source schedule is loaded with its definitions, their entries and each entry's
 * role, then deep-copied level by level: schedule, then definitions, then entries. Every copy gets
 * a fresh Guid, and its parent key is pointed at the new parent. The schedule tree is stored
 * first, and its schedule roles are copied afterwards in a separate batch that uses the Id
 * returned from storing the schedule.
 */
using Common;
using Common.Enums;
using DomainModel.Entitites.Crm;
using DomainServices.Dto.Templates;
using DomainServices.Security.Sessions;
using DomainServices.Interfaces.Templates.CrmShift;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates;
public class CrmShiftScheduleTemplateSubservice : ICrmShiftScheduleTemplateSubservice
{
	private readonly IRepository<CrmShiftSchedule> crmShiftScheduleRepository;
	private readonly IRepository<CrmShiftScheduleRole> crmShiftScheduleRoleRepository;
	private readonly IUserSessionManager userSessionManager;

	public CrmShiftScheduleTemplateSubservice(
		IRepository<CrmShiftSchedule> crmShiftScheduleRepository,
		IRepository<CrmShiftScheduleRole> crmShiftScheduleRoleRepository,
		IUserSessionManager userSessionManager)
	{
		this.crmShiftScheduleRepository = crmShiftScheduleRepository;
		this.crmShiftScheduleRoleRepository = crmShiftScheduleRoleRepository;
		this.userSessionManager = userSessionManager;
	}

	public async Task CloneCrmShifts(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
	{
		// When the flag is off, nothing is read or written.
		if (cloneConfiguration.CloneCrmShifts)
		{
			await DoCloning(clonedEntityDto, cloneConfiguration.CloneType);
		}
	}

	private async Task DoCloning(ClonedEntityDto clonedEntityDto, CloneTypeEnum cloneType)
	{
		// The session is read once per run. Its station id becomes the department of every copied
		// schedule, or Guid.Empty when the session has none.
		var userSession = await userSessionManager.GetCurrentUserSession();
		// The include paths load the whole tree that CloneCrmShiftDefinitions walks, so the nested
		// lists are filled by this query before the copy reads them.
		var crmShiftsToClone = await crmShiftScheduleRepository
			   .GetMany(x => x.MissionId == clonedEntityDto.ClonedMission.SourceId,
						"CrmShiftDefinitions",
						"CrmShiftDefinitions.CrmShiftScheduleEntries",
						"CrmShiftDefinitions.CrmShiftScheduleEntries.Role")
			   .ToListAsync();

		foreach (var crmShiftToClone in crmShiftsToClone)
		{
			var clonedShift = EntityCloningHelper.Clone(cloneType, crmShiftToClone);
			clonedShift.MissionId = clonedEntityDto.ClonedMission.CloneId;
			// Clearing the navigation leaves MissionId as the only link from the copy to the
			// target mission.
			clonedShift.Mission = null;
			clonedShift.DepartmentId = userSession.DepartmentStationId ?? Guid.Empty;
			// The new Id is set before copying definitions because each copied definition takes it
			// as its CrmShiftScheduleId.
			clonedShift.Id = Guid.NewGuid();
			clonedShift.CrmShiftDefinitions = CloneCrmShiftDefinitions(crmShiftToClone.CrmShiftDefinitions, clonedShift.Id, cloneType);

			Guid Id = await crmShiftScheduleRepository.AddAsync(clonedShift);

			// Roles are copied only after AddAsync and are keyed by the Id it returns, so each
			// role copy points at the stored schedule.
			await cloneCrmShiftScheduleRoles(crmShiftToClone.Id, Id, cloneType);
		}
	}

	/// <summary>
	/// Loads the source schedule's roles, copies each with a new Id under the cloned schedule, and
	/// stores them all in one AddRangeAsync call. With no roles, an empty list is passed.
	/// </summary>
	private async Task cloneCrmShiftScheduleRoles(Guid sourceShiftId, Guid clonedShiftId, CloneTypeEnum cloneType)
	{
		var shiftRoles = await crmShiftScheduleRoleRepository
					.GetMany(x => x.CrmShiftScheduleId == sourceShiftId)
					.OrderByDescending(q => q.Id)
					.ToListAsync();

		var clonedShiftRoles = new List<CrmShiftScheduleRole>();

		foreach (var shiftRole in shiftRoles)
		{
			var clonedShiftRole = EntityCloningHelper.Clone(cloneType, shiftRole);
			clonedShiftRole.Id = Guid.NewGuid();
			clonedShiftRole.CrmShiftScheduleId = clonedShiftId;
			clonedShiftRole.CrmShiftSchedule = null;
			// RoleId is assigned explicitly from the source row, so the copy keeps the same role
			// whatever the clone helper did with it.
			clonedShiftRole.RoleId = shiftRole.RoleId;
			clonedShiftRoles.Add(clonedShiftRole);
		}

		await crmShiftScheduleRoleRepository.AddRangeAsync(clonedShiftRoles);
	}

	/// <summary>
	/// Copies each definition with a new Id under the cloned schedule, then copies its entries
	/// using the definition's new Id as their parent. The list passed in must not be null, since
	/// foreach over null throws.
	/// </summary>
	private List<CrmShiftDefinition> CloneCrmShiftDefinitions(List<CrmShiftDefinition> crmShiftDefinitions, Guid clonedCrmShiftScheduleId, CloneTypeEnum cloneType)
	{
		var clonedCrmShiftDefinitions = new List<CrmShiftDefinition>();

		foreach (var crmShiftDefinition in crmShiftDefinitions)
		{
			var clonedCrmShiftDefinition = EntityCloningHelper.Clone(cloneType, crmShiftDefinition);
			clonedCrmShiftDefinition.Id = Guid.NewGuid();
			clonedCrmShiftDefinition.CrmShiftScheduleId = clonedCrmShiftScheduleId;
			clonedCrmShiftDefinition.CrmShiftScheduleEntries = CloneCrmShiftScheduleEntries(crmShiftDefinition.CrmShiftScheduleEntries, clonedCrmShiftDefinition.Id, cloneType);
			clonedCrmShiftDefinitions.Add(clonedCrmShiftDefinition);
		}

		return clonedCrmShiftDefinitions;
	}

	/// <summary>
	/// Copies entries one for one, in input order, each with a new Id under the given definition.
	/// </summary>
	private List<CrmShiftScheduleEntry> CloneCrmShiftScheduleEntries(List<CrmShiftScheduleEntry> crmShiftScheduleEntries, Guid crmShiftDefinitionId, CloneTypeEnum cloneType)
	{
		var clonedCrmShiftScheduleEntries = new List<CrmShiftScheduleEntry>();

		foreach (var crmShiftScheduleEntry in crmShiftScheduleEntries)
		{
			var clonedCrmShiftScheduleEntry = EntityCloningHelper.Clone(cloneType, crmShiftScheduleEntry);
			clonedCrmShiftScheduleEntry.Id = Guid.NewGuid();
			clonedCrmShiftScheduleEntry.CrmShiftDefinitionId = crmShiftDefinitionId;
			clonedCrmShiftScheduleEntries.Add(clonedCrmShiftScheduleEntry);
		}

		return clonedCrmShiftScheduleEntries;
	}
}
