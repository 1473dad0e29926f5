using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Synchronization.Administration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of special equipment.
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/special-equipments")]
[HasLicenseFeature("AdministrationSpecialEquipment")]
public class SpecialEquipmentController(ISpecialEquipmentService specialEquipmentService) : ControllerBase
{
    /// <summary>
    /// Reads need only the licence feature, while Add, Edit and DeleteMany also carry
    /// IsNotSynchronizationClient. DeleteMany casts this field to
    /// ISynchronizedAdministrativeEntityService, and that cast throws InvalidCastException unless
    /// the registered implementation also implements that interface.
    /// </summary>
    private readonly ISpecialEquipmentService specialEquipmentService = specialEquipmentService;

    /// <summary>
    ///     Get all special equipment entities
    /// </summary>
    [HttpGet]
    public IActionResult GetAll()
        => Ok(specialEquipmentService.GetAll());

    /// <summary>
    ///     Gets a specific special equipment entity
    /// </summary>
    [HttpGet("{id}")]
    public IActionResult GetById(Guid id)
        => Ok(specialEquipmentService.GetById(id));

    /// <summary>
    ///     Adds new special equipment entity
    /// </summary>
    /// <param name="addContract">Contract for adding new special equipment entity</param>
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(SpecialEquipmentFormInputContract addContract)
        => Ok(await specialEquipmentService.Add(addContract));

    /// <summary>
    ///     Modifies existing special equipment entity
    /// </summary>
    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, SpecialEquipmentFormInputContract editContract)
    {
        // The route id replaces any Id sent in the body, so the URL always decides which entity is
        // edited.
        editContract.Id = id;
        return Ok(await specialEquipmentService.Edit(editContract));
    }

    /// <summary>
    ///     Deletes existing special equipment entity
    /// </summary>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
        => Ok(await ((ISynchronizedAdministrativeEntityService<SpecialEquipmentFormInputContract, SpecialEquipmentFormInputContract, ListIdsContract>)
            specialEquipmentService).DeleteMany(deleteContract));
}
