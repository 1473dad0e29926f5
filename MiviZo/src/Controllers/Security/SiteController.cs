/*
 * Serves site endpoints under api/site. The list action returns a fixed set of two codes built in
 * code.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Interfaces.Administration.Sites;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Security
{
    [Route("api/[controller]")]
    public class SiteController : Controller
    {
        [HttpGet]
        public IEnumerable<string> Get()
        {
            // The same two codes come back on every call; nothing here reads settings or storage.
            return new string[]{"CX", "S2"};
        }

        [HttpGet("{id}")]
        public string Get(Guid id)
        {
            return null;
        }
    }
}
