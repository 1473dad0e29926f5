using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Common.Enums;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Maps;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.ArcgisTokenService;
using Moq;

namespace Backend.Tests.Maps;

public class ArcgisTokenServiceTests : IDisposable
{
    private readonly HttpListener listener = new();
    private readonly List<string> tokenRequests = [];
    private readonly string server;
    private string tokenAnswer;

    public ArcgisTokenServiceTests()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        server = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        listener.Prefixes.Add(server);
        listener.Start();
        _ = Serve();
    }

    public void Dispose() => listener.Close();

    /// <summary> Stand-in portal: the portal page answers 200, the token service answers <see cref="tokenAnswer"/>. </summary>
    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }

            var answer = "{}";
            if (context.Request.Url!.AbsolutePath.EndsWith("/generateToken"))
            {
                using var reader = new StreamReader(context.Request.InputStream);
                lock (tokenRequests) { tokenRequests.Add(reader.ReadToEnd()); }
                answer = tokenAnswer;
            }

            var body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }

    private IArcgisTokenService Service(ArcgisSetting settings)
    {
        var site = new Mock<ISiteSettingsProvider>();
        site.Setup(s => s.GetValueAsync(It.IsAny<Expression<Func<SiteSettings, IReadableSetting<ArcgisSetting>>>>())).ReturnsAsync(settings);
        var http = new DefaultHttpContext();
        http.Request.Headers.Referer = "https://client.test/map";
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["TacticalMap:ArcgisTokenExpirationIntervalInMinutes"] = "60", ["TacticalMap:ArcgisOnlineRestUrl"] = server }).Build();

        return new ArcgisTokenServiceFactory(site.Object, new HttpContextAccessor { HttpContext = http }, Mock.Of<Common.Logging.ILogger>(),
            Mock.Of<DomainServices.Security.Sessions.IUserSessionManager>(), Mock.Of<DomainServices.Settings.Departments.IDepartmentSettingsProvider>(),
            Mock.Of<DomainServices.Settings.Users.IUserSettingsProvider>(), configuration,
            new ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<IHttpClientFactory>());
    }

    [Fact]
    public async Task Enterprise_token_is_fetched_from_the_token_service_once_and_then_served_from_the_cache()
    {
        var expires = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeMilliseconds();
        tokenAnswer = $$"""{"token":"tok-1","expires":{{expires}},"ssl":true}""";
        var service = Service(new ArcgisSetting
        {
            AuthenticationTarget = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials,
            PortalPath = server + "portal",
            TokenServicePath = server + "portal/sharing/rest/generateToken",
            UserName = "dispatch-" + Guid.NewGuid().ToString("N")
        });

        var first = await service.GenerateTokenWithDefaultSettings();
        tokenAnswer = """{"token":"tok-2"}""";
        var second = await service.GenerateTokenWithDefaultSettings();

        Assert.True(first.Success);
        Assert.Equal(("tok-1", expires, true), (first.Token, first.Expires.Value, first.Ssl.Value));
        Assert.Equal(("tok-1", expires), (second.Token, second.Expires.Value));
        var request = Assert.Single(tokenRequests);
        Assert.Contains("referer=https%3A%2F%2Fclient.test", request);
        Assert.Contains("expiration=60", request);
    }

    [Theory]
    [InlineData(ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials)]
    [InlineData(ArcGISConnectionTargetEnum.ArcGISOnline)]
    public async Task Cached_token_is_served_only_for_the_password_it_was_issued_for(ArcGISConnectionTargetEnum target)
    {
        var expires = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeMilliseconds();
        tokenAnswer = $$"""{"token":"tok-1","expires":{{expires}}}""";
        var service = Service(new ArcgisSetting
        {
            AuthenticationTarget = target,
            PortalPath = server + "portal",
            TokenServicePath = server + "portal/sharing/rest/generateToken"
        });
        var userName = "dispatch-" + Guid.NewGuid().ToString("N");
        Task<ArcgisTokenContract> Generate(string password) => service.GenerateTokenWithSpecifiedSettings(
            new ArcGISSettingContract { SettingType = SettingAssignedToEntityTypeEnum.Site, UserName = userName, Password = password });

        var first = await Generate("right");
        tokenAnswer = """{"error":{"code":400,"message":"Unable to generate token.","details":["Invalid username or password."]}}""";
        var wrong = await Generate("wrong");
        var empty = await Generate("");
        var again = await Generate("right");

        Assert.Equal("tok-1", first.Token);
        Assert.Equal((false, null, false, null), (wrong.Success, wrong.Token, empty.Success, empty.Token));
        Assert.Equal("tok-1", again.Token);
        Assert.Equal(3, tokenRequests.Count);
    }

    [Fact]
    public async Task Connection_test_reports_the_detail_of_a_refused_token_request()
    {
        tokenAnswer = """{"error":{"code":400,"message":"Unable to generate token.","details":["Invalid username or password."]}}""";

        var result = await Service(null).TestEnterpriseUC(new ArcGISTestConnectionContract
        {
            ServerUrl = server + "portal",
            TokenServiceUrl = server + "portal/sharing/rest/generateToken",
            UserName = "dispatch",
            Password = "wrong",
            PasswordChanged = true
        });

        Assert.False(result.Success);
        Assert.Equal("Invalid username or password.", result.Message);
    }
}
