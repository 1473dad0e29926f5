/*
 * Adds the inbox server type to the shared connection-test settings.
 */
using Common.Enums;

namespace DomainServices.Dto.Common;

public class TestConnectionInboxSettingsDto : TestConnectionSettingsDto
{
    public EmailInServerTypeEnum EmailInboxServerType { get; set; }
}
