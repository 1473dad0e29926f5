/*
 * Records who last modified a resource and when: user name, user type and the modification
 * timestamp.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourceUpdateInformationContract
    {
        public string? UserName { get; set; }

        public DateTime LastModificationDate { get; set; }

        public TypeOfUserEnum UserType { get; set; }

        public ResourceUpdateInformationContract() { }
    }
}
