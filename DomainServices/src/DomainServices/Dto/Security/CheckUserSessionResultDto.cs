/*
 * Reports whether a user session is valid, together with a multiple-session flag.
 */
namespace DomainServices.Dto.Security
{
    public class CheckUserSessionResultDto
    {
        public bool IsValid { get; set; }
        public bool IsMultipleUserSession { get; set; }
    }
}
