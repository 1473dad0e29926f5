
/*
 * Binds the generic filtered base controller to the alarm-keyword service, contract and filter
 * model on its own versioned route. The class body is empty, so all of its actions come from the
 * base type.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Contracts.Mission;
using MiviZo.RestApi.Contracts.Validators;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;

using DomainServices.Contracts.Synchronization.Common;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[Route("api/v{version:apiVersion}/rest-api/alarm-keyword")]
[ApiVersion("1.0")]
public class AlarmKeywordController(IAlarmKeywordRestApiService service) : BaseFilteredController<IAlarmKeywordRestApiService, AlarmKeywordRestApiContract, AlarmKeywordFilterModel>(service)
{
}
