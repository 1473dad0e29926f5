using System;
using System.Net;
using System.Threading.Tasks;
using DomainServices.Contracts.InternalCommunication;
using DomainServices.Contracts.Security;
using DomainServices.Exceptions.InternalCommunicationExceptions;
using Common.Security;
using Newtonsoft.Json;
using RestSharp;
using Common.JsonConverters;
using System.Net.Security;

namespace DomainServices.Services.InternalCommunication;

/// <summary>
/// Component for sending internal API requests
/// </summary>
public class InternalCommunicationClient
{
    /// <summary>
    /// In milliseconds, so 20000 is twenty seconds.
    /// </summary>
    private const int DefaultInternalTimeout = 20000;

    private readonly RestClient client;

    private readonly string masterSite = string.Empty;
    private readonly string masterUsername = string.Empty; 
    private readonly string masterPassword = string.Empty;
    private readonly string synchronizationClient = string.Empty;

    /// <summary>
    /// Cached after the first successful login and reused for every later request until a request
    /// is rejected as unauthorized.
    /// </summary>
    private string masterAccessToken = string.Empty;

	/// <summary>
	/// Constructor
	/// </summary>
    /// <param name="masterUrl">Base of url generated from InternalAccess:MasterURL and .</param>
    /// <param name="masterSite">Master site name</param>
    /// <param name="masterUsername">Master username is synchronization user</param>
    /// <param name="masterPassword">Master password is synchronization user's password</param>
    /// <param name="synchronizationClient">Synchronization client contains the base name of synchronization client</param>
    /// <param name="defaultTimeout">Default timeout for all requests created with internal communication client</param>
    public InternalCommunicationClient(string masterUrl, string masterSite = "",
	    string masterUsername = "",
	    string masterPassword = "", string synchronizationClient = "", int defaultTimeout = DefaultInternalTimeout)
    {
	    this.masterSite = masterSite;
	    this.masterUsername = masterUsername;
	    this.masterPassword = masterPassword;
	    this.synchronizationClient = synchronizationClient;

	    client = new RestClient(masterUrl)
	    {
		    Timeout = defaultTimeout,
		    RemoteCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
	    };
	    client.UseSerializer(() => new JsonNetSerializer());
    }

	/// <summary>
	/// Creates and handles POST request
	/// </summary>
	/// <param name="resourceUrl">Second param of generated url, is appended to base url</param>
	/// <param name="body">Body that is passed with post request</param>
	/// <typeparam name="TBody">Type of body that is passed with post request</typeparam>
	/// <typeparam name="TResponse">Type of request respone</typeparam>
	/// <returns>Response of internal communication request with status, error or data</returns>
	public async Task<InternalCommunicationResponseContract<TResponse>> SendPostAsync<TBody, TResponse>(string resourceUrl, TBody body)
		where TBody : class
		where TResponse : class
    {
	    return await SendInternalRequest<TBody, TResponse>(resourceUrl, Method.POST, body);
    }

    /// <summary>
    /// Creates and handles GET request
    /// </summary>
    /// <param name="resourceUrl">Second param of generated url, is appended to base url</param>
    /// <typeparam name="TResponse">Type of request respone</typeparam>
    /// <returns>Response of internal communication request with status, error or data</returns>
    public async Task<InternalCommunicationResponseContract<TResponse>> SendGetAsync<TResponse>(string resourceUrl)
	    where TResponse : class
    {
	    return await SendInternalRequest<object, TResponse>(resourceUrl);
    }

