/*
 * Option lists for the enforcement contact form: service types, roles, and the contact types
 * offered as other contacts.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Roles;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class FormEnforcementContactContract
    {
        public List<ServiceTypeResourceContract> ServiceTypes { get; set; }
        public List<RoleContract> Roles { get; set; }
        public List<EnumContract<EnforcementContactTypeEnum>> OtherContactTypes { get; set; }
    }
}
