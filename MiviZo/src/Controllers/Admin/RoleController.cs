/*
 * Exposes admin endpoints for roles. They list roles with a deactivated filter or grouped through
 * the service's department method, and add, edit, delete and restore roles. They also serve blank
 * and edit forms and test a role's inbox mail connection. Each action forwards to IRoleService.
 * Edit and GetEditForm turn an ObjectNotFoundException into a 404 carrying the exception message;
 * any other exception leaves the action unhandled.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Common.Enums;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Roles;
using Framework.Exceptions;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
  [ApiController]
  [Route("api/admin/roles")]
  public class RoleController : ControllerBase
  {
    private readonly IRoleService roleService;

    public RoleController(IRoleService roleService)
    {
      this.roleService = roleService;
    }

    [HttpGet]
    public IActionResult GetAll(bool isDeactivated = false)
    {
      return Ok(roleService.GetAll(isDeactivated));
    }

    [HttpGet("by-user-type")]
    public async Task<IActionResult> GetByUserType(bool isDeactivated = false)
    {
      // The route says by-user-type, but the call goes to GetRolesByDepartments with the same
      // deactivated filter.
      return Ok(await roleService.GetRolesByDepartments(isDeactivated));
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(RoleFormInputContract addContract)
    {
      return Ok(await roleService.Add(addContract));
    }
    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, RoleFormInputContract editContract)
    {
      // The route id is written into the contract before the service runs, overriding any body Id.
      editContract.Id = id;
      try
      {
        return Ok(await roleService.Edit(editContract));
      }
      catch (ObjectNotFoundException ex)
      {
        // A role that the service cannot find becomes a 404 with the exception text instead of a
        // server error.
        return NotFound(ex.Message);
      }
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(RoleDeleteContract? deleteContract)
    {
      // deleteContract is nullable and is passed to the service as is, including when it is null.
      return Ok(await roleService.DeleteMany(deleteContract));
    }

    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
    {
      return Ok(await roleService.GetForm());
    }

    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
      try
      {
        return Ok(await roleService.GetEditForm(id));
      }
      catch (ObjectNotFoundException ex)
      {
        // This is the same not-found mapping as in Edit, so an unknown id yields 404.
        return NotFound(ex.Message);
      }
    }

     [HttpPost("test-email-connection")]
    public async Task<IActionResult> TestMailConnection([FromBody] TestRoleInboxConnectionContract connectionContract)
    {
      // The connection settings arrive in the body and the service's test result is returned with
      // 200.
      return Ok(await roleService.TestMailConnection(connectionContract));
    }

    [HttpPost("restore")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> RestoreRole(ListIdsContract restoreContract)
    {
      // Restore takes a list of ids from the body, so several roles can be restored in one call.
      return Ok(await roleService.RestoreRoles(restoreContract));
    }
  }
}
