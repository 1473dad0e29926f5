using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Common.Exceptions;
using Common.Logging;
using Grpc.Core;
using Microsoft.AspNetCore.Http;
using MiviZo.GrpcService;
using MiviZo.GrpcService.Providers;
using MiviZo.GrpcService.Services;

namespace Backend.Tests.Grpc;

public class GrpcStreamTests
{
    private sealed class NullLogger : ILogger
    {
        public void Error(string message) { }
        public void Error(Exception exception, string additionalMessage = "", params object[] args) { }
        public string ErrorWithId(Exception exception, Guid? siteId = null, string additionalMessage = "") => string.Empty;
        public string ErrorWithId(Exception exception, string message, params object[] args) => string.Empty;
        public void Request(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate) { }
        public void ApiRequest(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate) { }
        public void LogClientError(ClientErrorData clientErrorData) { }
        public void Info(string message) { }
        public void SyncInfo(string message) { }
        public void WorkflowInfo(string message) { }
        public void Performance(string message) { }
        public void ActiveDirectoryInfo(string message, Exception exception = null) { }
        public void Obfuscation(string message) { }
        public void CacheInfo(string message, params object[] args) { }
        public void CacheDebug(string message, params object[] args) { }
    }

    /// <summary> Client side of a server stream: keeps what the server wrote, or fails every write. </summary>
    private sealed class RecordingStream<T>(bool failing = false) : IServerStreamWriter<T>
    {
        public List<T> Written { get; } = [];
        public WriteOptions WriteOptions { get; set; }

        public Task WriteAsync(T message)
        {
            if (failing)
            {
                throw new RpcException(new Status(StatusCode.Unavailable, "client gone"));
            }

            Written.Add(message);
            return Task.CompletedTask;
        }
    }

    private sealed class TestCallContext(Metadata requestHeaders, CancellationToken cancellationToken) : ServerCallContext
    {
        protected override string MethodCore => "/Message.Test/Stream";
        protected override string HostCore => "localhost";
        protected override string PeerCore => "ipv4:127.0.0.1:5000";
        protected override DateTime DeadlineCore => DateTime.MaxValue;
        protected override Metadata RequestHeadersCore => requestHeaders;
        protected override CancellationToken CancellationTokenCore => cancellationToken;
        protected override Metadata ResponseTrailersCore { get; } = [];
        protected override Status StatusCore { get; set; }
        protected override WriteOptions WriteOptionsCore { get; set; }
        protected override AuthContext AuthContextCore => new(null, []);
        protected override ContextPropagationToken CreatePropagationTokenCore(ContextPropagationOptions options) => throw new NotSupportedException();
        protected override Task WriteResponseHeadersAsyncCore(Metadata responseHeaders) => Task.CompletedTask;
    }

    private static async Task Disconnect(CancellationTokenSource connection, Task stream)
    {
        connection.Cancel();
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => stream);
    }

    [Fact]
    public async Task Missions_reach_the_connected_client_and_stop_when_it_disconnects()
    {
        var service = new GrpcMissionService(new NullLogger(), new GrpcStreamProvider<GrpcMissionRequest>());
        var client = new RecordingStream<GrpcMissionRequest>();
        using var connection = new CancellationTokenSource();

        var stream = service.MissionStream(new Google.Protobuf.WellKnownTypes.Empty(), client, new TestCallContext([], connection.Token));
        await service.SendMission(new GrpcMissionRequest { Id = "m1", ChangeType = GrpcMissionRequestChangeType.Created });
        await Disconnect(connection, stream);
        await service.SendMission(new GrpcMissionRequest { Id = "m2" });

        var sent = Assert.Single(client.Written);
        Assert.Equal("m1", sent.Id);
        Assert.Equal(GrpcMissionRequestChangeType.Created, sent.ChangeType);
    }

    [Fact]
    public async Task A_failed_write_drops_the_stream_so_later_messages_report_no_client()
    {
        var provider = new GrpcStreamProvider<GrpcVictimRequest>();
        provider.SetGrpcStream(new RecordingStream<GrpcVictimRequest>(failing: true));

        Assert.False(await provider.AddMessageToStream(new GrpcVictimRequest { Number = "1" }));
        Assert.False(await provider.AddMessageToStream(new GrpcVictimRequest { Number = "2" }));
    }

    [Fact]
    public async Task Session_changes_reach_only_the_stream_of_the_user_they_belong_to()
    {
        var service = new GrpcSessionService(new NullLogger(), new GrpcStreamListProvider<GrpcSessionChangedRequest>());
        var user = Guid.NewGuid();
        var otherUser = Guid.NewGuid();
        var token = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: [new Claim("unique_name", user.ToString())]));
        var client = new RecordingStream<GrpcSessionChangedRequest>();
        using var connection = new CancellationTokenSource();

        var stream = service.SessionStream(new Google.Protobuf.WellKnownTypes.Empty(), client,
            new TestCallContext([new Metadata.Entry("authorization", "Bearer " + token)], connection.Token));
        await service.SendSessionChangedNotification(otherUser, new GrpcSessionChangedRequest { UserId = otherUser.ToString() });
        await service.SendSessionChangedNotification(user, new GrpcSessionChangedRequest { UserId = user.ToString() });
        await Disconnect(connection, stream);

        Assert.Equal(user.ToString(), Assert.Single(client.Written).UserId);
    }
}
