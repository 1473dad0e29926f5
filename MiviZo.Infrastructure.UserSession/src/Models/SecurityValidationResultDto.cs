/*
 * Immutable result of validating a user: whether the user exists and whether the user is valid,
 * both set once by the constructor.
 */
namespace MiviZo.Infrastructure.UserSession.Models
{
    public class SecurityValidationResultDto
    {
        public bool DoesUserExist { get; }
        public bool IsUserValid { get; }
        public SecurityValidationResultDto(bool doesUserExist, bool isUserValid)
        {
            DoesUserExist = doesUserExist;
            IsUserValid = isUserValid;
        }
    }
}
