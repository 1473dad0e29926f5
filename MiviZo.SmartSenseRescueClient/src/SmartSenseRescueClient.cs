/*
 * Posts JSON requests to the rescue services over RestSharp. Before every call it asks
 * ISSRUrlsProvider for the current URLs, then builds a new RestClient for that base URL. Start and
 * Stop share ExecuteVideoProcessingRequest, which logs the outcome and returns a success flag with
 * text. StartSearch does its own request against the tub analysis URL and returns only whether it
 * succeeded.
 */
using System.Threading.Tasks;
using Common;
using Common.Logging;
using DomainModel.Entitites;
using Microsoft.Extensions.Configuration;
using RestSharp;

namespace MiviZo.SmartSenseRescueClient
{
    public class SmartSenseRescueClient : ISmartSenseRescueClient
    {
        private readonly IConfiguration configuration;
        private readonly ILogger logger;
        private readonly ISSRUrlsProvider ssrUrlsProvider;


        /// <summary>
        /// The configuration and logger come from the container, and the URL provider is queried on
        /// each call rather than once here.
        /// </summary>
        public SmartSenseRescueClient(
            IConfiguration configuration, 
            ILogger logger, 
            ISSRUrlsProvider ssrUrlsProvider)
        {
            this.configuration = configuration;
            this.logger = logger;
            this.ssrUrlsProvider = ssrUrlsProvider;
        }

        /// <summary>
        /// On success the returned object holds the stream values from the response body; on
        /// failure it holds only the error text.
        /// </summary>
        public async Task<StartProcessingResult> Start(ProcessingRequestContract contract)
        {
            var response = await ExecuteVideoProcessingRequest("/start", contract, (await ssrUrlsProvider.Get()).VideoProcessorUrl);

            if (response.Success)
            {
                // Only the success path parses the body, because on failure the helper returns
                // error text instead of JSON.
                var data = response.Content.ToObject<StartProcessingRequestResponse>();
                return new StartProcessingResult
                {
                    RgbStream = data.RgbStream,
                    ThermalStream = data.ThermalStream,
                    Success = true
                };
            }

            // The error text here is the helper's failure text, which comes from RestSharp's
            // ErrorMessage rather than from the response body.
            return new StartProcessingResult
            {
                Success = false,
                ErrorMessage = response.Content
            };
        }

        /// <summary>
        /// Uses the same helper as Start, but with "/stop", and discards the response body.
        /// </summary>
        public async Task<bool> Stop(ProcessingRequestContract contract)
        {
            var response = await ExecuteVideoProcessingRequest("/stop", contract, (await ssrUrlsProvider.Get()).VideoProcessorUrl);
            return response.Success;
        }


        /// <summary>
        /// Unlike the video calls, this builds its request inline and logs the full contract as
        /// JSON when it fails.
        /// </summary>
        public async Task<bool> StartSearch(TubSearchContract searchContract)
        {
            var client = new RestClient((await ssrUrlsProvider.Get()).TubAnalysisUrl);
            var request = new RestRequest("/search", Method.POST, DataFormat.Json);
            request.AddJsonBody(searchContract);

            var response = await client.ExecuteAsync(request);

            // On failure the error line is written and execution continues, so the info line below
            // is also logged with success false.
            if (!response.IsSuccessful){
                logger.Error(string.Format("Error during {0} request. Input: {1}, Result: {2} {3}\n{4}\n{5}",
                    "StartSearch",
                    searchContract.ToJson(), 
                    response.StatusCode,
                    response.Content,
                    response.ErrorMessage,
                    response.ErrorException?.Message));
            }

            logger.Info($"Executed request {client.BaseUrl}/search, success: {response.IsSuccessful}, response: {response.Content}");
            return response.IsSuccessful;
        }


        /// <summary>
        /// Returns a tuple whose text is the response body on success and RestSharp's ErrorMessage
        /// on failure, so callers must check Success before parsing it.
        /// </summary>
        private async Task<(bool Success, string Content)> ExecuteVideoProcessingRequest(string resourcePath, ProcessingRequestContract contract, string videoProcessorUrl)
        {
            var client = new RestClient(videoProcessorUrl);
            var request = new RestRequest(resourcePath, Method.POST, DataFormat.Json);
            request.AddJsonBody(contract);

            var response = await client.ExecuteAsync(request);

            if (!response.IsSuccessful)
            {
                // The log line records the full URL, the contract as JSON, the status, the body
                // and the transport error, so a failed call can be traced from the logs alone.
                logger.Error($"Error during {client.BaseUrl + resourcePath} request. Input: {contract.ToJson()}, Result: {response.StatusCode} {response.Content}\n{response.ErrorMessage}\n{response.ErrorException?.Message}");
                return (false, response.ErrorMessage);
            }

            logger.Info($"Executed request {client.BaseUrl + resourcePath}, success: {response.IsSuccessful}, response: {response.Content}");
            return (true, response.Content);
        }
    }
}
