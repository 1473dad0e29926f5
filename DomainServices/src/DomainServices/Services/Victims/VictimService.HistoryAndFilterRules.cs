/*
 * Builds a victim's readable change history and holds the static filter tables for victim queries.
 * GetHistoryForVictim loads history rows oldest first and fetches sector symbols in one query. It
 * then maps each row, and the triage helpers rescan that same list for the latest triage value
 * recorded at or before the row's time. Favourite updates notify clients of the change, and
 * extended information replaces a victim's history collections. The filter tables pair each
 * category with a predicate and a query builder keyed by the same category.
 */
using Common;
using Common.Constants;
using Common.Enums;
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DomainServices.Services.Victims;

internal partial class VictimService : IVictimService
{
    /// <summary>
    /// Static, so one permit is shared by every VictimService instance in the process and at most
    /// one caller holds it at a time.
    /// </summary>
    private static readonly SemaphoreSlim semaphoreSlim = new(1, 1);
    #region Special methods for special queries
    public async Task<List<VictimHistoryContract>> GetHistoryForVictim(Guid victimId)
    {
        // The User include is what lets the mapping read User.Name and User.Phone, and the
        // ascending order makes each row's 1-based Index its chronological position.
        var victimHistory = await victimHistoryRepository.GetMany(s => s.VictimId == victimId, new[] { "User" }).OrderBy(d => d.DateCreated).ToListAsync();

        // Only sector-change rows carry a ValueId that names an organogram area, so only those ids
        // are collected for the single symbol lookup below.
        var sectorIds = victimHistory.Where(s => s.VictimField == VictimFieldEnum.SectorId).Select(s => s.ValueId).ToList();

        // Keyed by area Id, so repeated sector ids in the history cost nothing extra and each
        // lookup below is a dictionary hit.
        var sectorSymbols = await organogramAreaRepository.GetAll().Where(s => sectorIds.Contains(s.Id)).Select(s => new { SymbolId = s.SymbolId, SymbolLabel = s.SymbolLabel, Id = s.Id }).ToDictionaryAsync(x => x.Id, y => y);

        // IndexOf finds each row's position in the sorted list, so the first row gets Index 1. A
        // row whose ValueId is not a fetched area gets a null SymbolId and an empty SymbolLabel.
        return victimHistory.Select(s => new VictimHistoryContract()
        {
            Index = victimHistory.IndexOf(s) + 1,
            DateCreated = s.DateCreated,
            UserName = s.User.Name,
            UserPhone = s.User.Phone,
            Value = LoadValueInformation(s, victimHistory),
            AdditionalInformation = LoadAdditionalInformation(s, victimHistory),
            VictimFieldEnum = new EnumContract<VictimFieldEnum>(s.VictimField),
            SymbolId = s.ValueId.HasValue && sectorSymbols.ContainsKey(s.ValueId.Value) ? sectorSymbols[s.ValueId.Value]?.SymbolId : null,
            SymbolLabel = s.ValueId.HasValue && sectorSymbols.ContainsKey(s.ValueId.Value) ? sectorSymbols[s.ValueId.Value]?.SymbolLabel : string.Empty,
            Icon = LoadVitimHistoryContractIcon(s)
        }).ToList();
    }

    /// <summary>
    /// For the three triage fields, the extra text is the latest plain TriageEnum value recorded at
    /// or before this row, so a TFP triage row also shows the classic triage in force then. Every
    /// other field gets an empty string.
    /// </summary>
    private string LoadAdditionalInformation(VictimHistory currentHistoryItem, List<VictimHistory> victimHistories)
    {
        return currentHistoryItem.VictimField switch
        {
            VictimFieldEnum.TriageEnum => GetTriage(currentHistoryItem, victimHistories),
            VictimFieldEnum.TfpInitialTriage => GetTriage(currentHistoryItem, victimHistories),
            VictimFieldEnum.TfpCurrentTriage => GetTriage(currentHistoryItem, victimHistories),
            _ => string.Empty,
        };
    }

