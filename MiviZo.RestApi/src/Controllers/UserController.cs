/*
 * Serves versioned user endpoints. Read actions come from the generic get base controller, and two
 * more actions forward straight to services. The authentication check goes to a separate
 * authentication service. The user service is handed to the base class and also kept in its own
 * field for the api-user query.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Security;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/user")]
    [ApiController]
    [ApiVersion("1.0")]
    public class UserController : BaseGetController<IUserRestApiService, UserRestApiContract>
    {
        /// <summary>
        /// This is the same instance passed to the base constructor, kept here so HasApiUser can
        /// call the user-specific method.
        /// </summary>
        protected readonly IUserRestApiService userRestApiService;

        private readonly IAuthenticationRestApiService authenticationService;

        public UserController(IUserRestApiService userRestApiService, IAuthenticationRestApiService authenticationService) : base(userRestApiService)
        {
            this.userRestApiService = userRestApiService;
            this.authenticationService = authenticationService;
        }

        /// <summary>
        /// Is the user based on sent user info capable of logging in into the system.
        /// </summary>
        /// <param name="contract">The user info.</param>
        /// <returns>Login result wrapper.</returns>
        [HttpPost("can-be-authenticated")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<CanBeExternallyAuthenticatedResultContract> CanBeAuthenticated(CanBeAuthenticatedRestApiContract contract)
            => await authenticationService.CanBeAuthenticated(contract);

        /// <summary>
        /// Whether an api user exists is decided entirely by the user service. This action carries
        /// no Authorize attribute.
        /// </summary>
        [HttpGet("has-api-user")]
        [SwaggerResponse(200)]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<bool> HasApiUser()
        {
            return await userRestApiService.HasApiUser();
        }
    }
}
