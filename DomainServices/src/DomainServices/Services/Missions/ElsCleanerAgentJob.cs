/*
 * Deletes a batch of ELS-category missions that have not been taken over and then tells clients
 * which missions were removed. Run selects candidates by one of two rules: missions last modified
 * before a cutoff time, or every mission beyond the newest-by-start-date count limit. Either way
 * the batch is capped at a maximum size. The selected ids go to the cleaner subservice for
 * deletion. The job then logs the elapsed time, the row count and the details of each mission, and
 * sends one delete change event. Limits are read from app settings, and constant defaults apply
 * where a setting is null.
 */
using Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Interfaces.Missions;
using DomainModel.ChangeEvents;
using Common.Enums;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.AppSettings.Types;
using Microsoft.EntityFrameworkCore;
using DomainModel;
using Framework.DataAccess.DataContext;

namespace DomainServices.Services.Missions
{
    public class ElsCleanerAgentJob : IElsCleanerAgentJob
    {
        /// <summary>
        /// Fallbacks used when the matching setting is null: a 12-hour age cutoff, a batch of at
        /// most 10 missions, and a count limit of 1500.
        /// </summary>
        private const int defaultDeleteAfterTimeInHours = 12;
        private readonly int maxNumberOfEntriesThatCanBeDeleted;
        const int defaultMaxNumberOfEntriesThatCanBeDeleted = 10;

        private readonly int elsMissionsLimit;
        const int defaultElsMissionsLimit = 1500;
        const int maxElsMissionsLimit = 10000;

        private readonly ILogger logger;
        private readonly IRepository<Mission> missionRepository;
        private readonly IElsMissionChangeClientNotifier elsMissionChangeClientNotifier;
        private readonly IElsMissionCleanerSubservice elsMissionCleanerSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IAppSettingsProvider appSettingsProvider;
        
        /// <summary>
        /// Reused across runs; Restart in Run resets it, so each log line reports only the current
        /// run's selection and deletion time.
        /// </summary>
        private readonly Stopwatch stopwatch;

        public ElsCleanerAgentJob(
            IRepository<Mission> missionRepository,
            IElsMissionChangeClientNotifier elsMissionChangeClientNotifier,
            ILogger logger,
            IElsMissionCleanerSubservice elsMissionCleanerSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IAppSettingsProvider appSettingsProvider)
        {
            this.missionRepository = missionRepository;
            this.logger = logger;
            this.elsMissionChangeClientNotifier = elsMissionChangeClientNotifier;
            this.elsMissionCleanerSubservice = elsMissionCleanerSubservice;
            this.dataContextProvider = dataContextProvider;
            this.appSettingsProvider = appSettingsProvider;

            // Settings are read once here and block until loaded, so the two limits below are
            // fixed for the lifetime of this instance.
            ElsCleanerSettings elsCleanerSettings = appSettingsProvider.GetValueAsync(x => x.ElsCleanerSettings).Result;

            // A null setting falls back to the constant, giving a batch of 10.
            maxNumberOfEntriesThatCanBeDeleted = elsCleanerSettings.MaxNumberOfEntriesThatCanBeDeleted.GetValueOrDefault(defaultMaxNumberOfEntriesThatCanBeDeleted);
            elsMissionsLimit = elsCleanerSettings.ElsMissionsLimit.GetValueOrDefault(defaultElsMissionsLimit);
            // Caps the configured count limit at 10000; a configured 20000 keeps only the newest
            // 10000 untouched and deletes beyond that.
            if (elsMissionsLimit > maxElsMissionsLimit)
            {
                elsMissionsLimit = maxElsMissionsLimit;
            }

            stopwatch = new Stopwatch();
        }

