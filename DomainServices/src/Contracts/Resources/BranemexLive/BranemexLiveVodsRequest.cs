/*
 * Requests recorded videos for a list of video source ids.
 */
namespace Contracts.Resources.BranemexLive;

public class BranemexLiveVodsRequest
{
    public List<string> VideoSourceId { get; set; }
}
