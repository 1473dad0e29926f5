/*
 * Permanently deletes the stored data of a set of missions with a single SQL command and then
 * broadcasts synchronization events for them. The SQL comes from the operations provider, which
 * first loads the ids into a temp table. The command returns a row for each mission whose deletion
 * failed, with the step at which it failed. If the command itself throws, a second query fetches
 * those failures instead. The connection is opened and closed explicitly around the command.
 * Afterwards, permanent-delete events go out in batches of 100 under the current session's site
 * id. The caller receives the number of ids minus the number of failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Interfaces.Missions;
using Microsoft.EntityFrameworkCore;
using DomainModel.Entitites;
using System.Data;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Common.Logging;
using DomainModel;
using Common.Database;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;

namespace DomainServices.Services.Missions
{
    internal class ElsMissionCleanerSubservice : IElsMissionCleanerSubservice
    {
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IDatabaseOperationsSqlProvider databaseOperationsSqlProvider;
        private readonly ILogger logger;
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
        private readonly IUserSessionManager userSessionManager;

        public ElsMissionCleanerSubservice(
            IUserSessionManager userSessionManager,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider, 
            ILogger logger, 
            IDatabaseOperationsSqlProvider databaseOperationsSqlProvider)
        {
            this.dataContextProvider = dataContextProvider;
            this.databaseOperationsSqlProvider = databaseOperationsSqlProvider;
            this.logger = logger;
            this.userSessionManager = userSessionManager;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        }

        /// <summary>
        /// Core path that the other two public overloads call. Every exception is wrapped in a new
        /// Exception with the message "Error deleting mission data", so callers see the cause as
        /// InnerException.
        /// </summary>
        public async Task<int> DeleteMultipleMissionData(IQueryable<Guid> missionIds)
        {
            var context = this.dataContextProvider.Get();
            using var _ = this.dataContextProvider.CreateSharedDataContextScope();
            try
            {
                // Ids are materialized first because both the SQL text and the later event batches
                // need a concrete list.
                var mids = await missionIds.ToListAsync();
                
                // The ids are embedded into SQL that fills #tempMissionIds, and that text is then
                // wrapped into the full delete script.
                string query = this.databaseOperationsSqlProvider
                    .GetSelectIntoTempTableQueryFromIds(mids, "#tempMissionIds");

                string sqlCommand = this.databaseOperationsSqlProvider.GetDeleteMissionDataSql(query);

                await using var cmd = context.Database.GetDbConnection().CreateCommand();
                cmd.CommandText = sqlCommand;

                // Twelve hours is 43200 seconds, which allows for long multi-table deletes.
                var timeoutInSeconds = TimeSpan.FromHours(12).TotalSeconds;

                cmd.CommandTimeout = (int)timeoutInSeconds;

                // Opened explicitly so that the command, and any follow-up failure query, run on
                // the same open connection until the finally block closes it.
                await context.Database.OpenConnectionAsync();

                Dictionary<Guid, string> failedMissions = new Dictionary<Guid, string>();

                try
                {
                    Exception reported_exception = null;
                    try
                    {
                        await using var reader = await cmd.ExecuteReaderAsync();
                        while (await reader.ReadAsync())
                        {
                            var missionId = reader.GetGuid(0);
                            var step = reader.GetString(1);
                            // Keyed by mission id, so a mission reported twice counts once and
                            // keeps the last step read.
                            failedMissions[missionId] = step;
                            this.logger.Error($"Failed to delete mission data for mission {missionId} at step {step}.");
                        }
                    }
                    catch (Exception e)
                    {
                        // Captured rather than rethrown, so the failure query can run before
                        // deciding whether to throw.
                        reported_exception = e;
                    }

                    if (reported_exception != null)
                    {
                        var ex = reported_exception;
                        this.logger.Error(ex, "Error deleting mission data.");
                        try
                        {
                            await using var cmdFailed = context.Database.GetDbConnection().CreateCommand();
                            // Recovers the per-mission failures when the main command did not
                            // finish streaming them. If this succeeds, the method continues
                            // normally without throwing.
                            cmdFailed.CommandText = this.databaseOperationsSqlProvider.GetSelectFailedMissionIdsSql();
                            await using var reader = await cmdFailed.ExecuteReaderAsync();

                            while (await reader.ReadAsync())
                            {
                                var missionId = reader.GetGuid(0);
                                var step = reader.GetString(1);
                                failedMissions[missionId] = step;
                                this.logger.Error($"Failed to delete mission data for mission {missionId} at step {step}.");
                            }
                        }
                        catch (Exception e)
                        {
                            {
                                this.logger.Error(e, "Error retrieving failed mission data.");
                                // The original command exception, not the failure-query exception,
                                // becomes the inner exception. The outer catch then wraps it once
                                // more.
                                throw new Exception("Error deleting mission data.", ex);
                            }
                        }
                    }
                }
                finally
                {
                    await context.Database.CloseConnectionAsync();
                }

                // Requires a current session whose SiteId has a value, because Value is read
                // below.
                var siteId = (await userSessionManager.GetCurrentUserSession()).SiteId;

                // Events cover every materialized id, including those recorded as failed. For
                // example, 250 ids give three events carrying 100, 100 and 50 ids.
                foreach (List<Guid> ids in SplitList(mids))
                {
                    var contract = new ListIdsContract()
                    {
                        Ids = ids
                    };

                    await this.synchronizationEventEmitterService.EmitEvent(PrepareMissionEvent(SynchronizationEventType.Mission_Multiple_PermanentlyDelete, contract, null, siteId.Value), false);
                }
                
                // For example, 250 ids with 3 reported failures return 247.
                return mids.Count - failedMissions.Count;
            }
            catch (Exception e)
            {
                throw new Exception("Error deleting mission data.", e);
            }
        }

        /// <summary>
        /// Only ids that still exist in the Mission table reach the delete. For example, 5 ids of
        /// which one is already gone go through as 4, and the count returned is based on those 4.
        /// </summary>
        public async Task<int> DeleteMultipleMissionData(List<Guid> missionIds)
        {
            using var _ = this.dataContextProvider.CreateSharedDataContextScope();

            var db = dataContextProvider.Get();
            var query = db.Mission.Where(m => missionIds.Contains(m.Id)).AsNoTracking().Select(n => n.Id);

            return await DeleteMultipleMissionData(query);

        }

        /// <summary>
        /// Batch events pass a null key, because the ids travel in the contract instead.
        /// </summary>
        private BaseSynchronizationEvent PrepareMissionEvent(SynchronizationEventType eventType, object contract, Guid? key, Guid siteId)
        {
            BaseSynchronizationEvent synchronzationEvent = new BaseSynchronizationEvent(eventType, SynchronizationEventCategory.Mission, contract, key, siteId);
            return synchronzationEvent;
        }

        /// <summary>
        /// Yields consecutive slices of at most nSize items; the last slice holds the remainder.
        /// For example, a count of 250 at i = 200 gives GetRange(200, 50). An empty list yields
        /// nothing.
        /// </summary>
        private static IEnumerable<List<T>> SplitList<T>(List<T> Ids, int nSize = 100)
        {
            for (var i = 0; i < Ids.Count; i += nSize)
            {
                yield return Ids.GetRange(i, Math.Min(nSize, Ids.Count - i));
            }
        }

        /// <summary>
        /// Deletes one mission through the same batch path. The result is 1 when the mission exists
        /// and no failure is reported for it, and 0 when the mission is absent.
        /// </summary>
        public async Task<int> DeleteElsMissionData(Mission mission, int maxNumberOfEntriesThatCanBeDeleted)
        {
            using var _ = this.dataContextProvider.CreateSharedDataContextScope();

            var db = dataContextProvider.Get();
            var query = db.Mission.Where(m => m.Id == mission.Id).AsNoTracking().Select(n => n.Id);

            return await DeleteMultipleMissionData(query);
        }
    }
}
