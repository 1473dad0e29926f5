/*
 * Asks an external streaming API to switch a stream's camera for a given external id, using an
 * HTTP POST with a JSON body and JWT authentication. The public SwitchCamera builds a client from
 * the contract's token, sends the request, logs any error text in the reply and reduces the
 * outcome to a boolean. Failures are logged, not thrown.
 */
using Common.Logging;
using DomainServices.Contracts.Resources.BranemexLive;
using DomainServices.Interfaces.Resources.BranemexLive;
using DomainServices.Settings.AppSettings;
using Microsoft.Extensions.Configuration;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Resources.BranemexLive
{
    /// <inheritdoc />
    internal class BranemexLiveApiSwitchCameraClient : IBranemexLiveApiSwitchCameraClient
    {
        private readonly IAppSettingsProvider appSettingsProvider;
        private readonly ILogger logger;
        private readonly IConfiguration configuration;
        private const string AddressOfSwitchCameraMethodKey = "BranemexLiveApi:AddressOfSwitchCameraMethod";

        public BranemexLiveApiSwitchCameraClient(IAppSettingsProvider appSettingsProvider, ILogger logger, IConfiguration configuration)
        {
            this.appSettingsProvider = appSettingsProvider;
            this.logger = logger;
            this.configuration = configuration;
        }

        /// <inheritdoc />
        public async Task<bool> SwitchCamera(
            BranemexLiveSwitchStreamCameraContract contract)
        {
            // True needs both a successful HTTP response and Success set in the body. A successful
            // reply with no body throws inside the try and, like any other exception, is logged
            // and returns false.
            try
            {
                var response = await SwitchCamera(await GetRestClient(contract.Token), contract.ExternalId);
                return response.IsSuccessful && response.Data.Success;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// A new client is made for each call, carrying the caller's token as a JWT bearer
        /// authenticator.
        /// </summary>
        private async Task<RestClient> GetRestClient(string token)
        {
            return new RestClient
            (
                ""
            )
            {
                Authenticator = new JwtAuthenticator(token),
            };
        }

        private async Task<IRestResponse<SwitchCameraResponseContract>> SwitchCamera(
            RestClient client, string externalId)
        {
            // The endpoint path is read from configuration on every call, not cached.
            var addressOfSwitchCameraMethod = configuration.GetValue<string>(AddressOfSwitchCameraMethodKey);
            var request = new RestRequest(addressOfSwitchCameraMethod,
                Method.POST, DataFormat.Json);

            // The external id is sent as TelemetryId in the JSON body.
            SwitchCameraRequestContract requestContract = new SwitchCameraRequestContract()
            {
                TelemetryId = externalId
            };

            request.AddJsonBody(requestContract);

            IRestResponse<SwitchCameraResponseContract> response = await client.ExecuteAsync<SwitchCameraResponseContract>(request);
            LogResponse(response);
            return response;
        }

        private void LogResponse(IRestResponse<SwitchCameraResponseContract> responseContract)
        {
            // Error text in the body is logged as is; a body with Success false and no text logs a
            // generic message; no body logs nothing.
            if (!string.IsNullOrEmpty(responseContract.Data?.Error))
            {
                logger.Error(responseContract.Data.Error);
            }
            else if (responseContract.Data?.Success == false)
            {
                logger.Error("Unknown server error");
            }
        }

        public class SwitchCameraRequestContract
        {
            public string TelemetryId { get; set; }
        }

        public class SwitchCameraResponseContract
        {
            public bool Success { get; set; }
            public string Error { get; set; }
        }
    }
}
