/*
 * Lets administrators read the initial data form, check whether initial data has already been
 * selected, and save a chosen initial data type. The check action carries an attribute that
 * exempts it from the license-validity filter.
 */
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.InitialData;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.InitialData;
using Common;

namespace MiviZo.Controllers.Admin
{
    [ApiController]
    [IsAdministrator]
    [Authorize]
    [Route("api/admin/initial-data")]
    public class InitialDataController : ControllerBase
    {
        private readonly IInitialDataService initialDataService;

        public InitialDataController(IInitialDataService initialDataService)
        {
            this.initialDataService = initialDataService;
        }

        [HttpGet]
        public async Task<IActionResult> Get() => Ok(await this.initialDataService.GetForm().ConfigureAwait(false));

        [HttpGet("check")]
        [IgnoreLicenseIsValidFilter]
        public async Task<IActionResult> CheckSeed() => Ok(await this.initialDataService.IsInitialDataAlreadySelected());
      

        [HttpPost("save")]
        public async Task<IActionResult> Save([FromBody] InitialDataContract contract)
        {
            var result = await this.initialDataService.Save(contract.InitialDataType).ConfigureAwait(false);

            // The service result is reduced to a generic operation result whose message is the
            // translation key EnumHelper derives from that result, so the client receives a key
            // rather than finished text.
            var resultContract = new OperationResultContract()
            {
                Success = result.Success,
                Message = EnumHelper.GetTranslationKey(result),
            };

            return Ok(resultContract);
        }
    }
}
