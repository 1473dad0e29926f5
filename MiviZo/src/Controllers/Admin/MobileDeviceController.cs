/*
 * Offers the administration API for mobile devices, gated by authentication and the
 * MobileAppSupport license feature. Each action makes one IMobileDeviceService call and returns
 * the awaited result as 200 OK. Besides list, add, edit, delete and the two form reads, it has
 * existence checks for an IMEI and a UDID, whose inputs come from the query string. The writing
 * actions carry IsNotSynchronizationClient, while the checks and reads do not.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.MobileDevices;
using DomainServices.Interfaces.Administration.MobileDevices;
using DomainServices.Services.Administration.MobileDevices;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Synchronization;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/mobile-device")]
[HasLicenseFeature("MobileAppSupport")]
public class MobileDeviceController : ControllerBase {
    private readonly IMobileDeviceService mobileDeviceService;

    public MobileDeviceController(IMobileDeviceService mobileDeviceService) {
        this.mobileDeviceService = mobileDeviceService;
    }

    [HttpGet]
    public async Task<IActionResult> GetAll() {
        var result = await mobileDeviceService.GetAll();
        return Ok(result);
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] MobileDeviceAddEditContract addContract) {
        var result = await mobileDeviceService.Add(addContract);
        return Ok(result);
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract) {
        var result = await mobileDeviceService.DeleteMany(deleteContract);
        return Ok(result);
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, MobileDeviceAddEditContract editContract) {
        // The route id replaces any Id in the body, so the URL decides which device is edited.
        editContract.Id = id;
        var result = await mobileDeviceService.Edit(editContract);
        return Ok(result);
    }

    [HttpGet("imei-exists")]
    public async Task<IActionResult> GetImeiExist(string imei, Guid excludeId) {
        var result = await mobileDeviceService.GetImeiExists(imei, excludeId);
        return Ok(result);
    }

    /// <summary>
    /// This check is routed under PUT rather than GET, so clients send PUT udid-exists with udid
    /// and excludeId in the query string.
    /// </summary>
    [HttpPut("udid-exists")]
    public async Task<IActionResult> GetUdidExist(string udid, Guid excludeId) {
        var result = await mobileDeviceService.GetUdidExists(udid, excludeId);
        return Ok(result);
    }

    [HttpGet("form")]
    public async Task<IActionResult> GetForm() {
        var result = await mobileDeviceService.GetForm();
        return Ok(result);
    }

    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id) {
        var result = await mobileDeviceService.GetEditForm(id);
        return Ok(result);
    }
}
