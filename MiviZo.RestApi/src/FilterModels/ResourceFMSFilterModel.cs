/*
 * Holds one optional LatestOnly flag for resource FMS queries.
 */
namespace MiviZo.RestApi.FilterModels
{
    public class ResourceFMSFilterModel()
    {
        public bool? LatestOnly { get; set; }
    }
}
