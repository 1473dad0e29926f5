/*
 * Adds an optional sender email address to the shared connection-test settings.
 */
namespace DomainServices.Dto.Common;

public class TestConnectionOutboxSettingsDto : TestConnectionSettingsDto
{
    public string? EmailAddress { get; set; }
}
