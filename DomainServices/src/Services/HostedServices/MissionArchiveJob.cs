/*
 * Deletes old missions, one archive cycle at a time. RunIfEnabled reads the archive settings and,
 * when archiving is enabled with an hour limit, calls RunArchiveCycle. That method turns the hour
 * count into a UTC cutoff and runs a provider-supplied SQL command with it. It then selects ids of
 * missions not taken over whose delete, lock or end date is before the cutoff, and passes them to
 * the mission cleaner. Static fields mark a cycle as running, so overlapping calls from any
 * instance return false instead of starting a second cycle.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.AppSettings.Types;
using DomainServices.Settings.Core;
using DomainServices.Settings.Core.Interfaces;
using Framework.DataAccess.DataContext;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using System.Linq;
using Common.Database;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Services.HostedServices
{
    public class MissionArchiveJob : IMissionArchiveJob
    {
        private readonly IElsMissionCleanerSubservice missionCleaner;
        private readonly IAppSettingsProvider appSettingsProvider;
        private readonly ILogger logger;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IDatabaseOperationsSqlProvider databaseOperationsSqlProvider;
        private readonly IRepository<Mission> missionRepository;
        /// <summary>
        /// Non-null only while RunArchiveCycle is inside its try block; IsRunning and the guard at
        /// the start of a cycle both test it.
        /// </summary>
        private static CancellationTokenSource cancellationTokenSource;
        private static CancellationToken? cancellationToken;
        private static DateTimeOffset? lastCycleAt;

        public MissionArchiveJob(
            IElsMissionCleanerSubservice missionCleaner,
            IAppSettingsProvider appSettingsProvider,
            ILogger logger,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IDatabaseOperationsSqlProvider databaseOperationsSqlProvider,
            IRepository<Mission> missionRepository)
        {
            this.missionCleaner = missionCleaner;
            this.appSettingsProvider = appSettingsProvider;
            this.logger = logger;
            this.dataContextProvider = dataContextProvider;
            this.databaseOperationsSqlProvider = databaseOperationsSqlProvider;
            this.missionRepository = missionRepository;
        }

        public async Task<MissionArchiveSettings> GetSettings()
        {
            return await appSettingsProvider.GetValueAsync(x => x.MissionArchiveSettings);
        }

        public bool IsRunning()
        {
            return cancellationTokenSource != null;
        }

        public async Task<bool> RunIfEnabled()
        {
            var settings = await GetSettings();
            if (!settings.Enabled) return false;

            var hoursForArchiving = settings.DeleteAfterTimeInHours;
            // A missing hour limit counts as not configured, so nothing runs and false is
            // returned.
            if (hoursForArchiving == null) return false;

            return await RunArchiveCycle(hoursForArchiving.Value);
        }

        public async Task<bool> RunArchiveCycle(int hoursForArchiving)
        {
            // Returning here, before the try, keeps the finally from disposing the source that
            // belongs to the cycle already running.
            if (cancellationTokenSource != null) return false;

            cancellationTokenSource = new CancellationTokenSource();
            cancellationToken = cancellationTokenSource.Token;
            lastCycleAt = DateTimeOffset.Now;
            try
            {
                // For example, 48 hours at noon UTC gives a cutoff of noon UTC two days earlier.
                var archiveDate = DateTimeOffset.UtcNow.AddHours(-hoursForArchiving);
                using var dsc = dataContextProvider.CreateSharedDataContextScope();
                var ctx = dataContextProvider.Get();

                var affected = await ctx.Database.ExecuteSqlRawAsync(
                    databaseOperationsSqlProvider.GetSelectMissionIdsForArchivingSql("@archiveDate"),
                    ctx.GetParameter("archiveDate", archiveDate)
                );

                // && binds tighter than ||, so the delete date counts only when it is set, while
                // the lock and end dates are alternatives to it. Every match must also not be
                // taken over. The query is handed on as an IQueryable, not executed here.
                var ids = missionRepository.GetMany(
                    m => !m.IsElsTakenover &&
                         (m.DeleteDate != null && m.DeleteDate < archiveDate ||
                          m.LockDate < archiveDate ||
                          m.EndDate < archiveDate))
                    .AsNoTracking()
                    .Select(m => m.Id);

                var countDeleted = await missionCleaner.DeleteMultipleMissionData(ids);

                // When nothing was deleted, the cycle returns true without logging; the finally
                // still clears the running marker.
                if (countDeleted == 0)
                {
                    return true;
                }
                var duration = DateTimeOffset.Now - lastCycleAt;

                logger.Info($"MissionArchive has finished work and deleted {affected} missions (took {duration}, affected {countDeleted} rows).");
            }
            catch (Exception e)
            {
                logger.Error(e, "Error while deleting missions.");
                throw;
            }
            finally
            {
                // Runs on success, early return and exception alike, so a failed cycle does not
                // block later ones.
                cancellationTokenSource.Dispose();
                cancellationTokenSource = null;
            }
            return true;
        }
    }
}
