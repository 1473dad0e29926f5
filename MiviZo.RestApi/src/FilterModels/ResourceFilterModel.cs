/*
 * Holds one optional radio-call criterion for resource queries.
 */
namespace MiviZo.RestApi.FilterModels
{
    public class ResourceFilterModel()
    {
        public string? RadioCall { get; set; }
    }
}
