/*
 * Main victim service: paged filtered listing, adding and editing single or multiple victims, add
 * and edit forms, triage counts and the triage form, reports and their receivers, deletion,
 * history, favourites and per-category counts. Add and edit calls take optional creation or
 * modification timestamps that default to null. The count methods are synchronous and return
 * nullable ints.
 */
using System;
using Contracts.LogisticModule;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Victims;
using Enums.PagedSort;

namespace DomainServices.Interfaces.Victims;

public interface IVictimService
{
    Task<PagedContract<GetVictimsContract, VictimOrderOptions>> GetAll(VictimFilterContract victimFilterContract);
    Task<IEnumerable<GetSectorsContract>> GetSectors(Guid? missionId);
    Task<Guid?> GetVictimIdByExternalId(string externalId);

    Task<AddMultipleVictimsResultContract> AddMultipleAsync(AddMultipleVictimsContract contract,
        List<VictimForAddMultipleSynchronizationContract>? multipleVictimsSynchronizationInfo = null,
        DateTime? dateCreated = null);
    Task<AddSingleVictimResultContract> AddSingleAsync(AddSingleVictimContract contract, DateTime? dateCreated = null);

    /// <summary>
    /// Unlike EditSingleAsync, which returns only an operation result, this returns the edited
    /// victim through an add-single result contract.
    /// </summary>
    Task<AddSingleVictimResultContract> EditSingleAndGetDataAsync(EditSingleVictimContract contract,
        DateTime? dateModified = null);

    Task<OperationResultContract> EditSingleAsync(EditSingleVictimContract contract, DateTime? dateModified = null);

    Task<VictimFormContract> GetAddForm(Guid missionId);

    Task<VictimEditFormContract> GetEditForm(Guid id);

    Task<VictimTriageCountsContract> GetTriageCounts(Guid missionId);

    /// <summary>
    /// Synchronous, unlike GetTriageCounts, and returns items rather than counts.
    /// </summary>
    IEnumerable<IdentifiableValueItemContract> GetTriageForm(Guid missionId);

    /// <summary>
    /// Both report sends take the same contract type.
    /// </summary>
    Task SendVictimsReport(SendVictimsReportContract contract);
    Task SendVictimsTransportReport(SendVictimsReportContract contract);
    Task<VictimTransportReportReceiversContract> GetAvailableTransportReportReceivers(Guid missionId);
    Task<VictimReportReceiversContract> GetAvailableReportReceivers(Guid missionId);
    Task<OperationResultContract> Delete(ListIdsContract deleteContract);
    
    Task<List<DorbevexVictimContract>> GetDorbevexVictims(DateTime offsetDate);
    Task<List<VictimHistoryContract>> GetHistoryForVictim(Guid id);
    Task<List<VictimHistorySummaryContract>> GetHistorySummaryForVictims(VictimHistorySummaryRequestContract contract);
    Task<OperationResultContract> UpdateIsFavourite(VictimIsFavouriteContract updateContract);

    /// <summary>
    /// Each count takes the same filter contract type as GetAll and may return null instead of a
    /// number.
    /// </summary>
    int? GetAllDead(VictimFilterContract contract);
    int? GetAllBlue(VictimFilterContract contract);
    int? GetAllRed(VictimFilterContract contract);
    int? GetAllYellow(VictimFilterContract contract);
    int? GetAllGreen(VictimFilterContract contract);
    int? GetAllBetroffene(VictimFilterContract contract);
    int? GetAllVictims(VictimFilterContract contract);

    /// <summary>
    /// Unlike the other add calls, the creation date here is required.
    /// </summary>
    Task<OperationResultContract> AddExtendedInformationAsync(AddEditSingleVictimExtendedInformationsContract contract,
        DateTime dateCreated);
}
