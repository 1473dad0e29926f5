using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Synchronization;
using Contracts.Administration.Addresses;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.District;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    /// <summary>
    /// [IsNotSynchronizationClient] sits on Add, Edit and DeleteMany only, not on the class, so the
    /// read actions do not carry it. The controller has no license feature attribute.
    /// </summary>
    [ApiController]
    [Authorize]
    [Route("api/admin/addresses")]
    public class AddressesController : ControllerBase
    {
        private readonly IAddressesService addressesService;

        public AddressesController(IAddressesService addressesService) =>
            this.addressesService = addressesService;

        /// <summary>
        /// Gets all Addresses
        /// </summary>
	/// <returns>array of <see cref="AddressListContract"/></returns>
	[HttpGet]
        public async Task<IActionResult> GetAll() => Ok(await addressesService.GetAll());

	/// <summary>
	/// Gets address by id
	/// </summary>
	/// <param name="id"></param>
	/// <returns><see cref="AddressFormOutputContract"/></returns>
	[HttpGet("{id}")]
	public async Task<IActionResult> GetById([FromRoute] Guid id) => Ok(await addressesService.GetById(id));

	/// <summary>
	/// Adds address
	/// </summary>
	/// <param name="addContract">Address that needs to be added. Id of the address parameter needs to be null</param>
	/// <returns>contract notifies whether a new record is added <see cref="OperationResultContract"/></returns>
	[HttpPost]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Add([FromBody] AddressFormInputContract addContract) =>
            Ok(await addressesService.Add(addContract));

        /// <summary>
        /// Edits address
        /// </summary>
	/// <param name="id">Address identifier that needs to be edited</param>
	/// <param name="editContract">Contract with new address values. Its id is set to <c>id</c>.</param>
	/// <returns>contract notifies whether the edit succeeded <see cref="OperationResultContract"/></returns>
	[HttpPut("{id}")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Edit([FromRoute] Guid id, AddressFormInputContract editContract)
        {
            // The route id always overwrites any Id sent in the body, so the URL decides which
            // record is edited. A segment that is not a Guid fails binding and is answered with
            // 400.
            editContract.Id = id;
            // Ok is returned whatever the service reports, so success or failure travels inside
            // the result contract, not in the status code.
            return Ok(await addressesService.Edit(editContract));
        }

        /// <summary>
        /// Deletes one or several addresses.
        /// </summary>
        /// <param name="deleteContract">List of addresses identifiers.</param>
        /// <returns>contract notifies whether the addresses have been deleted.</returns>
        [HttpDelete]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract) =>
            Ok(await addressesService.DeleteMany(deleteContract));
    }
}
