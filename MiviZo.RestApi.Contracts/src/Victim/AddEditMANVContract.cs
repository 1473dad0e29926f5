/*
 * Add/edit payload for a MANV record: optional ids, a mission link, MANV_Einsatznummer, a start
 * date, a title and a description.
 */
namespace MiviZo.RestApi.Contracts.Victim;

public class AddEditMANVContract
{
    public Guid? Id { get; set; }
    public Guid? MissionId { get; set; }
    public string externalId { get; set; }
    public string MANV_Einsatznummer { get; set; }
    public DateTime? StartDate { get; set; }
    public string Description { get; set; }
    public string Title { get; set; }
}
