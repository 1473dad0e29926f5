/*
 * Holds a communication device's id, OPTA, description and monitoring id.
 */
namespace DomainServices.Contracts.Administration.CommunicationDevices;

public class CommunicationDeviceContract
{
    public Guid Id { get; set; }
    public string OPTA { get; set; }
    public string Description { get; set; }
    public string MonitoringId { get; set; }
}
