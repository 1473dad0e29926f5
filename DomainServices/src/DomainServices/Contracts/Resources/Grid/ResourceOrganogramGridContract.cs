/*
 * Turns a ResourceOrganogramDto into a grid combo entry holding its id and name. IsSector is true
 * only for Sector-type areas.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Resources.Grid;

namespace DomainServices.Contracts.Resources.Grid;

public class ResourceOrganogramGridContract
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public bool IsSector { get; set; }
    public ResourceOrganogramGridContract() { }

    public ResourceOrganogramGridContract(ResourceOrganogramDto s)
    {
        Id = s.Id;
        Name = s.Name;
        IsSector = s.Type == OrganogramAreaTypeEnum.Sector;
    }
}