	/// <summary>
	/// Sends request to login and get new authentication access token
	/// </summary>
	/// <returns>Response of internal communication request with status, error or data</returns>
	private async Task<InternalCommunicationResponseContract<LoginResultContract>> HandleLogin()
	{
		var loginContract = new LoginContract()
		{
			Login = masterUsername,
			Password = masterPassword,
			Site = masterSite,
			SynchronizationClientName = synchronizationClient
		};

		var loginRequest = new RestRequest("api/login", Method.POST);
		PrepareRequestHeaders(loginRequest, false);
		loginRequest.AddJsonBody(loginContract);

		var requestResult = await client.ExecuteAsync<LoginResultContract>(loginRequest);

		// A session refused only because another session exists still counts as success, since the
		// other session is logged out later on a Forbidden reply.
		if (requestResult.IsSuccessful && requestResult.Data != null && (requestResult.Data.IsAuthenticated || (!requestResult.Data.IsAuthenticated && requestResult.Data.IsMultipleUserSession)))
		{
			return new InternalCommunicationResponseContract<LoginResultContract>
			{
				IsSuccess = true,
				Error = string.Empty,
				Response = requestResult.Data
			};
		}

		// Reached with null Data when the call succeeded but had no body, which makes this read
		// throw.
		var isSuccessfulButNotAuthenticated = requestResult.IsSuccessful && !requestResult.Data.IsAuthenticated;
		var isUnauthorized = requestResult.StatusCode == HttpStatusCode.Unauthorized;
		if (isSuccessfulButNotAuthenticated || isUnauthorized)
		{
			return new InternalCommunicationResponseContract<LoginResultContract>
			{
				Error = "Cannot authorize user with provided credentials",
				IsSuccess = false,
				Response = null
			};
		}

		return new InternalCommunicationResponseContract<LoginResultContract>
		{
			Error = $"Unrecognized error on user authorization: {requestResult.ErrorException?.Message}",
			IsSuccess = false,
			Response = null
		};
	}

    /// <summary>
    /// Sends request to log out other sessions
    /// </summary>
    /// <returns>Http response status</returns>
    private async Task<HttpStatusCode> HandleLogoutOtherSessions()
    {
	    var logoutOtherSessionRequest = new RestRequest("api/login/logout-other-sessions", Method.POST);
	    PrepareRequestHeaders(logoutOtherSessionRequest, true);
	    var result = await client.ExecuteAsync(logoutOtherSessionRequest);
	    return result.StatusCode;
    }

    /// <summary>
    /// Sends any internal http requests with or without body
    /// </summary>
    /// <param name="resourceUrl">Second param of generated url, is appended to base url</param>
    /// <param name="httpMethod">Http method to be used</param>
    /// <param name="body">Body that is passed with request</param>
    /// <param name="shouldAuthenticate"></param>
    /// <typeparam name="TBody">Type of body that is passed with request</typeparam>
    /// <typeparam name="TResponse">Type of request respone</typeparam>
    /// <returns>Response of internal communication request with status, error or data</returns>
    private async Task<InternalCommunicationResponseContract<TResponse>> SendInternalRequest<TBody, TResponse>(string resourceUrl, Method httpMethod = Method.GET, TBody body = null, bool shouldAuthenticate = true) 
	    where TBody : class
	    where TResponse : class
    {
	    var request = new RestRequest(resourceUrl, httpMethod);

	    if (body != null)
	    {
		    request.AddJsonBody(body);
	    }

	    if (shouldAuthenticate)
	    {
		    // Null means a token is already held or was just obtained; only a non-null failed
		    // result stops the request.
		    var authorizationResult = await HandleAuthorization();
		    if (authorizationResult != null && !authorizationResult.IsSuccess)
		    {
			    return new InternalCommunicationResponseContract<TResponse>()
			    {
				    Error = $"Error during generation token authorization: {authorizationResult.Error}",
				    IsSuccess = false,
				    Response = default
			    };
		    }
	    }

	    // Headers are added after authorization so the bearer value holds the token obtained
	    // above.
	    PrepareRequestHeaders(request, shouldAuthenticate);

	    var result = await client.ExecuteAsync(request);
	    if (!result.IsSuccessful)
	    {
		    if (result.StatusCode == HttpStatusCode.Unauthorized)
		    {
			    masterAccessToken = string.Empty;
		    }

		    return await HandleInvalidRequest<TResponse>(request, result);
	    }

	    return new InternalCommunicationResponseContract<TResponse>()
	    {
		    Error = string.Empty,
		    IsSuccess = true,
		    Response = JsonConvert.DeserializeObject<TResponse>(result.Content)
	    };
    }

