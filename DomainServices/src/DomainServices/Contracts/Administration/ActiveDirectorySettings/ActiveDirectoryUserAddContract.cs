/*
 * Carries one directory user into the user cache insert, built from an ActiveDirectoryUserInfoDto
 * or filled field by field.
 */
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Contracts.Administration.ActiveDirectorySettings
{
    public class ActiveDirectoryUserAddContract
    {
        public string Sid { get; set; }
        public string Login { get; set; }
        public string DisplayName { get; set; }
        public List<string> GroupSids { get; set; }

        public ActiveDirectoryUserAddContract()
        {
        }

        public ActiveDirectoryUserAddContract(ActiveDirectoryUserInfoDto activeDirectoryUserInfoDto)
        {
            Sid = activeDirectoryUserInfoDto.Sid;
            // Login takes the DTO's Name, not a separate login value.
            Login = activeDirectoryUserInfoDto.Name;
            DisplayName = activeDirectoryUserInfoDto.DisplayName;
            // ToList builds a new list, so later edits to GroupSids do not reach the DTO's Groups.
            // If Groups is null, ToList throws ArgumentNullException.
            GroupSids = activeDirectoryUserInfoDto.Groups.ToList();
        }
    }
}
