/*
 * Asynchronous contract for getting ArcGIS tokens from supplied or default settings, refreshing
 * them, reading a request timeout, and running connection tests.
 */
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using System.Threading.Tasks;

namespace MiviZo.ArcgisTokenService;
    public interface IArcgisTokenService
    {
        Task<ArcgisTokenContract> GenerateTokenWithSpecifiedSettings(ArcGISSettingContract arcGISSettingContract);
        Task<ArcgisTokenContract> GenerateTokenWithDefaultSettings();
        Task<ArcgisTokenContract> RefreshArcgisToken();
        Task<int> GetRequestTimeoutInMilliseconds();
		/// <summary>
		/// Unlike the other two tests, this one takes only a portal URL instead of a connection
		/// contract.
		/// </summary>
		Task<OperationResultContract> TestEnterpriseSSO(string portalUrl);
        Task<OperationResultContract> TestOnline(ArcGISTestConnectionContract arcgisTestConectionContract);
        Task<OperationResultContract> TestEnterpriseUC(ArcGISTestConnectionContract arcgisTestConectionContract);
    }
