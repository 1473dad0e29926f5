/*
 * Publishes the generic BaseController actions for departments under the department route. It
 * passes the department service straight to the base and adds no actions of its own.
 */
using MiviZo.RestApi.Contracts.Department;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/department")]
[ApiController]
[ApiVersion("1.0")]
public class DepartmentController : BaseController<IDepartmentRestApiService, DepartmentRestApiContract>
{
    public DepartmentController(IDepartmentRestApiService service)
        : base(service)
    {

    }
}
