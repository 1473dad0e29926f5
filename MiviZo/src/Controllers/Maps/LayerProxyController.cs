/*
 * Exposes two proxy endpoints under api/layer-proxy that hand the request to the injected
 * IProxyLayerService and send back whatever string it returns as an XML response. One endpoint
 * picks the layer by its id; the other passes a URL with a username and password. Each action
 * answers both GET and POST on the same route.
 */
using Autofac.Core;
using MiviZo.Attributes.Authorization;
using MiviZo.Services.ProxyLayerService;
using Common.Enums;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Missions;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace MiviZo.Controllers.Maps
{
    [Route("api/layer-proxy")]
    [ApplicationModule(ApplicationModuleEnum.Home)]
    public class LayerProxyController : Controller
    {
        private readonly IProxyLayerService proxyLayerService;

        /// <summary>
        /// The proxy service comes from dependency injection, and this controller keeps no other
        /// state.
        /// </summary>
        public LayerProxyController(IProxyLayerService proxyLayerService)
        {
            this.proxyLayerService = proxyLayerService;
        }

        [HttpGet("connect-by-id/{layerId}")]
        [HttpPost("connect-by-id/{layerId}")]
        public async Task<IActionResult> ConnectToLayerById(Guid layerId, bool isPredefinedLayer = false)
        {
            var content = await proxyLayerService.ConnectToLayerByIdAsync(layerId, isPredefinedLayer);
            // The service's string becomes the response body with a text/xml content type,
            // whatever that string holds.
            return Content(content, "text/xml");
        }

        [HttpGet("connect-by-credentials")]
        [HttpPost("connect-by-credentials")]
        public async Task<IActionResult> ConnectToLayerByCredentials(string layerUrl, string username, string password)
        {
            var content = await proxyLayerService.ConnectToLayerByCredentialsAsync(layerUrl, username, password);
            return Content(content, "text/xml");
        }
    }
}