    /// <summary>
    /// Triage rows display the current TFP triage in force at their time instead of their own
    /// stored Value. All other fields show their stored Value unchanged.
    /// </summary>
    private string LoadValueInformation(VictimHistory currentHistoryItem, List<VictimHistory> victimHistories)
    {
        return currentHistoryItem.VictimField switch
        {
            VictimFieldEnum.TriageEnum => CreateTriageValueSection(currentHistoryItem, victimHistories),
            VictimFieldEnum.TfpInitialTriage => CreateTriageValueSection(currentHistoryItem, victimHistories),
            VictimFieldEnum.TfpCurrentTriage => CreateTriageValueSection(currentHistoryItem, victimHistories),
            _ => currentHistoryItem.Value,
        };
    }

    /// <summary>
    /// With TfpCurrentTriage rows "A" at 10:00 and "B" at 10:05, a TriageEnum row at 10:03 yields
    /// "A". The &lt;= test includes rows with the same timestamp, this row included. The result is
    /// null when no earlier TFP row exists.
    /// </summary>
    private string? CreateTriageValueSection(VictimHistory currentHistoryItem, List<VictimHistory> victimHistories)
    {
        var date = currentHistoryItem.DateCreated;
        return victimHistories.OrderBy(d => d.DateCreated).LastOrDefault(s => s.VictimField == VictimFieldEnum.TfpCurrentTriage && s.DateCreated <= date)?.Value;
    }

    /// <summary>
    /// Same lookup as CreateTriageValueSection, but over TriageEnum rows. A TFP row at 10:03
    /// therefore shows the last classic triage at or before 10:03, or null if none.
    /// </summary>
    private string? GetTriage(VictimHistory currentHistoryItem, List<VictimHistory> victimHistories)
    {
        var date = currentHistoryItem.DateCreated;
        return victimHistories.OrderBy(d => d.DateCreated).LastOrDefault(s => s.VictimField == VictimFieldEnum.TriageEnum && s.DateCreated <= date)?.Value;
    }

    /// <summary>
    /// Enum.Parse accepts a member name or a numeric string of the target enum and throws on
    /// anything else. A null Value short-circuits to an empty icon before parsing is attempted.
    /// </summary>
    private string LoadVitimHistoryContractIcon(VictimHistory s) => (s.VictimField switch
    {
        VictimFieldEnum.AgeEnum => s.Value == null ? string.Empty : EnumHelper.GetClassImage(Enum.Parse(typeof(VictimAgeEnum), s.Value)),
        VictimFieldEnum.TriageEnum => s.Value == null ? string.Empty : EnumHelper.GetClassImage(Enum.Parse(typeof(VictimTriageEnum), s.Value)),
        VictimFieldEnum.GenderAgeEnum => s.Value == null ? string.Empty : EnumHelper.GetClassImage(Enum.Parse(typeof(VictimGenderAgeEnum), s.Value)),
        VictimFieldEnum.GenderEnum => s.Value == null ? string.Empty : EnumHelper.GetClassImage(Enum.Parse(typeof(VictimGenderEnum), s.Value)),
        VictimFieldEnum.MarkRetag => string.Empty,
        VictimFieldEnum.TimelineLocationSymbolEnum => s.Value == null ? string.Empty : EnumHelper.GetClassImage(Enum.Parse(typeof(TimelineLocationSymbolEnum), s.Value)),
        _ => string.Empty,
    })!;
    #endregion

