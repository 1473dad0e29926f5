using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using DomainServices.Interfaces.Security;
using DomainServices.Settings.Sites;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Backend.Tests.Host;

/// <summary>
/// Uploads to the started program pass its [VirusScan] filter once scanning is switched on for the site: ClamAV's
/// clamscan reads a signature database written into its default folder with the EICAR test signature, so a clean
/// file passes and the EICAR test file is refused.
/// </summary>
[Collection(HostCollection.Name)]
public class VirusScanUploadTests(HostFixture host)
{
    private const string Database = "/var/lib/clamav/backend-tests-eicar.hdb";

    [Fact]
    public async Task Clean_upload_passes_the_virus_scan_and_the_EICAR_test_file_is_refused()
    {
        // The EICAR test string, built from two parts so that this source is not itself flagged.
        var eicar = Encoding.ASCII.GetBytes(@"X5O!P%@AP[4\PZX54(P^)7CC)7}$" + "EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*");

        using var client = new HttpClient { BaseAddress = host.BaseAddress };
        var login = await client.PostAsJsonAsync("/api/login", new { Login = "AD", Password = HostFixture.AdministratorPassword, Site = host.SiteCode });
        var token = (await login.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("token").GetString();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        // As the web client does: the sign-in takes over the administrator's other session (a user holds one).
        await client.PostAsync("/api/login/logout-other-sessions", null);
        Task<HttpResponseMessage> Upload(string name, byte[] content) =>
            client.PostAsync("/api/virus-scan/check", new MultipartFormDataContent { { new ByteArrayContent(content), "file", name } });

        // Scanning is a site setting of the administrator's site, switched as the system settings save it.
        using var scope = host.WebHost.Services.CreateScope();
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
        {
            RequestServices = scope.ServiceProvider,
            User = new JwtSecurityTokenHandler().ValidateToken(token, scope.ServiceProvider.GetRequiredService<IJwtConfigurationProvider>().GetTokenValidationParameters(), out _),
        };
        var siteSettings = scope.ServiceProvider.GetRequiredService<ISiteSettingsProvider>();
        await siteSettings.SetValueAsync(s => s.EnableVirusScanSetting, true);
        try
        {
            await File.WriteAllTextAsync(Database, $"{Convert.ToHexStringLower(MD5.HashData(eicar))}:{eicar.Length}:Eicar-Test-Signature\n");

            var clean = await Upload("plan.txt", Encoding.ASCII.GetBytes("Harbour plan, north pier"));
            Assert.Equal(HttpStatusCode.NoContent, clean.StatusCode);

            var infected = await Upload("eicar.com", eicar);
            Assert.Equal(HttpStatusCode.BadRequest, infected.StatusCode);
            Assert.Contains("VirusFound", await infected.Content.ReadAsStringAsync());
        }
        finally
        {
            await siteSettings.SetValueAsync(s => s.EnableVirusScanSetting, false);
            File.Delete(Database);
            await client.DeleteAsync("/api/login");
        }
    }
}
