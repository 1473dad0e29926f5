/*
 * Holds settable inputs for a personnel existence query (first name, last name, service type and
 * an optional ExcludeId) and has no logic of its own.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources.Personnel
{
    public class PersonnelExistsInputContract
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
        public Guid? ExcludeId { get; set; }
    }
}
