/*
 * Minimal resource view: a name plus a service type contract built from the service enum passed to
 * its only constructor.
 */
using DomainServices.Contracts.Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourceBasicContract
    {
        public string? Name { get; set; }
        public ServiceTypeContract? ServiceType { get; set; }

        public ResourceBasicContract(string name, ResourceServicesEnum serviceType)
        {
            this.Name = name;
            this.ServiceType = new ServiceTypeContract(serviceType);
        }
    }
}
