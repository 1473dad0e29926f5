/*
 * Carries the url of the Macs map to clear.
 */
namespace Contracts.Resources.BranemexLive;

public class ClearMacsMapRequest
{
    public string Url { get; set; }
}
