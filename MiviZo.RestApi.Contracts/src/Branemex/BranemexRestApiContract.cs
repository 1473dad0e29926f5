using Common.Enums;

namespace MiviZo.RestApi.Contracts.Branemex;

/// <summary>
/// BraneMex status. The strings default to empty so that they are never null.
/// </summary>
public class BranemexStatusRestApiContract
{
    public DateTime CurrentTime { get; set; }
    public string BranemexIdentifier { get; set; } = string.Empty;
    public string BranemexVersion { get; set; } = string.Empty;
    public BranemexStatusEnum BranemexStatusEnum { get; set; }
    public List<AgentStatusDto>? ActiveAgentStatus { get; set; }
}

/// <summary>
/// Status of one agent and its additional messages.
/// </summary>
public class AgentStatusDto
{
    /// <summary>
    /// Короткое наименование агента
    /// </summary>
    public string AgentName { get; set; }
    /// <summary>
    /// Полное описание агента
    /// </summary>
    public string AgentFullName { get; set; }
    public BranemexStatusEnum Status { get; set; }
    public DateTime LastRunTime { get; set; }
    public List<AdditionalMessage>? AdditionalStatusMessage { get; set; }
}

public class AdditionalMessage
{
    public string? Description { get; set; }
    public BranemexStatusEnum Status { get; set; }
    public string? Message { get; set; }
}
