/*
 * Stream summary for a marker, holding the SSR flag, the started flag and whether any stream URL
 * exists, as filled by ResourceMarkerDto.
 */
namespace DomainServices.Dto.Resources.Streams;

public class ResourceStreamBasicDto
{
    public bool IsSSR { get; set; }
    public bool IsStarted { get; set; }
    public bool HasAnyStreamUrl { get; set; }
}
