/*
 * Result of checking a session token's consistency; validity comes from the constructor, and the
 * takeover and mobile flags stay false until set.
 */
namespace DomainServices.Contracts.Security
{
    public class UsersSessionTokenConsistencyValidationResult
    {
        public bool IsValid { get; set; }
        public bool CanOvertakeSession { get; set; }
        public bool IsMobileSession { get; set; }

        public UsersSessionTokenConsistencyValidationResult(bool isValid)
        {
            IsValid = isValid;
        }
    }
}
