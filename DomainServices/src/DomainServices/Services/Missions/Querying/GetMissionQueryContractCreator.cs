/*
 * Builds the query contract for mission searches, combining the caller's search filters with facts
 * from the current user's session: the department and its child departments, whether results are
 * restricted to them, and whether deleted missions are hidden. When no session is passed, it is
 * looked up for the user in the current security context.
 */
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Security;
using Common.Extensions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;

namespace DomainServices.Services.Missions.Querying;

internal class GetMissionQueryContractCreator(
	IUsersDepartmentsSubservice usersDepartmentsSubservice,
	IUserSessionManager userSessionManager,
	ISecurityContextProvider securityContextProvider,
	ISiteSettingsProvider siteSettingsProvider) : IGetMissionQueryContractCreator
{
	private readonly IUsersDepartmentsSubservice usersDepartmentsSubservice = usersDepartmentsSubservice;
	private readonly IUserSessionManager userSessionManager = userSessionManager;
	private readonly ISecurityContextProvider securityContextProvider = securityContextProvider;
	private readonly ISiteSettingsProvider siteSettingsProvider = siteSettingsProvider;

	public async Task<GetMissionQueryContract> Create(GetMissionSearchContract searchContract,
		DomainServices.Contracts.Security.UserSessionContract? userSession = null,
		bool useDefaultSortingIfNotProvided = false)
	{
		if (userSession == null)
		{
			var securityContext = securityContextProvider.Get();
			userSession = await userSessionManager.FindUserSession(securityContext.UserId);
		}

		// This list also drives the filtering decision below, where an empty list turns department
		// filtering off.
		var idsOfCurrentDepartmentWithItsChildren = await usersDepartmentsSubservice
			.GetIdOfCurrentDepartmentWithItsChildren(userSession);

		Guid? currentDepartmentId = userSession.DepartmentStationId != null ? userSession.DepartmentStationId.Value : null;

		var contract = new GetMissionQueryContract
		{
			SearchContract = searchContract,
			IdOfCurrentDepartmentWithItsChildren = idsOfCurrentDepartmentWithItsChildren,
			IdOfCurrentDepartment = currentDepartmentId,
			ApplyDepartmentFiltering = await ShouldApplyDepartmentFiltering(searchContract, idsOfCurrentDepartmentWithItsChildren),
			UseDefaultSortingIfNotProvided = useDefaultSortingIfNotProvided,
			ExcludeDeleted = !CanViewDeletedMissions(userSession.UserType, userSession.AdministratorUserSubtype),
			IsMultiMission = searchContract.IsMultiMissionActive,
			IsParentSelection = searchContract.IsParentSelection
		};

		return contract;
	}

	/// <summary>
	/// Only main or system administrators see deleted missions; a null user type counts as neither,
	/// so Create sets ExcludeDeleted for it.
	/// </summary>
	private bool CanViewDeletedMissions(TypeOfUserEnum? userType,
	AdministratorUserSubtypeEnum? administratorUserSubtype) =>
		userType.HasValue &&
		(userType.Value.IsMainAdministrator(administratorUserSubtype) ||
		 userType.Value.IsSystemAdministrator(administratorUserSubtype));

	private async Task<bool> ShouldApplyDepartmentFiltering(DomainServices.Contracts.Missions.GetMissionSearchContract searchContract, List<Guid>? idsOfCurrentDepartmentWithItsChildren)
	{
		// A null list is not treated as empty and falls through to the category check.
		if (idsOfCurrentDepartmentWithItsChildren != null && !idsOfCurrentDepartmentWithItsChildren.Any())
			return false;

		var missionCategories = searchContract.Filters?.MissionCategory;
		// Els-only searches defer to the site setting. All returns true on an empty category list,
		// so an empty filter is handled like an Els-only one, while null filters make the
		// comparison false and department filtering applies.
		if (missionCategories?.All(m => m == MissionCategoryEnum.Els) == true)
		{
			return await siteSettingsProvider.GetValueAsync(x => x.FilterELSMissionsByDepartmentSetting);
		}

		return true;
	}
}
