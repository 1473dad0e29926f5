/*
 * List of per-resource Macs maps together with their common base url.
 */
namespace Contracts.Resources.BranemexLive;

public class MacsMapsResponseContract
{
    public List<MacsMapContract> Maps { get; set; }
    public string MapBaseUrl { get; set; }
}
