/*
 * Carries one directory group into the group cache insert: its SID, its name and the SIDs of its
 * parent groups. The second constructor copies these three values from an
 * ActiveDirectoryGroupInfoDto, and the empty constructor leaves all three null.
 */
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Contracts.Administration.ActiveDirectorySettings
{
    public class ActiveDirectoryGroupAddContract
    {
        public string Sid { get; set; }
        public string Name { get; set; }
        public List<string> ParentSids { get; set; }

        public ActiveDirectoryGroupAddContract()
        {
        }

        public ActiveDirectoryGroupAddContract(ActiveDirectoryGroupInfoDto activeDirectoryGroupInfoDto)
        {
            Sid = activeDirectoryGroupInfoDto.Sid;
            Name = activeDirectoryGroupInfoDto.Name;
            ParentSids = activeDirectoryGroupInfoDto.ParentSids;
        }
    }
}
