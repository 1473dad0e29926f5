/*
 * Extends the inbox connection test settings with an optional role id and a password-changed flag.
 */
using Common.Attributes.Validation;
using Common.Roles;

namespace DomainServices.Contracts.Administration.Roles
{
    public class TestRoleInboxConnectionContract : Dto.Common.TestConnectionInboxSettingsDto
    {
        public Guid? RoleId { get; set; }
        public bool PasswordChanged { get; set; }
    }
}
