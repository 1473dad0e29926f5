/*
 * Result of mapping an Active Directory login, bundling the validation result, the login info, a
 * user form input contract and user type info.
 */
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Dto.Administration.ActiveDirectory;

namespace DomainServices.Dto.Security.ActiveDirectory;

public class ActiveDirectoryUserMappingResultDto
{
    public ActiveDirectoryLoginInfoValidationResult ActiveDirectoryLoginInfoValidationResult {get;set;}
    public ActiveDirectoryLoginInfoDto ActiveDirectoryLoginInfoDto {get;set;}
    public UserFormInputContract UserFormInputContract {get;set;}
    public UserTypeInfoDto UserTypeInfoDto {get;set;}
}
