/*
 * Logs HTTP and API requests with both bodies, the elapsed milliseconds and the response size
 * before and after truncation, and also logs client errors.
 */
using Common.Exceptions;
using Microsoft.AspNetCore.Http;

namespace Common.Logging
{
	public interface IInterface
	{
		void Request(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate);

		void ApiRequest(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate);

		void LogClientError(ClientErrorData clientErrorData);
	}
}