    #region Common
    /// <summary>
    /// Clients are notified only when the update reports success and a mission id is given. An
    /// empty MissionId means there is no mission channel to send the change to.
    /// </summary>
    public async Task<OperationResultContract> UpdateIsFavourite(VictimIsFavouriteContract contract)
    {
        var result = await victimIsFavouriteSubservice.Update(contract);
        if (result?.Success == true && contract.MissionId != Guid.Empty)
        {
            await victimClientNotifier.VictimsChanged(new VictimChangedEvent
            {
                MissionId = contract.MissionId,
                ActionType = ActionTypeEnum.Update,
                VictimIds = [contract.VictimId]
            });
        }

        // The subservice result is passed back unchanged, so a failure surfaces to the caller as
        // returned and no notification is sent.
        return result!;
    }

    public async Task<OperationResultContract> AddExtendedInformationAsync(AddEditSingleVictimExtendedInformationsContract contract, DateTime dateCreated)
    {
        // FirstAsync throws when no victim has this id. The three history collections are included
        // so the assignments below replace loaded collections.
        var victim = await victimRepository.GetMany(v => v.Id == contract.VictimId, "VictimHistory", "VictimMarkerHistory", "VictimTriageHistory").FirstAsync();

        victim.FavouriteForRoles = contract.FavouriteForRoles;
        // The contract's collections replace the stored ones wholesale; they are not merged with
        // them.
        victim.VictimHistory = contract.VictimHistory;
        victim.VictimMarkerHistory = contract.VictimMarkerHistory;
        victim.VictimTriageHistory = contract.VictimTriageHistory;

        victimRepository.Update(victim);

        // Success is reported without any further check once the entity has been marked as
        // updated.
        return new() { Success = true };
    }

    /// <summary>
    /// Returns null when the current user sees the whole mission, which means no sector restriction
    /// applies. Otherwise it returns the shared area together with its child sectors.
    /// </summary>
    private async Task<HashSet<Guid>?> GetAccessibleSectorIdsForCurrentUser(Guid missionId)
    {
        var shareConfiguration = await missionShareService.GetIsPartlySharedForCurrentUser(missionId);
        // Both a partly shared configuration and a concrete area are required. A missing
        // configuration or area falls back to no restriction.
        if (shareConfiguration?.IsPartlyShared != true || !shareConfiguration.OrganogramAreaId.HasValue)
        {
            return null;
        }

        var sectorIds = await resourceOrganogramSubservice.GetOrganogramAreaChildrenList(missionId, shareConfiguration.OrganogramAreaId.Value, OrganogramAreaTypeEnum.Sector);
        // A null child list becomes empty so the shared area itself is still added. A shared
        // sector with no children yields a one-element set.
        sectorIds ??= [];
        sectorIds.Add(shareConfiguration.OrganogramAreaId.Value);
        // The HashSet also drops the area id if the child list already contained it.
        return sectorIds.ToHashSet();
    }
    #endregion

    /// <summary>
    /// Each category is paired with a predicate that tells whether the contract asks for that
    /// category. Its entries share keys with QueryBuilders, which supplies the matching query for
    /// each category.
    /// </summary>
    private static readonly (FilterCategory Category, Func<VictimFilterContract, bool> Condition)[] FilterRules =
    [
        (FilterCategory.Contamination, HasContaminationFilter),
        (FilterCategory.Decontamination, HasDecontaminationFilter),
        (FilterCategory.State, HasStateFilter),
        (FilterCategory.Transport, HasTransportFilter),
        (FilterCategory.Position, HasPositionFilter),
        (FilterCategory.TransportRequest, HasTransportRequestFilter),
        (FilterCategory.GenderAge, HasGenderAgeFilter),
        (FilterCategory.SectorName, HasSectorNameFilter),
        (FilterCategory.TimeLineLocationSymbols, HasTimeLineLocationSymbolsFilter)
    ];

