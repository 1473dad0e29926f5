/*
 * Declares the mission service contract. It inherits the export, import, uniqueness, add and edit
 * entity service interfaces, all typed on MissionFormImportInputContract. On top of those it adds
 * mission creation (directly, for multi-missions and from synchronization events), opening,
 * switching and exiting, listing with filters, soft delete and undelete, lock and unlock,
 * permanent deletion and lookups of related resources and equipment. Many state-changing methods
 * take an optional DateTime? dateModified or deleteDate that defaults to null. The alias inside
 * the namespace binds Mission to the entity type, so GetRelatedEquipment(Mission) refers to that
 * entity and not to any other imported Mission name.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.RestApi.Contracts.Mission;
using Common.Enums.EntityEnums;
using Contracts.Import;
using Contracts.LogisticModule;
using Contracts.Material;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Administration.Common;
using Enums.PagedSort;
using System.Linq.Expressions;
using Dto.Missions;

namespace DomainServices.Interfaces.Missions;

using Mission = DomainModel.Entitites.Mission;

public interface IMissionService : IExportableEntityService<MissionFormImportInputContract>,
        IImportableEntityService<MissionFormImportInputContract>, IUniqueEntityService, IAddableEntityService<MissionFormImportInputContract>, IEditableEntityService<MissionFormImportInputContract>
{
    Task<AddOperationResultContract> Add(AddEditMissionContract contract);

    Task<Guid> AddEmptyMissionForMultiMission();

    /// <summary>
    /// Takes the ids as a ListIdsContract and reports only a bool, whereas PermanentlyDeleteMany
    /// returns an OperationResultContract.
    /// </summary>
    Task<bool> PermaDeleteMultipleMissionsForMultiMission(ListIdsContract missionIds);

    bool Any(Guid id);

    /// <summary>
    /// The two AddFromEvent overloads differ only by contract type, so the compiler picks one from
    /// the argument's static type.
    /// </summary>
    Task<AddOperationResultContract> AddFromEvent(AddSingleMissionSynchronizationContract addMissionSynchronizationContract);

    Task<AddOperationResultContract> AddFromEvent(AddEditIntialMissionContract addMissionSynchronizationContract);

    Task<AddOperationResultContract> AddMultipleFromEvent(AddMultipleMissionSynchronizationContract synchronizationContract);

    Task<OperationResultContract> UpdateGlobalMissionNumber(Guid id, UpdateMissionGlobalNumberSynchronizationContract updateMissionGlobalNumberSynchronizationContract);

    Task<OpenMissionResultContract> Open(OpenMissionContract contract);

    Task<OperationResultContract> EditMission(MissionRestApiContract contract);

    Task<OpenMissionResultContract> Switch(Guid id);

    Task<OperationResultContract> Exit(Guid id);

    Task<GetMissionContract> Get(Guid id);

    Task<bool> CheckIfMissionExist(Guid id);

    Task<GetMissionFormContract> GetForm();

    MissionCategoryAndTypeFlattened getCategoryAndTypeFlattened(MissionTypeEnum typeEnum);

    /// <summary>
    /// isEls is a required separate flag, also taken by GetListForHeatMap, so one search contract
    /// can be run with either setting.
    /// </summary>
    Task<GetInformationAndMissionListContract> GetList(GetMissionSearchContract missionSearchContract, bool isEls);

    Task<List<GetMissionListHeatMapDto>> GetListForHeatMap(GetMissionSearchContract missionSearchContract, bool isEls);

    Task<List<GetMissionForSwitchContract>> GetListForSwitch(ListIdsContract idsContract);

    Task<GetMissionListFiltersContract> GetFilters();

    Task<List<GetMissionRoleListContract>> GetActiveRoleListForMission(Guid missionId);

    /// <summary>
    /// Single and Many variants come in pairs here and below. The Many forms take their ids in a
    /// ListIdsContract, and wherever a date parameter exists it defaults to null when omitted.
    /// </summary>
    Task<OperationResultContract> DeleteSingle(Guid id, DateTime? deleteDate = null);

    Task<OperationResultContract> DeleteMany(ListIdsContract deleteMissionContract);

    Task<OperationResultContract> UndeleteSingle(Guid id, DateTime? dateModified = null);

    Task<OperationResultContract> UndeleteMany(ListIdsContract undeleteMissionContract, DateTime? dateModified = null);

    Task<OperationResultContract> LockSingle(Guid id, DateTime? dateModified = null);

    Task<OperationResultContract> LockMany(ListIdsContract lockMissionContract, DateTime? dateModified = null);

    Task<OperationResultContract> UnlockSingle(Guid id, DateTime? dateModified = null);

    Task<OperationResultContract> UnlockMany(ListIdsContract unlockMissionContract, DateTime? dateModified = null);

    Task<OperationResultContract> AssignMissionToCurrentUserDepartment(Guid missionId, DateTime? dateModified = null);

    /// <summary>
    /// predicate is an Expression rather than a delegate, so an implementation can translate it
    /// into a query. It defaults to null.
    /// </summary>
    Task<IList<MissionRelatedResourceDto>> GetResourcesFromMission(Guid missionId, bool isMultiMission, Expression<Func<MissionResource, bool>> predicate = null);

    Task<CanOpenMissionResultContract> CanOpenMission(Guid missionId);

    Task<OpenMissionResultContract> ReselectRoles(ReselectRolesContract reselectRolesContract);

    Task<GetMultipleMissionFormContract> GetMultipleForm();

    /// <summary>
    /// synchronizationContract defaults to null, so callers without one can omit it.
    /// </summary>
    Task<AddOperationResultContract> AddMultiple(AddEditMultipleMissionContract addEditMissionContract, AddMultipleMissionSynchronizationContract synchronizationContract = null);

    Task<GetInformationAndResourcesContract> GetInformationAndResources(GetInformationAndResourcesFilterContract filter);

    Task<GetElsMissionListFiltersContract> GetElsFilters();

    Task<OperationResultContract> AddNewElsMission(AddEditELSMissionContract addEditELSMissionContract);

    Task<OperationResultContract> AddOrganogramTemplateMission(AddOrganogramTemplateMissionContract addOrganogramTemplateMissionContract);

    Task<bool> CheckIfOrganogramTemplateMissionExists(Guid addOrganogramTemplateMissionId);

    Task<bool> CanEditMission(Guid missionId);

    Task<IList<Role>> GetAllowedRoles(UserSessionContract userSession);

    Task<Guid?> GetMainRoleId(UserSessionContract currentUserSession);

    Task<OperationResultContract> PermanentlyDeleteMission(Guid id);

    /// <summary>
    /// shouldValidateIsAdmin defaults to true, and callers must pass false explicitly to get the
    /// other behaviour.
    /// </summary>
    Task<OperationResultContract> PermanentlyDeleteMany(ListIdsContract missionIds, bool shouldValidateIsAdmin = true);

    Task<OperationResultContract> PermanentlyDeleteMissions(int hours);

    /// <summary>
    /// global:: is required because, inside this namespace, Contracts would first resolve to
    /// DomainServices.Contracts. The prefix forces the root Contracts namespace, and the same
    /// applies to the station cockpit methods below.
    /// </summary>
    Task<List<global::Contracts.Missions.MissionStateHistoryContract>> GetMissionStateHistory(Guid id, int count);

    /// <summary>
    /// Overloaded to accept either a loaded Mission entity or only its id.
    /// </summary>
    Task<List<MissionRelatedEquipmentDto>> GetRelatedEquipment(Mission mission);

    Task<List<MissionRelatedEquipmentDto>> GetRelatedEquipment(Guid missionId);

    Task<IList<MissionRelatedResourceDto>> GetRelatedResources(GetResourceSearchContract contract, bool isMultiMission = true);

    /// <summary>
    /// Paging and sorting come from a PagedSortContract typed on MissionOrderOptions, and the paged
    /// result carries the same option type.
    /// </summary>
    Task<PagedContract<global::Contracts.Missions.StationCockpitMissionContract, MissionOrderOptions>> GetStationCockpitList(PagedSortContract<MissionOrderOptions> pagedSortContract);

    Task<List<global::Contracts.Missions.StationCockpitMissionContract>> GetStationCockpitListDetails(List<Guid> missionIds);
}
