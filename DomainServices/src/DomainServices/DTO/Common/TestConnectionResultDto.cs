/*
 * Reports whether a connection test succeeded, with an optional message translation key.
 */
namespace DomainServices.Dto.Common;

public class TestConnectionResultDto
{
    public bool Success { get; set; }
    public string? MessageTranslationKey { get; set; }
}
