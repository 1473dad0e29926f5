/*
 * Requires two settable string identifiers on any resource device contract.
 */
namespace DomainServices.Contracts.Mission.Resources.ResourceDevices;

public interface IResourceDevice
{
    string OPTA { get; set; }
    string MonitoringId { get; set; }
}
