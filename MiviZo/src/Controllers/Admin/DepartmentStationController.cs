/*
 * Serves the department and station administration screens. It covers tree and list reads, form
 * data for create and edit, create, edit, bulk delete, reparenting and reordering, plus uniqueness
 * checks used while the form is being filled in. Every endpoint forwards to the department-station
 * service and wraps its result in 200 OK. The endpoints that change data carry
 * IsNotSynchronizationClient, and so does the email check; the other reads do not.
 */
using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Common.Enums;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    [ApiController]
    [Authorize]
    [Route("api/admin/department-station")]
    [HasLicenseFeature("Departments")]
    public class DepartmentStationController : ControllerBase
    {
        private readonly IDepartmentStationService departmentStationService;

        public DepartmentStationController(IDepartmentStationService departmentStationService)
        {
            this.departmentStationService = departmentStationService;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            var result = await departmentStationService.GetAll();
            return Ok(result);
        }

        [HttpGet("list")]
        public async Task<IActionResult> GetList()
        {
            var result = await departmentStationService.GetList();
            return Ok(result);
        }

        [HttpGet("by-user-type")]
        public async Task<IActionResult> GetByUserType()
        {
            var result = await departmentStationService.GetDepartmentsTreeByUserType();
            return Ok(result);
        }

        [HttpGet("form")]
        public async Task<IActionResult> GetForm()
        {
            // The plain form serves creation; GetEditForm fills the form for one existing id.
            var form = await departmentStationService.GetForm();
            return Ok(form);
        }

        [HttpGet("form/{id}")]
        public async Task<IActionResult> GetEditForm(Guid id)
        {
            var formData = await departmentStationService.GetEditForm(id);
            return Ok(formData);
        }

        [HttpPost]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Add([FromBody] DepartmentStationFormInputContract addContract)
        {
            var result = await departmentStationService.Add(addContract);
            return Ok(result);
        }

        [HttpDelete]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> DeleteMany(DepartmentsListIdsContract deleteContract)
        {
            // The contract holds a list of ids, so several entries are removed in one call.
            var response = await departmentStationService.DeleteMany(deleteContract);
            return Ok(response);
        }

        [HttpPut("{id}")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> Edit(Guid id, DepartmentStationFormInputContract editContract)
        {
            // The route id overwrites any Id sent in the body, so the record edited is always the
            // one named in the URL.
            editContract.Id = id;
            var response = await departmentStationService.Edit(editContract);
            return Ok(response);
        }

        [HttpGet("name-exists")]
        public async Task<IActionResult> NameExists(string name, Guid? excludeId)
        {
            // Both values go to the service unchanged; excludeId is optional, so a caller may
            // leave it out.
            var result = await departmentStationService.IsExistingName(name, excludeId);
            return Ok(result);
        }

        [HttpGet("abbreviation-exists")]
        public async Task<IActionResult> AbbreviationExists(string name, Guid? excludeId)
        {
            // The abbreviation arrives in the query parameter called name, not abbreviation.
            var result = await departmentStationService.IsExistingAbbreviation(name, excludeId);
            return Ok(result);
        }

        [HttpGet("externalId-exists")]
        public async Task<IActionResult> ExternalIdExists(string externalId, Guid? excludeId)
        {
            var result = await departmentStationService.IsExistingExternalId(externalId,excludeId);
            return Ok(result);
        }

        [HttpPut("change-parent")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> ChangeParent(DepartmentStationParentChangeContract contract)
        {
            // Moves a node under a different parent; order among siblings is changed through
            // ChangeOrder instead.
            var result = await departmentStationService.ChangeParent(contract);
            return Ok(result);
        }

        [HttpPut("change-order")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> ChangeOrder(TreeNodeOrderChangeContract contract)
        {
            var result = await departmentStationService.ChangeOrder(contract);
            return Ok(result);
        }

        /// <summary>
        /// Both the email and excludeId are path segments here, unlike the other existence checks,
        /// which take query parameters.
        /// </summary>
        [HttpGet("check-email-exists/{email}/{excludeId}")]
        [IsNotSynchronizationClient]
        public async Task<IActionResult> CheckEmailExists(string email, Guid? excludeId)
        {
            var response = await departmentStationService.CheckEmailExists(email, excludeId);
            return Ok(response);
        }
    }
}
