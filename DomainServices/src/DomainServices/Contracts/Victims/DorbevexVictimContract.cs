/*
 * Plain carrier that pairs a victim number with the internal ids and external-id strings of its
 * mission, hospital object and transport resource, plus a modification date.
 */
namespace DomainServices.Contracts.Victims;

public class DorbevexVictimContract
{
    public string Number { get; set; }

    public Guid MissionId { get; set; }

    public string MissionExternalId { get; set; }

    public Guid HospitalObjectId { get; set; }

    public string HospitalObjectExternalId { get; set; }

    public DateTime ModifiedDate { get; set; }

    public Guid TransportResourceId { get; set; }

    public string TransportResourceExternalId { get; set; }
}
