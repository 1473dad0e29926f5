/*
 * Keeps a per-victim history of triage values. Each history row records a triage the victim held
 * before a change, while the current triage lives on the Victim entity itself.
 * TakeTriageHistorySnapshot writes a row only when the triage actually changes.
 * GetVictimTriageHistory returns the stored rows ordered by DateModified, followed by one entry
 * built from the victim's current fields.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Victims;

internal class VictimTriageHistoryService : IVictimTriageHistoryService
{
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Victim> victimRepository;

    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.VictimTriageHistory> victimTriageHistoryRepository;

    public VictimTriageHistoryService(Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Victim> victimRepository, Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.VictimTriageHistory> victimTriageHistoryRepository)
    {
        this.victimRepository = victimRepository;
        this.victimTriageHistoryRepository = victimTriageHistoryRepository;
    }

    public DomainServices.Contracts.Common.OperationResultContract TakeTriageHistorySnapshot(System.Guid victimId, global::Common.Enums.EntityEnums.VictimTriageEnum previousTriage, global::Common.Enums.EntityEnums.VictimTriageEnum newTriage, System.Guid collectionPointTriageId, System.DateTime triageDate)
    {
        // Equal values mean nothing changed, so no row is written and success is returned with a
        // note.
        if (previousTriage == newTriage)
        {
            return new DomainServices.Contracts.Common.OperationResultContract(success: true, "No update needed.");
        }
        // The row stores previousTriage, not newTriage, stamped with triageDate; newTriage is used
        // only for the comparison above. No save is called here.
        victimTriageHistoryRepository.Add(new DomainModel.Entitites.VictimTriageHistory
        {
            VictimId = victimId,
            CollectionPointTriageId = collectionPointTriageId,
            TriageEnum = previousTriage,
            DateCreated = triageDate
        });
        return new DomainServices.Contracts.Common.OperationResultContract(success: true);
    }

    public System.Collections.Generic.IEnumerable<DomainServices.Contracts.Victims.GetVictimTriageHistoryContract> GetVictimTriageHistory(System.Guid victimId)
    {
        // CollectionPointTriage is loaded with the victim so the current entry below can carry the
        // collection point's name.
        DomainModel.Entitites.Victim currentVictim = victimRepository.GetSingleById(victimId, new System.String[] { "CollectionPointTriage" });
        // Stored rows are sorted by DateModified, while the snapshot sets DateCreated to
        // triageDate.
        var list = System.Linq.Enumerable.ToList(System.Linq.Queryable.Select(System.Linq.Queryable.OrderBy(victimTriageHistoryRepository.GetMany((DomainModel.Entitites.VictimTriageHistory e) => e.VictimId == victimId, new string[] { "CollectionPointTriage" }), (DomainModel.Entitites.VictimTriageHistory e) => e.DateModified), (DomainModel.Entitites.VictimTriageHistory e) => new DomainServices.Contracts.Victims.GetVictimTriageHistoryContract(e)));
        // The current state is appended last. For example, triage changes A to B to C leave rows A
        // and B, and the list becomes A, B, then the current C.
        list.Add(new DomainServices.Contracts.Victims.GetVictimTriageHistoryContract
        {
            VictimId = currentVictim.Id,
            Triage = currentVictim.TriageEnum,
            TriageCollectionPointId = currentVictim.CollectionPointTriageId,
            TriageCollectionPointName = currentVictim.CollectionPointTriage?.Name,
            TriageDate = currentVictim.TriageDate
        });
        return list;
    }
}
