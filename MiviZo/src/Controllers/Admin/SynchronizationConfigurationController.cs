using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.SynchronizationConfiguration;
using DomainServices.Interfaces.Administration.Synchronization;
using DomainServices.Contracts.Synchronization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of synchronization configuration.
/// </summary>
[Route("api/admin/synchronization/configuration")]
[ApiController]
[Authorize]
public class SynchronizationConfigurationController(ISynchronizationConfigurationService synchronizationConfigService) : Controller
{
    /// <summary>
    /// There is no licence-feature attribute on this class. Only Get carries
    /// IgnoreLicenseIsValidFilter, so that exemption applies to reading the current configuration
    /// and to no other action. CheckConnectionToRabbit delegates to TestMasterConnection, and
    /// CheckConnectionToMaster to TestClientConnection.
    /// </summary>
    private readonly ISynchronizationConfigurationService synchronizationConfigService = synchronizationConfigService;

    /// <summary>
    ///     Get current configuration.
    /// </summary>
    [HttpGet]
    [IgnoreLicenseIsValidFilter]
    public async Task<IActionResult> Get()
        => Ok(await synchronizationConfigService.GetConfigurationAsync());

    /// <summary>
    ///     Get form.
    /// </summary>
    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
        => Ok(await synchronizationConfigService.GetFormAsync());

    /// <summary>
    ///     Add or update an entry.
    /// </summary>
    /// <param name="contract">Format for synchronization configuration.</param>
    [HttpPut]
    public async Task<IActionResult> AddOrUpdate([FromBody] SynchronizationConfigurationContract contract)
        => Ok(await synchronizationConfigService.UpsertAsync(contract));

    /// <summary>
    ///     Check connection of client to master.
    /// </summary>
    [HttpPost("test-client-connection")]
    public async Task<IActionResult> CheckConnectionToMaster(TestSynchronizationConfigurationConnectionClientContract contract)
        => Ok(await synchronizationConfigService.TestClientConnection(contract));

    /// <summary>
    ///     Check connection to RabbitMq.
    /// </summary>
    [HttpPost("test-rabbit-connection")]
    public async Task<IActionResult> CheckConnectionToRabbit(TestSynchronizationConfigurationConnectionContract contract)
        => Ok(await synchronizationConfigService.TestMasterConnection(contract));

    /// <summary>
    ///     Generate RabbitMq server configuration file.
    /// </summary>
    [HttpPost("generate-rabbit-config-file")]
    public IActionResult GenerateRabbitServerConfigurationFile(RabbitServerConfigurationFileGenerateContract contract)
    {
        // The file is built synchronously, so this action is not async.
        var file = synchronizationConfigService.GetRabbitServerConfigFile(contract);
        // Passing a download name makes File() send Content-Disposition: attachment, so the
        // response arrives as a file rather than as JSON.
        return File(file.FileContent, file.FileType, file.FileName);
    }

    /// <summary>
    ///     Reset master synchronization.
    /// </summary>
    [HttpPost("reset-master-synchronization")]
    public async Task<IActionResult> ResetMasterSynchronization()
        => Ok(await synchronizationConfigService.ResetRabbitMQSynchronization());

    /// <summary>
    ///     Clear synchronization queues.
    /// </summary>
    [HttpPost("clear-synchronization-queues")]
    public async Task<IActionResult> ClearSynchronizationQueues()
        => Ok(await synchronizationConfigService.ClearSynchronizationQueues());
}
