/*
 * Builds one contact-and-triage summary for each requested victim ID by running five reads on a
 * single unit of work. Each read is filtered to the requested IDs, projected to small records and
 * ordered newest first by date. The rows are grouped into dictionaries keyed by victim ID. A final
 * pass over the requested IDs then picks the newest address, home phone, cell phone, email and
 * triage entry for each victim. Missing data becomes an empty string, or null for the triage value
 * and date, so every requested ID still gets an entry.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainServices.Interfaces.Victims;
using DomainServices.Contracts.Victims;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts;


namespace DomainServices.Services.Victims;

internal partial class VictimService : IVictimService

{
    #region VIC : Victims

    /// <summary>
    /// Returns one entry per element of VictimIds, in the same order. A duplicated ID yields
    /// duplicated entries because the final loop walks the input list, not the grouped
    /// dictionaries.
    /// </summary>
    public async Task<List<VictimHistorySummaryContract>> GetVictimHistorySummariesAsync(
    VictimHistorySummaryRequestContract contract)
    {
        // Null and empty lists are both rejected here, before any query runs.
        if (contract.VictimIds == null || contract.VictimIds.Count == 0)
        {
            // nameof resolves to just "VictimIds", so that is the parameter name the exception
            // carries.
            throw new ArgumentException("VictimIds cannot be null or empty", nameof(contract.VictimIds));
        }

        // Declared with using, so the unit of work is disposed when the method returns or throws.
        // All five reads below share it and run one after another, each awaited before the next
        // starts.
        using var uow = OperationContractProvider.WithoutTransactionProtection();

        // === Batch fetch 5 queries grouped by victim ===

        // 1) Current addresses: ordered desc by Date
        var currentAddresses = await uow.GetPagedEntitiesAsync<VictimAddress, go<Guid, string, DateTime>>(
            new Grid000QueryContract<VictimAddress, go<Guid, string, DateTime>>
            {
                QueryDefiner = q => q
                    .Where(va => contract.VictimIds.Contains(va.DomainAssignment.Victim.ID) &&
                                 va.GeneralCommunication.AddressType == AddressTypeEnum.Current)
                    .Select(va => new go<Guid, string, DateTime>
                    {
                        P1 = va.DomainAssignment.Victim.ID,
                        P2 = va.GeneralCommunication.Address ?? string.Empty,
                        P3 = va.Date
                    }),
                Order = OrderType.Descending,
                OrderExpressionDelegate = o => o.P3,
                ExpandObjectsExpressionDelegate = null,
                PageSize = int.MaxValue
            });

        // 2) Home phones: ordered desc by Date
        var homePhones = await uow.GetPagedEntitiesAsync<VictimPhone, go<Guid, string, DateTime>>(
            new Grid000QueryContract<VictimPhone, go<Guid, string, DateTime>>
            {
                QueryDefiner = q => q
                    .Where(vp => contract.VictimIds.Contains(vp.DomainAssignment.Victim.ID) &&
                                 vp.GeneralCommunication.PhoneNumberType == PhoneNumberTypeEnum.Home)
                    .Select(vp => new go<Guid, string, DateTime>
                    {
                        P1 = vp.DomainAssignment.Victim.ID,
                        P2 = vp.GeneralCommunication.PhoneNumber ?? string.Empty,
                        P3 = vp.Date
                    }),
                Order = OrderType.Descending,
                OrderExpressionDelegate = o => o.P3,
                ExpandObjectsExpressionDelegate = null,
                PageSize = int.MaxValue
            });

        // 3) Cell phones: ordered desc by Date
        var cellPhones = await uow.GetPagedEntitiesAsync<VictimPhone, go<Guid, string, DateTime>>(
            new Grid000QueryContract<VictimPhone, go<Guid, string, DateTime>>
            {
                QueryDefiner = q => q
                    .Where(vp => contract.VictimIds.Contains(vp.DomainAssignment.Victim.ID) &&
                                 vp.GeneralCommunication.PhoneNumberType == PhoneNumberTypeEnum.Cell)
                    .Select(vp => new go<Guid, string, DateTime>
                    {
                        P1 = vp.DomainAssignment.Victim.ID,
                        P2 = vp.GeneralCommunication.PhoneNumber ?? string.Empty,
                        P3 = vp.Date
                    }),
                Order = OrderType.Descending,
                OrderExpressionDelegate = o => o.P3,
                ExpandObjectsExpressionDelegate = null,
                PageSize = int.MaxValue
            });

        // 4) Emails: ordered desc by Date
        var emails = await uow.GetPagedEntitiesAsync<VictimEmail, gp<Guid, string, DateTime>>(
            new Grid000QueryContract<VictimEmail, gp<Guid, string, DateTime>>
            {
                QueryDefiner = q => q
                    .Where(ve => contract.VictimIds.Contains(ve.DomainAssignment.Victim.ID))
                    .Select(ve => new gp<Guid, string, DateTime>
                    {
                        P1 = ve.DomainAssignment.Victim.ID,
                        P2 = ve.GeneralCommunication.EmailAddress ?? string.Empty,
                        P3 = ve.Date
                    }),
                Order = OrderType.Descending,
                OrderExpressionDelegate = o => o.P3,
                ExpandObjectsExpressionDelegate = null,
                PageSize = int.MaxValue
            });

        // 5) Triage history summaries: ordered desc by Date
        var triageHistoryResults = await uow.GetPagedEntitiesAsync<IncidentVictimTriageHistory, gq<Guid?, DateTime, VictimTriageEnum, string>>(
            new Grid000QueryContract<IncidentVictimTriageHistory, gq<Guid?, DateTime, VictimTriageEnum, string>>
            {
                QueryDefiner = q => q
                    .Where(ih => contract.VictimIds.Contains(ih.Victim!.ID))
                    .Select(ih => new gq<Guid?, DateTime, VictimTriageEnum, string>
                    {
                        P1 = ih.Victim!.ID,
                        P2 = ih.Date,
                        P3 = ih.Triage,
                        P4 = ih.Reason
                    }),
                Order = OrderType.Descending,
                OrderExpressionDelegate = o => o.P2,
                ExpandObjectsExpressionDelegate = null,
                PageSize = int.MaxValue
            });

        // Group by VictimId for efficient lookup
        var currentAddressesByVictim = currentAddresses
            .GroupBy(a => a.P1)
            .ToDictionary(g => g.Key, g => g.Select(a => a.P2).ToList());

        // This has the same shape as the address grouping. Each list keeps its numbers in the
        // descending date order of the query, because GroupBy preserves source order within a
        // group, so the first item is the newest home phone.
        var homePhonesByVictim = homePhones
            .GroupBy(p => p.P1)
            .ToDictionary(g => g.Key, g => g.Select(p => p.P2).ToList());

        // If one victim has cell rows dated on the 5th and on the 2nd of a month, the query
        // returns the 5th first, so that number ends up first in the victim's list.
        var cellPhonesByVictim = cellPhones
            .GroupBy(p => p.P1)
            .ToDictionary(g => g.Key, g => g.Select(p => p.P2).ToList());

        // Unlike the other contact maps, this keeps only the first email of each group, which is
        // the newest given the descending query order. The email query has no type filter, so any
        // address kind can be chosen.
        var emailsByVictim = emails
            .GroupBy(e => e.P1)
            .ToDictionary(g => g.Key, g => g.First().P2);

        // The key is a nullable Guid, matching P1 of the triage rows, and the plain Guid lookups
        // below convert to it implicitly. Each group is re-sorted by P2 descending in memory, so
        // the newest entry is first without relying on the query's ordering.
        var triageHistoryByVictim = triageHistoryResults
            .GroupBy(h => h.P1)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(h => h.P2).ToList());

        // Compose final results
        var result = new List<VictimHistorySummaryContract>();

        // Iterating the requested IDs rather than the dictionaries is what guarantees an entry for
        // victims that have no rows at all.
        foreach (var victimId in contract.VictimIds)
        {
            // TryGetValue misses when a victim has no current address, and the ternary then yields
            // null, which becomes an empty string in the contract. A found list is never empty
            // because groups always hold at least one row, so FirstOrDefault gives the newest
            // address.
            var currentAddress = currentAddressesByVictim
                .TryGetValue(victimId, out var addresses)
                ? addresses.FirstOrDefault()
                : null;

            // This uses the same lookup pattern, so a victim without home phone rows gets null
            // here.
            var homePhone = homePhonesByVictim
                .TryGetValue(victimId, out var homePhoneList)
                ? homePhoneList.FirstOrDefault()
                : null;

            var cellPhone = cellPhonesByVictim
                .TryGetValue(victimId, out var cellPhoneList)
                ? cellPhoneList.FirstOrDefault()
                : null;

            // This returns null for a victim with no email, since the dictionary's value type is
            // string.
            var email = emailsByVictim.GetValueOrDefault(victimId);

            // Get the most recent triage history entry
            var mostRecentTriage = triageHistoryByVictim
                .TryGetValue(victimId, out var triageList)
                ? triageList.FirstOrDefault()
                : null;

            // This stays null when the victim has no triage entry, rather than taking DateTime's
            // default value.
            DateTime? triageDate = mostRecentTriage?.P2;

            // Strings fall back to empty, but TriageHistory and TriageDate stay null when no
            // triage exists, so callers can tell "no triage" apart from a real value.
            result.Add(new VictimHistorySummaryContract
            {
                VictimId = victimId,
                CurrentAddress = currentAddress ?? string.Empty,
                HomePhone = homePhone ?? string.Empty,
                CellPhone = cellPhone ?? string.Empty,
                Email = email ?? string.Empty,
                TriageHistory = mostRecentTriage?.P3,
                TriageDate = triageDate,
                TriageReason = mostRecentTriage?.P4 ?? string.Empty
            });
        }

        // The count always equals contract.VictimIds.Count.
        return result;
    }
    #endregion
}
