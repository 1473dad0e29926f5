/*
 * Victim triage history: a snapshot of a triage change with its previous and new triage,
 * collection point and date, and reading a victim's history.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Victims;

public interface IVictimTriageHistoryService
{
    OperationResultContract TakeTriageHistorySnapshot(Guid victimId, VictimTriageEnum previousTriage, VictimTriageEnum triage, Guid collectionPointTriageId, DateTime triageDate);
    IEnumerable<GetVictimTriageHistoryContract> GetVictimTriageHistory(Guid victimId);
}
