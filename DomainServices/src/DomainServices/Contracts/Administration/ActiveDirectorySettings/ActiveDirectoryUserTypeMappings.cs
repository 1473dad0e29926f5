/*
 * Contracts for mapping user types to directory groups. One mapping pairs a user type with the
 * groups currently assigned to it. ActiveDirectoryUserTypesMappingsContract holds the list of such
 * mappings. The form contract wraps that list together with the available groups and user types
 * offered as choices.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.ActiveDirectorySettings
{
    public class ActiveDirectoryUserTypeMappingsContract
    {
        public UserTypeInfoDto UserTypeDto { get; set; }
        public List<ActiveDirectoryGroupInfoDto> CurrentActiveDirectoryGroups { get; set; }
    }

    public class ActiveDirectoryUserTypesMappingsFormContract : IFormInputContract
    {
        public ActiveDirectoryUserTypesMappingsContract ActiveDirectoryUserTypesMappings { get; set; }
        public IList<ActiveDirectoryGroupInfoDto> AvailableActiveDirectoryGroups { get; set; }
        public IList<EnumContract<TypeOfUserEnum>> UserTypes { get; set; }
        public Guid? Id { get; set; }

        /// <summary>
        /// A null Id becomes Guid.Empty. The values are every available group name followed by each
        /// user type's Name turned into a string. For example, groups "A" and "B" with one type
        /// named X give ["A", "B", "X"]. Either list being null throws ArgumentNullException.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id.GetValueOrDefault(),
                                           AvailableActiveDirectoryGroups.Select(x => x.Name).ToList().Concat(UserTypes.Select(x => x.Name.ToString())).ToList());
        }
    }

    public class ActiveDirectoryUserTypesMappingsContract
    {
        public IList<ActiveDirectoryUserTypeMappingsContract> CurrentActiveDirectoryUserTypeMappings { get; set; }
    }
}
