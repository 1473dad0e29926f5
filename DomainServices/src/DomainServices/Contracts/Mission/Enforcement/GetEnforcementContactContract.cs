/*
 * Read model of one enforcement contact, built straight from the entity, with its service type and
 * contact type wrapped for display.
 */
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementContactContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string RoleName { get; set; }
        public string ExternalContact { get; set; }
        public int Order { get; set; }
        public ServiceTypeResourceContract ServiceType { get; set; }
        public EnumContract<EnforcementContactTypeEnum> Type { get; set; }

        /// <summary>
        /// Copies id, name, phone, external contact, role name and order. Mission, area and
        /// creation date are not carried over, and ServiceType and Type are always new wrapper
        /// objects.
        /// </summary>
        public GetEnforcementContactContract(EnforcementContact enforcementContact)
        {
            Id = enforcementContact.Id;
            Name = enforcementContact.Name;
            Phone = enforcementContact.Phone;
            ExternalContact = enforcementContact.ExternalContact;
            ServiceType = new ServiceTypeResourceContract(enforcementContact.ServiceType);
            RoleName = enforcementContact.RoleName;
            Order = enforcementContact.Order;
            Type = new EnumContract<EnforcementContactTypeEnum>(enforcementContact.Type);
        }
    }
}
