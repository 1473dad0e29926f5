/*
 * Exposes the symbol-builder HTTP endpoints under api/symbol-builder. Each action passes its input
 * to the injected symbol builder service and wraps the result in 200 OK. Symbol definitions can be
 * listed, searched, previewed, saved, deleted and restored. Deletion runs one id at a time, so an
 * id that is still in use does not stop the others. Style import replaces the style files first
 * and then clears the provider's interpreters.
 */
using MiviZo.SymbolBuilder.Common.Exceptions;
using MiviZo.SymbolBuilder.Contracts;
using MiviZo.SymbolBuilder.Services;
using DomainServices.Attributes;
using DomainServices.Common.Symbols;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Common.Attributes.Validation;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.SymbolBuilder.Controller
{
    [Route("api/symbol-builder")]
    [ApiController]
    public class SymbolBuilderController : ControllerBase
    {
        private ISymbolBuilderService symbolBuilderService;
        private ISymbolBuilderProvider symbolBuilderProvider;

        public SymbolBuilderController(ISymbolBuilderService symbolItemService, ISymbolBuilderProvider symbolBuilderProvider)
        {
            symbolBuilderService = symbolItemService;
            this.symbolBuilderProvider = symbolBuilderProvider;
        }

        [HttpGet("symbols")]
        public async Task<ActionResult<List<SymbolDefinitionContract>>> GetSymbolItems([FromQuery] bool includeDeleted = false)
        {
            // The first flag is false here and includeDeleted comes from the query string; the
            // include-predefined route below passes true and never includes deleted items.
            var res = await symbolBuilderService.GetSymbolDefinitions(false, includeDeleted);
            return Ok(res);
        }

        [HttpPost("list")]
        public async Task<ActionResult<SymbolListContract>> GetList([FromBody] GetSymbolListSearchContract contract)
        {
            var res = await symbolBuilderService.GetList(contract);
            return Ok(res);
        }

        [HttpGet("symbols/include-predefined")]
        public async Task<ActionResult<List<SymbolDefinitionContract>>> GetAllSymbolItems()
        {
            var res = await symbolBuilderService.GetSymbolDefinitions(true, false);
            return Ok(res);
        }

        [HttpPost("symbols/preview")]
        public async Task<ActionResult<string>> GetSymbolPreview(SymbolDefinitionContract contract)
        {
            var res = await symbolBuilderService.GetSymbolPreview(contract);
            return Ok(res);
        }

        [HttpPost("symbols")]
        public async Task<ActionResult<SymbolDefinitionContract>> AddUpdateSymbolDefinition(SymbolDefinitionContract symbol)
        {
            // A single POST handles both add and update, and the constant true flag is passed
            // through to the service.
            var res = await symbolBuilderService.AddUpdateSymbolDefinition(symbol, true);
            return Ok(res);
        }

        [HttpDelete("symbols")]
        public async Task<ActionResult> DeleteSymbolDefinition([FromBody] Guid[] ids)
        {
            // Only ids the service reports as deleted are collected, so the response shows the
            // caller which ids were skipped.
            var deletedIds = new List<Guid>();

            foreach (var id in ids)
            {
                try
                {
                    // A SymbolInUseException for one id is swallowed, which leaves that id out of
                    // the result while the loop continues. For example, with ids [a, b, c] where b
                    // is in use, the response is [a, c]. Any other exception aborts the whole
                    // request.
                    var isDeleted = await symbolBuilderService.DeleteSymbolDefinition(id);
                    if (isDeleted)
                    {
                        deletedIds.Add(id);
                    }
                }
                catch (SymbolInUseException)
                {
                }
            }

            return Ok(deletedIds);
        }

        [HttpPut("restore-symbols")]
        public async Task<ActionResult> RestoreSymbolDefinition([FromBody] Guid[] ids)
        {
            var res = await symbolBuilderService.RestoreSymbolDefinition(ids);
            return Ok(res);
        }

        [HttpGet("symbols/{id}")]
        public async Task<ActionResult<SymbolDefinitionContract>> GetSymbolItem(Guid id)
        {
            var res = await symbolBuilderService.GetSymbolDefinition(id);
            return Ok(res);
        }

        [HttpGet("symbols/form/{symbolType}")]
        public async Task<ActionResult<SymbolDefinitionForm>> GetSymbolForm(ESymbolType symbolType)
        {
            try
            {
                // Any exception from the service becomes a 400 carrying its message.
                var res = await symbolBuilderService.GetSymbolForm(symbolType);
                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost("import-styles")]
        [VirusScan]
        public async Task<ActionResult> ImportStyles(
            [FromForm] SymbolBuilderStyleUpload woerterbuch)
        {
            try
            {
                // A false return ends in a bare 400 and leaves the interpreters untouched; they
                // are cleared only after a successful replacement.
                var replaceSuccess = await CxSymbolBuilder.TryReplaceStyleFiles(woerterbuch.File);
                if (!replaceSuccess) return BadRequest();
                await symbolBuilderProvider.ClearInterpreters();
                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Form-bound upload model whose single file is marked required through the translated
        /// validation attribute.
        /// </summary>
        public class SymbolBuilderStyleUpload
        {
            [TranslatedRequired]
            public IFormFile File { get; set; }
        }

    }
}
