/*
 * Serves read-only active-user data on a versioned route; both actions require an authenticated
 * caller and pass straight through to the injected service. The by-id action turns a missing
 * result into 404, and the list action returns whatever list the service yields.
 */
using System.Net;
using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [Route("api/v{version:apiVersion}/rest-api/active-user")]
    [ApiVersion("1.0")]
    public class ActiveUserController(IActiveUserRestApiService activeUserRestApiService) : BaseRestApiController
    {
        private readonly IActiveUserRestApiService activeUserRestApiService = activeUserRestApiService;

        /// <summary>
        /// The Guid route constraint means a segment that is not a Guid never binds to this action.
        /// </summary>
        [HttpGet("{userId:Guid}")]
        [Authorize]
        [SwaggerResponse((int)HttpStatusCode.OK)]
        [SwaggerResponse((int)HttpStatusCode.Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse((int)HttpStatusCode.NotFound, Description = "Not Found")]
        [SwaggerResponse((int)HttpStatusCode.InternalServerError, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<ActionResult<ActiveUserRestApiContract>> Get(Guid userId)
        {
            // The type pattern fails when the service returns null, and that failure is what sends
            // the request to NotFound.
            if (await activeUserRestApiService.Get(userId) is ActiveUserRestApiContract model)
            {
                return model;
            }
            return NotFound();
        }

        [HttpGet]
        [Authorize]
        [SwaggerResponse((int)HttpStatusCode.OK)]
        [SwaggerResponse((int)HttpStatusCode.Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse((int)HttpStatusCode.InternalServerError, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<List<ActiveUserRestApiContract>> Get()
        {
            return await activeUserRestApiService.Get();
        }

    }
}
