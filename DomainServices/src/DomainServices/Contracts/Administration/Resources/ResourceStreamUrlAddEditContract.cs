/*
 * One stream URL entry. GetResourceContract builds these from stored URLs, and both stream
 * contracts hold lists of them.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourceStreamUrlAddEditContract
    {
        public Guid Id;

        public string? Url { get; set; }

        public ResourceStreamTypeEnum? Type { get; set; }

        public Guid? VideoStreamUrlId { get; set; }

        public bool? IsFavouriteVideoStreamUrl { get; set; }

        public string? ExternalId { get; set; }
    }
}