        public async Task Run()
        {
            this.stopwatch.Restart();

            var missionsToDelete = await GetElsMissionsToDelete();
            // The ids are materialized once, so the deletion and the change event use the same
            // list.
            var missionIds = missionsToDelete.Select(m => m.Id).ToList();
            // If deletion throws, the exception propagates: nothing is logged at Info level and no
            // client notification is sent.
            var affectedRows = await DeleteElsMissions(missionIds);

            var deleteEvent = new MissionChangeEvent() { MissionIds = missionIds, ActionType = ActionTypeEnum.Delete };

            // Stopped before the log string is built, so the timing covers only selection and
            // deletion.
            this.stopwatch.Stop();

            string missionDetails = string.Join(", ",
                missionsToDelete.Select(m =>
                    $"[ID: {m.Id}, " +
                    $"ExternalID: {m.ExternalId ?? "N/A"}, " +
                    $"DispatchNumber: {m.DispatchNumber ?? "N/A"}, " +
                    $"YearID: {m.YearId?.ToString() ?? "N/A"}, " +
                    $"AlarmDefinition-AlarmDetail: {m.AlarmDefinition ?? "N/A"}-{m.AlarmDetail ?? "N/A"}]"
                )
            );

            this.logger.Info($"ElsCleanerAgent - Missions in {this.stopwatch.ElapsedMilliseconds} ms deleted: {missionIds.Count} - Rows deleted from affected tables: {affectedRows}{Environment.NewLine}Details: {missionDetails}");

            // Sent after the log line, and sent even when no missions were selected, in which case
            // the event carries an empty id list.
            await elsMissionChangeClientNotifier.Notify(deleteEvent);
        }

        /// <summary>
        /// Settings are read again here, so the mode, the age cutoff and the batch size follow the
        /// current values. The batch size is the current MaxNumberOfEntriesThatCanBeDeleted, or
        /// else the value fixed in the constructor. For example, with no setting and 40 eligible
        /// missions, only 10 are returned.
        /// </summary>
        private async Task<List<MissionToDeleteInfo>> GetElsMissionsToDelete()
        {
            var elsCleanerSettings = await appSettingsProvider.GetValueAsync(x => x.ElsCleanerSettings);
            List<MissionToDeleteInfo> result = null;

            // The shared scope keeps the context from Get tied to this scope for the query's
            // lifetime.
            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
            var context = dataContextProvider.Get();
            // No tracking is needed because only a projection is read and nothing is saved through
            // this context.
            var query = context.Mission.AsNoTracking();

            // Set list size
            if (elsCleanerSettings.BasedOnTimeEnabled)
            {
                // For example, at 14:00 UTC with a 12-hour setting the cutoff is 02:00 UTC the
                // same day, and missions modified before it become candidates.
                var numberOfHoursTilDelete = elsCleanerSettings.DeleteAfterTimeInHours ?? defaultDeleteAfterTimeInHours;
                DateTime filterDate = DateTime.UtcNow.AddHours(-numberOfHoursTilDelete);

                query = query.Where(m => m.DateModified < filterDate && (int)m.MissionCategory == (int)MissionCategoryEnum.Els && !m.IsElsTakenover);
            } 
            else
            {
                // Keeps the elsMissionsLimit newest-by-start missions and selects the older ones
                // beyond it; e.g. 1600 candidates with limit 1500 yield the 100 least recently
                // started.
                query = query.Where(m => m.MissionCategory == MissionCategoryEnum.Els && !m.IsElsTakenover).OrderByDescending(m => m.StartDate).Skip(elsMissionsLimit);
            }

            // Set number of mission to delete
            result = await query.Select(m => new MissionToDeleteInfo
            {
                Id = m.Id,
                ExternalId = m.ExternalId,
                DispatchNumber = m.DispatchNumber,
                YearId = m.YearId,
                AlarmDefinition = m.AlarmDefinition,
                AlarmDetail = m.AlarmDetail,
            }).Take(elsCleanerSettings.MaxNumberOfEntriesThatCanBeDeleted ?? maxNumberOfEntriesThatCanBeDeleted).ToListAsync();

            return result;
        }

        private async Task<int> DeleteElsMissions(List<Guid> missionIds)
        {
            try
            {
                return await this.elsMissionCleanerSubservice.DeleteMultipleMissionData(missionIds);
            }
            catch (Exception e)
            {
                // The ids are passed to the logger alongside the exception; the bare throw
                // rethrows with the original stack trace intact.
                this.logger.Error(e, $"Error while deleting Els missions.", missionIds);
                throw;
            }
        }

        private class ElsMissionDeletionResult
        {
            public bool ElsCleanerDeletionLimitExceeded { get; set; }
            public int NumberOfDeletedEntries { get; set; }
        }

        /// <summary>
        /// Read-only projection of the mission columns needed for deletion and the log line, so
        /// full Mission entities are not loaded.
        /// </summary>
        private class MissionToDeleteInfo
        {
            public Guid Id { get; set; }
            public string ExternalId { get; set; }
            public string DispatchNumber { get; set; }
            public int? YearId { get; set; }
            public string AlarmDefinition { get; set; }
            public string AlarmDetail { get; set; }
        }
    }
}
