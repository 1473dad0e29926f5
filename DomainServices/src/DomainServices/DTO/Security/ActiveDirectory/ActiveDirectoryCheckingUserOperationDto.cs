/*
 * Result of an Active Directory user check, with separate connection-problem and is-user flags.
 */
namespace DomainServices.Dto.Security.ActiveDirectory
{
    public class ActiveDirectoryCheckingUserOperationDto
    {
        public bool IsActiveDirectoryConnectionProblem { get; set; }
        public bool IsActiveDirectoryUser { get; set; }
    }
}
