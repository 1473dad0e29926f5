/*
 * Wraps a remote HTTP API for video-on-demand links and MACS map and drone data, sending every
 * call through one HttpClient that carries a bearer token. SetCredentials signs in and
 * RefreshToken renews the session; both store the access token, its JWT expiry, the refresh token
 * and its expiry, and set the client's default Authorization header. Public calls first run
 * CheckAndRefreshToken, and several GET paths refresh once more and retry after a 401. The
 * re-sign-in path can only run after SetCredentials has stored credentials. Most failures are
 * logged and returned as a false flag, a null result or an error message instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using MiviZo.RestApi.Interfaces;
using Contracts.Resources.BranemexLive;
using DomainServices.Contracts.Resources.BranemexLive;
using DomainServices.Interfaces.Administration.AppSettings;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Common.Logging;

namespace MiviZo.RestApi.Services;

public class BranemexLiveApiClient : IBranemexLiveApiClient
{
    /// <summary>
    /// These configuration keys hold the paths of the sign-in and refresh endpoints, which are
    /// resolved against the client's base address.
    /// </summary>
    private const string AddressOfAuthenticateMethodKey = "BranemexLiveApi:AddressOfAuthenticateMethod";
    private const string AddressOfRefreshTokenMethodKey = "BranemexLiveApi:AddressOfRefreshTokenMethod";

    private readonly string _addressOfAuthenticateMethod;
    private readonly string _addressOfRefreshTokenMethod;

    private readonly IAppSettingsService _appSettingsService;
    private readonly ILogger _logger;
    /// <summary>
    /// The raw base URL is kept so absolute one-time links can be built as
    /// "{url}/api/Vod/download/{Id}" or ".../stream/{Id}" and handed back to callers.
    /// </summary>
    private string _branemexUrl;

    private HttpClient _client = null;
    private string _token = null;
    private string _refreshToken = null;
    /// <summary>
    /// MinValue means no refresh token yet, so the first call through CheckAndRefreshToken always
    /// attempts a sign-in or a refresh.
    /// </summary>
    private DateTime _refreshTokenExpiryTime = DateTime.MinValue;
    /// <summary>
    /// Access token expiry is taken from the JWT's ValidTo (its exp claim), and it stays MinValue
    /// until a sign-in or refresh succeeds.
    /// </summary>
    private DateTime _tokenExpiryTime = DateTime.MinValue;
    /// <summary>
    /// Stored credentials are reused whenever a fresh sign-in is needed; the field is null until
    /// SetCredentials runs.
    /// </summary>
    private BranemexLiveAuthenticateRequestContract _authRequest = null;

    public BranemexLiveApiClient(string url, IAppSettingsService appSettingsService, IConfiguration configuration,
        ILogger logger)
    {
        _appSettingsService = appSettingsService;
        _logger = logger;
        _addressOfAuthenticateMethod = configuration.GetValue<string>(AddressOfAuthenticateMethodKey);
        _addressOfRefreshTokenMethod = configuration.GetValue<string>(AddressOfRefreshTokenMethodKey);
        // Each instance owns a single HttpClient, and its default Authorization header is the
        // shared session state that every request sends.
        _client = new HttpClient();
        _client.BaseAddress = new Uri(url);
        _branemexUrl = url;
    }

    public async Task<(string, bool)> GetOneTimeDownloadLink(string streamId)
    {
        try
        {
            // The token endpoint returns an id that keys the download URL; a null result makes
            // res.Id throw, the catch takes it, and the caller gets (null, false).
            var res =
                await ExecuteGetRequest<BranemexLiveOneTimeLinkContract>("/api/Vod/token?vodid=" + streamId);
            return ($"{_branemexUrl}/api/Vod/download/{res.Id}", true);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get one time download link from branemex");
            return (null, false);
        }
    }

    public async Task<(string, bool)> GetOneTimeStreamLink(string streamId)
    {
        try
        {
            var res =
                await ExecuteGetRequest<BranemexLiveOneTimeLinkContract>("/api/Vod/token?vodid=" + streamId);
            return ($"{_branemexUrl}/api/Vod/stream/{res.Id}", true);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get one time stream link from branemex");
            return (null, false);
        }
    }

    public async Task<BranemexLiveStreamTokenContract> GetToken(GetBranemexLiveStreamTokenContract contract)
    {
        // Runs the same expiry checks as every other call, so the returned tokens are at most as
        // old as the current session.
        await CheckAndRefreshToken();

        return new BranemexLiveStreamTokenContract
        {
            RefreshToken = _refreshToken, Token = _token, RefreshTokenExpiryTime = _refreshTokenExpiryTime.Ticks
        };
    }

    public async Task<(List<BranemexLiveVodsContract>, bool)> GetVodByStreamIds(BranemexLiveVodsRequest streamIds)
    {
        try
        {
            var res =
                await ExecutePostRequest<List<BranemexLiveVodsContract>, BranemexLiveVodsRequest>(
                    "/api/Vod/get-by-ids", streamIds);
            return (res, true);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get one time download link");
            return (null, false);
        }
    }

    public async Task<bool> SetCredentials(string username, string password)
    {
        // The credentials are stored before the request is sent, so even after a failed sign-in
        // later expiry checks and POST 401s retry with them.
        _authRequest = new BranemexLiveAuthenticateRequestContract { UserName = username, Password = password };
        HttpResponseMessage resp;
        try
        {
            resp = await _client.PostAsJsonAsync(_addressOfAuthenticateMethod, _authRequest);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to authenticate to Branemex.Live");
            return false;
        }

        if (!resp.IsSuccessStatusCode)
        {
            _logger.ErrorWithId(new Exception("Failed to refresh token from Branemex.Live"), null, "");
            return false;
        }

        // A null ContentLength, as with chunked responses, does not equal 0 and goes on to JSON
        // parsing.
        if (resp.Content.Headers.ContentLength == 0)
        {
            _logger.ErrorWithId((new Exception("Failed to authenticate to Branemex.Live: empty response")), null, "");
            return false;
        }

        var content = await resp.Content.ReadFromJsonAsync<BranemexLiveResponseContract<BranemexLiveStreamTokenContract>>();
        if (content.Success && !string.IsNullOrWhiteSpace(content?.Response?.Token))
        {
            // Building JwtSecurityToken from the string only decodes the token without validating
            // it; it is needed here just to read ValidTo.
            JwtSecurityToken jwtToken = new JwtSecurityToken(content?.Response?.Token);
            _token = content.Response.Token;
            _tokenExpiryTime = jwtToken.ValidTo;
            _refreshToken = content.Response.RefreshToken;
            _refreshTokenExpiryTime = new DateTime(content.Response.RefreshTokenExpiryTime);
            // Setting the default header means every later request on this client carries the new
            // token with no per-call work.
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _token);
            return true;
        }
        else
        {
            _logger.ErrorWithId((new Exception("Failed to authenticate to Branemex.Live")), null, "");
            return false;
        }
    }

    /// <summary>
    /// Sends a GET after the expiry checks; a 401 triggers one refresh and one retry, any other
    /// non-success returns default(T), and an empty body also returns default(T).
    /// </summary>
    private async Task<T> ExecuteGetRequest<T>(string path)
    {
        await CheckAndRefreshToken();

        var response = await _client.GetAsync(path);

        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
        {
            await RefreshToken(0);
            response = await _client.GetAsync(path);
        }
        else if (!response.IsSuccessStatusCode)
        {
            return default(T);
        }

        if (response.Content.Headers.ContentLength == 0)
        {
            return default(T);
        }

        return await response.Content.ReadFromJsonAsync<T>();
    }

    /// <summary>
    /// Sends a POST like ExecuteGetRequest, except that a 401 leads to a full sign-in with the
    /// stored credentials instead of a token refresh.
    /// </summary>
    private async Task<TOut> ExecutePostRequest<TOut, TIn>(string path, TIn data)
    {
        await CheckAndRefreshToken();
        var response = await _client.PostAsJsonAsync(path, data);

        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
        {
            await SetCredentials(_authRequest.UserName, _authRequest.Password);
            response = await _client.PostAsJsonAsync(path, data);
        }
        else if (!response.IsSuccessStatusCode)
        {
            return default(TOut);
        }

        if (response.Content.Headers.ContentLength == 0)
        {
            return default(TOut);
        }

        return await response.Content.ReadFromJsonAsync<TOut>();
    }

    /// <summary>
    /// Sends the current token pair to the refresh endpoint and stores the new session just as
    /// SetCredentials does.
    /// </summary>
    private async Task RefreshToken(int tries = 0)
    {
        var req = new BranemexLiveRefreshTokenRequestContract { Token = _token, RefreshToken = _refreshToken };
        try
        {
            var resp = await _client.PostAsJsonAsync(_addressOfRefreshTokenMethod, req);
            // An empty response returns at once without using any retry.
            if (resp.Content.Headers.ContentLength == 0)
            {
                _logger.ErrorWithId((new Exception("Failed to refresh token from Branemex.Live: empty response")), null,
                    "");
                return;
            }
            
            var content =
                await resp.Content.ReadFromJsonAsync<BranemexLiveResponseContract<BranemexLiveStreamTokenContract>>();
            if (content.Success && !string.IsNullOrWhiteSpace(content?.Response?.Token))
            {
                JwtSecurityToken jwtToken = new JwtSecurityToken(content?.Response?.Token);
                _token = content.Response.Token;
                _tokenExpiryTime = jwtToken.ValidTo;
                _refreshToken = content.Response.RefreshToken;
                _refreshTokenExpiryTime = new DateTime(content.Response.RefreshTokenExpiryTime);
                _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _token);
            }
            else if (tries <= 2)
            {
                await Task.Delay(1000);
                await RefreshToken(tries + 1);
            }
            else
            {
                _logger.ErrorWithId((new Exception("Failed to refresh token from Branemex.Live")), null, "");
            }
        }
        catch (Exception e)
        {
            // Exceptions are logged and swallowed, so callers go on with whatever token was stored
            // before.
            _logger.Error(e, "Failed to refresh token from Branemex.Live");
        }
    }

    /// <summary>
    /// Fetches the MACS map list and returns (result, true, null) on success, or (null, false,
    /// message) where the message comes from the server's error JSON, the raw body or the
    /// exception.
    /// </summary>
    public async Task<(MacsMapsResponseContract, bool, string)> GetMacsMaps()
    {
        try
        {
            await CheckAndRefreshToken();

            var response = await _client.GetAsync("/api/macs/maps");

            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                await RefreshToken(0);
                response = await _client.GetAsync("/api/macs/maps");
            }

            if (!response.IsSuccessStatusCode)
            {
                var errorBody = await response.Content.ReadAsStringAsync();
                try
                {
                    // Tries to read a JSON object with an error field, matching property names
                    // without regard to case; a non-JSON body throws into the empty catch below.
                    var errorObj = System.Text.Json.JsonSerializer.Deserialize<MacsMapsErrorResponse>(errorBody,
                        new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                    if (!string.IsNullOrEmpty(errorObj?.Error))
                    {
                        return (null, false, errorObj.Error);
                    }
                }
                catch
                {
                    // Not a JSON error object, use raw body
                }
                // For example, a 500 response whose body is "oops" yields "MACS server returned
                // status 500: oops".
                return (null, false, $"MACS server returned status {(int)response.StatusCode}: {errorBody}");
            }

            var branemexResult = await response.Content.ReadFromJsonAsync<MacsBranemexMapsResponseContract>();

            if (branemexResult == null)
            {
                return (null, false, "MACS server returned an empty response.");
            }

            var result = new MacsMapsResponseContract
            {
                MapBaseUrl = branemexResult.MapBaseUrl,
                Maps = branemexResult.Maps?.Select(m => new MacsMapContract
                {
                    Url = m.Url,
                    IsActive = !m.Frozen,
                    Tonemappinglist = m.Tonemappinglist
                }).ToList() ?? new List<MacsMapContract>()
            };

            return (result, true, null);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get MACS maps from branemex");
            return (null, false, e.Message);
        }
    }

    public async Task<bool> SetMacsMap(MacsBranemexMapContract map)
    {
        try
        {
            // ExecutePostRequest returns null on failure status, so only a returned body counts
            // as success.
            var result = await ExecutePostRequest<object, MacsBranemexMapContract>("/api/macs/maps", map);
            // A success status with an empty body also yields null from ExecutePostRequest, so it
            // returns false here too.
            return result != null;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to set MACS map on branemex");
            return false;
        }
    }

    public async Task<bool> DeleteMacsMap(string source)
    {
        try
        {
            // This delete has no 401 retry; it relies only on the expiry checks that run before
            // it.
            await CheckAndRefreshToken();

            // EscapeDataString also encodes slashes, so a source such as "a/b" is sent as the
            // single segment "a%2Fb".
            var encodedSource = Uri.EscapeDataString(source);
            var response = await _client.DeleteAsync($"/api/macs/maps/{encodedSource}");

            return response.IsSuccessStatusCode;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to delete MACS map from branemex");
            return false;
        }
    }

    public async Task<(bool, string)> ClearMacsMap(string mapUrl)
    {
        try
        {
            await CheckAndRefreshToken();

            // The anonymous body is serialized with the web defaults of System.Net.Http.Json, so
            // it goes out as a camelCase "url" property.
            var response = await _client.PostAsJsonAsync("/api/macs/maps/clear", new { Url = mapUrl });

            if (!response.IsSuccessStatusCode)
            {
                var errorBody = await response.Content.ReadAsStringAsync();
                return (false, $"Failed to clear map for URL '{mapUrl}': {errorBody}");
            }

            return (true, null);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to clear MACS map on branemex");
            return (false, e.Message);
        }
    }

    public async Task<(MacsDroneSensorsResponseContract, bool, string)> GetDroneSensors(string droneName)
    {
        try
        {
            await CheckAndRefreshToken();

            // The drone name is escaped the same way as map sources, so any slash in it stays
            // inside one path segment.
            var encodedName = Uri.EscapeDataString(droneName);
            var response = await _client.GetAsync($"/api/Macs/drones/{encodedName}/sensors");

            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                await RefreshToken(0);
                response = await _client.GetAsync($"/api/Macs/drones/{encodedName}/sensors");
            }

            if (!response.IsSuccessStatusCode)
            {
                var errorBody = await response.Content.ReadAsStringAsync();
                return (null, false, $"Failed to get sensors for drone '{droneName}': {errorBody}");
            }

            // A JSON null body comes back as a null result that still carries the success flag
            // true.
            var result = await response.Content.ReadFromJsonAsync<MacsDroneSensorsResponseContract>();
            return (result, true, null);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get drone sensors from branemex");
            return (null, false, e.Message);
        }
    }

    public async Task<(MacsBranemexMapContract, bool, string)> GetMacsMap(string source)
    {
        try
        {
            await CheckAndRefreshToken();

            var encodedSource = Uri.EscapeDataString(source);
            var response = await _client.GetAsync($"/api/macs/map/{encodedSource}");

            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                await RefreshToken(0);
                response = await _client.GetAsync($"/api/macs/map/{encodedSource}");
            }

            if (!response.IsSuccessStatusCode)
            {
                var errorBody = await response.Content.ReadAsStringAsync();
                return (null, false, $"Failed to get tonemapping for map '{source}': {errorBody}");
            }

            var result = await response.Content.ReadFromJsonAsync<MacsBranemexMapContract>();
            // A null body is replaced with an empty contract, so a successful call never hands
            // back a null map.
            return (result ?? new MacsBranemexMapContract(), true, null);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get MACS map tonemapping from branemex");
            return (null, false, e.Message);
        }
    }

    /// <summary>
    /// The refresh-token expiry is checked first because once it has passed a refresh cannot work
    /// and only a new sign-in helps; before SetCredentials runs, a refresh is tried with null
    /// tokens.
    /// </summary>
    private async Task CheckAndRefreshToken()
    {
        // An expired refresh token leads to a fresh sign-in if credentials were set; otherwise an
        // expired access token is refreshed.
        if (_refreshTokenExpiryTime < DateTime.UtcNow && _authRequest != null)
        {
            await SetCredentials(_authRequest.UserName, _authRequest.Password);
        }
        else if (_tokenExpiryTime < DateTime.UtcNow)
        {
            await RefreshToken(0);
        }
    }
}
