using System.Diagnostics;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using DomainModel.Entitites;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Victims;
using DomainServices.Interfaces.Security;
using Enums.PagedSort;
using Framework.DataAccess.DataContext.Repositories;
using DocumentFormat.OpenXml;
using DomainModel.ChangeEvents;
using Common;
using DomainModel;
using System.Security.Cryptography;
using DomainServices.Contracts.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.Victims
{
    internal partial class VictimService
    {
        [DebuggerStepThrough]
        public async Task<List<VictimHistorySummaryContract>> GetHistorySummaryForVictims(VictimHistorySummaryRequestContract contract)
        {
            // Null or empty id lists return an empty result without touching the database.
            if (contract.VictimIds?.Any() != true)
            {
                return new List<VictimHistorySummaryContract>();
            }

            var victims = victimRepository
                .GetAll("TransportDependency", "TransportDependentResource")
                .Where(x => contract.VictimIds.Contains(x.Id))
                .ToList();

            if (victims.Count == 0)
            {
                return new List<VictimHistorySummaryContract>();
            }

            var victimIds = victims.Select(x => x.Id).ToList();
            // Dependency ids are included so that history of the victim a casualty depends on for
            // transport is shown together with the casualty's own history.
            var changeDependentIds = victims
                .Select(x => x.TransportDependencyId)
                .OfType<Guid>();

            // Distinct avoids querying the same entity twice when a victim depends on another
            // victim that was also requested.
            var relevantIds = victimIds
                .Concat(changeDependentIds)
                .Distinct()
                .ToList();

            var histories = _historyRepository
                .GetAll()
                .Where(x => relevantIds.Contains(x.EntityId))
                .OrderByDescending(x => x.DateCreated)
                .ToList();

            // Changes are sorted oldest first, while histories are sorted newest first; the
            // summary builder receives both orders as they are.
            var historyChanges = _historyChangeRepository
                .GetAll()
                .Where(x =>
                        x.History != null &&
                        relevantIds.Contains(x.History.EntityId))
                .OrderBy(x => x.DateCreated)
                .ToList();

            var userIds = histories
                .Select(x => x.ChangeUserId)
                .Concat(historyChanges.Select(x => x.ChangeUserId))
                .Distinct()
                .ToList();

            // Users are resolved through employee assignments, so a change author with no
            // assignment does not appear in the user list.
            var users = _employeeAssignmentRepository
                .GetAll("Employee")
                .Where(x => userIds.Contains(x.Employee.Id))
                .Select(x => x.Employee)
                .Distinct()
                .ToList();

            // Transport resources are gathered both from history entries and from the victims'
            // current assignment, so resources that are no longer assigned can still be named.
            // Guid.Empty is treated as "no resource" on victims only.
            var transportResourceIds = histories
                .Where(x => x.TransportResourceId != null)
                .Select(x => x.TransportResourceId!.Value)
                .Concat(
                    victims
                        .Where(x => x.TransportResourceId != null && x.TransportResourceId != Guid.Empty)
                        .Select(x => x.TransportResourceId!.Value))
                .Distinct()
                .ToList();

            // Skips the query entirely when no resource ids were found.
            var transportResources = transportResourceIds.Count == 0
                ? new List<ResourceAssignment>()
                : _resourceAssignmentRepository
                    .GetAll("ResourceAssignedFor", "ResourceAssignedTo", "ResourceAssignedTo.Hospital")
                    .Where(x => transportResourceIds.Contains(x.Id))
                    .ToList();

            return victims
                .Select(victim =>
                {
                    // Each victim gets its own history plus the history of its transport
                    // dependency; with no dependency, only its own entries match.
                    var allHistoryIds = histories
                        .Where(x => x.EntityId == victim.Id || x.EntityId == victim.TransportDependencyId)
                        .Select(x => x.Id)
                        .ToHashSet();

                    return new VictimHistorySummaryContract
                    {
                        VictimId = victim.Id,
                        Histories = BuildVictimHistoriesSummary(
                            allHistoryIds,
                            histories,
                            historyChanges,
                            users,
                            transportResources)
                    };
                })
                .ToList();
        }


    }
}
