/*
 * Read model for one triage history entry; the entity constructor copies the fields, and the
 * parameterless constructor leaves every property at its default.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Victims;

public class GetVictimTriageHistoryContract
{
    public GetVictimTriageHistoryContract()
    {
    }

    public GetVictimTriageHistoryContract(VictimTriageHistory victimTriageHistory)
    {
        // Fails at once on null rather than with a NullReferenceException on the first property
        // read.
        if(victimTriageHistory is null)
            throw new ArgumentNullException(nameof(victimTriageHistory));

        Id = victimTriageHistory.Id;
        VictimId = victimTriageHistory.VictimId;
        Triage = victimTriageHistory.TriageEnum;
        TriageCollectionPointId = victimTriageHistory.CollectionPointTriageId;
        // A missing collection point gives a null name instead of an exception, while the id is
        // still copied.
        TriageCollectionPointName = victimTriageHistory.CollectionPointTriage?.Name;
        // The history entry's creation date is used as the triage date.
        TriageDate = victimTriageHistory.DateCreated;
    }

    public Guid? Id { get; set; }

    public Guid? VictimId { get; set; }

    public VictimTriageEnum Triage { get; set; }

    public Guid? TriageCollectionPointId { get; set; }

    public string TriageCollectionPointName { get; set; }

    public DateTime TriageDate { get; set; }
}
