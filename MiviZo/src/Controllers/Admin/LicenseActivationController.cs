/*
 * Exposes administrator endpoints for reading, uploading and downloading the license and its
 * activation. Reads go through the license manager, which supplies the current license, activation
 * and their verification result. Uploads go to the saving service, whose verification enum is
 * turned into a success flag plus a translation key. The file for license activation is built from
 * the current license's hash and named by the data provider. Stored license and activation XML
 * come from the loading service as strings and are encoded to UTF-8 bytes.
 */
using MiviZo.ModelBinders;
using DomainServices.Attributes;
using DomainServices.Contracts.Administration.Licenses;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.Security.Licenses;
using Licensing.Enums;
using Licensing.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Common;
using MiviZo.Attributes.Authorization;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing license activation
/// </summary>
[ApiController]
[IsAdministrator]
[IgnoreLicenseIsValidFilter]
[Authorize]
[Route("api/admin/license-activation")]
public class LicenseActivationController : ControllerBase
{
    private readonly ILicenseActivationLoadingService licenseActivationLoadingService;
    private readonly ILicenseActivationSavingService licenseActivationSavingService;
    private readonly IDataForLicenseActivationProviderService dataForLicenseActivationProviderService;
    private readonly ILicenseManagementClientService licenseManagementClientService;
    private readonly ILicenseManager licenseManager;

    /// <summary>
    ///     Constructor.
    /// </summary>
    public LicenseActivationController(ILicenseActivationSavingService licenseActivationSavingService,
        ILicenseManagementClientService licenseManagementClientService,
        ILicenseActivationLoadingService licenseActivationLoadingService,
        IDataForLicenseActivationProviderService dataForLicenseActivationProviderService,
        ILicenseManager licenseManager)
    {
        this.licenseActivationSavingService = licenseActivationSavingService;
        this.licenseManagementClientService = licenseManagementClientService;
        this.licenseActivationLoadingService = licenseActivationLoadingService;
        this.dataForLicenseActivationProviderService = dataForLicenseActivationProviderService;
        this.licenseManager = licenseManager;
    }

    /// <summary>
    ///     Gets the current license activation information.
    /// </summary>
    /// <returns>License activation information.</returns>
    [HttpGet]
    public async Task<IActionResult> Get()
    {
        // These three awaited results are bundled with the file name into one contract, so the
        // client receives license, activation and verification state in a single response.
        var license = await licenseManager.GetLicense();
        var activation = await licenseManager.GetActivation();
        var licenseActivationVerificationResult = await licenseManager.GetLicenseActivationVerificationResult();
        // The name is derived from the license object, the same way GetDataForLicenseActivation
        // names its file for that license.
        var getDataForLicenseActivationFileName = dataForLicenseActivationProviderService.GetFileName(license);
        var licenseActivationContract = new LicenseActivationContract(license,
            activation,
            licenseActivationVerificationResult,
            getDataForLicenseActivationFileName);
        return Ok(licenseActivationContract);
    }

    /// <summary>
    ///     Uploads a new license.
    /// </summary>
    /// <param name="contract">License activation contract.</param>
    /// <returns>Operation result.</returns>
    [HttpPost("upload-license")]
    [VirusScan]
    public async Task<IActionResult> Post([ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")] UploadLicenseContract contract)
    {
        var isOk = await licenseActivationSavingService.UploadLicense(contract);
        // Success is true only for LicenseVerificationResultEnum.Ok and false for every other
        // value, while Message carries the translation key of whichever value came back, Ok
        // included, so the client can show a localized outcome either way.
        var result = new OperationResultContract
        {
            Success = isOk == LicenseVerificationResultEnum.Ok,
            Message = EnumHelper.GetTranslationKey(isOk)
        };
        return Ok(result);
    }

    /// <summary>
    ///     Uploads a new activation.
    /// </summary>
    /// <param name="contract">License activation contract.</param>
    /// <returns>Operation result.</returns>
    [HttpPost("upload-activation")]
    [VirusScan]
    public async Task<IActionResult> Post([ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")] UploadActivationContract contract)
    {
        // Same mapping as the license upload, but checked against
        // ActivationVerificationResultEnum.
        var isOk = await licenseActivationSavingService.UploadActivation(contract);
        var result = new OperationResultContract
        {
            Success = isOk == ActivationVerificationResultEnum.Ok,
            Message = EnumHelper.GetTranslationKey(isOk)
        };
        return Ok(result);
    }

    /// <summary>
    ///     Gets an activation file from the license service.
    /// </summary>
    /// <returns>Activation file content and signal whether further communication is needed.</returns>
    [HttpPost("get-activation-from-service")]
    public async Task<IActionResult> GetActivationFromService()
    {
        // The service result is returned as-is, not mapped to an OperationResultContract as the
        // upload endpoints do.
        var result = await licenseManagementClientService.GetActivationFile();
        return Ok(result);
    }

    /// <summary>
    ///     Gets data for license activation.
    /// </summary>
    /// <returns>License data.</returns>
    [HttpGet("get-data-for-license-activation")]
    public async Task<IActionResult> GetDataForLicenseActivation()
    {
        var license = await licenseManager.GetLicense();
        var licenseDataFileName = dataForLicenseActivationProviderService.GetFileName(license);
        // The bytes depend only on the license hash, while the name uses the whole license; both
        // come from the single license fetched above.
        var fileDataAsByteArray = dataForLicenseActivationProviderService.GetAsBytes(license.Hash);
        // Passing a file name makes ASP.NET Core send the XML as an attachment under that name.
        return File(fileDataAsByteArray, "application/xml", licenseDataFileName);
    }

    /// <summary>
    ///     Downloads current license as XML file.
    /// </summary>
    /// <returns>License XML file.</returns>
    [HttpGet("download-license")]
    public async Task<ActionResult> DownloadLicense()
    {
        var licenseXml = await licenseActivationLoadingService.GetLicenseXml();
        const string fileName = "license.xml";
        // The XML string is encoded as UTF-8 and always served under the fixed name license.xml.
        return File(System.Text.Encoding.UTF8.GetBytes(licenseXml), "application/xml", fileName);
    }

    /// <summary>
    ///     Downloads current activation as XML file.
    /// </summary>
    /// <returns>Activation XML file.</returns>
    [HttpGet("download-activation")]
    public async Task<ActionResult> DownloadActivation()
    {
        var actvationXml = await licenseActivationLoadingService.GetActivationXml();
        const string fileName = "activation.xml";
        // Mirrors DownloadLicense for the activation XML, under the fixed name activation.xml.
        return File(System.Text.Encoding.UTF8.GetBytes(actvationXml), "application/xml", fileName);
    }
}
