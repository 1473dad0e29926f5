/*
 * Holds what a client sends to log in; only Login and Site carry the TranslatedRequired check, and
 * the other fields may be left empty.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Security;

public class LoginContract
{
    [TranslatedRequired]
    public string Login { get; set; }

    public string Password { get; set; }

    [TranslatedRequired]
    public string Site { get; set; }

    public Guid? DepartmentStationId { get; set; }

    public Guid? ResourceId { get; set; }

    public string SynchronizationClientName { get; set; }

    public string ConnectedServerName { get; set; }
}
