/*
 * Licence entry pairing a live agent type with its enabled flag.
 */
using BraneMex.Enums;

namespace MiviZo.RestApi.Contracts.License;

public class BranemexLiveAgentRestApiContract
{
    public LiveAgentTypeEnum LiveAgentTypeEnum { get; set; }
    public bool Enabled { get; set; }
}
