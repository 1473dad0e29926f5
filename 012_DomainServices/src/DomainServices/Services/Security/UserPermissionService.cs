#nullable enable
using System.Linq;

using Common.Enums.EntityEnums;
using Common.Roles.RoleRights;

using Contracts.Security.Permissions;

using DomainServices.Contracts.Security;
using DomainServices.Contracts.Security.Permissions;
using DomainServices.Interfaces.Security;
using DomainServices.Security.Sessions;
using Common.Roles;

namespace DomainServices.Services.Security;

public partial class UserPermissionService(IUserSessionManager userSessionManager) :IUserPermissionService
{
	#region public function

	/// <summary>
	/// Builds the rights for the incident-specific modules of the current session. These checks use
	/// HasActiveRight, so they depend on the session's active rights rather than on HasRight. Keep
	/// that split when adding a module here.
	/// </summary>
	public async Task<MissionModulesPermissionsResultContract> GetMissionModulePermissions()
	{
		var userSession = await userSessionManager.GetCurrentUserSession();
		// true marks the incident-specific context. The general modules pass false, so the same
		// simulation modules can get different rights in each result.
		var simulationPermissions = GetSimulationPermissions(userSession, true);

		return new MissionModulesPermissionsResultContract
		{
			Messages = GetMessagePermissions(userSession),
			Overview = GetOverviewPermissions(userSession),
			Crm = GetCrmPermissions(userSession),
			Organogram = GetOrganogramPermissions(userSession),
			OrganogramTemplate = GetOrganogramTemplatePermissions(userSession),
			Resources = GetResourcePermissions(userSession),
			Victims = GetVictimPermissions(userSession),
			Map = GetMapPermissions(userSession),
			Simulation = simulationPermissions[SimulationModulesEnum.CockpitSimulation],
			SimulationTemplate = simulationPermissions[SimulationModulesEnum.SimulationTemplate],
			Timeline = simulationPermissions[SimulationModulesEnum.Timeline],
			WeatherTimeline = simulationPermissions[SimulationModulesEnum.WeatherTimeline],
			Cockpit = GetCockpitPermissions(userSession),
			Logistic = GetLogisticPermissions(userSession),
			Checklist = GetChecklistPermissions(userSession)
		};
	}

