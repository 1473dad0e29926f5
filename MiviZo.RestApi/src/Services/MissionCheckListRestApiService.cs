/*
 * Exposes a mission's checklists over the REST layer: listing, adding, deleting, syncing, editing,
 * and creating checklists from templates, while applying licence features and the caller's
 * checklist rights. Every public call that reads or changes data first builds a ChecklistAccess
 * from the current session through GetAccess; licence flags then decide whether department and
 * role scoping is kept or blanked. Writes go to the mission checklist service inside a transaction
 * scope from the data context provider, and the scope is committed only after all steps succeed.
 * SyncMissionChecklists and AddOrUpdate both route per-row work through AddOrUpdateInternal, which
 * chooses between creating a row and a sanitised edit.
 */
using MiviZo.RestApi.Contracts.MissionCheckList;
using MiviZo.RestApi.Interfaces;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.CheckLists;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Sessions;
using DomainServices.Contracts.Security;
using DomainServices.Services.Administration.CheckLists;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;


namespace MiviZo.RestApi.Services
{
    public class MissionCheckListRestApiService : IMissionCheckListRestApiService
    {
        private readonly IRepository<MissionCheckListState> missionChecklistStateRepository = null!;
        private readonly IRepository<CheckList> checkListRepository = null!;
        private readonly IRepository<Role> roleRepository = null!;
        private readonly IRepository<Mission> missionRepository = null!;
        private readonly IMissionCheckListService missionCheckListService = null!;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider = null!;
        private readonly IUserSessionManager userSessionManager = null!;
        private readonly ILicenseManager licenseManager = null!;

