/*
 * Computes per-module capability flags for the current user session and returns them in two
 * bundles: one for the modules used inside a mission and one for the modules used outside it. Each
 * public entry point awaits the session once from the session manager and passes that same object
 * to private getters, each of which builds one contract. The mission getters query active rights,
 * while most general getters query held rights. Logistic appears in both bundles and always uses
 * active rights. Simulation rights are computed once per call and copied into one entry per
 * simulation module. Some flags are fixed constants, and others follow a ladder in which a
 * stronger right also grants the weaker ones.
 */
#nullable enable
using System.Linq;

using Common.Enums.EntityEnums;
using static Common.Roles.RoleRights;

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
	/// Builds the mission bundle from a single awaited session, so every flag in one result comes
	/// from the same session object. Simulation rights are taken from active rights
	/// (isInMissionModule true), and all four simulation entries are read from the dictionary.
	/// </summary>
	public async Task<MissionModulesPermissionsResultContract> GetMissionModulePermissions()
	{
		var userSession = await userSessionManager.GetCurrentUserSession();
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
			Simulation = simulationPermissions[SimulationModulesEnum.Simulation],
			SimulationTemplate = simulationPermissions[SimulationModulesEnum.SimulationTemplate],
			Timeline = simulationPermissions[SimulationModulesEnum.Timeline],
			WeatherTimeline = simulationPermissions[SimulationModulesEnum.WeatherTimeline],
			Cockpit = GetCockpitPermissions(userSession),
			Logistic = GetLogisticPermissions(userSession),
			Checklist = GetChecklistPermissions(userSession)
		};
	}

	/// <summary>
	/// Logistic rights form a ladder: Dispatch implies Write, and Write or Dispatch implies Read.
	/// For example, a session whose only active right is Logistics_Dispatch gets CanRead, CanWrite
	/// and CanDispatch all true, while one with only Logistics_Read gets CanRead alone. Active
	/// rights are used even when the general bundle calls this getter, and CanPrint is always
	/// false.
	/// </summary>
	private LogisticModulePermissionContract GetLogisticPermissions(UserSessionContract userSession)
	{
		return new LogisticModulePermissionContract
		{
			Module = ModulesEnum.Logistic,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.Logistics_Read) || userSession.HasActiveRight(PermissionRightsEnum.Logistics_Write) || userSession.HasActiveRight(PermissionRightsEnum.Logistics_Dispatch),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.Logistics_Write) || userSession.HasActiveRight(PermissionRightsEnum.Logistics_Dispatch),
			CanDispatch = userSession.HasActiveRight(PermissionRightsEnum.Logistics_Dispatch),
			CanPrint = false
		};
	}

	/// <summary>
	/// ResourceView is readable for every session because no right is consulted here; CanPrint is
	/// fixed false.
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
	/// StationView follows the same rule: readable for every session, with print fixed false.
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
	/// Unlike the two views above, station cockpit access depends on the held right
	/// StationCockpit_Read rather than on an active right.
	/// </summary>
	private ModuleStationCockpitContract GetStationCockpitPermissions(UserSessionContract userSession)
	{
		return new ModuleStationCockpitContract
		{
			Module = ModulesEnum.StationCockpit,
			CanRead = userSession.HasRight(PermissionRightsEnum.StationCockpit_Read),
			CanPrint = false
		};
	}

	/// <summary>
	/// Builds the general bundle from a single awaited session, with simulation rights taken from
	/// held rights (isInMissionModule false). The dictionary holds an entry for every
	/// SimulationModulesEnum value, but only the Simulation and SimulationTemplate entries are read
	/// here.
	/// </summary>
	public async Task<NonMissionModulesPermissionsResultContract> GetGeneralModulesPermission()
	{
		var userSession = await userSessionManager.GetCurrentUserSession();
		var simulationPermissions = GetSimulationPermissions(userSession, false);

		return new NonMissionModulesPermissionsResultContract
		{
			Missions = GetMissionsPermissions(userSession),
			Els = GetElsPermissions(userSession),
			MissionTemplates = GetMissionTemplatesPermissions(userSession),
			Simulation = simulationPermissions[SimulationModulesEnum.Simulation],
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
	/// All seven landmark-object getters return Module = LandmarkObject, so a consumer tells them
	/// apart by the result property they are assigned to, not by Module. Documents is one of three
	/// sections, with Contacts and BasicData, whose CanDelete comes from a right.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectDocumentsPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocuments_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocuments_Write),
			CanDelete = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocuments_Delete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectDocuments_Print),
		};
	}

	/// <summary>
	/// Hazards never allows delete. Read, write and print each follow their own held right with no
	/// implication between them, so a session holding Write without Read gets CanWrite true and
	/// CanRead false.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectHazardsPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectHazards_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectHazards_Write),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectHazards_Print),
		};
	}

	/// <summary>
	/// Rescue uses the same pattern as Hazards: three independent held rights, with delete fixed
	/// false.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectRescuePermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectRescue_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectRescue_Write),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectRescue_Print),
		};
	}

	/// <summary>
	/// The PreventiveFp section also takes read, write and print from its own rights, with delete
	/// fixed false.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectPreventiveFpPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectPreventiveFp_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectPreventiveFp_Write),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectPreventiveFp_Print),
		};
	}

	/// <summary>
	/// FireDepartment uses the same three-rights pattern, and delete is never granted.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectFireDepartmentPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectFireDepartment_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectFireDepartment_Write),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectFireDepartment_Print),
		};
	}

	/// <summary>
	/// Contacts takes all four flags from held rights, delete included.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectContactsPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContacts_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContacts_Write),
			CanDelete = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContacts_Delete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectContacts_Print),
		};
	}

	/// <summary>
	/// BasicData likewise takes read, write, delete and print each from its own held right.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectBasicDataPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicData_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicData_Write),
			CanDelete = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicData_Delete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectBasicData_Print),
		};
	}

	/// <summary>
	/// The overview section adds IsObjectManagementManager, which is asked of the session directly
	/// rather than through a right lookup. Delete is fixed false.
	/// </summary>
	private ModulePermissionsContract GetLandmarkObjectOverviewPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.LandmarkObject,
			CanRead = userSession.HasRight(PermissionRightsEnum.LandmarkObjectOverview_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.LandmarkObjectOverview_Write),
			CanDelete = false,
			CanPrint = userSession.HasRight(PermissionRightsEnum.LandmarkObjectOverview_Print),
			IsObjectManagementManager = userSession.IsObjectManagementManager()
		};
	}

	/// <summary>
	/// Each mission capability maps one-to-one to its own held right. Unlike the Logistic ladder,
	/// no right implies another here, so Mission_Write alone does not grant CanRead.
	/// </summary>
	private MissionModulePermissionsContract GetMissionsPermissions(UserSessionContract userSession)
	{
		return new MissionModulePermissionsContract
		{
			Module = ModulesEnum.Missions,
			CanRead = userSession.HasRight(PermissionRightsEnum.Mission_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.Mission_Write),
			CanDelete = userSession.HasRight(PermissionRightsEnum.Mission_Delete),
			CanPrint = userSession.HasRight(PermissionRightsEnum.Mission_Print),
			CanLock = userSession.HasRight(PermissionRightsEnum.Mission_Lock),
			CanUnlock = userSession.HasRight(PermissionRightsEnum.Mission_Unlock),
			CanShare = userSession.HasRight(PermissionRightsEnum.Mission_Share),
			CanExport = userSession.HasRight(PermissionRightsEnum.Mission_Export),
			CanImport = userSession.HasRight(PermissionRightsEnum.Mission_Import)
		};
	}

	/// <summary>
	/// ELS write and print are fixed false whatever rights the session holds. Take-over and the
	/// heatmap switch each come from their own held right.
	/// </summary>
	private ElsModulePermissionsContract GetElsPermissions(UserSessionContract userSession)
	{
		return new ElsModulePermissionsContract
		{
			Module = ModulesEnum.Els,
			CanRead = userSession.HasRight(PermissionRightsEnum.Els_Read),
			CanWrite = false,
			CanDelete = userSession.HasRight(PermissionRightsEnum.Els_Delete),
			CanPrint = false,
			CanTakeOver = userSession.HasRight(PermissionRightsEnum.Els_Takeover),
			IsHeatmapEnabled = userSession.HasRight(PermissionRightsEnum.Els_Heatmap)
		};
	}

	/// <summary>
	/// CanRead is driven by the MissionTemplates_Use right, because no separate read right is
	/// queried. Print is fixed false.
	/// </summary>
	private MissionTemplatesPermissionsContract GetMissionTemplatesPermissions(UserSessionContract userSession)
	{
		return new MissionTemplatesPermissionsContract
		{
			Module = ModulesEnum.MissionTemplates,
			CanRead = userSession.HasRight(PermissionRightsEnum.MissionTemplates_Use),
			CanWrite = userSession.HasRight(PermissionRightsEnum.MissionTemplates_Write),
			CanDelete = userSession.HasRight(PermissionRightsEnum.MissionTemplates_Delete),
			CanPrint = false,
			CanImport = userSession.HasRight(PermissionRightsEnum.MissionTemplates_Import),
			CanExport = userSession.HasRight(PermissionRightsEnum.MissionTemplates_Export),
			CanShare = userSession.HasRight(PermissionRightsEnum.MissionTemplates_Share)
		};
	}

	/// <summary>
	/// In the document archive, read, write and delete come from held rights, and print is always
	/// false.
	/// </summary>
	private ModulePermissionsContract GetDocumentArchivePermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.DocumentArchive,
			CanRead = userSession.HasRight(PermissionRightsEnum.DocumentArchive_Read),
			CanWrite = userSession.HasRight(PermissionRightsEnum.DocumentArchive_Write),
			CanDelete = userSession.HasRight(PermissionRightsEnum.DocumentArchive_Delete),
			CanPrint = false
		};
	}

	/// <summary>
	/// Builds one entry per SimulationModulesEnum value, all with identical rights taken from one
	/// base contract. Only Module differs between entries. Callers index this dictionary by enum
	/// value, so each value they read must be produced by GetEnumValues.
	/// </summary>
	/// <summary>
	/// Inside a mission the simulator rights are read from the session's active rights, outside
	/// it from the rights the session holds.
	/// </summary>
	public SimulationModulePermissionsBaseContract GetSimulationModulePermissionsBaseContract(UserSessionContract userSession, bool isInMissionModule)
	{
		// The source of rights is chosen once as a delegate, so all eight lookups below draw on
		// the same source and cannot mix active and held rights.
		Func<PermissionRightsEnum, bool> hasRight = isInMissionModule
			? right => userSession.HasActiveRight(right)
			: right => userSession.HasRight(right);

		return new SimulationModulePermissionsBaseContract
		{
			CanRead = hasRight(PermissionRightsEnum.Simulator_Read),
			CanRun = hasRight(PermissionRightsEnum.Simulator_Run),
			CanWrite = hasRight(PermissionRightsEnum.Simulator_Write),
			CanWriteOnlyOwnData = hasRight(PermissionRightsEnum.Simulator_WriteOnlyOwnData),
			CanDelete = hasRight(PermissionRightsEnum.Simulator_Delete),
			CanImport = hasRight(PermissionRightsEnum.Simulator_Import),
			CanExport = hasRight(PermissionRightsEnum.Simulator_Export),
			CanShare = hasRight(PermissionRightsEnum.Simulator_Share)
		};
	}

	/// <summary>
	/// Copies the single base contract into a new contract per enum value, so the entries are
	/// separate objects and changing one leaves the others untouched. ToDictionary throws
	/// ArgumentException if GetEnumValues yields the same value twice. Each entry's Module is the
	/// ModulesEnum member with the same underlying number as the simulation value, because the cast
	/// converts by number and not by name.
	/// </summary>
	private Dictionary<SimulationModulesEnum, SimulationModulePermissionsContract> GetSimulationPermissions(UserSessionContract userSession, bool isInMissionModule)
	{
		var basePermissions = GetSimulationModulePermissionsBaseContract(userSession, isInMissionModule);
		return global::Common.EnumHelper.GetEnumValues<SimulationModulesEnum>().Select(simulationModule => new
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
					Module = (ModulesEnum)simulationModule
				}
		}).ToDictionary(x => x.SimulationModule, x => x.Permissions);
	}
    
    /// <summary>
    /// Every message flag comes from active rights, and delete is fixed false. AllowedRecipients is
    /// derived from the active roles rather than from a single right.
    /// </summary>
    private MessageModulePermissionsContract GetMessagePermissions(UserSessionContract userSession)
	{
		return new MessageModulePermissionsContract
		{
			Module = ModulesEnum.Messages,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.Messages_Read),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.Messages_Write),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.Messages_Print),
			CanDelete = false,
			IsIncomingEnabled = userSession.HasActiveRight(PermissionRightsEnum.Messages_Incoming),
			IsNoteEnabled = userSession.HasActiveRight(PermissionRightsEnum.Messages_Note),
			IsOutgoingEnabled = userSession.HasActiveRight(PermissionRightsEnum.Messages_Outgoing),
			IsPlannedEnabled = userSession.HasActiveRight(PermissionRightsEnum.Messages_Planned),
			AllowedRecipients = GetMessageModuleAllowedRecipients(userSession)
		};
	}

	/// <summary>
	/// Returns the union of recipient flags over the session's roles that are both allowed and
	/// active, matched by comparing each active RoleId against the allowed role's Id. For example,
	/// if two matching roles carry flag values 1 and 4, the result is the enum value 5. A public
	/// read-only mission user gets _All without any role lookup.
	/// </summary>
	private EMessageTasksAllowedRecipients GetMessageModuleAllowedRecipients(UserSessionContract userSession)
	{
		try
		{
			if (userSession.UserType == TypeOfUserEnum.PublicReadOnlyMissionUser)
				return EMessageTasksAllowedRecipients._All;
			var roleConfigurations = userSession.AllowedRoles.Where(r => userSession.ActiveRoles.Any(activeRole => activeRole.RoleId == r.Id)).ToArray();
			// This check must come before Aggregate: Aggregate without a seed throws
			// InvalidOperationException on an empty sequence. A session with no role that is both
			// allowed and active therefore returns None here.
			if (roleConfigurations.Length == 0)
				return EMessageTasksAllowedRecipients.None;
			var allowedRecipientsRights = roleConfigurations.Select(n => n.MessageTasksAllowedRecipientsRights).Aggregate((a, b) => a | b);

			return (EMessageTasksAllowedRecipients)allowedRecipientsRights;
		} catch (Exception)
		{
			// Any exception while reading the roles, such as Where throwing ArgumentNullException
			// on a null collection, yields None, so a failure grants no recipients.
			return EMessageTasksAllowedRecipients.None;
		}
	}

	/// <summary>
	/// The overview module has no write, delete or print. CanRead and CanFilterRead are both driven
	/// by OverviewFilter_Read, so they always match, and pausing is controlled by
	/// Messages_CanPauseOverview.
	/// </summary>
	private ModuleWithFilterPermissionsContract GetOverviewPermissions(UserSessionContract userSession)
	{
		return new ModuleWithFilterPermissionsContract
		{
			Module = ModulesEnum.Overview,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.OverviewFilter_Read),
			CanWrite = false,
			CanDelete = false,
			CanPrint = false,
			CanFilterRead = userSession.HasActiveRight(PermissionRightsEnum.OverviewFilter_Read),
			CanFilterWrite = userSession.HasActiveRight(PermissionRightsEnum.OverviewFilter_Write),
			CanFilterDelete = userSession.HasActiveRight(PermissionRightsEnum.OverviewFilter_Delete),
			CanPauseOverview = userSession.HasActiveRight(PermissionRightsEnum.Messages_CanPauseOverview)
		};
	}

	/// <summary>
	/// The CRM shift and timeline sub-features each have their own active right, and none of them
	/// requires CRM_Read here. For example, CanTimelineRead can be true while CanRead is false.
	/// </summary>
	private ModuleCrmPermissionsContract GetCrmPermissions(UserSessionContract userSession)
	{
		return new ModuleCrmPermissionsContract
		{
			Module = ModulesEnum.Crm,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.CRM_Read),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.CRM_Write),
			CanDelete = false,
			CanPrint = false,
			CanShiftRead = userSession.HasActiveRight(PermissionRightsEnum.CRM_Shift_Read),
			CanShiftWrite = userSession.HasActiveRight(PermissionRightsEnum.CRM_Shift_Write),
			CanTimelinePrint = userSession.HasActiveRight(PermissionRightsEnum.CRM_Timeline_Print),
			CanTimelineRead = userSession.HasActiveRight(PermissionRightsEnum.CRM_Timeline_Read),
			CanTimelineWrite = userSession.HasActiveRight(PermissionRightsEnum.CRM_Timeline_Write)
		};
	}

	/// <summary>
	/// All organogram flags come from active rights, with sub-levels and the area overview
	/// controlled by separate switches.
	/// </summary>
	private OrganogramModulePermissionsContract GetOrganogramPermissions(UserSessionContract userSession)
	{
		return new OrganogramModulePermissionsContract
		{
			Module = ModulesEnum.Organogram,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.Organogram_Read),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.Organogram_Write),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.Organogram_Delete),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.Organogram_Print),
			AreSubLevelsEnabled = userSession.HasActiveRight(PermissionRightsEnum.Organogram_SubLevels),
			IsAreaOverviewEnabled = userSession.HasActiveRight(PermissionRightsEnum.Organogram_AreaOverview)
		};
	}

	/// <summary>
	/// The template contract exposes CanUse in place of CanRead and sets no print flag.
	/// </summary>
	private OrganogramTemplateModulePermissionsContract GetOrganogramTemplatePermissions(UserSessionContract userSession)
	{
		return new OrganogramTemplateModulePermissionsContract
		{
			Module = ModulesEnum.OrganogramTemplate,
			CanUse = userSession.HasActiveRight(PermissionRightsEnum.OrganogramTemplate_Use),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.OrganogramTemplate_Write),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.OrganogramTemplate_Delete)
		};
	}

	/// <summary>
	/// Resource flags query the session through HasAnyResourceActiveRight with
	/// EResourceManagementRights values, one call per flag, instead of PermissionRightsEnum.
	/// </summary>
	private ModulePermissionsContract GetResourcePermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.ResourceManagement,
			CanRead = userSession.HasAnyResourceActiveRight(EResourceManagementRights.Read),
			CanWrite = userSession.HasAnyResourceActiveRight(EResourceManagementRights.Write),
			CanDelete = userSession.HasAnyResourceActiveRight(EResourceManagementRights.Delete),
			CanPrint = userSession.HasAnyResourceActiveRight(EResourceManagementRights.Print)
		};
	}

	/// <summary>
	/// Victims read, write, delete and print are each tied to a single active right, with no ladder
	/// between them.
	/// </summary>
	private ModulePermissionsContract GetVictimPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.Victims,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.Victims_Read),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.Victims_Write),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.Victims_Delete),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.Victims_Print),
		};
	}

	/// <summary>
	/// Viewing the map and taking over the map are granted by their own active rights, separate
	/// from the read and write rights.
	/// </summary>
	private MapModulePermissionsContract GetMapPermissions(UserSessionContract userSession)
	{
		return new MapModulePermissionsContract
		{
			Module = ModulesEnum.Map,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.TacticalMap_Read),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.TacticalMap_Write),
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.TacticalMap_Delete),
			CanPrint = userSession.HasActiveRight(PermissionRightsEnum.TacticalMap_Print),
			CanViewMap = userSession.HasActiveRight(PermissionRightsEnum.TacticalMap_MapViewer),
			CanTakeOverMap = userSession.HasActiveRight(PermissionRightsEnum.TacticalMap_CanTakeOverMap),

		};
	}

	/// <summary>
	/// Cockpit sets only read and print, with print fixed false. Write and delete are not assigned
	/// here and keep the contract's initial values.
	/// </summary>
	private ModulePermissionsContract GetCockpitPermissions(UserSessionContract userSession)
	{
		return new ModulePermissionsContract
		{
			Module = ModulesEnum.Cockpit,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.Cockpit_Read),
			CanPrint = false,
		};
	}

	/// <summary>
	/// Checklist rights form a ladder in which Delete implies Write, and Write implies Read. For
	/// example, with only Checklist_Delete active, CanRead, CanWrite and CanDelete are all true,
	/// while only Checklist_Read gives CanRead alone. CanAdd and CanPrint are always false.
	/// </summary>
	private ChecklistModulePermissionContract GetChecklistPermissions(UserSessionContract userSession)
	{
		return new ChecklistModulePermissionContract
		{
			Module = ModulesEnum.Checklist,
			CanRead = userSession.HasActiveRight(PermissionRightsEnum.Checklist_Read) ||
			          userSession.HasActiveRight(PermissionRightsEnum.Checklist_Write) ||
			          userSession.HasActiveRight(PermissionRightsEnum.Checklist_Delete),
			CanWrite = userSession.HasActiveRight(PermissionRightsEnum.Checklist_Write) || userSession.HasActiveRight(PermissionRightsEnum.Checklist_Delete),
			CanAdd = false,
			CanPrint = false,
			CanDelete = userSession.HasActiveRight(PermissionRightsEnum.Checklist_Delete),
		};
	}


	#endregion
}
