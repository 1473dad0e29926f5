/*
 * Describes a resource's video streams. A basic summary carries SSR, started and URL-availability
 * flags. The full contract is built from a ResourceStreamDto with login, password, flags and URL
 * entries, and each entry adds camera details for RGB streams.
 */
using Common.Enums.EntityEnums;

using DomainServices.Dto.Resources.Streams;

namespace DomainServices.Contracts.Mission.Resources.Streams;

public class ResourceStreamBasicContract{
    public bool IsSSR { get; set; }
    public bool IsStarted { get; set; }
    public bool HasAnyStreamUrl { get; set; }
    public Guid ResourceId { get; set; }
}

public class ResourceStreamContract {
    public string? Login { get; set; }
    /// <summary>
    /// Password can only be assigned within this assembly, as the constructor does.
    /// </summary>
    public string? Password { get; internal set; }
    public bool IsSSR { get; set; }
    public IEnumerable<ResourceStreamUrlContract> Urls { get; set; }
    public Guid ResourceId { get; set; }
    public bool IsStarted { get; set; }

    public ResourceStreamContract(Guid resourceId, ResourceStreamDto streamDto) {
        ResourceId = resourceId;
        Login = streamDto.Login;
        Password = streamDto.Password;
        IsSSR = streamDto.IsSSR;
        IsStarted = streamDto.IsStarted;
        // Select is deferred, so URL contracts are rebuilt on each enumeration of Urls from the
        // DTO list as it is at that time.
        Urls = streamDto.Urls.Select(u => new ResourceStreamUrlContract(u.Type, u.Url, u.VideoStreamUrl));
    }
}

public class ResourceStreamUrlContract{
    public string? ExternalId   { get; set; }
    public bool CanSwitchCamera { get; set; }
    public string? Url          { get; set; }
    public ResourceStreamTypeEnum? Type         { get; set; }

    public ResourceStreamUrlContract() {}

    public ResourceStreamUrlContract(ResourceStreamTypeEnum? type, string? url, VideoStreamUrlDto? videoStreamUrl) {
        Url = url;
        Type = type;

        // External id and camera switching are copied only for RGB streams that have video stream
        // data; otherwise they stay null and false.
        if(type == ResourceStreamTypeEnum.RGB && videoStreamUrl != null) {
            ExternalId = videoStreamUrl.ExternalId;
            CanSwitchCamera = videoStreamUrl.CanSwitchCamera;
        }
    }
}