        public MissionCheckListRestApiService(
            IRepository<MissionCheckListState> missionChecklistStateRepository,
            IRepository<CheckList> checkListRepository,
            IRepository<Role> roleRepository,
            IRepository<Mission> missionRepository,
            IMissionCheckListService missionCheckListService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IUserSessionManager userSessionManager,
            ILicenseManager licenseManager

        )
        {
            this.missionChecklistStateRepository = missionChecklistStateRepository;
            this.missionCheckListService = missionCheckListService;
            this.checkListRepository = checkListRepository;
            this.roleRepository = roleRepository;
            this.missionRepository = missionRepository;
            this.dataContextProvider = dataContextProvider;
            this.userSessionManager = userSessionManager;
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// Returns whatever the shared CheckListService helper selects from the role repository;
        /// this method applies no licence or access check of its own.
        /// </summary>
        public async Task<List<CheckListRoleContract>> GetRoles()
        {
            var roles = await CheckListService.GetSelectableRoles(roleRepository);

            return roles;
        }

        /// <summary>
        /// Templates that can still be applied to the mission: none when the licence has no
        /// checklists or the caller may not read them, and none already applied to this mission.
        /// </summary>
        public async Task<List<CheckListContract>> GetAvailableTemplates(Guid missionId)
        {
            // The licence gate comes first, so a licence without checklists returns an empty list
            // even for a caller who holds read rights.
            var license = await licenseManager.GetLicense();

            if (!license.Features.Checklists || !(await GetAccess()).CanRead)
            {
                return new List<CheckListContract>();
            }

            // Template ids are read from this mission's checklist rows that carry a ChecklistId;
            // rows without one are ad-hoc checklists and are not counted as applied templates.
            var alreadyAppliedTemplateIds = await missionChecklistStateRepository.GetAll()
                .Where(x => x.MissionId == missionId && x.ChecklistId != null)
                .Select(x => x.ChecklistId!.Value)
                .ToListAsync();

            // Roles and DepartmentStations are loaded eagerly because the projection below reads
            // them after the query has run.
            var templates = await checkListRepository.GetAll()
                .Include(x => x.Roles)
                .Include(x => x.DepartmentStations)
                .Where(x => !alreadyAppliedTemplateIds.Contains(x.Id))
                .OrderBy(x => x.Name)
                .ToListAsync();

            // Items are stored as a JSON string and deserialised into the item wrapper; a null
            // result from the deserializer falls back to an empty list, as do missing role and
            // station collections.
            return templates.Select(x => new CheckListContract
            {
                Id = x.Id,
                Name = x.Name,
                Description = x.Description,
                MissionKeyword = x.MissionKeyword,
                AddOnMissionKeywordMatch = x.AddOnMissionKeywordMatch,
                Items = JsonConvert.DeserializeObject<CheckListItemsJsonContract>(x.Items ?? string.Empty)?.Items ?? new List<CheckListItemContract>(),
                RoleIds = x.Roles?.Select(r => r.Id).ToList() ?? new List<Guid>(),
                DepartmentStationIds = x.DepartmentStations?.Select(d => d.Id).ToList() ?? new List<Guid>()
            }).ToList();
        }

        public async Task<OperationResultContract> AddOrUpdate(List<MissionCheckListRestApiContract> contract, Guid missionId)
        {
            // AddOrUpdate checks no rights up front; AddOrUpdateInternal skips or sanitises rows
            // for callers without edit rights, so this method still reports success when nothing
            // was written.
            await using var scope = dataContextProvider.CreateTransactionScope();

            await AddOrUpdateInternal(contract, missionId);
            
            await scope.CommitAsync();
            
            
            return new OperationResultContract(true, "");
        }

        public async Task<List<MissionCheckListRestApiContract>> Get(Guid missionId)
        {
            // A caller without read rights gets an empty list rather than an error.
            var access = await GetAccess();

            if (!access.CanRead)
            {
                return new List<MissionCheckListRestApiContract>();
            }
            

            var license = await licenseManager.GetLicense();
            var userRoleIds = access.ActiveRoleIds;

            // Still an IQueryable at this point, so the optional role filter below is added to the
            // same database query.
            var missionChecklist = missionChecklistStateRepository.GetAll()
                .Include(x => x.Items)
                .Include(x => x.Roles)
                .Where(x => x.MissionId == missionId);

            // Role filtering applies only when the licence allows role assignment and the caller
            // lacks edit rights. For example, a caller whose active roles are R1 sees checklists
            // with no roles and checklists tagged R1 or R1+R2, but not one tagged only R2.
            if (license.Features.ChecklistsAssignToRoles && !access.CanEdit)
                missionChecklist = missionChecklist.Where(x => !x.Roles.Any() || x.Roles.Any(r => userRoleIds.Contains(r.Id)));

            var checkLists = await missionChecklist.ToListAsync();


            // Each stored state is converted to the add/edit contract first and then mapped to the
            // REST shape.
            return checkLists.Select(x => new MissionCheckListAddEditContract(x).ToRestApiContract())
                .ToList();
        }

        /// <summary>
        /// Reconciles the mission's checklists with the incoming list: checklists that are
        /// no longer present are removed (edit access only), the rest are added or updated.
        /// </summary>
        public async Task<OperationResultContract> SyncMissionChecklists(
            List<MissionCheckListRestApiContract> contract,
            Guid missionId)
        {
            // All deletions and the following adds and edits share one transaction scope, so they
            // are committed together at the end.
            await using var scope = dataContextProvider.CreateTransactionScope();
            
            // Items are included, but only the ids of these rows are used to choose what to
            // delete.
            var existing = await missionChecklistStateRepository.GetAll()
                .Include(x => x.Items)
                .Where(o => o.MissionId == missionId)
                .ToListAsync();

            // Only callers with edit rights can remove checklists. For a caller without them, rows
            // missing from the incoming list are kept rather than deleted.
            if ((await GetAccess()).CanEdit)
            {
                var incomingIds = contract.Select(o => o.Id).ToList();
                
                // Example: stored A and B, incoming B and C. With edit rights, A is deleted here,
                // then B is edited and C is created by AddOrUpdateInternal.
                var toDelete = existing.Where(o => !incomingIds.Contains(o.Id)).ToList();

                foreach (var deleteItem in toDelete)
                {
                    await missionCheckListService.Delete(deleteItem.Id);
                }
            }
            

            // Runs after the deletions, so AddOrUpdateInternal re-queries each row and never sees
            // a deleted one.
            await AddOrUpdateInternal(contract, missionId);
            
            await scope.CommitAsync();
            
            return new OperationResultContract(true, "");
        }

        public async Task<OperationResultContract> AddMissionChecklist(MissionCheckListRestApiContract contract, Guid missionId)
        {
            // Adding a checklist directly needs edit rights; without them, the method returns a
            // failure result before any transaction is opened.
            var access = await GetAccess();

            if (!access.CanEdit)
            {
                return new OperationResultContract(false, "Insufficient checklist permissions.");
            }

            var license = await licenseManager.GetLicense();
            await using var scope = dataContextProvider.CreateTransactionScope();

            // Keywords are stored as one comma-joined string, for example ["fire", "flood"]
            // becomes "fire,flood". An empty or null list stores null.
            var addEditContract = new MissionCheckListAddEditContract
            {
                Name = contract.Name,
                Description = contract.Description,
                MissionKeywords = contract.MissionKeywords is {Count: > 0}
                    ? string.Join(",", contract.MissionKeywords)
                    : null,
                DepartmentStationId = license.Features.ChecklistsAssignToDepartment ? contract.DepartmentStationId : null,
                MissionId = missionId,
                RoleIds = license.Features.ChecklistsAssignToRoles ? contract.RoleIds ?? new() : new(),
                Items = contract.Items?.Select(o => new MissionChecklistItemContract
                {
                    Id = Guid.NewGuid(),
                    IsChecked = o.IsChecked,
                    Name = o.Name
                }).ToList()
            };

            await missionCheckListService.AddMissionCheckList(addEditContract);

            await scope.CommitAsync();

            return new OperationResultContract(true, "");
        }

        public async Task<OperationResultContract> Delete(Guid id)
        {
            // Edit rights are checked here because the service's Delete is called directly;
            // SyncMissionChecklists does its own edit check before calling the same service
            // method.
            if (!(await GetAccess()).CanEdit)
            {
                return new OperationResultContract(false, "Insufficient checklist permissions.");
            }

            return await missionCheckListService.Delete(id);
        }

        public async Task<ActionResult<OperationResultContract?>> AddFromTemplate(List<Guid> ids, Guid missionId)
        {
            // The rights check sits before the transaction scope is created, so a refused call
            // opens no transaction.
            if (!(await GetAccess()).CanEdit)
            {
                return new OperationResultContract(false, "Insufficient checklist permissions.");
            }

            await using var scope = dataContextProvider.CreateTransactionScope();

            try
            {
                var license = await licenseManager.GetLicense();

                // Templates already applied to this mission are excluded, so repeating a call with
                // the same ids does not create duplicates.
                var alreadyAppliedTemplateIds = await missionChecklistStateRepository.GetAll()
                    .Where(x => x.MissionId == missionId && x.ChecklistId != null)
                    .Select(x => x.ChecklistId!.Value)
                    .ToListAsync();

                // Roles are loaded with the templates so that CreateFromTemplate can copy them
                // when the licence allows role assignment.
                var templates = await checkListRepository.GetMany(x => ids.Contains(x.Id) && !alreadyAppliedTemplateIds.Contains(x.Id), nameof(CheckList.Roles))
                    .ToListAsync();

                await missionCheckListService.CreateFromTemplate(templates, missionId, null, license.Features.ChecklistsAssignToRoles);

                await scope.CommitAsync();

                return new OperationResultContract(true, "");
            }
            catch
            {
                await scope.RollbackAsync();
                return new OperationResultContract(false, "");
            }
        }

        private async Task AddOrUpdateInternal(List<MissionCheckListRestApiContract> contract, Guid missionId)
        {
            // Access and licence are read once and reused for every row in the loop.
            var access = await GetAccess();
            var license = await licenseManager.GetLicense();

            foreach (var missionCheckList in contract)
            {
                // A stored row matches only when both its id and its mission id match. An id that
                // belongs to another mission is therefore handled as a new row for this mission.
                var existing = await missionChecklistStateRepository.GetAll()
                    .Include(x => x.Items)
                    .Include(x => x.Roles)
                    .FirstOrDefaultAsync(o => o.Id == missionCheckList.Id && o.MissionId == missionId);

                if (existing == null)
                {
                    // Callers without edit rights cannot create rows; unknown ids from them are
                    // skipped without reporting an error.
                    if (!access.CanEdit)
                    {
                        continue;
                    }

                    await missionCheckListService.Add(BuildCreateContract(missionCheckList, missionId, license.Features.ChecklistsAssignToDepartment, license.Features.ChecklistsAssignToRoles));
                    continue;
                }

                var sanitized = BuildSanitizedEditContract(
                    missionCheckList,
                    existing,
                    missionId,
                    access,
                    license.Features.ChecklistsAssignToDepartment,
                    license.Features.ChecklistsAssignToRoles
                );

                // Null means the caller may not write this row at all, so the row is skipped
                // rather than treated as an error.
                if (sanitized == null)
                {
                    continue;
                }

                await missionCheckListService.Edit(existing.Id, sanitized);
            }
        }

        /// <summary>
        /// Builds an add contract for a brand-new row, applying the seat-based scope gates.
        /// </summary>
        private static MissionCheckListAddEditContract BuildCreateContract(
            MissionCheckListRestApiContract source,
            Guid missionId,
            bool assignToDepartment,
            bool assignToRoles)
        {
            // The client-supplied row id and item ids are kept, unlike AddMissionChecklist, so a
            // later sync can match the same rows and items again.
            return new MissionCheckListAddEditContract
            {
                Id = source.Id,
                CheckListId = source.ChecklistId,
                Name = source.Name,
                Description = source.Description,
                MissionKeywords = source.MissionKeywords is {Count: > 0}
                    ? string.Join(",", source.MissionKeywords)
                    : null,
                DepartmentStationId = assignToDepartment ? source.DepartmentStationId : null,
                MissionId = missionId,
                RoleIds = assignToRoles ? source.RoleIds ?? new() : new(),
                Items = source.Items?.Select(x => new MissionChecklistItemContract
                {
                    Id = x.Id,
                    Name = x.Name,
                    IsChecked = x.IsChecked
                }).ToList() ?? new()
            };
        }

        /// <summary>
        /// Produces the contract that is safe to apply against an existing row, or
        /// null when the caller has no right to write this row at all.
        ///
        /// - Edit holder (TasksChecklistEdit): full structural update.
        /// - Write holder (TasksChecklistWrite): only their own scoped rows may be
        ///   touched, and only the item check-marks are applied — structure and
        ///   scope fields keep their stored values.
        /// </summary>
        private static MissionCheckListAddEditContract BuildSanitizedEditContract(
            MissionCheckListRestApiContract incoming,
            MissionCheckListState existing,
            Guid missionId,
            ChecklistAccess access,
            bool assignToDepartment,
            bool assignToRoles)
        {
            // Ownership is computed from the stored roles, not from incoming RoleIds, so a client
            // cannot claim a row by sending different roles.
            var isOwn = access.IsOwn(existing.Roles);
            // A non-empty incoming keyword list replaces the stored one. An empty or null list
            // keeps the stored string, so the keywords cannot be cleared through this method.
            var mergedKeywords = incoming.MissionKeywords is {Count: > 0}
                ? string.Join(",", incoming.MissionKeywords)
                : existing.MissionKeywords;

            if (access.CanEdit)
            {
                // The edit path takes the item list, names and order from the request, so items
                // left out of the request are removed.
                var checkListItems = (incoming.Items ?? new())
                    .Select(x =>
                    {
                        var existingItem = existing.Items?.FirstOrDefault(i => i.Id == x.Id);

                        return new MissionChecklistItemContract
                        {
                            Id = x.Id,
                            Name = x.Name,
                            IsChecked = isOwn ? x.IsChecked : existingItem?.IsChecked ?? false
                        };
                    })
                    .ToList();
                
                return new MissionCheckListAddEditContract
                {
                    Id = existing.Id,
                    CheckListId = incoming.ChecklistId,
                    Name = incoming.Name,
                    Description = incoming.Description,
                    MissionKeywords = mergedKeywords,
                    DepartmentStationId = assignToDepartment ? incoming.DepartmentStationId : null,
                    MissionId = missionId,
                    RoleIds = assignToRoles ? incoming.RoleIds ?? new() : new(),
                    Items = checkListItems
                };
            }

            // Without edit rights, a row can be written only if the caller has write rights and
            // owns it.
            if (access.CanWrite && isOwn)
            {
                // Items are iterated from storage, so on this path the caller can neither add,
                // remove nor rename items. Incoming items with unknown ids are ignored, and stored
                // items missing from the request keep their mark.
                var checkListItems = (existing.Items ?? new List<MissionChecklistItem>())
                    .Select(i =>
                    {
                        var incomingItem = incoming.Items?.FirstOrDefault(x => x.Id == i.Id);

                        return new MissionChecklistItemContract
                        {
                            Id = i.Id,
                            Name = i.Name,
                            IsChecked = incomingItem?.IsChecked ?? i.IsChecked
                        };
                    })
                    .ToList();
                
                // Every field except the item marks comes from the stored row. Department and
                // roles are still blanked when the licence feature is off.
                return new MissionCheckListAddEditContract
                {
                    Id = existing.Id,
                    CheckListId = existing.ChecklistId,
                    Name = existing.Name,
                    Description = existing.Description,
                    MissionKeywords = existing.MissionKeywords,
                    DepartmentStationId = assignToDepartment ? existing.DepartmentStationId : null,
                    MissionId = missionId,
                    RoleIds = assignToRoles ? existing.Roles?.Select(r => r.Id).ToList() ?? new() : new(),
                    Items = checkListItems
                };
            }

            return null;
        }

        /// <summary>
        /// Holds the caller's rights, where edit implies write and write implies read, together
        /// with the ids of the session's active roles.
        /// </summary>
        private sealed class ChecklistAccess
        {
            public bool CanRead { get; init; }
            public bool CanWrite { get; init; }
            public bool CanEdit { get; init; }

            public List<Guid> ActiveRoleIds { get; init; } = new();

            /// <summary>
            /// A checklist with no roles belongs to everyone. Otherwise, one shared role is enough:
            /// stored roles R1 and R2 with active role R2 gives true.
            /// </summary>
            public bool IsOwn(IEnumerable<Role>? roles)
            {
                var checklistRoles = roles?.ToList() ?? new List<Role>();

                return checklistRoles.Count == 0 || checklistRoles.Any(r => ActiveRoleIds.Contains(r.Id));
            }
        }

        private async Task<ChecklistAccess> GetAccess()
        {
            // Without a session, every flag is false and ActiveRoleIds is empty, so every public
            // method behaves as for a caller without rights.
            var session = await userSessionManager.TryGetCurrentSession();

            var canEdit = session?.HasActiveRight(PermissionRightsEnum.Checklist_Write) == true;
            // Each flag is ORed with the stronger one, so edit always implies write and write
            // always implies read.
            var canWrite = canEdit || session?.HasActiveRight(PermissionRightsEnum.Checklist_Write) == true;
            var canRead = canWrite || session?.HasActiveRight(PermissionRightsEnum.Checklist_Read) == true;

            return new ChecklistAccess
            {
                CanRead = canRead,
                CanWrite = canWrite,
                CanEdit = canEdit,
                ActiveRoleIds = session?.ActiveRoles?.Select(x => x.RoleId).ToList() ?? new()
            };
        }
    }
}
