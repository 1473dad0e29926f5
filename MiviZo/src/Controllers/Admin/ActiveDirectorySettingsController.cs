using System;
using DomainServices.Interfaces.Administration.SiteSettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Interfaces.Administration.Users;

namespace MiviZo.Controllers.Admin
{
    /// <summary>
    /// ActiveDirectorySettingsController class allows the user to Get/Add/Put settings.
    /// </summary>
    [ApiController]
    [Authorize]
    [IsNotSynchronizationClient]
    [Route("api/admin/ad-settings-configuration")]
    [HasLicenseFeature("AdministrationSystemOther")]
    public class ActiveDirectorySettingsController : ControllerBase
    {
        private readonly IActiveDirectorySettingsService activeDirectorySettingsService;
        private readonly IActiveDirectoryUserTypesService activeDirectoryUserTypesService;

        /// <summary>
        /// Both services come from dependency injection. Settings and user-type mappings are
        /// handled by separate services, so each action below calls only one of them.
        /// </summary>
        public
            ActiveDirectorySettingsController(IActiveDirectorySettingsService activeDirectorySettingsService,
                IActiveDirectoryUserTypesService activeDirectoryUserTypesService)
        {
            this.activeDirectorySettingsService = activeDirectorySettingsService;
            this.activeDirectoryUserTypesService = activeDirectoryUserTypesService;
        }

        /// <summary>
        /// Gets active directory settings
        /// </summary>
	[HttpGet]
        public async Task<IActionResult> Get()
        {
            return Ok(await activeDirectorySettingsService.GetActiveDirectorySettingsAsync());
        }

        /// <summary>
        /// Modify active directory settings
        /// </summary>
	/// <param name="modifyContract">object that is used for modifying active directory settings for the site.</param>
	[HttpPut]
        public async Task<IActionResult> Put(ActiveDirectorySettingsContract modifyContract)
        {
            // The contract is bound from the request body because the class has [ApiController].
            // An invalid model is answered with 400 before this line runs.
            return Ok(await activeDirectorySettingsService.ModifyActiveDirectorySettingsAsync(modifyContract));
        }

        /// <summary>
        /// Runs active directory users and groups synchronization.
        /// </summary>
	[HttpPost]
        public async Task<IActionResult> RunSynchronization()
        {
            // This is a bodyless POST on the base route. Whatever the run reports is wrapped in a
            // 200 response.
            return Ok(await activeDirectorySettingsService.RunActiveDirectorySynchronization());
        }

        /// <summary>
        /// Gets form data for user types mappings.
        /// </summary>
	[HttpGet("user-types-mappings")]
        public async Task<IActionResult> GetUserTypesMappingsFormData()
        {
            return Ok(await activeDirectoryUserTypesService.GetUserTypesMappingsFormData());
        }

        /// <summary>
        /// Saves user types mappings.
        /// </summary>
	[HttpPost("user-types-mappings")]
        public async Task<IActionResult> SaveUserTypesMappings(
            ActiveDirectoryUserTypesMappingsContract userTypesMappingsContract)
        {
            // This shares its sub-route with the GET above, so only the HTTP verb separates
            // reading the form data from saving the mappings.
            return Ok(await activeDirectoryUserTypesService.ModifyUserTypesMappings(userTypesMappingsContract));
        }
    }
}
