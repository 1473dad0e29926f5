/*
 * Active Directory group identified by SID and name, listing the SIDs of its parent groups.
 */
using System.Collections.Generic;

namespace DomainServices.Dto.Security.ActiveDirectory
{
    public class ActiveDirectoryGroupInfoDto
    {
        public string Sid { get; set; }
        public string Name { get; set; }
        public List<string> ParentSids { get; set; }
    }
}
