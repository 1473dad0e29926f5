/*
 * Exposes landmark objects through the generic filtered controller, which pairs the landmark
 * object service and contract with LandmarkObjectFilterModel. The class holds no logic and takes
 * only the service.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/landmark-object")]
    [ApiController]
    [ApiVersion("1.0")]
    public class LandmarkObjectController : BaseFilteredController<ILandmarkObjectRestApiService, LandmarkObjectRestApiContract, LandmarkObjectFilterModel>
    {
        public LandmarkObjectController(ILandmarkObjectRestApiService service) : base(service)
        {
        }
    }
}