    /// <summary>
    /// Within a category the selected flags are combined with OR, so a victim matches if any chosen
    /// flag holds. When the category's predicate is false the builder returns an always-false
    /// query, so applying the builder for an inactive category empties the result. For Transport, a
    /// victim matches on an exact TransportType, or on the priority flag with TopPriority, or on
    /// readiness. SectorName matches any sector whose name contains the given text.
    /// </summary>
    private static readonly Dictionary<FilterCategory, Func<IQueryable<Victim>, VictimFilterContract, IQueryable<Victim>>> QueryBuilders = new()
    {
        [FilterCategory.Contamination] = (query, contract) => HasContaminationFilter(contract)
            ? query.Where(v => (contract.IsChemicalContamination && v.IsContaminationChemical)
                            || (contract.IsBiologicalContamination && v.IsContaminationBiological)
                            || (contract.IsRadiationContamination && v.IsContaminationRadiation)
                            || (contract.IsNuclearContamination && v.IsContaminationNuclear))
            : query.Where(v => false),

        [FilterCategory.Decontamination] = (query, contract) => HasDecontaminationFilter(contract)
            ? query.Where(v => (contract.IsPatientDecontamination && v.IsDecontaminationNeedForVictim)
                            || (contract.IsVehicleDecontamination && v.IsDecontaminationNeedForVehicle)
                            || (contract.IsStaffDecontamination && v.IsDecontaminationNeedForStaff))
            : query.Where(v => false),

        [FilterCategory.State] = (query, contract) => HasStateFilter(contract)
            ? query.Where(v => (contract.IsStateOxygen && v.NeedsOxygen)
                            || (contract.IsStateMonitored && v.IsMonitored)
                            || (contract.IsStateIntubated && v.IsIntubated)
                            || (contract.IsStateVentilated && v.IsVentilated)
                            || (contract.IsStateReanimated && v.WasReanimated)
                            || (contract.IsStatePSNV && v.IsPSNV))
            : query.Where(v => false),

        [FilterCategory.Transport] = (query, contract) => HasTransportFilter(contract)
            ? query.Where(v => (contract.TransportType != null && contract.TransportType == v.TransportTypeEnum)
                            || (contract.IsTransportPriority && v.TransportTypeEnum == VictimTransportTypeEnum.TopPriority)
                            || (contract.IsTransportReady && v.IsTransportReady))
            : query.Where(v => false),

        [FilterCategory.Position] = (query, contract) => HasPositionFilter(contract)
            ? query.Where(v => (contract.IsWhellchairPosition && v.BodyPositionEnum == VictimBodyPositionEnum.Wheelchair)
                            || (contract.IsWalkingPosition && v.BodyPositionEnum == VictimBodyPositionEnum.Walking)
                            || (contract.IsLayingPosition && v.BodyPositionEnum == VictimBodyPositionEnum.Laying)
                            || (contract.IsSittingPosition && v.BodyPositionEnum == VictimBodyPositionEnum.Sitting))
            : query.Where(v => false),

        [FilterCategory.TransportRequest] = (query, contract) => HasTransportRequestFilter(contract)
            ? query.Where(v => (contract.IsDoctorNeeded && v.IsDoctorNeeded)
                            || (contract.IsIcuNeeded && v.IsICUNeeded)
                            || (contract.IsIsolationNeeded && v.IsIsolationNeeded)
                            || (contract.IsReanimationNeeded && v.IsReanimationNeeded))
            : query.Where(v => false),

        [FilterCategory.GenderAge] = (query, contract) => HasGenderAgeFilter(contract)
            ? query.Where(v => v.GenderAgeEnum.HasValue && contract.GenderAges.Contains(v.GenderAgeEnum.Value))
            : query.Where(v => false),

        [FilterCategory.SectorName] = (query, contract) => HasSectorNameFilter(contract)
            ? query.Where(v => v.Sector.Name.Contains(contract.SectorName!))
            : query.Where(v => false),

        [FilterCategory.TimeLineLocationSymbols] = (query, contract) => HasTimeLineLocationSymbolsFilter(contract)
            ? query.Where(v => v.TimelineLocationSymbolEnum.HasValue && contract.TimelineLocationSymbols!.Contains(v.TimelineLocationSymbolEnum.Value))
            : query.Where(v => false),
    };
}
