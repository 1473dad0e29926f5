/*
 * Victim form data extended with the victim being edited.
 */
namespace DomainServices.Contracts.Victims;

public class VictimEditFormContract : VictimFormContract
{
    public VictimContract Victim { get; set; }
}
