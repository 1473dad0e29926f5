namespace MiviZo.RestApi.Interfaces
{
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.License;

    /// <summary>
    /// Exposes license information for the Branemex agent.
    /// </summary>
    public interface ILicenseRestApiService 
    { 
        Task<BranemexAgentLicenseInformationRestApiContract> GetBranemexAgentLicenseInformation();
    }
}
