/*
 * Lists a personnel member by name with an optional resource type as id and text, an optional
 * symbol and a service type.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class PersonnelDataContract
{
    public Guid PersonnelId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public Guid? ResourceTypeId { get; set; }
    public string ResourceType { get; set; }
    public Guid? SymbolId { get; set; }
    public ResourceServicesEnum ServiceType { get; set; }
}
