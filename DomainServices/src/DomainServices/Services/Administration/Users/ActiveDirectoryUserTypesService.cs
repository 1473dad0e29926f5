/*
 * Builds, saves and exports the form that maps configurable user types to Active Directory groups.
 * It reads configurable user types from the user-type subservice, and groups and current mappings
 * from the mapping subservice. It then pairs each user type with the groups mapped to it. Both
 * modify overloads hand the mappings to the mapping subservice and report success. Export and
 * unique-value lookups rebuild the whole form through GetUserTypesMappingsFormData, so each call
 * queries both subservices again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Attributes;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Interfaces.Security.ActiveDirectory;
using Common;
using Common.Enums;

namespace DomainServices.Services.Administration.Users
{
    /// <summary>
    /// Service for user types service
    /// </summary>
    /// <seealso cref="IActiveDirectoryUserTypesService" />
    public class ActiveDirectoryUserTypesService : IActiveDirectoryUserTypesService, IExportableEntityService<ActiveDirectoryUserTypesMappingsFormContract>, IUniqueEntityService
    {
        /// <summary>
        /// Supplies the available groups and the current mappings, and receives mapping updates.
        /// </summary>
        private readonly IActiveDirectoryMappingSubservice activeDirectoryMappingSubservice;
        /// <summary>
        /// Supplies the user types that can be mapped, each with a UserType and an
        /// AdministratorUserSubtype.
        /// </summary>
        private readonly IActiveDirectoryUserTypeMappingSubservice activeDirectoryUserTypeMappingSubservice;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryUserTypesService" /> class.
        /// </summary>
        /// <param name="activeDirectoryMappingSubservice">The active directory mapping subservice.</param>
        /// <param name="activeDirectoryUserTypeMappingSubservice">The active directory user type mapping subservice.</param>
        public ActiveDirectoryUserTypesService(IActiveDirectoryMappingSubservice activeDirectoryMappingSubservice,
            IActiveDirectoryUserTypeMappingSubservice activeDirectoryUserTypeMappingSubservice)
        {
            this.activeDirectoryMappingSubservice = activeDirectoryMappingSubservice;
            this.activeDirectoryUserTypeMappingSubservice = activeDirectoryUserTypeMappingSubservice;
        }

        /// <inheritdoc />
        public async Task<ActiveDirectoryUserTypesMappingsFormContract> GetUserTypesMappingsFormData()
        {
            var userTypes = activeDirectoryUserTypeMappingSubservice.GetConfigurableUserTypes();
            var activeDirectoryGroups = await activeDirectoryMappingSubservice.GetGroups();
            var currentUserTypesMappings = await activeDirectoryMappingSubservice.GetActiveDirectoryUserTypesMappings();

            // A mapping belongs to a user type only when both UserType and
            // AdministratorUserSubtype match. Two entries with the same UserType but different
            // subtypes therefore get separate group lists. A user type with no matching mapping
            // gets an empty list.
            var userTypeMappings = userTypes.Select(x => new ActiveDirectoryUserTypeMappingsContract
            {
                UserTypeDto = x,
                CurrentActiveDirectoryGroups = currentUserTypesMappings.Where(m => m.UserTypeInfo.UserType == x.UserType && m.UserTypeInfo.AdministratorUserSubtype == x.AdministratorUserSubtype).Select(m => m.ActiveDirectoryGroup).ToList()
            }).ToList();

            // Several configurable entries can share one UserType and differ only by subtype, so
            // Distinct keeps each enum value from appearing twice in the list of user types.
            var userTypeEnums = userTypes.Select(x => x.UserType).Distinct();

            var userTypesEnumContracts = EnumHelper.GetEnumContractList<TypeOfUserEnum>(userTypeEnums.ToArray());

            return new ActiveDirectoryUserTypesMappingsFormContract()
            {
                Id = new Guid(),
                ActiveDirectoryUserTypesMappings = new ActiveDirectoryUserTypesMappingsContract() { CurrentActiveDirectoryUserTypeMappings = userTypeMappings },
                AvailableActiveDirectoryGroups = activeDirectoryGroups,
                UserTypes = userTypesEnumContracts
            };
        }

        /// <inheritdoc />
        public async Task<AddOperationResultContract> ModifyUserTypesMappings(ActiveDirectoryUserTypesMappingsFormContract userTypesMappingsContract)
        {
            // Only the inner mappings are sent. The form's available groups and user type lists
            // are not passed on.
            await activeDirectoryMappingSubservice.UpdateActiveDirectoryUserTypesMappings(userTypesMappingsContract.ActiveDirectoryUserTypesMappings);
            // The result always reports success with Guid.Empty. A failure shows up only as an
            // exception from the awaited update.
            return new AddOperationResultContract(new Guid(), true);
        }

        /// <inheritdoc />
        public async Task<AddOperationResultContract> ModifyUserTypesMappings(ActiveDirectoryUserTypesMappingsContract userTypesMappingsContract)
        {
            await activeDirectoryMappingSubservice.UpdateActiveDirectoryUserTypesMappings(userTypesMappingsContract);
            return new AddOperationResultContract(new Guid(), true);
        }

        /// <inheritdoc />
        public async Task<IList<ActiveDirectoryUserTypesMappingsFormContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            // The list always holds exactly one form, the full current mapping set built by
            // GetUserTypesMappingsFormData.
            List<ActiveDirectoryUserTypesMappingsFormContract> userTypesForViewForms = new List<ActiveDirectoryUserTypesMappingsFormContract>();

            userTypesForViewForms.Add(await GetUserTypesMappingsFormData());

            return userTypesForViewForms;
        }

        /// <inheritdoc />
        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            var uniqueValueList = new List<UniqueValueContract>();

            // Creates a single entry, with a new random id, that lists group names followed by
            // user type names. GetGroups runs here and again inside GetUserTypesMappingsFormData.
            uniqueValueList.Add(new UniqueValueContract(
                Guid.NewGuid(),
                (await activeDirectoryMappingSubservice.GetGroups()).Select(x => x.Name)
                .Concat((await GetUserTypesMappingsFormData()).UserTypes.Select(x => x.Name.ToString())).ToList()
                ));

            return uniqueValueList;
        }
    }
}
