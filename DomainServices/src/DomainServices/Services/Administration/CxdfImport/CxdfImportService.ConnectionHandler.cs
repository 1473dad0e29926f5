/*
 * Resolves the name references in imported CXDF records into entity ids and links imported
 * categories, landmark object types and departments to their parents.
 * ConnectResourceGroupRelations and ConnectResourceRelations fill the id fields of a resource
 * group or resource contract from names. When a resource type name exists only under another
 * service type, they add a copy under the contract's service type. The group variant works from
 * preloaded lists passed in by the caller, while the resource variant queries the repositories on
 * each call. The two parent-connecting methods run after the entities exist, edit each child with
 * its parent's id, and report a status step first.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using Contracts.Administration.ObjectManagement;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Services.Administration.Resources;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.ResourceType;
using Microsoft.EntityFrameworkCore;


namespace DomainServices.Services.Administration.CxdfImport
{
    internal partial class CxdfImportService
    {
        /// <summary>
        /// Fills the id fields of a group contract from preloaded entity lists and throws
        /// ValidationErrorException on the first rule that fails. The rules are a resource type
        /// name, at least one input member, a group leader, every member found, and the leader
        /// among the found members. New resource types are appended to the caller's resourceTypes
        /// list, so later groups in the same import reuse them instead of creating another copy.
        /// </summary>
        private async Task ConnectResourceGroupRelations(ResourceGroupImportContract contract, IList<ResourceType> resourceTypes, IList<DepartmentStation> departmentStations, IList<RadioChannel> radioChannels, IList<Symbol> symbols)
        {
            if (string.IsNullOrEmpty(contract.ResourceTypeName))
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(contract.ResourceTypeId),
                    ClientMessage = new TranslatedClientMessage("Import_ResourceNoResourceTypeDefined", new Dictionary<string, string>
                    {
                        { "name", contract.Name }
                    })
                });
            }

            // A type must match both the name and the contract's service type. A name match under
            // another service type alone leads to the copy below.
            var resourceType = resourceTypes.FirstOrDefault(o => o.Type.EqualsWhenLoweredAndTrimmed(contract.ResourceTypeName) && o.ServiceType == contract.ServiceType);
            if (resourceType == null)
            {
                // Any type with this name serves as a template. With no name match at all, the
                // import of this group stops with an error.
                var tempResourceType = resourceTypes.FirstOrDefault(o => o.Type.EqualsWhenLoweredAndTrimmed(contract.ResourceTypeName));

                if (tempResourceType == null)
                {
                    throw new ValidationErrorException(new ValidationError
                    {
                        MemberName = nameof(contract.ResourceTypeId),
                        ClientMessage = new TranslatedClientMessage("Import_CouldNotFindResourceTypeByNameAndServiceType", new Dictionary<string, string>
                        {
                            { "value", contract.ResourceTypeName},
                            { "serviceType", localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(contract.ServiceType)) }
                        })
                    });
                }

                // The template's settings are cloned with Id cleared, so Add creates a new type
                // for the contract's service type rather than touching the template.
                var resourceTypeContract = new ResourceTypeImportContract(tempResourceType);
                resourceTypeContract.Id = null;
                resourceTypeContract.ServiceType = contract.ServiceType;
                var rt = await resourceTypeService.Add(resourceTypeContract);
                resourceTypeContract.Id = rt.Id;

                // The type is read back as an entity because the list and the id assignment below
                // need a ResourceType, not the value returned by Add.
                resourceType = await resourceTypeRepository.GetSingleAsync(n => n.Id == rt.Id);
                resourceTypes.Add(resourceType);
            }

            contract.ResourceTypeId = resourceType.Id;

            if (!string.IsNullOrEmpty(contract.SymbolName))
            {
                // Names are compared exactly here. With no match, SymbolId gets the default of its
                // type rather than an error, and the same holds for department station and radio
                // channel.
                contract.SymbolId = symbols
                    .Where(o => o.SymbolName == contract.SymbolName)
                    .Select(o => o.Id)
                    .FirstOrDefault();
            }

            if (!string.IsNullOrEmpty(contract.DepartmentStationName))
            {
                contract.DepartmentStationId = departmentStations
                    .Where(o => o.Name == contract.DepartmentStationName)
                    .Select(o => o.Id)
                    .FirstOrDefault();
            }

            if (!string.IsNullOrEmpty(contract.RadioChannelName))
            {
                contract.RadioChannelId = radioChannels
                    .Where(o => o.Name == contract.RadioChannelName)
                    .Select(o => o.Id)
                    .FirstOrDefault();
            }

            // These member and leader checks run after the relation lookups, so a failing group
            // may already have had a resource type created for it above.
            if (contract.InputMembers.IsNullOrEmpty())
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(contract.InputMembers),
                    ClientMessage = new TranslatedClientMessage("Import_ResourceGroup_InputMembersNotDefined", new Dictionary<string, string>
                    {
                        { "name", contract.Name }
                    })
                });
            }
            if (contract.GroupLeader == null)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(contract.GroupLeader),
                    ClientMessage = new TranslatedClientMessage("Import_ResourceGroup_GroupLeaderNotDefined", new Dictionary<string, string>
                    {
                        { "name", contract.Name }
                    })
                });
            }

            // The check relies only on the count. If fewer resources come back than members were
            // listed, the members with no resource of equal name and service are collected for the
            // message.
            var matchingMembers = await GetResourceWithSameName(contract);
            if (contract.InputMembers.Count != matchingMembers.Count)
            {
                var notMatchedMembers = contract.InputMembers.Where(m => !matchingMembers.Any(x => m.Name == x.Name && x.ResourceService == m.ResourceService));
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(contract.InputMembers),
                    ClientMessage = new TranslatedClientMessage("Import_ResourceGroup_MatchingResourceMembersNotFound", new Dictionary<string, string>
                    {
                        { "name", contract.Name },
                        { "value", string.Join(";", notMatchedMembers.Select(x => CombineNameAndTranslatedServiceTypeText(x.Name, x.ResourceService))) },
                    })
                });
            }

            contract.Members = matchingMembers.Select(x => x.Id).ToList();
            // The leader must be one of the matched members, compared by both name and service, so
            // a leader outside the member list is rejected even if such a resource exists.
            var matchingLeader = matchingMembers.FirstOrDefault(s => s.Name == contract.GroupLeader.Name && s.ResourceService == contract.GroupLeader.ResourceService);
            if (matchingLeader == default)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(contract.GroupLeader),
                    ClientMessage = new TranslatedClientMessage("Import_ResourceGroup_MatchingLeaderNotFound", new Dictionary<string, string>
                    {
                        { "name", contract.Name },
                        { "value", contract.GroupLeader.Name },
                        { "serviceType", GetTranslatedServiceTypeText(contract.GroupLeader.ResourceService) },
                    })
                });
            }
            contract.GroupLeaderId = matchingLeader.Id;
        }

        /// <summary>
        /// Translates the enum's translation key into the current language for use in client
        /// messages.
        /// </summary>
        private string GetTranslatedServiceTypeText(ResourceServicesEnum resourceServicesEnum)
        {
            return localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(resourceServicesEnum));
        }

        private string CombineNameAndTranslatedServiceTypeText(string name, ResourceServicesEnum resourceServicesEnum)
        {
            return $"[{name}:{GetTranslatedServiceTypeText(resourceServicesEnum)}]";
        }

        /// <summary>
        /// Resolves a single resource's references by querying each repository on every call.
        /// Unlike the group variant, a resource type name with no match at all leaves
        /// ResourceTypeId unset instead of throwing. Only an empty type name is rejected.
        /// </summary>
        private async Task ConnectResourceRelations(ResourceImportContract contract)
        {
            if (!string.IsNullOrEmpty(contract.SymbolName))
            {
                contract.SymbolId = symbolRepository.GetAll().Where(o => o.SymbolName == contract.SymbolName).Select(o => o.Id).FirstOrDefault();
            }

            if (!string.IsNullOrEmpty(contract.DepartmentStationName))
            {
                contract.DepartmentStationId = departmentStationRepository.GetAll().Where(o => o.Name == contract.DepartmentStationName).Select(o => o.Id).FirstOrDefault();
            }

            if (!string.IsNullOrEmpty(contract.RadioChannelName))
            {
                contract.RadioChannelId = radioChannelRepository.GetAll().Where(o => o.Name == contract.RadioChannelName).Select(o => o.Id).FirstOrDefault();
            }

            if (!string.IsNullOrEmpty(contract.DistrictName))
            {
                contract.DistrictId = districtRepository.GetAll().Where(o => o.Name == contract.DistrictName).Select(o => o.Id).FirstOrDefault();
            }

            // Special equipment names that have no entity are dropped from the contract without an
            // error.
            if (contract.SpecialEquipments != null && contract.SpecialEquipments.Any())
            {
                // Distinct keeps the name list short for the query when several entries share a
                // name.
                var specialEquipmentNames = contract.SpecialEquipments.Select(o => o.SpecialEquipmentName).Distinct().ToList();
                var specialEquipments = specialEquipmentRepository.GetAll().Where(o => specialEquipmentNames.Contains(o.Name)).ToList();
                contract.SpecialEquipments = contract.SpecialEquipments.Where(o => specialEquipments.Any(x => x.Name == o.SpecialEquipmentName)).ToList();

                contract.SpecialEquipments.ForEach(o =>
                {
                    // First always finds a match here, because the filter above kept only entries
                    // whose names are among the loaded entities.
                    o.SpecialEquipmentId = specialEquipments.Where(x => x.Name == o.SpecialEquipmentName).Select(x => x.Id).First();
                });
            }

            // This check comes after the lookups above, so those ids are already set on the
            // contract even when it fails.
            if (string.IsNullOrEmpty(contract.ResourceTypeName))
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(contract.ResourceTypeId),
                    ClientMessage = new TranslatedClientMessage("Import_ResourceNoResourceTypeDefined", new Dictionary<string, string>
                    {
                        { "name", contract.Name }
                    })
                });
            }

            // All types are loaded fresh on each call, so a type created for an earlier resource
            // is found here without sharing a list. The Add to the local list below affects only
            // this call.
            var resourceTypes = await resourceTypeRepository.GetAll().ToListAsync();
            var resourceType = resourceTypes?.FirstOrDefault(o => o.Type.EqualsWhenLoweredAndTrimmed(contract.ResourceTypeName) && o.ServiceType == contract.ServiceType);

            if (resourceType == null)
            {
                // Same cloning as in the group variant. A name found under another service type
                // yields a new type for the contract's service type.
                var tempResourceType = resourceTypes.FirstOrDefault(o => o.Type.EqualsWhenLoweredAndTrimmed(contract.ResourceTypeName));

                if (tempResourceType != null)
                {
                    var resourceTypeContract = new ResourceTypeImportContract(tempResourceType);
                    resourceTypeContract.Id = null;
                    resourceTypeContract.ServiceType = contract.ServiceType;
                    var rt = await resourceTypeService.Add(resourceTypeContract);
                    resourceTypeContract.Id = rt.Id;

                    resourceType = await resourceTypeRepository.GetSingleAsync(n => n.Id == rt.Id);
                    resourceTypes.Add(resourceType);

                    contract.ResourceTypeId = resourceType.Id;
                }
            }
            else
            {
                contract.ResourceTypeId = resourceType.Id;
            }
        }

        /// <summary>
        /// Sets parent ids once all categories and types exist. Both lists pair a contract with the
        /// parent's name, and parentObjectForTypeContract is a field shared with the rest of the
        /// class.
        /// </summary>
        private async Task ConnectCategoryAndTypeWithParent(
            List<Tuple<ObjectCategoryImportContract, string>> parentObjectCategory, IList<LandmarkObjectCategory> objectCategoryEntities)
        {
            // The status notification is sent before the empty check, so this step is reported
            // even when there is nothing to connect.
            await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectCategoriesAndTypes");
            // The method returns early only when both the category list and the type list are
            // empty. Either one alone is enough to continue.
            if (parentObjectCategory.Count <= 0 && !(parentObjectForTypeContract.Count > 0))
            {
                return;
            }
            foreach (var item in parentObjectCategory)
            {
                // Parents are matched by exact name. A child whose parent name matches no category
                // is left unedited.
                var objectCategoryEntity = objectCategoryEntities.FirstOrDefault(o => o.Name == item.Item2);
                if (objectCategoryEntity != null)
                {
                    var objectCategoryContract = item.Item1;
                    objectCategoryContract.ParentId = objectCategoryEntity.Id;
                    await objectCategoryService.Edit(objectCategoryContract);
                }
            }
            // For landmark object types the parent category becomes CategoryId rather than
            // ParentId.
            foreach (var item in parentObjectForTypeContract)
            {
                var objectCategoryEntity = objectCategoryEntities.FirstOrDefault(o => o.Name == item.Item2);
                if (objectCategoryEntity != null)
                {
                    var typeEditContract = item.Item1;
                    typeEditContract.CategoryId = objectCategoryEntity.Id;
                    await landmarkObjectTypeService.Edit(typeEditContract);
                }
            }
        }

        /// <summary>
        /// Links each imported department to its parent, found by exact name among the given
        /// entities. Entries whose parent name has no match are skipped without error.
        /// </summary>
        private async Task ConnectDepartmentWithParent(
            List<Tuple<DepartmentStationImportContract, string>> parentDepartment, IList<DepartmentStation> departmentStationsEntity)
        {
            await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectDepartments");
            if (parentDepartment.Count <= 0)
            {
                return;
            }
            foreach (var item in parentDepartment)
            {
                var departmentStationEntity = departmentStationsEntity.Where(o => o.Name == item.Item2).FirstOrDefault();
                if (departmentStationEntity != null)
                {
                    var departmentContract = item.Item1;
                    departmentContract.ParentId = departmentStationEntity.Id;
                    // Each match is saved through the department service with a separate Edit
                    // call, one per child.
                    await departmentStationService.Edit(departmentContract);
                }
            }
        }
    }
}
