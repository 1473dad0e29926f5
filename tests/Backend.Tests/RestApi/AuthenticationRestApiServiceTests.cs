using System.IdentityModel.Tokens.Jwt;
using System.Text;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Security.Helpers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using MiviZo.RestApi.Contracts.Authentication;
using MiviZo.RestApi.Interfaces;

namespace Backend.Tests.RestApi;

[Collection(RestApiHostCollection.Name)]
public class AuthenticationRestApiServiceTests(RestApiHostFixture host)
{
    [Fact]
    public void Seeded_administrator_authenticates_with_a_token_for_his_site_and_a_refresh_token()
    {
        using var scope = host.NewRequest();
        var parameters = scope.ServiceProvider.GetRequiredService<IJwtConfigurationProvider>().GetTokenValidationParameters();

        Assert.True(host.Login.IsAuthenticated, host.Login.ErrorID);
        Assert.False(string.IsNullOrEmpty(host.Login.RefreshToken));
        var user = new JwtSecurityTokenHandler().ValidateToken(host.Login.Token, parameters, out _);
        Assert.Equal(host.SiteId.ToString(), user.FindFirst(ClaimsHelper.CLAIM_SiteId)?.Value, StringComparer.OrdinalIgnoreCase);
    }

    [Fact]
    public async Task Wrong_password_is_refused_without_a_token()
    {
        using var scope = host.NewRequest();

        var login = await host.SignIn(scope, "not-the-password");

        Assert.False(login.IsAuthenticated);
        Assert.True(string.IsNullOrEmpty(login.Token));
    }

    [Fact]
    public async Task Refresh_with_a_token_signed_by_another_key_is_refused()
    {
        using var scope = host.NewRequest();
        var foreignKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes("another-signing-secret-0123456789-0123456789-0123456789"));
        var foreignToken = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
            claims: new JwtSecurityTokenHandler().ReadJwtToken(host.Login.Token).Claims,
            signingCredentials: new SigningCredentials(foreignKey, SecurityAlgorithms.HmacSha256)));

        var refreshed = await scope.ServiceProvider.GetRequiredService<IAuthenticationRestApiService>()
            .RefreshToken(new RefreshAuthenticationTokenRestApiContact { Token = foreignToken, RefreshToken = host.Login.RefreshToken });

        Assert.False(refreshed.Success);
        Assert.Null(refreshed.Token);
    }

    [Fact]
    public async Task Refresh_with_a_refresh_token_never_issued_to_the_user_is_refused()
    {
        using var scope = host.NewRequest();

        var refreshed = await scope.ServiceProvider.GetRequiredService<IAuthenticationRestApiService>()
            .RefreshToken(new RefreshAuthenticationTokenRestApiContact { Token = host.Login.Token, RefreshToken = Guid.NewGuid().ToString() });

        Assert.False(refreshed.Success);
        Assert.Null(refreshed.Token);
    }

    [Fact]
    public async Task Windows_login_without_a_domain_is_refused_for_active_directory_sign_in()
    {
        using var scope = host.NewRequest();

        Assert.False(await scope.ServiceProvider.GetRequiredService<IActiveDirectoryLoginParser>().CheckIfParsedLoginIsValid("anna", "anna", host.SiteCode));
        Assert.Equal(Guid.Empty, (await scope.ServiceProvider.GetRequiredService<IActiveDirectorySubservice>().GetActiveDirectoryLoginInfo("anna", host.SiteCode)).SiteId);
    }
}
