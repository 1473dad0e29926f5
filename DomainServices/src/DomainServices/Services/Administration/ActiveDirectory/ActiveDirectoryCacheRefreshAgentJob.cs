/*
 * Rebuilds a site's cached copy of active directory groups and users when the configured schedule
 * says a run is due. Run reads the job settings and returns if the job is inactive or not yet due.
 * Otherwise it marks the agent in progress, refreshes groups, then users, and records Completed.
 * Each refresh reads entries from the directory and, inside one database transaction, deletes the
 * site's cache, inserts the entries in pages of 1000 and publishes a matching event for each step.
 * Those events are committed only after the database commit. Any exception marks the agent Failed
 * and is logged, not rethrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Interfaces;
using Common.Logging;
using DomainModel.Entitites;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Administration.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.ActiveDirectory
{
    public class ActiveDirectoryCacheRefreshAgentJob
        : IActiveDirectoryCacheRefreshAgentJob
    {
        /// <summary>
        /// Page size for inserts. With 2500 groups, pages = (2500 + 999) / 1000 = 3, holding 1000,
        /// 1000 and 500 entries.
        /// </summary>
        private const int InsertTopRows = 1000;

        private readonly ILogger logger;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IActiveDirectoryContextSubservice activeDirectoryContextSubservice;
        private readonly IActiveDirectoryCacheRefreshSubservice activeDirectoryCacheRefreshSubservice;
        private readonly IActiveDirectoryConfiguration activeDirectoryConfiguration;
        private readonly IActiveDirectoryCacheEntitiesContextProvider activeDirectoryCacheEntitiesContextProvider;
        private readonly IActiveDirectoryCacheRefreshSynchronizationSubservice activeDirectoryCacheRefreshSynchronizationSubservice;

        public ActiveDirectoryCacheRefreshAgentJob(
            ILogger logger,
            IDateTimeProvider dateTimeProvider,
            IActiveDirectoryContextSubservice activeDirectoryContextSubservice,
            IActiveDirectoryConfiguration activeDirectoryConfiguration,
            IActiveDirectoryCacheEntitiesContextProvider activeDirectoryCacheEntitiesContextProvider,
            IActiveDirectoryCacheRefreshSynchronizationSubservice activeDirectoryCacheRefreshSynchronizationSubservice,
            IActiveDirectoryCacheRefreshSubservice activeDirectoryCacheRefreshSubservice)
        {
            this.logger = logger;
            this.dateTimeProvider = dateTimeProvider;
            this.activeDirectoryContextSubservice = activeDirectoryContextSubservice;
            this.activeDirectoryConfiguration = activeDirectoryConfiguration;
            this.activeDirectoryCacheEntitiesContextProvider = activeDirectoryCacheEntitiesContextProvider;
            this.activeDirectoryCacheRefreshSynchronizationSubservice = activeDirectoryCacheRefreshSynchronizationSubservice;
            this.activeDirectoryCacheRefreshSubservice = activeDirectoryCacheRefreshSubservice;
        }

        public async Task Run(Guid siteId)
        {
            try
            {
                var jobSettings = await this.activeDirectoryConfiguration.GetAgentJobSettings();

                // An inactive job returns before any status is written, so the stored status is
                // left unchanged.
                if (!jobSettings.IsActive)
                {
                    return;
                }

                var currentUtcDate = this.dateTimeProvider.GetUtcNow();
                var nextExecutionDate = jobSettings.CalculateNextExecutionDate(currentUtcDate);

                // A null date means no next run could be computed, and a later date means the run
                // is not due yet. Both return quietly without logging or changing status.
                if (nextExecutionDate == null || nextExecutionDate > currentUtcDate)
                {
                    return;
                }

                this.logger.Info("ActiveDirectoryCacheRefreshAgentJob started.");

                // Records the scheduled date as in progress before any cache work. The null check
                // above makes .Value safe here.
                await this.activeDirectoryConfiguration.UpdateAgentInProgressInfo(nextExecutionDate.Value);

                // Groups are refreshed and committed before users start, so a failure while
                // refreshing users leaves the new group cache in place.
                await this.UpdateGroups(jobSettings, siteId, currentUtcDate);
                await this.UpdateUsers(jobSettings, siteId, currentUtcDate);

                await SetAgentStatusCompleted();
                this.logger.Info("ActiveDirectoryCacheRefreshAgentJob has finished.");

            }
            catch (Exception ex)
            {
                // Failure is recorded and the exception is swallowed, so the caller sees a normal
                // completion either way.
                await SetAgentStatusFailed();
                this.logger.Error(ex);
            }

        }

        private async Task UpdateGroups(
            ActiveDirectoryCacheRefreshAgentSettingDto settings,
            Guid siteId,
            DateTime currentUtcDate)
        {
            var groups = this.activeDirectoryContextSubservice.GetGroups(settings.DomainName, settings.GroupPaths);
            this.logger.Info($"{nameof(ActiveDirectoryCacheRefreshAgentJob)} - {groups.Count} groups to save.");

            // An empty directory result returns before the delete, so the existing group cache is
            // kept rather than emptied.
            if (!groups.Any())
            {
                return;
            }

            // The event transaction opens before the database scope and is committed only after
            // that scope commits. If anything throws first, neither Commit is reached.
            using var eventTransaction = this.activeDirectoryCacheRefreshSynchronizationSubservice.BeginEventTransaction();

            using (var scope = this.activeDirectoryCacheEntitiesContextProvider.BeginTransaction())
            {
                // Deleting first means the cache is replaced, not merged. The delete event is
                // published before any add events.
                await this.activeDirectoryCacheRefreshSubservice.DeleteGroupCache(siteId);
                await this.activeDirectoryCacheRefreshSynchronizationSubservice.PublishDeleteGroupsCacheEvent(currentUtcDate, siteId);

                var page = 0;
                // Integer ceiling division, so a final partial page is still inserted.
                var pages = (groups.Count + InsertTopRows - 1) / InsertTopRows;

                do
                {
                    var portionGroupsToAdd = groups
                        .Skip(page * InsertTopRows)
                        .Take(InsertTopRows)
                        .Select(x => new ActiveDirectoryGroupAddContract(x))
                        .ToList();

                    var contract = new ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryGroupAddContract>(portionGroupsToAdd);
                    await this.activeDirectoryCacheRefreshSubservice.AddGroupCache(contract);
                    // One add event per page, carrying the same contract that was just inserted.
                    await this.activeDirectoryCacheRefreshSynchronizationSubservice.PublishAddManyGroupsCacheEvent(contract, currentUtcDate, siteId);

                    page++;
                }
                while (page < pages);

                await scope.CommitAsync();
            }

            await eventTransaction.Commit();
        }

        private async Task UpdateUsers(
            ActiveDirectoryCacheRefreshAgentSettingDto settings,
            Guid siteId,
            DateTime currentUtcDate)
        {
            // The filter setting becomes a single flag that tells GetUsers whether to take users
            // from groups in the paths.
            var userFromGroup = settings.UserPathFilter == ActiveDirectoryUserPathFilterEnum.UsersFromGroupInPath;

            var users = this.activeDirectoryContextSubservice.GetUsers(
                    settings.DomainName,
                    settings.UserPaths,
                    userFromGroup);

            this.logger.Info($"{nameof(ActiveDirectoryCacheRefreshAgentJob)} - {users.Count} users to save.");

            if (!users.Any())
            {
                // As with groups, an empty result leaves the current user cache untouched.
                return;
            }

            using var eventTransaction = this.activeDirectoryCacheRefreshSynchronizationSubservice.BeginEventTransaction();

            using (var scope = this.activeDirectoryCacheEntitiesContextProvider.BeginTransaction())
            {
                await this.activeDirectoryCacheRefreshSubservice.DeleteUserCache(siteId);
                await this.activeDirectoryCacheRefreshSynchronizationSubservice.PublishDeleteUsersCacheEvent(currentUtcDate, siteId);

                var page = 0;
                var pages = (users.Count + InsertTopRows - 1) / InsertTopRows;

                do
                {
                    var portionUsersToAdd = users
                        .Skip(page * InsertTopRows)
                        .Take(InsertTopRows)
                        .Select(x => new ActiveDirectoryUserAddContract(x))
                        .ToList();

                    var contract = new ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryUserAddContract>(portionUsersToAdd);
                    await this.activeDirectoryCacheRefreshSubservice.AddUserCache(contract);
                    await this.activeDirectoryCacheRefreshSynchronizationSubservice.PublishAddManyUsersCacheEvent(contract, currentUtcDate, siteId);

                    page++;
                }
                while (page < pages);

                await scope.CommitAsync();
            }

            // Runs after the cache transaction has committed, outside it, and before the events
            // are committed. If it throws, the catch in Run marks the job Failed even though the
            // new user rows are already stored.
            await this.activeDirectoryCacheRefreshSubservice.UpdateUsersNames();
            await eventTransaction.Commit();
        }

        private async Task SetAgentStatusCompleted()
        {
            await this.activeDirectoryConfiguration.UpdateAgentSynchronizationStatus(ActiveDirectoryCacheRefreshStatus.Completed);
        }

        private async Task SetAgentStatusFailed()
        {
            await this.activeDirectoryConfiguration.UpdateAgentSynchronizationStatus(ActiveDirectoryCacheRefreshStatus.Failed);
        }
    }
}
