/*
 * Checks whether an absolute URL answers a GET request with a success status. The request uses the
 * factory's named client, and the outcome is reported as an operation result carrying a flag and a
 * message.
 */
using System.Net.Http;
using DomainServices.Contracts.Common;
using Interfaces.CommonServices;

namespace Services.CommonServices;

public class UrlHelperSubservice : IUrlHelperSubservice
{
    private readonly IHttpClientFactory httpClientFactory;

    public UrlHelperSubservice(IHttpClientFactory httpClientFactory)
    {
        this.httpClientFactory = httpClientFactory;
    }

    public async Task<OperationResultContract> IsUrlObtainable(string url)
    {
        // Relative or malformed strings skip the request entirely and fall through to a false
        // result with an empty message.
        if (Uri.TryCreate(url, UriKind.Absolute, out Uri? uriResult))
        {
            try
            {
                HttpClient httpClient = httpClientFactory.CreateClient("UrlTester");

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, uriResult);
                HttpResponseMessage response = await httpClient.SendAsync(request);

                return new OperationResultContract(response.IsSuccessStatusCode, "");
            }
            catch (Exception ex)
            {
                // Any exception from creating the client or sending is returned as false with the
                // full exception text as the message, rather than thrown.
                return new OperationResultContract(false, ex.ToString());
            }
        }

        return new OperationResultContract(false, "");
    }
}
