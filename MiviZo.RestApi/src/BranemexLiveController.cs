/*
 * Exposes one versioned REST endpoint that takes a user contract from the request body and passes
 * it to the injected API service, returning that service's add result unchanged.
 */
using MiviZo.RestApi.Contracts;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi
{
	[ApiController]
	[Route("api/v{version:apiVersion}/rest-api/branemexlive")]
	[ApiVersion("1.0")]
	public class BranemexLiveController(IBranemexLiveApiService branemexLiveApiService) : BaseRestApiController
	{
		private readonly IBranemexLiveApiService branemexLiveApiService = branemexLiveApiService;

		/// <summary>
		/// POST only; the body binds to the contract, and any insert-or-update choice is made
		/// inside the service.
		/// </summary>
		[HttpPost("add-or-update")]
		public async Task<AddOperationResultContract> AddOrUpdate([FromBody] BranemexLiveApiUserContract contract)
		{
			return await branemexLiveApiService.AddOrUpdateBranemexApiUser(contract);
		}
	}
}
