using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.TranslationOverwrite;
using DomainServices.Interfaces.TranslationOverwrite;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of TranslationOverwrites.
/// </summary>
[Route("api/admin/translationoverwrites")]
[Authorize]
public class TranslationOverwritesController(ITranslationOverwriteService translationOverwriteService) : ControllerBase
{
    /// <summary>
    /// This class has no [ApiController], so JSON bodies bind only where [FromBody] is written, and
    /// invalid model state does not produce an automatic 400. The route name on GetFormById is used
    /// for lookups by name, so renaming it breaks them. Post and PostMany both go through
    /// AddUpdate, so posting an existing entry can update it.
    /// </summary>
    private readonly ITranslationOverwriteService translationOverwriteService = translationOverwriteService;

    /// <summary>
    ///     Get all TranslationOverwrites entities
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> Get()
        => Ok(await translationOverwriteService.GetAll());

    /// <summary>
    ///     Get TranslationOverwrites entity by id
    /// </summary>
    [HttpGet("{id:Guid}/form", Name = "GetFormTranslationOverwriteById")]
    public async Task<IActionResult> GetFormById(Guid id)
    {
        var translationOverwriteContract = await translationOverwriteService.Get(id);
        return Ok(translationOverwriteContract);
    }

    /// <summary>
    ///     Get form for adding new TranslationOverwrites
    /// </summary>
    [HttpGet("form")]
    public IActionResult GetForm()
        => Ok();

    /// <summary>
    /// Returns all possible translation keys
    /// </summary>
    /// <returns></returns>
    [HttpGet("keys")]
    public IActionResult GetKeys()
        => Ok(translationOverwriteService.GetAllTranslationKeys());

    /// <summary>
    ///     Adds new TranslationOverwrites entity
    /// </summary>
    /// <param name="translationOverwriteContract">Contract for adding new TranslationOverwrites entity</param>
    [HttpPost]
    public async Task<IActionResult> Post([FromBody] TranslationOverwriteContract translationOverwriteContract)
        => Ok(await translationOverwriteService.AddUpdate(translationOverwriteContract));

    /// <summary>
    ///     Adds new TranslationOverwrites entities
    /// </summary>
    /// <param name="translationOverwriteContracts">Contract for adding TranslationOverwrites entities</param>
    [HttpPost("bulk")]
    public async Task<IActionResult> PostMany([FromBody] List<TranslationOverwriteContract> translationOverwriteContracts)
        => Ok(await translationOverwriteService.AddUpdateMany(translationOverwriteContracts));

    /// <summary>
    ///     Deletes existing TranslationOverwrites
    /// </summary>
    [HttpDelete]
    public async Task<IActionResult> Delete([FromBody] ListIdsContract deleteTranslationOverwritesontract)
    {
        // The result of DeleteMany is not returned; the caller gets an empty 200 once deletion
        // completes.
        await translationOverwriteService.DeleteMany(deleteTranslationOverwritesontract);
        return Ok();
    }
}
