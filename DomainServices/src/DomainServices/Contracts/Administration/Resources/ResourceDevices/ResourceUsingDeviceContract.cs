/*
 * Carries settable display data for a resource that uses a device (its id, optional symbol id,
 * name, radio call and Opta value), with no logic.
 */
using System;

namespace DomainServices.Contracts.Administration.Resources.ResourceDevices
{
    public class ResourceUsingDeviceContract
    {
        public Guid ResourceId { get; set; }
        public Guid? Symbol { get; set; }
        public string Name { get; set; }
        public string RadioCall { get; set; }
        public string Opta { get; set; }
    }
}
