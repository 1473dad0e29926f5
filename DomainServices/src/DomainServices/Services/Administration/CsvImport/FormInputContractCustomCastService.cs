/*
 * Completes CSV-imported form contracts by filling in fields the file does not carry directly. For
 * resources, it builds device entries from comma-separated lists and resolves the resource type by
 * id, or by mapped name plus service type. Symbol, service type and staffing counts then come from
 * that type, and failures are reported as row-numbered import errors instead of being thrown.
 * Personnel and landmark contracts get a symbol id from the given lists. Landmark contact
 * contracts get their owner id, contact type and one entry per non-empty email or phone value.
 * Each overload fills in the passed contract itself and returns it.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Interfaces.Administration.CsvImport;
using System;
using System.Collections.Generic;
using System.Linq;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;

namespace DomainServices.Services.Administration.CsvImport
{
    internal class FormInputContractCustomCastService : IFormInputContractCustomCastService
    {
        public CsvImportAddEditResourceContractCastResultContract Cast(CsvImportAddEditResourceContract contract, List<ResourceTypeGridContract> resourceTypes, List<AvailableValueInfoContract> availableMappingValuesForResourceType)
        {
            
            // When neither list is given, the resource gets an empty device list rather than null.
            if (string.IsNullOrEmpty(contract.MonitoringId) && string.IsNullOrEmpty(contract.OPTA))
            {
                contract.Devices = new List<ResourceDeviceContract>();
            }
            else
            {
                // The two comma-separated lists are paired by position, so "a,b" with "x,y" gives
                // devices (a,x) and (b,y).
                var monitoringIds = contract.MonitoringId?.Split(',');
                var optas = contract.OPTA?.Split(',');
                // If only one of the two fields is set, its array is null and the lengths cannot
                // match here. This check also ensures both arrays exist in the loop below.
                if (monitoringIds?.Length != optas?.Length)
                {
                    return new CsvImportAddEditResourceContractCastResultContract
                    {
                        Contract = null,
                        Error = new ImportErrorContract
                        {
                            Row = contract.CsvImportFileRowNumber.GetValueOrDefault(),
                            CustomError = CsvImportCustomErrorEnum.NumbersDoNotMatch
                        }
                    };
                }
                contract.Devices = new List<ResourceDeviceContract>();
                // Each part is trimmed, so spaces after the commas are dropped.
                for (int i = 0; i < monitoringIds.Length; i++)
                {
                    contract.Devices.Add(new ResourceDeviceContract
                    {
                        MonitoringId = monitoringIds[i].Trim(),
                        OPTA = optas[i].Trim(),
                        ConnectionType = ResourceDeviceConnectionType.ResourceId
                    });
                }
            }

            var resourceTypeResult = GetResourceTypeForResource(contract, resourceTypes, availableMappingValuesForResourceType);
            // A failed lookup ends the cast with no contract and the lookup's error. As a result,
            // nothing below runs with a null resource type.
            if (resourceTypeResult.HasError)
            {
                return new CsvImportAddEditResourceContractCastResultContract
                {
                    Contract = null,
                    Error = resourceTypeResult.Error
                };
            }

            var resourceType = resourceTypeResult.ResourceType;
            contract.ResourceTypeId = resourceType.Id;
            contract.SymbolId = resourceType.SymbolId;
            // A service type given in the row wins over the resource type's own.
            contract.ServiceType = contract.ServiceTypeNullable ?? resourceType.ServiceType;
            
            // Each staffing count left empty in the row falls back to the resource type's value.
            contract.RequiredResourceLeaderCount = GetResourceCount(contract.RequiredResourceLeaderCount, resourceType.RequiredResourceLeaderCount);
            contract.RequiredGroupLeaderCount = GetResourceCount(contract.RequiredGroupLeaderCount, resourceType.RequiredGroupLeaderCount);
            contract.RequiredStaffCount = GetResourceCount(contract.RequiredStaffCount, resourceType.RequiredStaffCount);

            return new CsvImportAddEditResourceContractCastResultContract
            {
                Contract = contract
            };
        }

        /// <summary>
        /// Resolves the type in one of two ways. Text that parses as a Guid is matched by Id. Other
        /// non-empty text is looked up among the mapping values by Value, and that entry's Name is
        /// matched against Type together with the row's service type.
        /// </summary>
        private GetResourceTypeForResourceResultContract GetResourceTypeForResource(CsvImportAddEditResourceContract contract, List<ResourceTypeGridContract> resourceTypes, List<AvailableValueInfoContract> availableMappingValuesForResourceType)
        {
            ResourceTypeGridContract resourceType = null;
            string searchedResourceTypeName = string.Empty;
            if (Guid.TryParse(contract.ResourceTypeIdAsString, out Guid resourceTypeId))
            {
                resourceType = resourceTypes
                    .Where(x => x.Id == resourceTypeId)
                    .FirstOrDefault();
            }
            else if (!string.IsNullOrEmpty(contract.ResourceTypeIdAsString))
            {
                var avaialbleValueResourceTypeName = availableMappingValuesForResourceType
                    .Where(x => x.Value == contract.ResourceTypeIdAsString)
                    .FirstOrDefault();
                // Without a service type in the row, the name lookup is skipped and the type stays
                // null.
                if (avaialbleValueResourceTypeName != null && contract.ServiceTypeNullable.HasValue)
                {
                    searchedResourceTypeName = avaialbleValueResourceTypeName.Name;
                    resourceType = resourceTypes.
                        Where(x => x.Type == searchedResourceTypeName 
                                && x.ServiceType == contract.ServiceTypeNullable.Value)
                        .FirstOrDefault();
                }
            }
            // The error kind depends on whether a name was resolved. Only a resolved name with no
            // matching type gives the name-and-service-type error, carrying that name. An
            // unmatched Guid, an unknown mapping value, a missing service type or empty text all
            // give CouldNotFindResourceTypeById with an empty Value.
            return new GetResourceTypeForResourceResultContract
            {
                ResourceType = resourceType,
                Error = resourceType == null ? new ImportErrorContract
                {
                    Row = contract.CsvImportFileRowNumber.GetValueOrDefault(),
                    CustomError = string.IsNullOrEmpty(searchedResourceTypeName) ? CsvImportCustomErrorEnum.CouldNotFindResourceTypeById : CsvImportCustomErrorEnum.CouldNotFindResourceTypeByNameAndServiceType,
                    Value = searchedResourceTypeName
                } : null
            };
        }

        public PersonnelFormInputContract Cast(CsvImportPersonnelFormInputContract contract, List<ResourceTypeGridContract> resourceTypes)
        {
            // When no resource type has the contract's id, the symbol id is the default of its
            // type.
            var symbolId = resourceTypes
                .Where(x => x.Id == contract.ResourceTypeId)
                .Select(x => x.SymbolId)
                .FirstOrDefault();
           
            contract.SymbolId = symbolId;

            return contract;
        }

        public LandmarkObjectInputContract Cast(CsvImportLandmarkObjectInputContract contract, List<LandmarkSymbolContract> symbols)
        {
            // The cast to Guid? makes a missing symbol give null instead of an empty Guid. When
            // several symbols share the object type, the first one is taken.
            var symbolId = symbols
                .Where(x => x.LandmarkObjectTypeId == contract.LandmarkObjectTypeId)
                .Select(x => (Guid?)x.Id)
                .FirstOrDefault();

            contract.SymbolId = symbolId;

            return contract;
        }

        public LandmarkObjectContactFormContract Cast(CsvImportLandmarkObjectContactDepartmentFormContract contract, Guid? landmarkObjectId)
        {
            // This check must run before .Value below, which would otherwise fail on a null id.
            ValidateLandmarkObjectId(landmarkObjectId);

            contract.LandmarkObjectId = landmarkObjectId.Value;
            contract.ContactType = LandmarkObjectContactTypeEnum.Department;
            // Empty values yield null entries, which the Where removes. Only supplied values
            // become entries, in the listed order.
            contract.LandmarkObjectContactEntries = new List<LandmarkObjectContactEntryFormContract>
            {
                GetLandmarkObjectContactEntryFormContract(LandmarkObjectContactEntryTypeEnum.EmailBusiness, contract.EmailBusiness),
                GetLandmarkObjectContactEntryFormContract(LandmarkObjectContactEntryTypeEnum.PhoneBusiness, contract.PhoneBusiness)
            }
            .Where(x => x != null)
            .ToList();

            return contract;
        }

        public LandmarkObjectContactFormContract Cast(CsvImportLandmarkObjectContactPersonFormContract contract, Guid? landmarkObjectId)
        {
            ValidateLandmarkObjectId(landmarkObjectId);

            contract.LandmarkObjectId = landmarkObjectId.Value;
            contract.ContactType = LandmarkObjectContactTypeEnum.Person;
            // Person contacts also take private email and phone, and empty ones are dropped the
            // same way.
            contract.LandmarkObjectContactEntries = new List<LandmarkObjectContactEntryFormContract>
            {
                GetLandmarkObjectContactEntryFormContract(LandmarkObjectContactEntryTypeEnum.EmailBusiness, contract.EmailBusiness),
                GetLandmarkObjectContactEntryFormContract(LandmarkObjectContactEntryTypeEnum.PhoneBusiness, contract.PhoneBusiness),
                GetLandmarkObjectContactEntryFormContract(LandmarkObjectContactEntryTypeEnum.EmailPrivate, contract.EmailPrivate),
                GetLandmarkObjectContactEntryFormContract(LandmarkObjectContactEntryTypeEnum.PhonePrivate, contract.PhonePrivate),
            }
            .Where(x => x != null)
            .ToList();

            return contract;
        }

        private void ValidateLandmarkObjectId(Guid? landmarkObjectId)
        {
            if (landmarkObjectId is null)
            {
                // A plain Exception is thrown to the caller rather than returned as an import
                // error like the resource lookup failures.
                throw new Exception("LandmarkObjectId could not be null.");
            }
        }

        private LandmarkObjectContactEntryFormContract GetLandmarkObjectContactEntryFormContract(LandmarkObjectContactEntryTypeEnum contactEntyType, string entryValue)
        {
            // Returns null for a null or empty value so the callers can filter it out. Otherwise
            // it returns one entry holding that single value.
            return !string.IsNullOrEmpty(entryValue) ? new LandmarkObjectContactEntryFormContract
            {
                ContactEntryType = contactEntyType,
                EntryValues = new List<LandmarkObjectContactEntryValueFormContract>
                {
                    new LandmarkObjectContactEntryValueFormContract
                    {
                        EntryValue = entryValue
                    }
                }
            } : null;
        }

        private int GetResourceCount(int? resourceValue, int resourceTypeValue)
        {
            // A value present in the row wins, even 0. Only null takes the type's value; for
            // example, null with a type value of 3 gives 3.
            return resourceValue.HasValue
                ? resourceValue.Value
                : resourceTypeValue;
        }
    }
}
