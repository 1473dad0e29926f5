/*
 * Limits administrative entities to department stations, based on the current user session and
 * this installation's synchronization settings. GetAllowedDepartmentIdsAsync computes the station
 * scope, and the query filter, share check, default assignment and edit-permission methods all
 * consume it. Incoming station IDs are widened with every ancestor station and checked against the
 * station table by ResolveDepartmentStationIds. The link-writing methods then turn those IDs into
 * link rows through a repository and factory that the caller supplies. Every public method reads
 * the session again on each call, so the class keeps no per-request state beyond its injected
 * dependencies.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using Framework.DataAccess.DataContext.Repositories;
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Security.Sessions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration
{
    public class AdministrativeEntityService : IAdministrativeEntityService
    {
        private readonly IUserSessionManager userSessionManager;

        /// <summary>
        /// Holds the stations made available to this synchronization client; it is read only when
        /// the client settings do not ask for full synchronization.
        /// </summary>
        private readonly IRepository<SynchronizationClientAvailableDepartmentStation>
            synchronizationClientAvailableDepartmentStationRepository;

        private readonly IRepository<DepartmentStation> departmentStationRepository;
        private readonly ISynchronizationSettingsProvider synchronizationSettingsProvider;
        private readonly IUsersDepartmentsSubservice usersDepartmentsSubservice;
        private readonly IRepository<UserDepartmentStation> userDepartmentStationRepository;
        private readonly ISynchronizationClientStateManager synchronizationClientStateManager;

        public AdministrativeEntityService(
            IUserSessionManager userSessionManager,
            IRepository<DepartmentStation> departmentStationRepository,
            IRepository<UserDepartmentStation> userDepartmentStationRepository,
            ISynchronizationSettingsProvider synchronizationSettingsProvider,
            ISynchronizationClientStateManager synchronizationClientStateManager,
            IRepository<SynchronizationClientAvailableDepartmentStation>
                synchronizationClientAvailableDepartmentStationRepository)
        {
            this.userSessionManager = userSessionManager;
            this.departmentStationRepository = departmentStationRepository;
            this.synchronizationClientAvailableDepartmentStationRepository =
                synchronizationClientAvailableDepartmentStationRepository;
            this.synchronizationSettingsProvider = synchronizationSettingsProvider;
            this.userDepartmentStationRepository = userDepartmentStationRepository;
            this.synchronizationClientStateManager = synchronizationClientStateManager;
        }

        /// <summary>
        /// An entity passes when any of its station links points to an allowed station, or when its
        /// creator's station is allowed. For example, with allowed {A}, an entity linked only to B
        /// but created at A is kept. The result stays an IQueryable, so the ID union becomes a
        /// subquery and the caller can keep composing.
        /// </summary>
        public async Task<IQueryable<T>> ApplyAdministrativeDepartmentFilterAsync<T, TLink>(IQueryable<T> query)
            where T : AdministrativeEntityBase, IHasAdministrativeDepartmentStations<TLink>
            where TLink : EntityAdministrativeDepartmentStationBase
        {
            var isFilteringNeeded = await CheckIsFilteringNeeded();
            if (!isFilteringNeeded)
            {
                return query;
            }

            // Materialised so that Contains becomes an IN list in both branches of the union.
            var allowedDepartmentIds = (await GetAllowedDepartmentIdsAsync()).ToList();
            var allowedEntityIds = query
                .Where(x => x.AdministrativeDepartmentStations.Any(ds =>
                    allowedDepartmentIds.Contains(ds.AdministrativeDepartmentStationId)))
                .Select(x => x.Id)
                .Union(query
                    .Where(x => x.Creator != null && x.Creator.CreatorDepartmentStationId != null &&
                                allowedDepartmentIds.Contains(x.Creator.CreatorDepartmentStationId.Value))
                    .Select(x => x.Id));

            // Filtering by Id instead of returning the union keeps T as the element type and
            // leaves the caller's query shape intact.
            return query.Where(x => allowedEntityIds.Contains(x.Id));
        }

        /// <summary>
        /// The result is true whenever the session's synchronization role is Client and false
        /// otherwise, including when the role is null.
        /// </summary>
        public async Task<bool> CheckIsFilteringNeeded()
        {
            var userSession = await userSessionManager.GetCurrentUserSession();

            return userSession.SynchronizationRole == SynchronizationRoleEnum.Client ||
                   userSession.SynchronizationRole == SynchronizationRoleEnum.Client &&
                   userSession.AdministratorUserSubtype == AdministratorUserSubtypeEnum.MunicipalityAdministrator;
        }

        /// <summary>
        /// The main administrator is an Administrator with no subtype. On a Client session the
        /// result is every non-deleted station for the main administrator and the user's own linked
        /// stations for anyone else. Otherwise, full synchronization gives the same split. Without
        /// it the result is the client-available stations, intersected with the user's stations for
        /// anyone but the main administrator. For example, available {A,B} and user {B,C} gives
        /// {B}.
        /// </summary>
        public async Task<List<Guid>> GetAllowedDepartmentIdsAsync()
        {
            var userSession = await userSessionManager.GetCurrentUserSession();
            var isMainAdmin = userSession.UserType == TypeOfUserEnum.Administrator &&
                              !userSession.AdministratorUserSubtype.HasValue;

            // The user's stations are not filtered by DeleteDate, unlike allDeps below.
            var userDepartmentIds = userDepartmentStationRepository.GetMany(r => r.UserId == userSession.UserId).Select(q => q.DepartmentStationId).ToList();

            var allDeps =
                await departmentStationRepository.GetAll()
                    .Where(x => x.DeleteDate == null)
                    .Select(x => x.Id)
                    .ToListAsync();
            if (userSession.SynchronizationRole != SynchronizationRoleEnum.Client)
            {
                var clientSettings = await synchronizationClientStateManager.GetSynchronizationClientSettings();
                if (clientSettings.FullSynchronization)
                {
                    return isMainAdmin ? allDeps : userDepartmentStationRepository.GetMany(x => x.UserId == userSession.UserId).Select(x=> x.DepartmentStationId).ToList();
                }

                var clientDeps =
                    await synchronizationClientAvailableDepartmentStationRepository.GetAll()
                        .Select(x => x.DepartmentStationId)
                        .ToListAsync();

                // Keeps the order of clientDeps and drops any user station that the client does
                // not have.
                return isMainAdmin ? clientDeps : clientDeps.Where(x => userDepartmentIds.Contains(x)).ToList();
            }
            
            return isMainAdmin ? allDeps : userDepartmentIds;
        }

        /// <summary>
        /// Loads the parent map once and walks each ID upward. Only ancestors are returned, not the
        /// starting IDs. With C→B→A, input [C] yields [B, A]. Shared ancestors appear once because
        /// of Distinct.
        /// </summary>
        private async Task<List<Guid>> GetAllParentStationsAsync(List<Guid> stationIds)
        {
            var lookup = await GetDepartmentParentLookupAsync();

            return stationIds
                .SelectMany(id => TraverseParents(id, lookup))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// A null or empty list becomes a new empty list. Otherwise the ancestors and validated IDs
        /// that are not already present are appended. IDs already in the list stay even if the
        /// station table lacks them. For example, [C] becomes [C, B, A].
        /// </summary>
        public async Task LoadAdministrativeDepartmentStations(IHasAdministrativeDepartmentStationsContract contract)
        {
            if (contract?.AdministrativeDepartmentStations == null ||
                !contract.AdministrativeDepartmentStations.Any())
            {
                contract.AdministrativeDepartmentStations = new List<Guid>();
                return;
            }

            // 👇 Looks up all IDs includes parent stations
            var targetIds = await ResolveDepartmentStationIds(contract);

            contract.AdministrativeDepartmentStations ??= new List<Guid>();

            var existingIds = contract.AdministrativeDepartmentStations.ToHashSet();
            var idsToAdd = targetIds.Except(existingIds).ToList();

            contract.AdministrativeDepartmentStations.AddRange(idsToAdd);
        }

        /// <summary>
        /// Writes one link per resolved ID through factory(entityId, stationId). Existing links are
        /// left in place, so calling this for an entity that already has links adds rows alongside
        /// them.
        /// </summary>
        public async Task AddAdministrativeDepartmentStations<TLink>(
            Guid entityId,
            IHasAdministrativeDepartmentStationsContract contract,
            IRepository<TLink> repository,
            Func<Guid, Guid, TLink> factory)
            where TLink : EntityAdministrativeDepartmentStationBase
        {
            var targetIds = await ResolveDepartmentStationIds(contract);

            var links = targetIds.Select(depId => factory(entityId, depId)).ToList();

            await repository.AddRangeAsync(links);
        }

        /// <summary>
        /// The target set is resolved before any deletion. Then every link whose selected entity ID
        /// equals entityId is deleted, and the full new set is added.
        /// </summary>
        public async Task ReplaceAdministrativeDepartmentStations<TLink>(
            Guid entityId,
            IHasAdministrativeDepartmentStationsContract contract,
            IRepository<TLink> repository,
            Func<Guid, Guid, TLink> factory,
            Expression<Func<TLink, Guid>> entityIdSelector)
            where TLink : EntityAdministrativeDepartmentStationBase
        {
            var targetIds = (await ResolveDepartmentStationIds(contract)).ToHashSet();

            var entityLinkPredicate = BuildEntityIdEqualsPredicate(entityIdSelector, entityId);

            var entityLinks = await repository.GetAll()
                .Where(entityLinkPredicate)
                .ToListAsync();

            await repository.DeleteRangeAsync(entityLinks);

            var newLinks = targetIds.Select(depId => factory(entityId, depId)).ToList();

            await repository.AddRangeAsync(newLinks);
        }

        /// <summary>
        /// Reusing the selector's own parameter gives x =&gt; selector(x) == entityId as one lambda
        /// that EF can translate. A fresh parameter would leave the selector body bound to an
        /// unrelated parameter.
        /// </summary>
        private static Expression<Func<TLink, bool>> BuildEntityIdEqualsPredicate<TLink>(
            Expression<Func<TLink, Guid>> entityIdSelector,
            Guid entityId)
        {
            var body = Expression.Equal(entityIdSelector.Body, Expression.Constant(entityId));
            return Expression.Lambda<Func<TLink, bool>>(body, entityIdSelector.Parameters);
        }

        /// <summary>
        /// A null contract or list counts as empty. Ancestors only follow non-deleted stations, but
        /// the existence check here matches any station row by Id, deleted or not. The result is a
        /// set, so duplicates in the input collapse and unknown IDs are dropped.
        /// </summary>
        private async Task<HashSet<Guid>> ResolveDepartmentStationIds(IHasAdministrativeDepartmentStationsContract contract)
        {
            var incomingIds = contract?.AdministrativeDepartmentStations ?? new List<Guid>();
            // Get all parent station IDs
            var parentIds = await GetAllParentStationsAsync(incomingIds);
            // Combine original + parents
            var allIds = incomingIds.Concat(parentIds).Distinct().ToList();

            // 👇 Validate that all station IDs (including parents) exist
            var validIds = await departmentStationRepository.GetAll()
                .Where(x => allIds.Contains(x.Id))
                .Select(x => x.Id)
                .ToListAsync();

            return validIds.ToHashSet();
        }

        /// <summary>
        /// Under filtering this equals the allowed scope; otherwise it is every non-deleted
        /// station.
        /// </summary>
        public async Task<List<Guid>> GetDefaultDepartmentStationIds()
        {
            var isFilteringNeeded = await CheckIsFilteringNeeded();
            if (isFilteringNeeded)
            {
                return await GetAllowedDepartmentIdsAsync();
            }
            return await departmentStationRepository.GetAll()
                .Where(x => x.DeleteDate == null)
                .Select(x => x.Id)
                .ToListAsync();
        }

        /// <summary>
        /// Nothing happens when the navigation collection is null or empty.
        /// </summary>
        public async Task ClearAdministrativeDepartmentStations<TLink>(
            IHasAdministrativeDepartmentStations<TLink> entity,
            IRepository<TLink> repository)
            where TLink : EntityAdministrativeDepartmentStationBase
        {
            // The snapshot is taken first because the same collection is cleared after the delete.
            var existing = entity.AdministrativeDepartmentStations?.ToList();
            if (existing == null || !existing.Any()) return;

            await repository.DeleteRangeAsync(existing);

            // Clear the in-memory collection so EF can safely replace it
            entity.AdministrativeDepartmentStations.Clear();
        }

        /// <summary>
        /// Creator is set only when the contract carries a DepartmentStationId and the session has
        /// a synchronization role; otherwise any existing Creator stays. ClientName is filled only
        /// for the Client role.
        /// </summary>
        public async Task SetCreatorAsync<TContract>(TContract contract)
            where TContract : IHasAdministrativeDepartmentStationsContract
        {
            if (!contract.DepartmentStationId.HasValue) return;

            var session = await userSessionManager.GetCurrentUserSession();
            var syncRole = session.SynchronizationRole;
            if (!syncRole.HasValue) return;

            contract.Creator = new AdministrativeEntityCreator
            {
                SynchronizationRole = syncRole.Value,
                CreatorAdminType = session.AdministratorUserSubtype,
                ClientName =
                    syncRole == SynchronizationRoleEnum.Client
                        ? synchronizationSettingsProvider.Name
                        : null,
                CreatorDepartmentStationId = contract.DepartmentStationId
            };
        }


        /// <summary>
        /// The first check reduces to syncRole != Client, so a null role also gives FullEdit, as
        /// does CheckIsEntityCreator returning true. Otherwise PartialEdit needs three things: a
        /// Client role, entity.IsEditable, and an entityDepartmentStationId in the allowed scope.
        /// Anything else gets None. For example, a Client role with a null Creator gives FullEdit.
        /// </summary>
        public async Task<EditPermissionEnum> GetEditPermissionAsync<TEntity, TLink>(TEntity entity,
            SynchronizationRoleEnum? syncRole, Guid? entityDepartmentStationId)
            where TEntity : AdministrativeEntityBase, IHasAdministrativeDepartmentStations<TLink>
            where TLink : EntityAdministrativeDepartmentStationBase
        {
            var userSession = await userSessionManager.GetCurrentUserSession();
            var isMainAdmin = userSession.UserType == TypeOfUserEnum.Administrator &&
                              !userSession.AdministratorUserSubtype.HasValue;

            // 1️⃣ No sync or not in synced scope? Always editable
            if (syncRole != SynchronizationRoleEnum.Client &&
               !(isMainAdmin && syncRole == SynchronizationRoleEnum.Client) ||
                CheckIsEntityCreator(entity, syncRole, userSession))
            {
                return EditPermissionEnum.FullEdit;
            }

            if ((syncRole == SynchronizationRoleEnum.Client ||
                 syncRole == SynchronizationRoleEnum.Client) &&
                entity.IsEditable)
            {
                // The scope comes from the current session, not from the syncRole argument.
                var allowedDepartmentIds = await GetAllowedDepartmentIdsAsync();

                if (entityDepartmentStationId.HasValue)
                {
                    if (allowedDepartmentIds.Contains(entityDepartmentStationId.Value))
                    {
                        return EditPermissionEnum.PartialEdit;
                    }
                }
            }

            return EditPermissionEnum.None;
        }

        /// <summary>
        /// A null Creator returns true. Otherwise the result is true when the creator's role and
        /// syncRole are both Client and the creator's ClientName equals the configured Name, using
        /// case-sensitive string equality.
        /// </summary>
        public bool CheckIsEntityCreator<TEntity>(TEntity entity, SynchronizationRoleEnum? syncRole,
            UserSessionContract userSession) where TEntity : AdministrativeEntityBase
        {
            var creator = entity.Creator;
            if (creator == null)
                // no creator info: treat as central/main-server record
                return true;

            // Case 1: a main-administrator-origin record edited from the main administrator
            // client, the same client by name.
            return (creator.SynchronizationRole == SynchronizationRoleEnum.Client &&
                    syncRole == SynchronizationRoleEnum.Client &&
                    creator.ClientName == synchronizationSettingsProvider.Name) ||

                   // Case 2: client-origin record edited by the same client
                   (creator.SynchronizationRole ==
                    SynchronizationRoleEnum.Client &&
                    syncRole == SynchronizationRoleEnum.Client &&
                    creator.ClientName == synchronizationSettingsProvider.Name) ||

                   // Case 3: admin-client-origin record edited by the same admin-client role on
                   // the same client
                   (creator.SynchronizationRole == SynchronizationRoleEnum.Client &&
                    syncRole == SynchronizationRoleEnum.Client &&
                    creator.ClientName == synchronizationSettingsProvider.Name &&
                    creator.CreatorAdminType == userSession.AdministratorUserSubtype);
        }

        /// <summary>
        /// Appends the whole allowed scope without removing entries already in the list. The list
        /// must be non-null.
        /// </summary>
        public async Task AssignEntityToCurrentDepartmentStationsAsync<TContract>(TContract entity)
            where TContract : IHasAdministrativeDepartmentStationsContract
        {
            entity.AdministrativeDepartmentStations.AddRange(await GetAllowedDepartmentIdsAsync());
        }

        /// <summary>
        /// Returns false for an unknown id. Unlike the query filter, a matching creator station
        /// does not count here; only a station link does.
        /// </summary>
        public async Task<bool> CheckEntityIsSharedWithCurrentDepartmentStationsAsync<TEntity>(
            IRepository<TEntity> repository,
            Guid id)
            where TEntity : AdministrativeEntityBase, IHasAdministrativeDepartmentStations<ResourceAdministrativeDepartmentStation>
        {
            var allowedDepartmentIds = await GetAllowedDepartmentIdsAsync();

            return await repository.GetAll()
                .Where(x => x.Id == id &&
                            x.AdministrativeDepartmentStations.Any(ds =>
                                allowedDepartmentIds.Contains(ds.AdministrativeDepartmentStationId)))
                .AnyAsync();
        }

        /// <summary>
        /// Only non-deleted stations become keys, so a deleted parent ends the upward walk at that
        /// point.
        /// </summary>
        private async Task<Dictionary<Guid, Guid?>> GetDepartmentParentLookupAsync()
        {
            return await departmentStationRepository.GetAll()
                .Where(q => q.DeleteDate == null)
                .Select(x => new { x.Id, x.ParentId })
                .ToDictionaryAsync(x => x.Id, x => x.ParentId);
        }

        /// <summary>
        /// Runs lazily, when SelectMany enumerates it. It stops at a missing entry, a null parent,
        /// or a repeated parent. In a cycle A→B→A, start A yields B and then A itself before
        /// stopping.
        /// </summary>
        private static IEnumerable<Guid> TraverseParents(Guid startId, Dictionary<Guid, Guid?> lookup)
        {
            var visited = new HashSet<Guid>();

            while (lookup.TryGetValue(startId, out var parentId) && parentId.HasValue && visited.Add(parentId.Value))
            {
                yield return parentId.Value;
                startId = parentId.Value;
            }
        }

        /// <summary>
        /// Returns an empty string when either argument is missing, and null when no station has
        /// that Id. syncRole serves only as this guard.
        /// </summary>
        public async Task<string> GetCreatorDepartment(Guid? departmentId,
            SynchronizationRoleEnum? syncRole)
        {
            if (!syncRole.HasValue || !departmentId.HasValue) return string.Empty;

            return await departmentStationRepository.GetAll()
                .Where(x => x.Id == departmentId.Value)
                .Select(x => x.Name)
                .FirstOrDefaultAsync();
        }
    }
}
