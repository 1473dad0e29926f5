/*
 * Writes MaterialRequestHistory rows for changes tracked by the DbContext just before each save,
 * sync or async, so the history is stored in the same SaveChanges as the changes it describes.
 * Three passes run in fixed order: material requests together with their requested materials, then
 * ordered materials, then request documents. The first pass appends records to each request's
 * History collection, while the other two collect records in a list and add them straight to the
 * MaterialRequestHistory set. Each record holds a field name, old and new values as strings, the
 * constructor's siteId and, except for the creation record, the constructor's userId.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DomainModel.Interceptors
{
    /// <summary>
    /// Interceptor class for saving MaterialRequest history.
    /// </summary>
    public class LogisticHistoryInterceptor : SaveChangesInterceptor
    {
        //Current User
        private readonly Guid userId;
        //Current Site
        private readonly Guid siteId;
        /// <summary>
        /// Property names skipped by the property-level loops for requests, requested materials and
        /// ordered materials. Matching is ordinal and case-sensitive, since HashSet&lt;string&gt;
        /// uses the default string comparer.
        /// </summary>
        private readonly HashSet<string> ignoreProperties;
        /// <summary>
        /// REF: https://learn.microsoft.com/en-us/ef/core/logging-events-diagnostics/interceptors
        /// Constructor for building LogisticHistoryInterceptor
        /// </summary>
        public LogisticHistoryInterceptor(Guid userId, Guid siteId)
        {
            // These values are fixed for the life of the interceptor. Every record it writes
            // carries this siteId, and every record except the "created" one carries this userId.
            this.userId = userId;
            this.siteId = siteId;
            this.ignoreProperties = new HashSet<string> { "DateModified", "DateUpdatedInDatabase", "ApproverRoleId", "ApproverDepartmentStationId", "DeliveredQuantity" };
        }

        /// <summary>
        /// Save changes synchronously.
        /// </summary>
        public override InterceptionResult<int> SavingChanges(DbContextEventData eventData, InterceptionResult<int> result)
        {
            // Save history for changes in MaterialRequest table.
            SaveMaterialRequestChanges(eventData);
            // Save history for changes in MaterialOrder table.
            SaveMaterialOrderChanges(eventData);

            SaveMaterialRequestDocumentChanges(eventData);

            // All three passes have added their history entities before the base call returns
            // control to SaveChanges, so those entities are written in the same save.
            return base.SavingChanges(eventData, result);
        }

        /// <summary>
        /// Save changes asynchronously.
        /// </summary>
        public override async ValueTask<InterceptionResult<int>> SavingChangesAsync(DbContextEventData eventData, InterceptionResult<int> result, CancellationToken cancellationToken = default)
        {
            // Same three passes as the synchronous path. They run synchronously, including any
            // database queries for priorities or order references, before the base async call is
            // awaited.
            SaveMaterialRequestChanges(eventData);
            SaveMaterialOrderChanges(eventData);
            SaveMaterialRequestDocumentChanges(eventData);

            return await base.SavingChangesAsync(eventData, result, cancellationToken);
        }

        /// <summary>
        /// Save history for changes in MaterialRequest table.
        /// </summary>
        private void SaveMaterialRequestChanges(DbContextEventData eventData)
        {
            // Without a context there is no change tracker to read, so nothing is recorded.
            if (eventData.Context is null) return;

            // ToList takes a snapshot of the tracked requests, so the loop does not enumerate the
            // tracker while it queries priorities and edits History collections.
            var materialRequestEntries = eventData.Context.ChangeTracker.Entries<MaterialRequest>().ToList();

            foreach (var entry in materialRequestEntries)
            {
                var entity = entry.Entity;

                // A null History is replaced with an empty list so records can be appended. The
                // appended items are new entities reachable from a tracked request, which is how
                // they get saved.
                if (entity.History == null)
                {
                    entity.History = new List<MaterialRequestHistory>();
                }

                // A new request gets one "created" record with no old or new value. Its user is
                // RequesterUserId, or Guid.Empty when that is null, rather than the interceptor's
                // userId.
                if (entry.State == EntityState.Added)
                {
                    var materialRequestHistory = new MaterialRequestHistory
                    {
                        MaterialRequestId = entry.Entity.Id,
                        OldValue = null,
                        NewValue = null,
                        FieldName = "created",
                        FieldType = "",
                        ChangedByUserId = entry.Entity.RequesterUserId ?? Guid.Empty,
                        SiteId = siteId
                    };
                    entry.Entity.History.Add(materialRequestHistory);
                }
                else if (entry.State == EntityState.Modified)
                {
                    // Requested-material rows are only examined when their parent request is
                    // itself Modified. Line changes under an Unchanged or Added request produce no
                    // history here.
                    SaveRequestedMaterialsChanges(eventData, entry);

                    // Iterate through each property in the entity
                    // Loop through each property of the entity that's being modified
                    foreach (var prop in entry.Properties)
                    {
                        if (ignoreProperties.Contains(prop.Metadata?.Name))
                            continue;
                        // Only record history if the property value has been modified
                        if (prop.IsModified && !Equals(prop.OriginalValue, prop.CurrentValue))
                        {
                            // Create a new MaterialRequestHistory record to track the change
                            var hist = new MaterialRequestHistory
                            {
                                MaterialRequestId = entry.Entity.Id, // The ID of the MaterialRequest
                                OldValue = prop.OriginalValue?.ToString(), // The value before modification
                                NewValue = prop.CurrentValue?.ToString(), // The value after modification
                                FieldName = prop.Metadata.Name, // The name of the field that was changed
                                FieldType = prop.Metadata.ClrType.Name, // The type of the field that was changed
                                ChangedByUserId = userId, // The ID of the user who made the modification
                                SiteId = siteId, // The site where the modification occurred
                                DateCreated = DateTime.UtcNow // The timestamp of when the history record was created
                            };
                            // PriorityId values are Guids, so both are swapped for the matching
                            // MissionPriority names, queried from the database, and the history
                            // shows readable names instead of ids.
                            if (prop.Metadata?.Name == nameof(MaterialRequest.PriorityId))
                            {
                                var oldPriority = eventData.Context.Set<MissionPriority>().FirstOrDefault(x =>
                                    x.Id == (Guid?)prop.OriginalValue);
                                var newPriority = eventData.Context.Set<MissionPriority>().FirstOrDefault(x =>
                                    x.Id == (Guid?)prop.CurrentValue);
                                // A priority that cannot be found, including when the id is null,
                                // is recorded as an empty string rather than null.
                                hist.OldValue = oldPriority != null ? oldPriority.Name : "";
                                hist.NewValue = newPriority != null ? newPriority.Name : "";
                            }

                            // Add the new history record to the MaterialRequest's history collection
                            entry.Entity.History.Add(hist);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save history for changes in Requested Materials table.
        /// </summary>
        private void SaveRequestedMaterialsChanges(DbContextEventData eventData, EntityEntry<MaterialRequest> entry)
        {
            // Lines are matched to the request by MaterialRequestId among tracked entries only.
            // The Where is enumerated lazily by the loop below.
            var requestedMaterialChanges = eventData.Context.ChangeTracker.Entries<RequestedMaterials>()
                .Where(x => x.Entity.MaterialRequestId == entry.Entity.Id);

            foreach (var requestedMaterialEntry in requestedMaterialChanges)
            {
                // An added line is recorded as RequestedQuantity going from "0" to its quantity.
                // The invariant culture means 2.5 is written as "2.5" whatever the server culture
                // is.
                if (requestedMaterialEntry.State == EntityState.Added)
                {
                    var history = new MaterialRequestHistory
                    {
                        MaterialRequestId = requestedMaterialEntry.Entity.MaterialRequestId,
                        OldValue = "0",
                        NewValue = requestedMaterialEntry.Entity.RequestedQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        FieldName = "RequestedQuantity",
                        PredefinedMaterialId = requestedMaterialEntry.Entity.PredefinedMaterialId,
                        FieldType = "double",
                        ChangedByUserId = userId,
                        SiteId = siteId,
                        DateCreated = DateTime.UtcNow
                    };
                    // Line records go into the parent request's History, so they are saved through
                    // that request like the request's own records.
                    entry.Entity.History.Add(history);
                }
                else if (requestedMaterialEntry.State == EntityState.Modified)
                {
                    // Unlike the request loop, this loop records every property marked modified,
                    // even when the original and current values are equal.
                    foreach (var prop in requestedMaterialEntry.Properties)
                    {
                        if (ignoreProperties.Contains(prop.Metadata.Name))
                            continue;
                        if (prop.IsModified)
                        {
                            var history = new MaterialRequestHistory
                            {
                                MaterialRequestId = requestedMaterialEntry.Entity.MaterialRequestId,
                                OldValue = prop.OriginalValue?.ToString(),
                                NewValue = prop.CurrentValue?.ToString(),
                                FieldName = prop.Metadata.Name,
                                PredefinedMaterialId = requestedMaterialEntry.Entity.PredefinedMaterialId,
                                FieldType = prop.Metadata.ClrType.Name,
                                ChangedByUserId = userId,
                                SiteId = siteId,
                                DateCreated = DateTime.UtcNow
                            };
                            entry.Entity.History.Add(history);
                        }
                    }
                }
                else if (requestedMaterialEntry.State == EntityState.Deleted)
                {
                    // A removed line mirrors the added case: its last quantity becomes OldValue
                    // and NewValue is "0".
                    var history = new MaterialRequestHistory
                    {
                        MaterialRequestId = requestedMaterialEntry.Entity.MaterialRequestId,
                        OldValue = requestedMaterialEntry.Entity.RequestedQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        NewValue = "0",
                        FieldName = "RequestedQuantity",
                        PredefinedMaterialId = requestedMaterialEntry.Entity.PredefinedMaterialId,
                        FieldType = "double",
                        ChangedByUserId = userId,
                        SiteId = siteId,
                        DateCreated = DateTime.UtcNow
                    };
                    entry.Entity.History.Add(history);
                }
            }
        }

        /// <summary>
        /// Save history for changes in MaterialOrder table.
        /// </summary>
        private void SaveMaterialOrderChanges(DbContextEventData eventData)
        {
            try
            {
                if (eventData.Context is null) return;
                var materialOrderEntries = eventData.Context.ChangeTracker.Entries<OrderedMaterial>().ToList();

                List<MaterialRequestHistory> historyRecords = new();

                foreach (var entry in materialOrderEntries)
                {
                    // Ordered materials tied to an organogram area are skipped entirely.
                    if (entry.Entity.OrganogramAreaId is not null)
                        continue;

                    // When only the foreign key is known, the request is loaded from the database
                    // so its Id can be read. This is a synchronous query made during the save.
                    if (entry.Entity.MaterialRequest is null && entry.Entity.MaterialRequestId is not null)
                    {
                        entry.Reference(e => e.MaterialRequest).Load();
                    }

                    // Takes the loaded navigation's Id first and falls back to the
                    // MaterialRequestId key. If both are null, the order has no request to attach
                    // history to and is skipped.
                    var requestId = entry.Entity.MaterialRequest?.Id ?? entry.Entity.MaterialRequestId;

                    if (requestId == null)
                        continue;

                    foreach (var prop in entry.Properties)
                    {
                        if (ignoreProperties.Contains(prop.Metadata?.Name))
                            continue;

                        // Same rule as for requests: only properties flagged modified whose values
                        // actually differ are recorded.
                        if (prop.IsModified && !Equals(prop.OriginalValue, prop.CurrentValue))
                        {
                            var history = new MaterialRequestHistory
                            {
                                MaterialRequestId = requestId.Value,
                                OldValue = prop.OriginalValue?.ToString(),
                                NewValue = prop.CurrentValue?.ToString(),
                                FieldName = prop.Metadata.Name,
                                FieldType = prop.Metadata.ClrType.Name,
                                ChangedByUserId = userId,
                                SiteId = siteId,
                                DateCreated = DateTime.UtcNow,
                                PredefinedMaterialId = entry.Entity.PredefinedMaterialId
                            };

                            historyRecords.Add(history);
                        }
                    }
                }

                if (historyRecords.Count > 0)
                {
                    // Order records are added to the set directly rather than through a request's
                    // History collection. The count check skips the call when nothing changed.
                    eventData.Context.Set<MaterialRequestHistory>().AddRange(historyRecords);
                }
            }
            catch (Exception e)
            {
                // The exception is written to the console and rethrown with its stack intact, so
                // the save fails just as it would without the catch.
                Console.WriteLine(e);
                throw;
            }
        }

        private void SaveMaterialRequestDocumentChanges(DbContextEventData eventData)
        {
            if (eventData.Context is null) return;

            var materialRequestDocumentEntries = eventData.Context.ChangeTracker.Entries<MaterialRequestDocument>().ToList();

            List<MaterialRequestHistory> historyRecords = new();

            // Name and Extension are joined with no separator, so any dot must already be part of
            // Extension.
            foreach (var entry in materialRequestDocumentEntries)
            {
                // Format document name with extension (e.g., "invoice.pdf")
                string docName = entry.Entity.Name + entry.Entity.Extension;

                // Only additions and deletions are recorded; a Modified or Unchanged document adds
                // nothing.
                if (entry.State == EntityState.Added)
                {
                    // An added document has no old value, and a deleted one keeps its name as
                    // OldValue with no new value.
                    historyRecords.Add(new MaterialRequestHistory
                    {
                        MaterialRequestId = entry.Entity.MaterialRequestId,
                        OldValue = null,
                        NewValue = docName,
                        FieldName = "DocumentAdded",
                        FieldType = "Document",
                        ChangedByUserId = userId,
                        SiteId = siteId,
                        DateCreated = DateTime.UtcNow
                    });
                }
                else if (entry.State == EntityState.Deleted)
                {
                    historyRecords.Add(new MaterialRequestHistory
                    {
                        MaterialRequestId = entry.Entity.MaterialRequestId,
                        OldValue = docName,
                        NewValue = null,
                        FieldName = "DocumentDeleted",
                        FieldType = "Document",
                        ChangedByUserId = userId,
                        SiteId = siteId,
                        DateCreated = DateTime.UtcNow
                    });
                }
            }

            if (historyRecords.Count > 0)
            {
                // Records go straight into the set, keyed by the document's MaterialRequestId,
                // whether or not that request is tracked.
                eventData.Context.Set<MaterialRequestHistory>().AddRange(historyRecords);
            }
        }
    }
}
