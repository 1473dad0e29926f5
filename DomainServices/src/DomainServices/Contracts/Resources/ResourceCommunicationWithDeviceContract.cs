/*
 * Holds a communication date together with a device monitoring id string.
 */
namespace DomainServices.Contracts.Resources;

public class ResourceCommunicationWithDeviceContract
{
    public DateTime CommunicationDate { get; set; }
    public string ResourceDeviceMonitoringId { get; set; }
}
