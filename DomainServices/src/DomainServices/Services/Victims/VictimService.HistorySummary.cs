/*
 * Builds one history summary per requested victim from two history repositories. It cleans the
 * requested ids, then loads five id-filtered sets from the database: three field-value histories,
 * the triage-modification entries and the triage rows. It groups each set in memory by victim into
 * a dictionary, and assembles one contract per cleaned id in the order the ids arrived.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;

namespace DomainServices.Services.Victims;

internal partial class VictimService : IVictimService
{
    public async Task<List<VictimHistorySummaryContract>> GetHistorySummaryForVictims(
        VictimHistorySummaryRequestContract contract)
    {
        // A null contract or a null id list yields an empty list instead of throwing.
        if (contract?.VictimIds is null)
            return [];

        // Deduplicate and strip Guid.Empty, keeping the caller's ordering.
        var victimIds = contract.VictimIds
            .Where(id => id != Guid.Empty)
            .Distinct()
            .ToList();

        // When every id was Guid.Empty, or the list was empty, the database is never queried.
        if (victimIds.Count == 0)
            return [];

        // Each query is narrowed by field type and by the id list on the database side, so only
        // rows for these victims come back.
        var triageAfterHistory = await victimHistoryRepository.GetAll()
            .Where(h => victimIds.Contains(h.VictimId) && h.VictimField == VictimFieldEnum.TriageAfterEvaluation)
            .OrderByDescending(h => h.DateCreated)
            .Select(h => new { h.VictimId, h.Value, h.DateCreated })
            .ToListAsync();

        var transferHistory = await victimHistoryRepository.GetAll()
            .Where(h => victimIds.Contains(h.VictimId) && h.VictimField == VictimFieldEnum.TransferredDestination)
            .OrderByDescending(h => h.DateCreated)
            .Select(h => new { h.VictimId, h.Value, h.DateCreated })
            .ToListAsync();

        var triageDuringHistory = await victimHistoryRepository.GetAll()
            .Where(h => victimIds.Contains(h.VictimId) && h.VictimField == VictimFieldEnum.TriageDuringEvaluation)
            .OrderByDescending(h => h.DateCreated)
            .Select(h => new { h.VictimId, h.Value, h.DateCreated })
            .ToListAsync();

        // The user's name is read through the User navigation in the projection, so no separate
        // user lookup is needed.
        var lastModifiedHistory = await victimHistoryRepository.GetAll()
            .Where(h => victimIds.Contains(h.VictimId) && h.VictimField == VictimFieldEnum.ModifyTriageInfo)
            .OrderByDescending(h => h.DateCreated)
            .Select(h => new { h.VictimId, UserName = h.User.Name, h.DateCreated })
            .ToListAsync();

        // Triage rows can lack a victim id; those rows are excluded before the Contains check
        // reads VictimId.Value.
        var victimTriageHistory = await victimTriageHistoryRepository.GetAll()
            .Where(t => t.VictimId != null && victimIds.Contains(t.VictimId.Value))
            .Select(t => new
            {
                t.VictimId,
                t.DateCreated,
                t.TriageEnum,
                CollectionPointName = t.CollectionPointTriage.Name,
            })
            .ToListAsync();

        // Only the two newest values per victim are kept, and the second one is the previous
        // value. For example, entries C (oldest), B and A (newest) give [A, B], and B is reported.
        var triageAfterByVictim = triageAfterHistory
            .GroupBy(x => x.VictimId)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.DateCreated).Select(x => x.Value).Take(2).ToList());

        var transferByVictim = transferHistory
            .GroupBy(x => x.VictimId)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.DateCreated).Select(x => x.Value).Take(2).ToList());

        var triageDuringByVictim = triageDuringHistory
            .GroupBy(x => x.VictimId)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.DateCreated).Select(x => x.Value).Take(2).ToList());

        // Only the newest modification entry per victim counts, and a null user name becomes an
        // empty string.
        var lastModifierByVictim = lastModifiedHistory
            .GroupBy(x => x.VictimId)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.DateCreated).FirstOrDefault()?.UserName ?? string.Empty);

        // The rows are sorted newest first, so FirstOrDefault below gives the latest triage row.
        var triageEnumByVictim = victimTriageHistory
            .GroupBy(t => t.VictimId)
            .ToDictionary(
                g => g.Key,
                g => g.OrderByDescending(t => t.DateCreated).ToList());

        var result = new List<VictimHistorySummaryContract>(victimIds.Count);
        foreach (var victimId in victimIds)
        {
            triageEnumByVictim.TryGetValue(victimId, out var triageRows);
            var previousTriage = triageRows?.FirstOrDefault();
            // FoundAtDate is the oldest triage row's date, which is null when the victim has no
            // triage rows.
            var foundAtDate = triageRows?.OrderBy(t => t.DateCreated).FirstOrDefault()?.DateCreated;

            triageAfterByVictim.TryGetValue(victimId, out var after);
            transferByVictim.TryGetValue(victimId, out var transfer);
            triageDuringByVictim.TryGetValue(victimId, out var during);

            // With fewer than two history entries there is no earlier value, so the field falls
            // back to an empty string instead of null.
            var previousTransportResource = after?.Count == 2 ? after.Last() : string.Empty;
            var previousDoctorResource    = during?.Count == 2 ? during.Last() : string.Empty;
            var previousDestination       = transfer?.Count == 2 ? transfer.Last() : string.Empty;

            // A victim with no modification entry leaves lastModifierName null, and it is
            // coalesced to an empty string below.
            lastModifierByVictim.TryGetValue(victimId, out var lastModifierName);

            result.Add(new VictimHistorySummaryContract
            {
                VictimId = victimId,
                TriageModifiedByUser = lastModifierName ?? string.Empty,
                PreviousTriageEnum = previousTriage?.TriageEnum,
                PreviousCollectionPointTriageName = previousTriage?.CollectionPointName ?? string.Empty,
                PreviousTransportResourceName = previousTransportResource,
                PreviousDoctorResourceName = previousDoctorResource,
                PreviousDestination = previousDestination,
                FoundAtDate = foundAtDate,
            });
        }

        // Results follow the order of the cleaned ids, one entry each, even for victims with no
        // history at all.
        return result;
    }
}
