using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using BraneMex.CXMobile.Services.CX5Api.Abstractions;
using BraneMex.CXMobile.Services.CX5Api.Abstractions.Models;
using BraneMex.CXMobile.Services.CX5Api.Options;
using Microsoft.Extensions.Options;

namespace BraneMex.CXMobile.Services.CX5Api.Repository;

/// <summary>
/// Calls the CX5 server (CxCoreOptions.BaseUrl) on behalf of the device user set with
/// InitializeEnv: new messages, message processing status and sync records. The responses are
/// returned as they come, the caller reads the status and body.
/// </summary>
public class CxCoreService : ICxCoreService
{
    private const string MessagesPath = "api/missions/messages";
    private const string SyncPath = "api/msync";

    private readonly IHttpClientFactory _httpClientFactory;
    private readonly CxCoreOptions _options;

    private string _user;
    private string _token;

    public CxCoreService(IHttpClientFactory httpClientFactory, IOptions<CxCoreOptions> options)
    {
        _httpClientFactory = httpClientFactory;
        _options = options.Value;
    }

    public void InitializeEnv(string user, string token)
    {
        _user = user;
        _token = token;
    }

    public (string, string) GetEnv()
    {
        return (_user, _token);
    }

    /// <summary>
    /// The server reads a new message from the multipart field "FormData" as JSON.
    /// </summary>
    public Task<HttpResponseMessage> SendMessage(PostMessageForm req)
    {
        var content = new MultipartFormDataContent
        {
            { new StringContent(JsonSerializer.Serialize(req)), "FormData" }
        };
        return Send(HttpMethod.Post, MessagesPath, content);
    }

    public Task<HttpResponseMessage> SendSync(object data)
    {
        return Send(HttpMethod.Post, SyncPath, JsonContent.Create(data));
    }

    public Task<HttpResponseMessage> SendMsgStatusUpdate(PostMessageProcessingUpdate req)
    {
        return Send(HttpMethod.Patch, $"{MessagesPath}/{req.MessageId}/status", JsonContent.Create(req));
    }

    private async Task<HttpResponseMessage> Send(HttpMethod method, string path, HttpContent content)
    {
        var client = _httpClientFactory.CreateClient(nameof(CxCoreService));
        using var request = new HttpRequestMessage(method, new Uri(new Uri(_options.BaseUrl.TrimEnd('/') + "/"), path))
        {
            Content = content
        };

        if (!string.IsNullOrEmpty(_token))
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _token);
        }

        return await client.SendAsync(request);
    }
}
