using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Common.Exceptions;
using Common.Logging;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Interfaces.Victims;
using DomainServices.Notifications;
using DomainServices.Notifications.Grpc;
using Grpc.Core;
using Microsoft.AspNetCore.Http;
using MiviZo.GrpcService;
using MiviZo.GrpcService.Interfaces;
using MiviZo.GrpcService.NotificationHandlers;
using MiviZo.GrpcService.Providers;
using MiviZo.GrpcService.Services;
using Moq;
using Notifications.Grpc;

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
    public async Task A_reconnected_client_keeps_receiving_messages_after_its_older_call_ends()
    {
        var messages = new Mock<IMessageQueryingService>();
        messages.Setup(m => m.GetDorbevexMessages(DateTime.MinValue)).ReturnsAsync([]);
        var service = new GrpcMessageService(new NullLogger(), new GrpcStreamProvider<GrpcMessageRequest>(), new GrpcStreamProvider<GrpcMessageTetraRequest>(), messages.Object);
        var older = new RecordingStream<GrpcMessageRequest>();
        var newer = new RecordingStream<GrpcMessageRequest>();
        using var olderConnection = new CancellationTokenSource();
        using var newerConnection = new CancellationTokenSource();

        var olderStream = service.MessageStream(new Google.Protobuf.WellKnownTypes.Empty(), older, new TestCallContext([], olderConnection.Token));
        var newerStream = service.MessageStream(new Google.Protobuf.WellKnownTypes.Empty(), newer, new TestCallContext([], newerConnection.Token));
        await Disconnect(olderConnection, olderStream);
        await service.SendMessageToDorbevex(new GrpcMessageRequest { Id = "m1" });
        await Disconnect(newerConnection, newerStream);

        Assert.Empty(older.Written);
        Assert.Equal("m1", Assert.Single(newer.Written).Id);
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

    [Fact]
    public async Task A_users_reconnected_session_stream_keeps_receiving_after_the_older_call_ends()
    {
        var service = new GrpcSessionService(new NullLogger(), new GrpcStreamListProvider<GrpcSessionChangedRequest>());
        var user = Guid.NewGuid();
        var token = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: [new Claim("unique_name", user.ToString())]));
        var older = new RecordingStream<GrpcSessionChangedRequest>();
        var newer = new RecordingStream<GrpcSessionChangedRequest>();
        using var olderConnection = new CancellationTokenSource();
        using var newerConnection = new CancellationTokenSource();

        var olderStream = service.SessionStream(new Google.Protobuf.WellKnownTypes.Empty(), older,
            new TestCallContext([new Metadata.Entry("authorization", "Bearer " + token)], olderConnection.Token));
        var newerStream = service.SessionStream(new Google.Protobuf.WellKnownTypes.Empty(), newer,
            new TestCallContext([new Metadata.Entry("authorization", "Bearer " + token)], newerConnection.Token));
        await Disconnect(olderConnection, olderStream);
        await service.SendSessionChangedNotification(user, new GrpcSessionChangedRequest { UserId = user.ToString() });
        await Disconnect(newerConnection, newerStream);

        Assert.Empty(older.Written);
        Assert.Equal(user.ToString(), Assert.Single(newer.Written).UserId);
    }

    private static readonly GrpcInvoker Invoker = new() { UserId = Guid.NewGuid().ToString(), UserName = "dispatcher" };
    private static readonly IGrpcInvokerAccessor InvokerAccessor = Mock.Of<IGrpcInvokerAccessor>(a => a.Invoker == Invoker);

    [Fact]
    public async Task Mission_resource_change_reaches_the_resource_stream_with_its_change_type_and_invoker()
    {
        var service = new GrpcMissionResourceService(new GrpcStreamProvider<GrpcMissionResourceNotification>(), new NullLogger());
        var client = new RecordingStream<GrpcMissionResourceNotification>();
        using var connection = new CancellationTokenSource();
        var resource = new global::DomainModel.Entitites.MissionResource { Name = "HLF 1", ResourceId = Guid.NewGuid(), MissionId = Guid.NewGuid() };

        var stream = service.MissionResourceStream(new Google.Protobuf.WellKnownTypes.Empty(), client, new TestCallContext([], connection.Token));
        await new MissionResourceNotificationHandler(service, InvokerAccessor)
            .Handle(new MissionResourceNotification(resource, MissionResourceNotificationChangeType.PositionChanged), CancellationToken.None);
        await Disconnect(connection, stream);

        var sent = Assert.Single(client.Written);
        Assert.Equal(GrpcMissionResourceChangeType.PositionChanged, sent.ChangeType);
        Assert.Equal(("HLF 1", resource.ResourceId.ToString(), resource.MissionId.ToString()), (sent.MissionResource.Name, sent.MissionResource.ResourceId, sent.MissionResource.MissionId));
        Assert.Equal(Invoker, sent.Invoker);
    }

    [Fact]
    public async Task Organogram_area_position_and_data_changes_each_reach_only_their_own_stream()
    {
        var service = new GrpcOrganogramAreaService(new NullLogger(), new GrpcStreamProvider<GrpcOrganogramAreaStructureRequest>(),
            new GrpcStreamProvider<GrpcOrganogramAreaModificationRequest>(), new GrpcStreamProvider<GrpcOrganogramAreaPositionRequest>());
        var positions = new RecordingStream<GrpcOrganogramAreaPositionRequest>();
        var modifications = new RecordingStream<GrpcOrganogramAreaModificationRequest>();
        using var connection = new CancellationTokenSource();
        var area = Guid.NewGuid();

        var positionStream = service.OrganogramAreaPositionStream(new Google.Protobuf.WellKnownTypes.Empty(), positions, new TestCallContext([], connection.Token));
        var modificationStream = service.OrganogramAreaModificationStream(new Google.Protobuf.WellKnownTypes.Empty(), modifications, new TestCallContext([], connection.Token));
        await new OrganogramAreaPositionNotificationHandler(service, InvokerAccessor).Handle(
            new OrganogramAreaMarkerUpdated { OrganogramAreaId = area, MapLatitude = 48.2, MapLongitude = 16.4, MissionExternalId = "E-1" }, CancellationToken.None);
        await new OrganogramAreaDataChangeNotificationHandler(service, InvokerAccessor).Handle(
            new OrganogramAreaDataChangeNotification(new global::DomainModel.Entitites.OrganogramArea { Name = "Sector A", IsHiddenExternally = true }, "E-1") { Id = area }, CancellationToken.None);
        await Disconnect(connection, positionStream);
        await Disconnect(connection, modificationStream);

        var position = Assert.Single(positions.Written);
        Assert.Equal((area.ToString(), 48.2, 16.4, "E-1"), (position.Id, position.Coord.MapLatitude, position.Coord.MapLongitude, position.MissionExternalId));
        var modification = Assert.Single(modifications.Written);
        Assert.Equal((area.ToString(), "Sector A", true), (modification.OrganogramArea.Id, modification.OrganogramArea.Name, modification.OrganogramArea.IsHidden));
        Assert.Equal(Invoker, modification.Invoker);
    }

    [Fact]
    public async Task Victim_stream_replays_victims_since_the_offset_and_then_receives_added_victims()
    {
        var victims = new Mock<IVictimService>();
        victims.Setup(v => v.GetDorbevexVictims(new DateTime(2024, 5, 1, 8, 30, 0)))
            .ReturnsAsync([new DorbevexVictimContract { Number = "1", MissionExternalId = "E-1", HospitalObjectExternalId = "H-1", TransportResourceExternalId = "R-1" }]);
        var service = new GrpcVictimService(new NullLogger(), new GrpcStreamProvider<GrpcVictimRequest>(), victims.Object);
        var client = new RecordingStream<GrpcVictimRequest>();
        using var connection = new CancellationTokenSource();

        var stream = service.VictimStream(new Google.Protobuf.WellKnownTypes.Empty(), client,
            new TestCallContext([new Metadata.Entry("DateTimeOffset", "01.05.2024 08:30:00")], connection.Token));
        await new VictimNotificationHandler(service, InvokerAccessor).Handle(
            new AddVictimNotification { Number = "2", MissionExternalId = "E-1", HospitalObjectExternalId = "H-2", TransportResourceExternalId = "R-2" }, CancellationToken.None);
        await Disconnect(connection, stream);

        Assert.Equal(["1", "2"], client.Written.Select(v => v.Number));
        Assert.Equal(("H-2", "R-2"), (client.Written[1].HospitalObjectExternalId, client.Written[1].TransportResourceExternalId));
        Assert.Equal(Invoker, client.Written[1].Invoker);
    }

    [Fact]
    public async Task Added_messages_reach_the_message_stream_and_tetra_messages_the_tetra_stream()
    {
        var messages = new Mock<IMessageQueryingService>();
        messages.Setup(m => m.GetDorbevexMessages(DateTime.MinValue)).ReturnsAsync([]);
        messages.Setup(m => m.GetTetraMessages(DateTime.MinValue)).ReturnsAsync([]);
        var service = new GrpcMessageService(new NullLogger(), new GrpcStreamProvider<GrpcMessageRequest>(), new GrpcStreamProvider<GrpcMessageTetraRequest>(), messages.Object);
        var dorbevex = new RecordingStream<GrpcMessageRequest>();
        var tetra = new RecordingStream<GrpcMessageTetraRequest>();
        using var connection = new CancellationTokenSource();
        var message = Guid.NewGuid();

        var dorbevexStream = service.MessageStream(new Google.Protobuf.WellKnownTypes.Empty(), dorbevex, new TestCallContext([], connection.Token));
        var tetraStream = service.MessageTetraStream(new Google.Protobuf.WellKnownTypes.Empty(), tetra, new TestCallContext([], connection.Token));
        await new MessageNotificationHandler(service, InvokerAccessor).Handle(new AddMessageNotification
        {
            Id = message, Text = "Fire out", Sender = "Command", Receiver = "Sector A", MessageTypeName = string.Empty, MissionExternalId = "E-1"
        }, CancellationToken.None);
        await new MessageTetraNotificationHandler(service, InvokerAccessor).Handle(
            new AddMessageTetraNotification { Id = message, Text = "Fire out", MonitoringId = "T-7" }, CancellationToken.None);
        await Disconnect(connection, dorbevexStream);
        await Disconnect(connection, tetraStream);

        var sent = Assert.Single(dorbevex.Written);
        Assert.Equal((message.ToString(), "Fire out", "Command", "Sector A", 1, 1), (sent.Id, sent.Text, sent.SenderName, sent.ReceiverName, sent.Priority, sent.Direction));
        Assert.Equal(Invoker, sent.Invoker);
        Assert.Equal((message.ToString(), "T-7"), (Assert.Single(tetra.Written).Id, tetra.Written[0].MonitoringId));
    }
}
