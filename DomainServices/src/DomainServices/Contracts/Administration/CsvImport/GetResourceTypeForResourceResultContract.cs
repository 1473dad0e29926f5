/*
 * Returns either a resource type or an import error, and HasError is true whenever Error is set,
 * whatever ResourceType holds.
 */
using DomainServices.Contracts.Administration.Resources.ResourceTypes;

namespace DomainServices.Contracts.Administration.CsvImport;

public class GetResourceTypeForResourceResultContract
{
    public ResourceTypeGridContract ResourceType { get; set; }
    public ImportErrorContract Error { get; set; }
    public bool HasError => Error != null;
}
