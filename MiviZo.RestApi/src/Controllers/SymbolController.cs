/*
 * Exposes symbol REST endpoints under a versioned route; the class adds only a constructor, so any
 * actions come from the generic base controller, which gets the injected service.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.Symbol;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/symbol")]
    [ApiController]
    [ApiVersion("1.0")]
    public class SymbolController : BaseController<ISymbolRestApiService, SymbolRestApiContract>
    {
        public SymbolController(ISymbolRestApiService service)
            : base(service)
        {
        }
    }
}