	/// <summary>
	/// The rights are cumulative: Dispatch also grants write and read, and Write also grants read.
	/// So a session holding only Dispatch can still read and write. This method is shared by both
	/// result contracts, so it always uses active rights.
	/// </summary>
	private LogisticModulePermissionContract GetLogisticPermissions(UserSessionContract userSession)
	{
		return new LogisticModulePermissionContract
		{
			Module = ModulesEnum.Logistic,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.LogisticAssignmentOrderRead) || userSession.HasActiveRight(PermissionRightsEnum.LogisticAssignmentOrderWrite) || userSession.HasActiveRight(PermissionRightsEnum.LogisticAssignmentOrderDispatch),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.LogisticAssignmentOrderWrite) || userSession.HasActiveRight(PermissionRightsEnum.LogisticAssignmentOrderDispatch),
			CanDispatch = userSession.HasActiveRight(PermissionRightsEnum.LogisticAssignmentOrderDispatch),
			CanPrint = false
		};
	}

	/// <summary>
	/// Always readable, whatever the session holds. The session parameter is not used.
	/// </summary>
	private ModuleResourceViewContract GetResourceViewPermissions(UserSessionContract userSession)
	{
		return new ModuleResourceViewContract
		{
			Module = ModulesEnum.ResourceView,
			CanRead = true,
			CanPrint = false
		};
	}

	/// <summary>
	/// Always readable, whatever the session holds. The session parameter is not used.
	/// </summary>
	private ModuleStationViewContract GetStationViewPermissions(UserSessionContract userSession)
	{
		return new ModuleStationViewContract
		{
			Module = ModulesEnum.StationView,
			CanRead = true,
			CanPrint = false
		};
	}

	/// <summary>
	/// Unlike ResourceView and StationView, read access here depends on a right.
	/// </summary>
	private ModuleStationCockpitContract GetStationCockpitPermissions(UserSessionContract userSession)
	{
		return new ModuleStationCockpitContract
		{
			Module = ModulesEnum.StationCockpit,
			CanRead = userSession.HasRight(PermissionRightsEnum.StationCockpitRead),
			CanPrint = false
		};
	}

	/// <summary>
	/// Builds the rights for the modules used outside a single incident. Apart from Logistic and
	/// the simulation modules, these checks use HasRight instead of HasActiveRight.
	/// </summary>
	public async Task<NonMissionModulesPermissionsResultContract> GetGeneralModulesPermission()
	{
		var userSession = await userSessionManager.GetCurrentUserSession();
		// false selects the rights for simulation outside an incident; see the true case in
		// GetMissionModulePermissions.
		var simulationPermissions = GetSimulationPermissions(userSession, false);

		return new NonMissionModulesPermissionsResultContract
		{
			Missions = GetMissionsPermissions(userSession),
			Els = GetElsPermissions(userSession),
			MissionTemplates = GetMissionTemplatesPermissions(userSession),
			Simulation = simulationPermissions[SimulationModulesEnum.CockpitSimulation],
			SimulationTemplate = simulationPermissions[SimulationModulesEnum.SimulationTemplate],
			DocumentArchive = GetDocumentArchivePermissions(userSession),
			LandmarkObjectOverview = GetLandmarkObjectOverviewPermissions(userSession),
			LandmarkObjectBasicData = GetLandmarkObjectBasicDataPermissions(userSession),
			LandmarkObjectContacts = GetLandmarkObjectContactsPermissions(userSession),
			LandmarkObjectFireDepartment = GetLandmarkObjectFireDepartmentPermissions(userSession),
			LandmarkObjectPreventiveFp = GetLandmarkObjectPreventiveFpPermissions(userSession),
			LandmarkObjectRescue = GetLandmarkObjectRescuePermissions(userSession),
			LandmarkObjectHazards = GetLandmarkObjectHazardsPermissions(userSession),
			LandmarkObjectDocuments = GetLandmarkObjectDocumentsPermissions(userSession),
			ResourceView = GetResourceViewPermissions(userSession),
			StationView = GetStationViewPermissions(userSession),
			StationCockpit = GetStationCockpitPermissions(userSession),
			Logistic = GetLogisticPermissions(userSession)
		};
	}

	/// <summary>
	/// All landmark object sections report Module as LandmarkObject. The result property they are
	/// assigned to is the only thing that tells them apart.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectDocumentsPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocumentsRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocumentsWrite),
			CanDelete = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocumentsDelete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocumentsPrint),
		};
	}

	/// <summary>
	/// Hazards, rescue, preventive, fire department and overview never allow delete. Only
	/// documents, contacts and basic data have delete rights.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectHazardsPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectHazardsRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectHazardsWrite),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectHazardsPrint),
		};
	}

	private ModulePermissionsContract GetLandmarkObjectRescuePermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectRescueRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectRescueWrite),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectRescuePrint),
		};
	}

	private ModulePermissionsContract GetLandmarkObjectPreventiveFpPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectPreventiveFpRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectPreventiveFpWrite),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectPreventiveFpPrint),
		};
	}

	private ModulePermissionsContract GetLandmarkObjectFireDepartmentPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectFireDepartmentRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectFireDepartmentWrite),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectFireDepartmentPrint),
		};
	}

	private ModulePermissionsContract GetLandmarkObjectContactsPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContactsRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContactsWrite),
			CanDelete = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContactsDelete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContactsPrint),
		};
	}

	private ModulePermissionsContract GetLandmarkObjectBasicDataPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicDataRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicDataWrite),
			CanDelete = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicDataDelete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicDataPrint),
		};
	}

	/// <summary>
	/// Only the overview section carries IsObjectManagementManager. The other landmark sections do
	/// not set it.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectOverviewPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectOverviewRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectOverviewWrite),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectOverviewPrint),
			IsObjectManagementManager = userSession.IsObjectManagementManager()
		};
	}

	private MissionModulePermissionsContract GetMissionsPermissions(UserSessionContract userSession)
	{
		return new MissionModulePermissionsContract
		{
			Module = ModulesEnum.Missions,
			CanRead = userSession.HasRight(PermissionRightsEnum.MissionsRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.MissionsWrite),
			CanDelete = userSession.HasRight(PermissionRightsEnum.MissionsDelete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.MissionsPrint),
			CanLock = userSession.HasRight(PermissionRightsEnum.MissionsLock),
			CanUnlock = userSession.HasRight(PermissionRightsEnum.MissionsUnlock),
			CanShare = userSession.HasRight(PermissionRightsEnum.MissionsShare),
			CanExport = userSession.HasRight(PermissionRightsEnum.MissionsExport),
			CanImport = userSession.HasRight(PermissionRightsEnum.MissionsImport)
		};
	}

	/// <summary>
	/// Read access comes from the main menu overview right, not from an Els read right. Write and
	/// print are never granted.
	/// </summary>
	private ElsModulePermissionsContract GetElsPermissions(UserSessionContract userSession)
	{
		return new ElsModulePermissionsContract
		{
			Module = ModulesEnum.Els,
			CanRead = userSession.HasRight(PermissionRightsEnum.MainMenuELSOverviewRead),
			CanWrite = false,
			CanDelete = userSession.HasRight(PermissionRightsEnum.ElsDelete),
			CanPrint = false,
			CanTakeOver = userSession.HasRight(PermissionRightsEnum.ElsTakeOver),
			IsHeatmapEnabled = userSession.HasRight(PermissionRightsEnum.ElsHeatmapOn)
		};
	}

	/// <summary>
	/// Printing is never granted for mission templates, whatever rights are held.
	/// </summary>
	private MissionTemplatesPermissionsContract GetMissionTemplatesPermissions(UserSessionContract userSession)
	{
		return new MissionTemplatesPermissionsContract
		{
			Module = ModulesEnum.MissionTemplates,
			CanRead = userSession.HasRight(PermissionRightsEnum.MissionTemplatesRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.MissionTemplatesWrite),
			CanDelete = userSession.HasRight(PermissionRightsEnum.MissionTemplatesDelete),
			CanPrint = false,
			CanImport = userSession.HasRight(PermissionRightsEnum.MissionTemplatesImport),
			CanExport = userSession.HasRight(PermissionRightsEnum.MissionTemplatesExport),
			CanShare = userSession.HasRight(PermissionRightsEnum.MissionTemplatesShare)
		};
	}

	/// <summary>
	/// Only the overview rights of the archive are checked. Printing is never granted.
	/// </summary>
	private ModulePermissionsContract GetDocumentArchivePermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.DocumentArchive,
			CanRead = userSession.HasRight(PermissionRightsEnum.DocumentArchiveOverviewRead),
			CanWrite = userSession.HasRight(PermissionRightsEnum.DocumentArchiveOverviewWrite),
			CanDelete = userSession.HasRight(PermissionRightsEnum.DocumentArchiveOverviewDelete),
			CanPrint = false
		};
	}

	/// <summary>
	/// Builds one entry per SimulationModulesEnum value, all with identical rights taken from one
	/// base contract. Only Module differs between entries. Callers index this dictionary by enum
	/// value, so each value they read must be produced by GetEnumValues.
	/// </summary>
	private Dictionary<SimulationModulesEnum, SimulationModulePermissionsContract> GetSimulationPermissions(UserSessionContract userSession, bool isInMissionModule)
	{
		var basePermissions = GetSimulationModulePermissionsBaseContract(userSession, isInMissionModule);
		return Common.EnumHelper.GetEnumValues<SimulationModulesEnum>().Select(simulationModule => new
		{
			SimulationModule = simulationModule,
			Permissions = new SimulationModulePermissionsContract
				{
					CanRead = basePermissions.CanRead,
					CanRun = basePermissions.CanRun,
					CanWrite = basePermissions.CanWrite,
					CanWriteOnlyOwnData = basePermissions.CanWriteOnlyOwnData,
					CanDelete = basePermissions.CanDelete,
					CanImport = basePermissions.CanImport,
					CanExport = basePermissions.CanExport,
					CanShare = basePermissions.CanShare,
					Module = simulationModule
				}
		}).ToDictionary(x => x.SimulationModule, x => x.Permissions);
	}
    
    /// <summary>
    /// Delete is never granted for messages. The four Is*Enabled flags each switch one message kind
    /// on independently of CanWrite.
    /// </summary>
    private MessageModulePermissionsContract GetMessagePermissions(UserSessionContract userSession)
	{
		return new MessageModulePermissionsContract
		{
			Module = ModulesEnum.Messages,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.MessagesRead),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.MessagesWrite),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.MessagesPrint),
			CanDelete = false,
			IsIncomingEnabled = userSession.HasActiveRight(PermissionRightsEnum.MessagesIncomingOn),
			IsNoteEnabled = userSession.HasActiveRight(PermissionRightsEnum.MessagesNoteOn),
			IsOutgoingEnabled = userSession.HasActiveRight(PermissionRightsEnum.MessagesOutgoingOn),
			IsPlannedEnabled = userSession.HasActiveRight(PermissionRightsEnum.MessagesPlannedOn),
			AllowedRecipients = GetMessageModuleAllowedRecipients(userSession)
		};
	}

	private EMessageTasksAllowedRecipients GetMessageModuleAllowedRecipients(UserSessionContract userSession)
	{
		// Any exception while working out recipients yields None instead of failing the whole
		// permission request. The message module is then still returned, just without recipients.
		try
		{
			// Public read-only mission users get every recipient regardless of their roles. This
			// check must stay before the role lookup, which would otherwise apply to them too.
			if (userSession.UserType == TypeOfUserEnum.PublicReadOnlyMissionUser)
				return EMessageTasksAllowedRecipients.All;
			// Only roles that are both allowed for the user and currently active count. An active
			// role whose id has no matching allowed role adds nothing, and duplicate active
			// entries for one role still select that role once.
			var roleConfigurations = userSession.AllowedRoles.Where(r => userSession.ActiveRoles.Any(activeRole => activeRole.RoleId == r.Id)).ToArray();
			if (roleConfigurations.Length == 0)
				return EMessageTasksAllowedRecipients.None;
			// Combine the recipient flags of every active role with a bitwise OR, so a user gets
			// the union of what each role allows. For example, role flags 0b0001 and 0b0100 give
			// 0b0101. Aggregate without a seed throws on an empty sequence, which is why the
			// zero-length case returns before this line.
			var allowedRecipientsRights = roleConfigurations.Select(n => n.MessageTasksAllowedRecipientsRights).Aggregate((a, b) => a | b);

			// The combined role value is cast straight to the enum, so both must use the same bit
			// layout. Bits with no named member are kept as they are.
			return (EMessageTasksAllowedRecipients)allowedRecipientsRights;
		} catch (Exception)
		{
			return EMessageTasksAllowedRecipients.None;
		}
	}

	/// <summary>
	/// The overview itself is read-only. Its write and delete rights apply only to filters.
	/// </summary>
	private ModuleWithFilterPermissionsContract GetOverviewPermissions(UserSessionContract userSession)
	{
		return new ModuleWithFilterPermissionsContract
		{
			Module = ModulesEnum.Overview,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.OverviewRead),
			CanWrite = false,
			CanDelete = false,
			CanPrint = false,
			CanFilterRead = userSession.HasActiveRight(PermissionRightsEnum.OverviewFilterRead),
			CanFilterWrite = userSession.HasActiveRight(PermissionRightsEnum.OverviewFilterWrite),
			CanFilterDelete = userSession.HasActiveRight(PermissionRightsEnum.OverviewFilterDelete),
			CanPauseOverview = userSession.HasActiveRight(PermissionRightsEnum.OverviewPauseOn)
		};
	}

	/// <summary>
	/// Timeline and shift rights are separate from the main CRM read and write rights. Holding
	/// CanWrite does not imply any of them.
	/// </summary>
	private ModuleCrmPermissionsContract GetCrmPermissions(UserSessionContract userSession)
	{
		return new ModuleCrmPermissionsContract
		{
			Module = ModulesEnum.Crm,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.ComputerAidedRescueRead),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.ComputerAidedRescueWrite),
			CanDelete = false,
			CanPrint = false,
			CanShiftRead = userSession.HasActiveRight(PermissionRightsEnum.ComputerAidedRescueShiftRead),
			CanShiftWrite = userSession.HasActiveRight(PermissionRightsEnum.ComputerAidedRescueShiftWrite),
			CanTimelinePrint = userSession.HasActiveRight(PermissionRightsEnum.ComputerAidedRescueTimelinePrint),
			CanTimelineRead = userSession.HasActiveRight(PermissionRightsEnum.ComputerAidedRescueTimelineRead),
			CanTimelineWrite = userSession.HasActiveRight(PermissionRightsEnum.ComputerAidedRescueTimelineWrite)
		};
	}

	private OrganogramModulePermissionsContract GetOrganogramPermissions(UserSessionContract userSession)
	{
		return new OrganogramModulePermissionsContract
		{
			Module = ModulesEnum.Organogram,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.OrganogramRead),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.OrganogramWrite),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.OrganogramDelete),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.OrganogramPrint),
			AreSubLevelsEnabled = userSession.HasActiveRight(PermissionRightsEnum.OrganogramSubLevelRead),
			IsAreaOverviewEnabled = userSession.HasActiveRight(PermissionRightsEnum.OrganogramAreaOverviewRead)
		};
	}

	/// <summary>
	/// CanUse comes from the template read right. This contract has no separate read flag.
	/// </summary>
	private OrganogramTemplateModulePermissionsContract GetOrganogramTemplatePermissions(UserSessionContract userSession)
	{
		return new OrganogramTemplateModulePermissionsContract
		{
			Module = ModulesEnum.OrganogramTemplate,
			CanUse = userSession.HasActiveRight(PermissionRightsEnum.OrganogramTemplateRead),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.OrganogramTemplateWrite),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.OrganogramTemplateDelete)
		};
	}

	/// <summary>
	/// Resource rights are checked with HasAnyResourceActiveRight against
	/// EResourceManagementRights, not against PermissionRightsEnum like the other modules.
	/// </summary>
	private ModulePermissionsContract GetResourcePermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.ResourceManagement,
			CanRead = userSession.HasAnyResourceActiveRight(EResourceManagementRights.ResourceRead),
			CanWrite = userSession.HasAnyResourceActiveRight(EResourceManagementRights.ResourceWrite),
			CanDelete = userSession.HasAnyResourceActiveRight(EResourceManagementRights.ResourceDelete),
			CanPrint = userSession.HasAnyResourceActiveRight(EResourceManagementRights.ResourcePrint)
		};
	}

	private ModulePermissionsContract GetVictimPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.Victims,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.VictimRead),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.VictimWrite),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.VictimDelete),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.VictimPrint),
		};
	}

	/// <summary>
	/// Viewing and taking over the map are separate rights. CanViewMap is not derived from CanRead.
	/// </summary>
	private MapModulePermissionsContract GetMapPermissions(UserSessionContract userSession)
	{
		return new MapModulePermissionsContract
		{
			Module = ModulesEnum.Map,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.MapRead),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.MapWrite),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.MapDelete),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.MapPrint),
			CanViewMap = userSession.HasActiveRight(PermissionRightsEnum.MapViewOn),
			CanTakeOverMap = userSession.HasActiveRight(PermissionRightsEnum.MapTakeOverOn),

		};
	}

	/// <summary>
	/// Only read is decided by a right. Write and delete are left at the contract's defaults.
	/// </summary>
	private ModulePermissionsContract GetCockpitPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.Cockpit,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.CockpitRead),
			CanPrint = false,
		};
	}

	/// <summary>
	/// Approve is the strongest right here. It grants read, write and delete. Write also grants
	/// read. Adding never depends on any right and is always off.
	/// </summary>
	private ChecklistModulePermissionContract GetChecklistPermissions(UserSessionContract userSession)
	{
		return new ChecklistModulePermissionContract
		{
			Module = ModulesEnum.Checklist,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.ChecklistRead) ||
			          userSession.HasActiveRight(PermissionRightsEnum.ChecklistWrite) ||
			          userSession.HasActiveRight(PermissionRightsEnum.ChecklistApprove),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.ChecklistWrite) || userSession.HasActiveRight(PermissionRightsEnum.ChecklistApprove),
			CanAdd = false,
			CanPrint = false,
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.ChecklistApprove),
		};
	}


	#endregion
}
