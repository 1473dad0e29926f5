/*
 * Turns a ResourceOrganogramDto into a form area option holding its id and name. IsSector is true
 * only for Sector-type areas and false for every other type.
 */
using DomainServices.Dto.Resources.Grid;

namespace DomainServices.Contracts.Resources.Form;

public class ResourceFormOrganogramAreaContract
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public bool IsSector { get; set; }
    public ResourceFormOrganogramAreaContract() { }

    public ResourceFormOrganogramAreaContract(ResourceOrganogramDto s)
    {
        Id = s.Id;
        Name = s.Name;
        IsSector = s.Type == global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum.Sector;
    }
}
