using System;
using Common.Exceptions;
using Microsoft.AspNetCore.Http;

namespace Common.Logging
{
	public interface ILogger
	{
		void Error(string message);

		void Error(Exception exception, string additionalMessage = "", params object[] args);

		/// <summary>
		/// Both ErrorWithId overloads return a string, while Error returns nothing.
		/// </summary>
		string ErrorWithId(Exception exception, Guid? siteId = null, string additionalMessage = "");

		string ErrorWithId(Exception exception, string message, params object[] args);

		void Request(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate);

		void ApiRequest(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate);

		void LogClientError(ClientErrorData clientErrorData);

		void Info(string message);

		void SyncInfo(string message);

		void WorkflowInfo(string message);

		void Performance(string message);

		void ActiveDirectoryInfo(string message, Exception exception = null);

		void Obfuscation(string message);
		/// <summary>
		/// CacheInfo and CacheDebug take format arguments through params.
		/// </summary>
		void CacheInfo(string message, params object[] args);
		void CacheDebug(string message, params object[] args);
	}
}
