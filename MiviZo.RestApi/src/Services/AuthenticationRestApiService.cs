/*
 * Wraps login, logout, token refresh and external authentication checks for REST clients. Before
 * login it looks up the user by login and site to refuse forbidden user types and to decide
 * whether a department station may be kept. The login itself, logout and other-session logout go
 * to the login service, while token refresh and external authentication go to the security
 * service. Results from those services are copied into REST result contracts field by field.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using MiviZo.RestApi.Contracts.Authentication;
using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using Microsoft.EntityFrameworkCore;
using Contracts.Security;
using Common;

namespace MiviZo.RestApi.Services;

/// <summary>
/// Authentication REST API service
/// </summary>
public class AuthenticationRestApiService :
	IAuthenticationRestApiService
{
	private readonly ILoginService loginService;
	private readonly ISecurityService securityService;
	private readonly ISecurityContextProvider securityContextProvider;
	private readonly SecurityEntitiesContext dbContext;

	/// <summary>
	/// Authentication REST API service
	/// </summary>
	/// <param name="loginService">Login service</param>
	/// <param name="securityService">Security service</param>
	public AuthenticationRestApiService(ILoginService loginService, ISecurityService securityService, ISecurityContextProvider securityContextProvider, SecurityEntitiesContext dbContext)
	{
		this.loginService = loginService;
		this.securityService = securityService;
		this.securityContextProvider = securityContextProvider;
		this.dbContext = dbContext;
	}

	/// <summary>
	/// Authenticate async method
	/// </summary>
	/// <param name="authenticationContract">Authentication credentials</param>
	/// <returns>Authentication result</returns>
	public async Task<AuthenticationResultRestApiContract> AuthenticateAsync(AuthenticationRestApiContract authenticationContract)
	{
		// Login and site code are compared case-insensitively by upper-casing both sides;
		// SingleOrDefaultAsync throws if several users match and gives null if none do.
		var userCanAccessApi = await dbContext.User
			.Include(u => u.Site)
			.Where(u => u.Initials.ToUpper() == authenticationContract.Login.ToUpper() && u.Site.Code.ToUpper() == authenticationContract.Site.ToUpper())
			.SingleOrDefaultAsync();

		// An unknown user is not refused here; it falls through to the login service, which
		// produces the real failure.
		if (userCanAccessApi is not null && AuthenticationHelper.ForbiddenUserTypes.Contains(userCanAccessApi.TypeOfUser))
		{
			return new AuthenticationResultRestApiContract
			{
				IsAuthenticated = false,
				ErrorID = "User of this type cannot access CX5 API",
			};
		}

		// Only Technical and Cq5BridgeExecutor users may log in with a department station; for any
		// other known user the station is cleared on the incoming contract before login.
		if (authenticationContract.DepartmentStationId.HasValue && userCanAccessApi is not null && userCanAccessApi.TypeOfUser != TypeOfUserEnum.Technical && userCanAccessApi.TypeOfUser != TypeOfUserEnum.Cq5BridgeExecutor)
		{
			authenticationContract.DepartmentStationId = null;
		}

		var loginResult = await loginService.LoginUser(new LoginWrapperContract(authenticationContract), false);

		return new AuthenticationResultRestApiContract
		{
			IsAuthenticated = loginResult.IsAuthenticated,
			Token = loginResult.Token,
			RefreshToken = loginResult.RefreshToken,
			ErrorID = loginResult.ErrorID,
			IsLicenseScenarioCulExceeded = loginResult.IsLicenseScenarioCulExceeded
		};
	}

	public async Task LogoutOtherSessionsAsync()
	{
		await loginService.LogoutOtherSessions(true);
	}

	public async Task<RefreshAuthenticationTokenResultRestApiContract> RefreshToken(RefreshAuthenticationTokenRestApiContact refreshAuthenticationTokenContact)
	{
		// Refreshed tokens are always requested as mobile-session tokens, whatever the client is.
		var refreshTokenContract = new RefreshTokenContract
		{
			Token = refreshAuthenticationTokenContact.Token,
			RefreshToken = refreshAuthenticationTokenContact.RefreshToken,
			IsMobileSession = true
		};

		var refreshedToken = await securityService.RefreshToken(refreshTokenContract);

		return new RefreshAuthenticationTokenResultRestApiContract
		{
			Success = refreshedToken.Success,
			Token = refreshedToken.Token,
			RefreshToken = refreshedToken.RefreshToken
		};
	}

	public async Task<CanBeExternallyAuthenticatedResultContract> CanBeAuthenticated(CanBeAuthenticatedRestApiContract contract)
	{
		// A null request answers "cannot be authenticated" instead of throwing.
		if (contract is null) { return new CanBeExternallyAuthenticatedResultContract { CanBeAuthenticated = false }; }

		var securityContext = securityContextProvider.Get();

		// The check needs a site id, so it only runs when the current security context is a site
		// context; any other context returns "cannot be authenticated".
		if (securityContext is ISiteContext siteContext)
		{
			var canBeExternallyAuthenticated = await securityService.CanBeExternallyAuthenticated(new CanBeExternallyAuthenticatedContract
			{
				Login = contract.Login,
				Password = contract.Password,
				SiteId = siteContext.SiteId
			});

			return canBeExternallyAuthenticated;
		}
		else
		{
			return new CanBeExternallyAuthenticatedResultContract { CanBeAuthenticated = false };
		}
	}

	public async Task Logout()
	{
		await loginService.LogoutUser();
	}

	public async Task<LoginResourcesAndDepartmentsWithChildrenInfoContract?> GetUserResourcesAndDepartmentsInfo(AuthenticationRestApiContract authenticationContract)
	{
		// Only the login and site fields of the authentication contract are used here.
		return await loginService.GetUserResourcesAndDepartmentsInfo(authenticationContract.Login, authenticationContract.Site);
	}
}