	/// <summary>
	/// Handles request authorization check, user login and handle 2fa verification
	/// </summary>
	/// <returns></returns>
	private async Task<InternalCommunicationResponseContract<LoginResultContract>> HandleAuthorization()
	{
		// Authenticated calls demand all three credentials and throw rather than returning an
		// error contract.
		if (string.IsNullOrEmpty(masterSite) || string.IsNullOrEmpty(masterUsername) || string.IsNullOrEmpty(masterPassword))
		{
			throw new InternalCommunicationException("Cannot send authorization request without master credentials");
		}

		if (string.IsNullOrEmpty(masterAccessToken))
		{
			var result = await HandleLogin();
			if (!result.IsSuccess)
			{
				return result;
			}

			masterAccessToken = result.Response.Token;
		}

		return null;
	}

    /// <summary>
    /// Prepares request headers by apending authentication token
    /// </summary>
    /// <param name="restRequest"></param>
    /// <param name="shouldAuthenticate"></param>
    private void PrepareRequestHeaders(RestRequest restRequest, bool shouldAuthenticate)
	{
		restRequest.AddHeader("Content-Type", "application/json");

		if (shouldAuthenticate)
		{
			restRequest.AddHeader("Authorization", "Bearer " + masterAccessToken);
		}
	}

    /// <summary>
    /// Handles invalid request by trying to serialize error, setting into error contract and doing log out if needed
    /// </summary>
    /// <param name="request">Rest request that was sent</param>
    /// <param name="response">Rest response that was receievd</param>
    /// <typeparam name="TResponse">Type of request respone</typeparam>
    /// <returns>Response of internal communication request with status, error or data</returns>
    private async Task<InternalCommunicationResponseContract<TResponse>> HandleInvalidRequest<TResponse>(RestRequest request, IRestResponse response) where TResponse : class
    {
	    if (response.StatusCode == HttpStatusCode.Forbidden)
	    {
		    ForbiddenResponseBody responseAsForbiddenError = null;
		    try
		    {
			    responseAsForbiddenError = JsonConvert.DeserializeObject<ForbiddenResponseBody>(response.Content);
		    }
		    catch (JsonException)
		    {
		    }
		    // Only this error code triggers logging out other sessions and one retry; any other
		    // Forbidden reply is returned as an error.
		    if (responseAsForbiddenError?.ErrorCode == "MultipleUserSessionsNotAllowed")
		    {
			    await HandleLogoutOtherSessions();

			    // The retry's outcome is reported according to its status.
			    var result = await client.ExecuteAsync<TResponse>(request);
			    return new InternalCommunicationResponseContract<TResponse>
			    {
				    Response = result.IsSuccessful ? result.Data : null,
				    Error = result.IsSuccessful ? string.Empty : GenerateErrorRequestError(request.Resource, result.StatusCode),
				    IsSuccess = result.IsSuccessful
			    };
		    }

		    return new InternalCommunicationResponseContract<TResponse>()
		    {
			    Error = GenerateErrorRequestError(request.Resource, response.StatusCode),
			    Response = null,
			    IsSuccess = false
		    };
	    }

	    return new InternalCommunicationResponseContract<TResponse>()
	    {
		    Error = GenerateErrorRequestError(request.Resource, response.StatusCode),
		    Response = null,
		    IsSuccess = false
	    };
    }

    /// <summary>
    /// Generate internal error by resource that was requested, timestamp when error happened and http status code
    /// </summary>
    /// <param name="resource">Requested resourece</param>
    /// <param name="httpStatusCode">Http response status code</param>
    /// <returns></returns>
    private string GenerateErrorRequestError(string resource, HttpStatusCode httpStatusCode)
    {
	    // The UTC timestamp uses the current culture's format, so its text varies by host.
	    return $"Request for {resource} on {DateTime.UtcNow} got invalid status - {httpStatusCode}";
    }
}
