/*
 * Holds one optional resource-type string criterion for resource-type queries.
 */
namespace MiviZo.RestApi.FilterModels
{
    public class ResourceTypeFilterModel()
    {
        public string? ResourceType { get; set; }
    }
}
