using System.Net;
using BraneMex.CXMobile.Services.CX5Api.Abstractions.Models;
using BraneMex.CXMobile.Services.CX5Api.Options;
using BraneMex.CXMobile.Services.CX5Api.Repository;
using Microsoft.Extensions.Options;

namespace Backend.Tests.Mobile;

public class CxCoreServiceTests
{
    private sealed class RecordingHandler : HttpMessageHandler
    {
        public List<(HttpMethod Method, Uri Uri, string Authorization, string ContentType, string Body)> Requests { get; } = new();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            Requests.Add((request.Method, request.RequestUri, request.Headers.Authorization?.ToString(), request.Content?.Headers.ContentType?.MediaType, body));
            return new HttpResponseMessage(HttpStatusCode.OK);
        }
    }

    private sealed class FactoryFor(HttpMessageHandler handler) : IHttpClientFactory
    {
        public HttpClient CreateClient(string name) => new(handler, disposeHandler: false);
    }

    private static (CxCoreService Service, RecordingHandler Handler) Create(string baseUrl = "http://127.0.0.1:5000/cx")
    {
        var handler = new RecordingHandler();
        var service = new CxCoreService(new FactoryFor(handler), Options.Create(new CxCoreOptions { BaseUrl = baseUrl }));
        return (service, handler);
    }

    [Fact]
    public async Task Status_update_is_patched_to_the_message_status_route_with_the_device_users_token()
    {
        var (service, handler) = Create("http://127.0.0.1:5000/cx/");
        service.InitializeEnv("mobile-user", "token-1");
        var messageId = Guid.NewGuid();

        var response = await service.SendMsgStatusUpdate(new PostMessageProcessingUpdate { MessageId = messageId, MessageProcessingStatus = MessageProcessingStatusEnum.Completed });

        Assert.True(response.IsSuccessStatusCode);
        var request = Assert.Single(handler.Requests);
        Assert.Equal(HttpMethod.Patch, request.Method);
        Assert.Equal($"http://127.0.0.1:5000/cx/api/missions/messages/{messageId}/status", request.Uri.ToString());
        Assert.Equal("Bearer token-1", request.Authorization);
        Assert.Equal(("mobile-user", "token-1"), service.GetEnv());
    }

    [Fact]
    public async Task New_message_is_posted_as_form_field_FormData_and_without_token_no_authorization_is_sent()
    {
        var (service, handler) = Create();
        var form = new PostMessageForm
        {
            Text = "Fire on floor 2",
            MissionId = Guid.NewGuid(),
            RoleId = Guid.NewGuid(),
            Sender = new AddMessageSenderContract { Text = "Unit 1" }
        };

        await service.SendMessage(form);

        var request = Assert.Single(handler.Requests);
        Assert.Equal(HttpMethod.Post, request.Method);
        Assert.Equal("http://127.0.0.1:5000/cx/api/missions/messages", request.Uri.ToString());
        Assert.Null(request.Authorization);
        Assert.Equal("multipart/form-data", request.ContentType);
        Assert.Contains("name=FormData", request.Body);
        Assert.Contains("Fire on floor 2", request.Body);
    }
}
