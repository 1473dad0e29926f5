/*
 * Captures the caller's IP address and its User-Agent and Origin headers from an HTTP request.
 */
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Security;

public class ClientRequestContract
{
	public string IpAddress { get; set; }
	public string RequestUserAgent { get; set; }
	public string RequestOrigin { get; set; }

	public ClientRequestContract(HttpRequest request)
	{
		// A null request leaves all three values null.
		if (request is not null)
		{
			IpAddress = request.HttpContext.Connection.RemoteIpAddress?.ToString();
			RequestUserAgent = request.Headers?["User-Agent"];
			RequestOrigin = request.Headers?["Origin"];
		}
	}

}
