/*
 * Optional name, external id and system-type criteria for landmark-object queries; null means the
 * criterion is not set.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.FilterModels
{
    public class LandmarkObjectFilterModel()
    {
        public string? Name { get; set; }

        public string? ExternalId { get; set; }

        public SystemLandmarkObjectTypeEnum? SystemType { get; set; }
    }
}
