/*
 * Holds the identifiers to delete, and the constructor starts with an empty list rather than null.
 */
namespace DomainServices.Contracts.Administration.AlarmKeywords;

public class DeleteAlarmKeywordsContract
{
    public List<Guid> Ids { get; set; }

    public DeleteAlarmKeywordsContract()
    {
        this.Ids = new List<Guid>();
    }
}
