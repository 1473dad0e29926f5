using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.District;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    /// <summary>
    /// The license feature attribute is on the class, so it applies to every action here, including
    /// GetAll, on top of [Authorize].
    /// </summary>
    [ApiController]
    [Authorize]
    [Route("api/admin/district")]
    [HasLicenseFeature("AdministrationDistricts")]
    public class DistrictController : ControllerBase
    {
        private readonly IDistrictService districtService;

        public DistrictController(IDistrictService districtService) => this.districtService = districtService;

        /// <summary>
        /// GetAll is the one action without [IsNotSynchronizationClient].
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetAll() => Ok(await districtService.GetAll());

        /// <summary>
        /// Adds district
        /// </summary>
        /// <param name="addContract">District that needs to be added. Id of the district parameter needs to be null</param>
        /// <returns>contract notifies whether a new record is added<see cref="OperationResultContract"/></returns>
        [HttpPost]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Add([FromBody] DistrictFormInputContract addContract) =>
            Ok(await districtService.Add(addContract));

        /// <summary>
        /// Edits district
        /// </summary>
	/// <param name="id">District identifier that needs to be edited</param>
	/// <param name="editContract">Contract with new district values. Its id is set to <c>id</c>.</param>
	/// <returns>contract notifies whether the edit succeeded <see cref="OperationResultContract"/></returns>
	[HttpPut("{id}")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Edit(Guid id, DistrictFormInputContract editContract)
        {
            // id has no [FromRoute], yet [ApiController] binds it from the {id} route segment
            // because the names match. The route value then overwrites any Id in the body.
            editContract.Id = id;
            // This returns 200 whatever the service reports, so failure has to be read from the
            // returned contract.
            return Ok(await districtService.Edit(editContract));
        }
        
        /// <summary>
        /// Deletes one or several districts
        /// </summary>
        /// <param name="deleteContract">List of district ids for deletion.</param>
        /// <returns>contract notifies whether the districts have been deleted.</returns>
        [HttpDelete]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract) =>
            Ok(await districtService.DeleteMany(deleteContract));
    }
}
