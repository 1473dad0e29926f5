using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Synchronization;
using Contracts.Administration.Counties;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.District;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    /// <summary>
    /// Only the write actions carry [IsNotSynchronizationClient]. Authorization from the class
    /// attribute covers all of them, including GetAll.
    /// </summary>
    [ApiController]
    [Authorize]
    [Route("api/admin/counties")]
    public class CountiesController : ControllerBase
    {
        private readonly ICountiesService countiesService;

        public CountiesController(ICountiesService countiesService) => this.countiesService = countiesService;
        
        /// <summary>
        /// Gets counties
        /// </summary>
        /// <returns>array of <see cref="CountyListContract"/></returns>
        [HttpGet]
        public async Task<IActionResult> GetAll() => Ok(await countiesService.GetAll());

        /// <summary>
        /// Adds county
        /// </summary>
        /// <param name="addContract">County that needs to be added. Id of the county parameter needs to be null</param>
        /// <returns>contract notifies whether a new record is added <see cref="OperationResultContract"/></returns>
        [HttpPost]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Add([FromBody] CountyFormInputContract addContract) =>
            Ok(await countiesService.Add(addContract));
        
        /// <summary>
        /// Edits county
        /// </summary>
	/// <param name="id">County identifier that needs to be edited</param>
	/// <param name="editContract">Contract with new county values. Its id is set to <c>id</c>.</param>
	/// <returns>contract notifies whether the edit succeeded <see cref="OperationResultContract"/></returns>
	[HttpPut("{id}")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Edit([FromRoute] Guid id, CountyFormInputContract editContract)
        {
            // The route id is written over the body's Id before the call, so the service always
            // receives the id from the URL.
            editContract.Id = id;
            // Any outcome the service reports, including a failed edit, is sent back with status
            // 200 inside the contract.
            return Ok(await countiesService.Edit(editContract));
        }

        /// <summary>
        /// Deletes one or several counties.
        /// </summary>
        /// <param name="deleteContract">List of counties identifiers for deletion.</param>
        /// <returns>contract notifies whether the counties have been deleted.</returns>
        [HttpDelete]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract) =>
            Ok(await countiesService.DeleteMany(deleteContract));
    }
}
