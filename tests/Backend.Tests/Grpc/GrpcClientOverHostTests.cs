using System.Net.Http.Json;
using Backend.Tests.Host;
using Common.Security;
using DomainModel.Security;
using DomainServices.Notifications;
using DomainServices.Notifications.Grpc;
using Grpc.Core;
using Grpc.Net.Client;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.GrpcService;
using Notifications.Grpc;
using static Common.Consts;

namespace Backend.Tests.Grpc;

/// <summary>
/// Opens the program's gRPC streams with a real client over HTTP/2 to the started host, signed in
/// as the seeded administrator, and raises each notification through the program's own handlers.
/// </summary>
[Collection(HostCollection.Name)]
public class GrpcClientOverHostTests(HostFixture host) : IAsyncLifetime
{
    private sealed class LoginReply
    {
        public string Token { get; set; }
    }

    private string token;
    private Metadata headers;

    /// <summary> Each test signs the administrator in, and out again, so the host's other tests find no open session. </summary>
    public async Task InitializeAsync()
    {
        using var client = new HttpClient { BaseAddress = host.BaseAddress };
        var response = await client.PostAsJsonAsync("/api/login", new { Login = "AD", Password = HostFixture.AdministratorPassword, Site = host.SiteCode });
        token = (await response.Content.ReadFromJsonAsync<LoginReply>()).Token;
        Assert.False(string.IsNullOrEmpty(token));
        headers = new Metadata { { "Authorization", "Bearer " + token } };
    }

    public async Task DisposeAsync()
    {
        using var client = new HttpClient { BaseAddress = host.BaseAddress };
        client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
        await client.DeleteAsync("/api/login");
    }

    /// <summary>
    /// Raises the notification in a scope of the host, as a background job of the program does:
    /// under the administrator's impersonated context, which the handlers read the invoker from.
    /// </summary>
    private async Task Raise(Func<IServiceProvider, Task> raise)
    {
        using var scope = host.WebHost.Services.CreateScope();
        var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
        using (securityContextProvider.Impersonate(new ClaimsWithSiteIdContract { UserId = UsersIds.AdministratorId, UserName = "AD", Roles = [] }))
        {
            await raise(scope.ServiceProvider);
        }
    }

    private Task Publish(INotification notification) =>
        Raise(services => services.GetRequiredService<IMediator>().Publish(notification));

    /// <summary>
    /// The server registers the stream only once the call reaches it and sends no headers before the
    /// first message, so the notification is raised until the client's read completes (bounded).
    /// </summary>
    private static async Task<T> Receive<T>(AsyncServerStreamingCall<T> call, Func<Task> raise)
    {
        var next = call.ResponseStream.MoveNext(CancellationToken.None);
        for (var attempt = 0; attempt < 100 && !next.IsCompleted; attempt++)
        {
            await raise();
            await Task.WhenAny(next, Task.Delay(100));
        }

        Assert.True(await next.WaitAsync(TimeSpan.FromSeconds(10)));
        return call.ResponseStream.Current;
    }

    [Fact]
    public async Task Session_and_mission_notifications_reach_a_signed_in_grpc_client()
    {
        using var channel = GrpcChannel.ForAddress(host.GrpcAddress);
        var missionId = Guid.NewGuid();

        using var sessions = new Session.SessionClient(channel).SessionStream(new Google.Protobuf.WellKnownTypes.Empty(), headers);
        var session = await Receive(sessions, () => Publish(new SessionChangedNotification
        {
            UserId = UsersIds.AdministratorId, IsActive = true, RoleIds = [], MissionIds = [missionId]
        }));
        Assert.Equal((UsersIds.AdministratorId.ToString(), true, missionId.ToString()), (session.UserId, session.IsActive, Assert.Single(session.MissionIds)));
        Assert.Equal(UsersIds.AdministratorId.ToString(), session.Invoker.UserId);

        // Missions go through the handler the mission services resolve, not through the mediator.
        using var missions = new GrpcMission.GrpcMissionClient(channel).MissionStream(new Google.Protobuf.WellKnownTypes.Empty(), headers);
        var mission = await Receive(missions, () => Raise(services => services.GetRequiredService<INotificationHandler<MissionNotification>>().Handle(
            new MissionNotification(new global::DomainModel.Entitites.Mission { Id = missionId, ExternalId = "E-1", StartDate = new DateTime(2024, 5, 1, 8, 30, 0) }, MissionNotificationChangeType.Created),
            CancellationToken.None)));
        Assert.Equal((missionId.ToString(), "E-1", GrpcMissionRequestChangeType.Created), (mission.Id, mission.ExternalId, mission.ChangeType));
        Assert.Equal("AD", mission.Invoker.UserName);
    }

    [Fact]
    public async Task Resource_area_victim_and_message_notifications_reach_a_signed_in_grpc_client()
    {
        using var channel = GrpcChannel.ForAddress(host.GrpcAddress);
        var empty = new Google.Protobuf.WellKnownTypes.Empty();
        var id = Guid.NewGuid();

        using var resources = new MissionResource.MissionResourceClient(channel).MissionResourceStream(empty, headers);
        var resource = await Receive(resources, () => Publish(new MissionResourceNotification(
            new global::DomainModel.Entitites.MissionResource { Name = "HLF 1", ResourceId = id, MissionId = id }, MissionResourceNotificationChangeType.PositionChanged)));
        Assert.Equal(("HLF 1", GrpcMissionResourceChangeType.PositionChanged), (resource.MissionResource.Name, resource.ChangeType));

        using var areas = new OrganogramArea.OrganogramAreaClient(channel).OrganogramAreaModificationStream(empty, headers);
        var area = await Receive(areas, () => Publish(
            new OrganogramAreaDataChangeNotification(new global::DomainModel.Entitites.OrganogramArea { Name = "Sector A" }, "E-1") { Id = id }));
        Assert.Equal((id.ToString(), "Sector A"), (area.OrganogramArea.Id, area.OrganogramArea.Name));

        using var victims = new Victim.VictimClient(channel).VictimStream(empty, headers);
        var victim = await Receive(victims, () => Publish(new AddVictimNotification
        {
            Number = "7", MissionExternalId = "E-1", HospitalObjectExternalId = "H-1", TransportResourceExternalId = "R-1"
        }));
        Assert.Equal(("7", "H-1"), (victim.Number, victim.HospitalObjectExternalId));

        using var messages = new Message.MessageClient(channel).MessageStream(empty, headers);
        var message = await Receive(messages, () => Publish(new AddMessageNotification
        {
            Id = id, Text = "Fire out", Sender = "Command", Receiver = "Sector A", MessageTypeName = string.Empty, MissionExternalId = "E-1"
        }));
        Assert.Equal((id.ToString(), "Fire out"), (message.Id, message.Text));
        Assert.Equal(UsersIds.AdministratorId.ToString(), message.Invoker.UserId);
    }
}
