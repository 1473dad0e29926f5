/*
 * Tests inbox and outbox mail connections separately, each from its own settings type, and returns
 * a result DTO.
 */
namespace Interfaces.CommonServices
{
    using DomainServices.Dto.Common;

    public interface IEmailConnectionService
    {
        TestConnectionResultDto TestInboxConnection(TestConnectionInboxSettingsDto settings);
        TestConnectionResultDto TestOutboxConnection(TestConnectionOutboxSettingsDto settings);
    }
}
