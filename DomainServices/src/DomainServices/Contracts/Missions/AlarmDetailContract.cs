/*
 * Holds an alarm detail entry as an identifier with an optional display name.
 */
namespace DomainServices.Contracts.Missions;

public class AlarmDetailContract
{

    public Guid Id { get; set; }
    public string? Name { get; set; }
}
