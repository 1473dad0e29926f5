/*
 * Exposes the DevExpress query builder endpoints through the inherited QueryBuilderController,
 * adding only the requirement that callers be authenticated; the base service handles the
 * requests.
 */
using MiviZo.Attributes.Authorization;
using Microsoft.AspNetCore.Authorization;
using DevExpress.AspNetCore.Reporting.QueryBuilder;
using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;
using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;

namespace MiviZo.Controllers.Admin;

[Authorize]
public class CustomQueryBuilderController : QueryBuilderController
{
    public CustomQueryBuilderController(IQueryBuilderMvcControllerService controllerService) : base(controllerService)
    {
    }
}
