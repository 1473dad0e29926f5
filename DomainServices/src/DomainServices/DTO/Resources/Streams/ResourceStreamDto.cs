/*
 * Stream access data for a resource: login, decrypted password, SSR state and the stream URLs.
 * Each URL is converted from its entity together with its optional video stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Encryption;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Dto.Resources.Streams;

public class ResourceStreamDto
{
    public ResourceStreamDto(Guid resourceId, ResourceStream stream, bool isSSR, bool isStarted)
    {
        ResourceId = resourceId;
        Login = stream.Login;
        // The password is decrypted with the stored salt only when an encrypted value exists; a
        // null or empty one gives a null Password.
        Password = !string.IsNullOrEmpty(stream.EncryptedPassword) ?
            RijndaelManagedEncryption.DecryptRijndael(stream.EncryptedPassword, stream.PasswordSalt) : null;
        // Select is deferred, so the URL DTOs are rebuilt on every enumeration, and stream.Urls
        // must still be readable at that time.
        Urls = stream.Urls.Select(u => new ResourceStreamUrlDto(u));
        IsSSR = isSSR;
        IsStarted = isStarted;
    }

    public string Login { get; set; }
    public string Password { get; internal set; }
    public bool IsSSR { get; set; }
    public bool IsStarted { get; set; }

    public IEnumerable<ResourceStreamUrlDto> Urls { get; set; }

    public Guid ResourceId { get; set; }
}

public class ResourceStreamUrlDto
{
    public ResourceStreamUrlDto()
    {
    }

    public ResourceStreamUrlDto(ResourceStreamUrl url)
    {
        // A null or empty Url falls back to the video stream's URL, and the result is null when
        // both are missing.
        Url = !string.IsNullOrEmpty(url.Url) ? url.Url : url.VideoStreamUrl?.Url;
        Type = url.Type;

        VideoStreamUrl = url.VideoStreamUrl == null
            ? null
            : new VideoStreamUrlDto
            {
                Url = url.VideoStreamUrl.Url,
                ExternalId = url.VideoStreamUrl.ExternalId,
                CanSwitchCamera = url.VideoStreamUrl.CanSwitchCamera
            };
    }

    public string Url { get; set; }
    public VideoStreamUrlDto VideoStreamUrl { get; set; }
    public ResourceStreamTypeEnum? Type { get; set; }
}

public class VideoStreamUrlDto
{
    public string Url { get; set; }
    public string ExternalId { get; set; }
    public bool CanSwitchCamera { get; set; }
}
