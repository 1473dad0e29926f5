/*
 * Defines two SSR result shapes. The search response is copied field by field from the REST API
 * contract: resource id, detection time, person index and optional coordinates. The start response
 * extends OperationResultContract with a video-processing flag and a list of stream URLs.
 */
using MiviZo.RestApi.Contracts.ResourceSSR;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources.Streams;

namespace DomainServices.Contracts.Resources;

public class ResourceSSRSearchResponseContract
{
    public Guid MissionResourceId { get; set; }
    public DateTime DetectionDateTime { get; set; }
    public int PersonIndex { get; set; }
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }

    /// <summary>
    /// This is the only constructor, so an instance always comes from a REST API contract, and null
    /// coordinates there stay null here.
    /// </summary>
    public ResourceSSRSearchResponseContract(ResourceSSRSearchResponseRestApiContract contract)
    {
        MissionResourceId = contract.MissionResourceId;
        DetectionDateTime = contract.DetectionDateTime;
        PersonIndex = contract.PersonIndex;
        Latitude = contract.Latitude;
        Longitude = contract.Longitude;
    }
}

public class ResourceSSRStartResponseContract : OperationResultContract
{
    public bool VideoProcessingResult { get; set; }
    public List<ResourceStreamUrlContract> Urls { get; set; }
}
