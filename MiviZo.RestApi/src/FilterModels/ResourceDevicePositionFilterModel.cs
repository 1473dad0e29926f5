/*
 * Filter type for resource device positions that defines no criteria.
 */
namespace MiviZo.RestApi.FilterModels
{
    public class ResourceDevicePositionFilterModel()
    {
    }
}
