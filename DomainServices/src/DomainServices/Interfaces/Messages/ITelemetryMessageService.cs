using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages;

/// <summary>
/// Service for sending telemetry messages to the simulation group.
/// Telemetry messages are system messages with MessageCategory.None.
/// </summary>
public interface ITelemetryMessageService
{
    /// <summary>
    /// Sends a telemetry message to the simulation group.
    /// This creates a message with MessageCategory=None that is NOT visible in the UI (MissionId == null).
    /// The message is then synchronized to the MissionId == null via SendTelemetryMessageSynchronizationContract.
    /// </summary>
    /// <param name="contract">Contract containing the text, language and context information</param>
    /// <returns>Task that completes when the message has been sent</returns>
    Task SendTelemetryMessage(DomainServices.Contracts.Messages.SendTelemetryMessageContract contract);
}
