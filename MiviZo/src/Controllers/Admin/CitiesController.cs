using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Synchronization;
using Contracts.Administration.City;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.District;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    /// <summary>
    /// Only the write actions carry [IsNotSynchronizationClient]. GetAll has just the class-level
    /// [Authorize].
    /// </summary>
    [ApiController]
    [Authorize]
    [Route("api/admin/cities")]
    public class CitiesController : ControllerBase
    {
        private readonly ICitiesService citiesService;

        public CitiesController(ICitiesService citiesService) => this.citiesService = citiesService;
        
        /// <summary>
        /// Gets all cities
        /// </summary>
        /// <returns>array of <see cref="CityListContract"/></returns>
        [HttpGet]
        public async Task<IActionResult> GetAll() => Ok(await citiesService.GetAll());

        /// <summary>
        /// Adds city
        /// </summary>
        /// <param name="addContract">City that needs to be added. Id of the city parameter needs to be null</param>
        /// <returns>contract notifies whether a new record is added <see cref="OperationResultContract"/></returns>
        [HttpPost]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Add([FromBody] CityFormInputContract addContract) =>
            Ok(await citiesService.Add(addContract));
        
        /// <summary>
        /// Edits city
        /// </summary>
	/// <param name="id">City identifier that needs to be edited</param>
	/// <param name="editContract">Contract with new city values. Its id is set to <c>id</c>.</param>
	/// <returns>contract notifies whether the edit succeeded <see cref="OperationResultContract"/></returns>
	[HttpPut("{id}")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Edit([FromRoute] Guid id, CityFormInputContract editContract)
        {
            // The route id replaces any Id in the body, so a mismatched body Id is silently
            // ignored rather than rejected.
            editContract.Id = id;
            // The status is always 200 when the service returns, so callers must inspect the
            // returned contract to learn whether the edit took effect.
            return Ok(await citiesService.Edit(editContract));
        }

        /// <summary>
        /// Deletes one or several cities.
        /// </summary>
        /// <param name="deleteContract">List of cities identifiers.</param>
        /// <returns>contract notifies whether the cities have been deleted.</returns>
        [HttpDelete]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract) =>
            Ok(await citiesService.DeleteMany(deleteContract));
    }
}
