namespace MiviZo.RestApi.Contracts.License;

/// <summary>
/// Licence summary covering agents, the API agent, the BraneMex Live licence and versions.
/// </summary>
public class BranemexAgentLicenseInformationRestApiContract
{
    public List<BranemexAgentRestApiContract>? BranemexAgents { get; set; }
    public BranemexApiAgentRestApiContract? RestApiAgent { get; set; }
    public DateTime? ExpirationDate { get; set; }
    public bool IsInternal { get; set; }
    public BranemexLiveLicenseRestApiContract? BranemexLiveLicense { get; set; }
    public List<BranemexLiveAgentRestApiContract>? BranemexLiveAgents { get; set; }
    public string? LicenceVersion { get; set; }
    public string? ApplicationVersion { get; set; }
}
