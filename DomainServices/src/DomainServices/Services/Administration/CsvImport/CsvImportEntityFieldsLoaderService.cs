/*
 * Builds, for each kind of CSV import object, the list of columns an import can map: the property
 * name, the resource key for its label, whether it is mandatory, its value kind and, for lookup
 * columns, the allowed values. GetEntityFields switches on the object type and returns a fixed
 * list for most kinds. For resources, personnel, landmark objects and victims it first awaits the
 * injected services to fill picklists from stored data such as resource types, departments,
 * districts, radio channels and landmark object types. Enum-backed picklists carry translation
 * keys, while data-backed ones carry plain names. Some columns are added as null placeholders and
 * stripped before returning, and no state is kept between calls besides the injected services, so
 * each call queries them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Contracts.LogisticModule;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Administration.Victims;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Symbols;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using DomainServices.Interfaces.Localization;
using Common.Enums;

namespace DomainServices.Services.Administration.CsvImport
{
    /// <summary>
    /// Stateless apart from its dependencies. Every picklist is rebuilt from the services on each
    /// GetEntityFields call, so changes to the underlying data show up on the next call without any
    /// reset.
    /// </summary>
    internal class CsvImportEntityFieldsLoaderService : ICsvImportEntityFieldsLoaderService
    {
        /// <summary>
        /// Used only by GetSymbols, which builds a picklist from the symbol service's result.
        /// </summary>
        private readonly ISymbolService symbolService;
        /// <summary>
        /// Read twice per resource or personnel request: once for the grouped resource picklist and
        /// once for the plain personnel picklist.
        /// </summary>
        private readonly IResourceTypeService resourceTypeService;
        private readonly IRadioChannelService radioChannelService;
        private readonly IDepartmentStationService departmentStationService;
        /// <summary>
        /// Consulted only for the landmark object case, to decide whether an ObjectId column is
        /// offered.
        /// </summary>
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly ILandmarkObjectDataService landmarkObjectDataService;
        /// <summary>
        /// Used only to localize the service type name that is appended to each resource type's
        /// display name.
        /// </summary>
        private readonly ILocalizationProvider localizationProvider;
        private readonly IDistrictService districtService;
        /// <summary>
        /// Source of the entries in the victim HospitalId picklist; if it returns nothing, that
        /// column is left out entirely.
        /// </summary>
        private readonly ILandmarkObjectMarkerSubservice landmarkObjectMarkerSubservice;

        /// <summary>
        /// Only stores the injected services; no argument is checked, so a missing dependency
        /// surfaces only when an object type that needs it is requested.
        /// </summary>
        public CsvImportEntityFieldsLoaderService(
            ISymbolService symbolService,
            IResourceTypeService resourceTypeService,
            IRadioChannelService radioChannelService,
            IDepartmentStationService departmentStationService,
            ISiteSettingsProvider siteSettingsProvider,
            ILandmarkObjectDataService landmarkObjectDataService,
            ILocalizationProvider localizationProvider,
            IDistrictService districtService,
            ILandmarkObjectMarkerSubservice landmarkObjectMarkerSubservice)
        {
            this.symbolService = symbolService;
            this.resourceTypeService = resourceTypeService;
            this.radioChannelService = radioChannelService;
            this.departmentStationService = departmentStationService;
            this.siteSettingsProvider = siteSettingsProvider;
            this.landmarkObjectDataService = landmarkObjectDataService;
            this.localizationProvider = localizationProvider;
            this.districtService = districtService;
            this.landmarkObjectMarkerSubservice = landmarkObjectMarkerSubservice;
        }

        /// <summary>
        /// Returns the importable columns for the given object type, in the order they are listed.
        /// Each FieldInfoContract takes the property name the import maps to, a resource key for
        /// the label, an optional value kind (Bool, Number or Enum), the mandatory flag and an
        /// optional list of allowed values. Entries without a fieldType rely on the constructor's
        /// default. Cases that need stored data await their lookups before building the list, so
        /// one call may hit several services in turn.
        /// </summary>
        public async Task<List<FieldInfoContract>> GetEntityFields(CsvImportObjectTypeEnum csvImportObjectType)
        {
            // Each case returns directly. The list is built fresh on every call, so callers may
            // modify the result without affecting later calls.
            switch (csvImportObjectType)
            {
                // Report columns use string literals rather than nameof, so renaming an entity
                // property will not update these names; they must be kept in step by hand.
                case CsvImportObjectTypeEnum.Report:
                    return new List<FieldInfoContract>
                    {
                        new FieldInfoContract("Name", ResourceKeyConstants.Entities.Report_Name, isMandatory: true),
                        new FieldInfoContract("MainReport", ResourceKeyConstants.Entities.Report_MainReport, isMandatory: false),
                        new FieldInfoContract("IsDefault", ResourceKeyConstants.Entities.Report_IsDefault, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false),
                        new FieldInfoContract("LayoutData", ResourceKeyConstants.Entities.Report_LayoutData, isMandatory: true)
                    };

                // Type is the only RadioChannel column with a fixed value set; its choices come
                // from the visible RadioChannelTypeEnum members, and Name is the only mandatory
                // column.
                case CsvImportObjectTypeEnum.RadioChannel:
                    return new List<FieldInfoContract>
                        {
                            new FieldInfoContract(nameof(RadioChannel.Name), ResourceKeyConstants.Entities.RadioChannel_Name, isMandatory: true),
                            new FieldInfoContract(nameof(RadioChannel.Description), ResourceKeyConstants.Entities.RadioChannel_Description, isMandatory: false),
                            new FieldInfoContract(nameof(RadioChannel.GroupName), ResourceKeyConstants.Entities.RadioChannel_GroupName, isMandatory: false),
                            new FieldInfoContract(nameof(RadioChannel.Type), ResourceKeyConstants.Entities.RadioChannel_Type, fieldType: CsvFieldTypeEnum.Enum, isMandatory: false, availableValues: GetRadioChannelTypes()),
                            new FieldInfoContract(nameof(RadioChannel.Explanation), ResourceKeyConstants.Entities.RadioChannel_Explanation, isMandatory: false),
                        };

                // MonitoringId is the only mandatory column here and is typed as a number, while
                // Description and OPTA stay free text.
                case CsvImportObjectTypeEnum.CommunicationDevice:
                    return new List<FieldInfoContract>
                        {
                            new FieldInfoContract(nameof(CommunicationDevice.MonitoringId), ResourceKeyConstants.Entities.CommunicationDevice_MonitoringId, fieldType: CsvFieldTypeEnum.Number, isMandatory: true),
                            new FieldInfoContract(nameof(CommunicationDevice.Description), ResourceKeyConstants.Entities.CommunicationDevice_Description, isMandatory: false),
                            new FieldInfoContract(nameof(CommunicationDevice.OPTA), ResourceKeyConstants.Entities.CommunicationDevice_OPTA, isMandatory: false),
                        };

                // Keyword and Name are both mandatory. The labels reuse the alarm keyword form's
                // Administration resource keys rather than Entities keys, and the three Bool flags
                // are optional.
                case CsvImportObjectTypeEnum.AlarmKeyword:
                    return new List<FieldInfoContract>
                        {
                            new FieldInfoContract(nameof(AlarmKeyword.Keyword), ResourceKeyConstants.Administration.AlarmKeywordFormView_KeywordLabel, isMandatory: true),
                            new FieldInfoContract(nameof(AlarmKeyword.Name), ResourceKeyConstants.Administration.AlarmKeywordFormView_NameLabel, isMandatory: true),
                            new FieldInfoContract(nameof(AlarmKeyword.MissionType), ResourceKeyConstants.Administration.AlarmKeywordFormView_MissionTypeLabel, fieldType: CsvFieldTypeEnum.Enum, isMandatory: false, availableValues: GetMissionTypes()),
                            new FieldInfoContract(nameof(AlarmKeyword.ImportAsRegularMission), ResourceKeyConstants.Administration.AlarmKeywordFormView_ImportAsRegularMissionLabel, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false),
                            new FieldInfoContract(nameof(AlarmKeyword.ShowInELS), ResourceKeyConstants.Administration.AlarmKeywordFormView_ShowInELSLabel, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false),
                            new FieldInfoContract(nameof(AlarmKeyword.IsLifeInDanger), ResourceKeyConstants.Administration.AlarmKeywordFormView_IsLifeInDangerLabel, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false)
                        };

                // Resource columns mix names from the Resource entity and from
                // CsvImportAddEditResourceContract, so each name must match a member of whichever
                // type the import maps into; for example ServiceTypeNullable and
                // ResourceTypeIdAsString exist only on the import contract.
                case CsvImportObjectTypeEnum.Resource:
                    // Departments are loaded before the list is built because their count decides
                    // whether the DepartmentStationId column is offered at all.
                    var departments = await this.GetDepartmentStations();
                    var resourceFields = new List<FieldInfoContract>();

                    resourceFields.Add(new FieldInfoContract(nameof(Resource.ExternalId), ResourceKeyConstants.Entities.Resource_ExternalId, isMandatory: false));
                    // MonitoringId and OPTA here are optional text columns taken from the import
                    // contract, unlike the CommunicationDevice case where MonitoringId is a
                    // mandatory number.
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.MonitoringId), ResourceKeyConstants.Entities.ResourceDevice_MonitoringId, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.OPTA), ResourceKeyConstants.Entities.ResourceDevice_OPTA, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.IsOwnResource), ResourceKeyConstants.Entities.Resource_IsOwnResource, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.IsActive), ResourceKeyConstants.Entities.Resource_IsActive, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.Name), ResourceKeyConstants.Entities.Resource_Name, isMandatory: true));
                    // Uses the nullable contract member so an empty cell can stay unset instead of
                    // forcing a service type; the same ResourceServicesEnum picklist serves
                    // personnel and resource types.
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.ServiceTypeNullable), ResourceKeyConstants.Entities.Resource_ServiceType, fieldType: CsvFieldTypeEnum.Enum, isMandatory: false, availableValues: GetServiceTypes()));
                    // The four required counts are Number columns and all optional; the SCBA label
                    // comes from the Resources_SCBA key rather than a Resource_ key.
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.RequiredScbaCount), ResourceKeyConstants.Entities.Resources_SCBA, fieldType: CsvFieldTypeEnum.Number, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.RequiredResourceLeaderCount), ResourceKeyConstants.Entities.Resource_RequiredResourceLeaderCount, fieldType: CsvFieldTypeEnum.Number, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.RequiredGroupLeaderCount), ResourceKeyConstants.Entities.Resource_RequiredGroupLeaderCount, fieldType: CsvFieldTypeEnum.Number, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.RequiredStaffCount), ResourceKeyConstants.Entities.Resource_RequiredStaffCount, fieldType: CsvFieldTypeEnum.Number, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.RadioCall), ResourceKeyConstants.Entities.Resource_RadioCall, isMandatory: false));
                    
                    // No fieldType is given, so the channel is matched through the picklist of
                    // channel Ids, with each channel's Description as the alternate name.
                    // GetRadioChannels is synchronous and is not awaited.
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.RadioChannelId), ResourceKeyConstants.Administration.Resource_Add_Channel, isMandatory: false, availableValues: GetRadioChannels()));
                    // Mandatory. The picklist comes from GetResourceTypesForResource, so a value
                    // may be a single Id or the joined Ids of several resource types that share a
                    // type and description.
                    resourceFields.Add(new FieldInfoContract(nameof(CsvImportAddEditResourceContract.ResourceTypeIdAsString), ResourceKeyConstants.Entities.Resource_ResourceType, isMandatory: true, availableValues: await GetResourceTypesForResource()));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.LicensePlate), ResourceKeyConstants.Entities.Resource_LicensePlate, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.Station), ResourceKeyConstants.Entities.Resource_Station, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.Information), ResourceKeyConstants.Entities.Resource_Information, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.IsExternal), ResourceKeyConstants.Entities.Resource_IsExternal, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.IsTransportResource), ResourceKeyConstants.Entities.Resource_MedicalTransport, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.IsDoctorResource), ResourceKeyConstants.Entities.Resource_Doctor, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.Email), ResourceKeyConstants.Entities.Resource_Email, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.Phone), ResourceKeyConstants.Entities.Resource_Phone, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.Mobile), ResourceKeyConstants.Entities.Resource_Mobile, isMandatory: false));

                    // When no department stations exist, a null is added in place of the column;
                    // the filter before returning removes it, so callers never see a
                    // DepartmentStationId column without values.
                    resourceFields.Add(departments.Any() ? new FieldInfoContract(nameof(CsvImportAddEditResourceContract.DepartmentStationId), ResourceKeyConstants.Entities.Resource_DepartmentStation, isMandatory: false, availableValues: departments) : null);
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.Abbreviation), ResourceKeyConstants.Entities.Resource_Abbreviation, isMandatory: false));
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.TelemetryId), ResourceKeyConstants.Entities.Resource_TelemetryId, isMandatory: false));
                    // The label key is passed as a literal string instead of a
                    // ResourceKeyConstants member. The district picklist is awaited inline.
                    resourceFields.Add(new FieldInfoContract(nameof(Resource.DistrictId), "Resource_Add_District", isMandatory: false, availableValues: await GetDistricts()));

                    // Drops the null placeholder from the department check. The other entries keep
                    // their relative order, so the result has either 27 or 26 columns.
                    return resourceFields.Where(x => x != null).ToList();

                // No conditional columns here, so the list is returned without a null filter.
                // ServiceType and ResourceTypeId are both mandatory picklists.
                case CsvImportObjectTypeEnum.Personnel:
                    var personnelFields = new List<FieldInfoContract>();
                    personnelFields.Add(new FieldInfoContract(nameof(Personnel.FirstName), ResourceKeyConstants.Entities.Personnel_FirstNameLabel, isMandatory: true));
                    personnelFields.Add(new FieldInfoContract(nameof(Personnel.LastName), ResourceKeyConstants.Entities.Personnel_LastNameLabel, isMandatory: true));
                    personnelFields.Add(new FieldInfoContract(nameof(Personnel.HasScba), ResourceKeyConstants.Entities.Personnel_ScbaLabel, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false));
                    personnelFields.Add(new FieldInfoContract(nameof(Personnel.ServiceType), ResourceKeyConstants.Entities.Personnel_ServiceTypeLabel, fieldType: CsvFieldTypeEnum.Enum, isMandatory: true, availableValues: GetServiceTypes()));
                    // Uses the ungrouped resource type list, so every value is exactly one Id,
                    // unlike the resource case which can also offer joined Ids.
                    personnelFields.Add(new FieldInfoContract(nameof(Personnel.ResourceTypeId), ResourceKeyConstants.Entities.Personnel_ResourceTypeLabel, isMandatory: true, availableValues: await GetResourceTypesForPersonnel()));
                    return personnelFields;

                // Type and ServiceType are mandatory. SymbolName is named after the form input
                // contract and is free text, with no picklist attached.
                case CsvImportObjectTypeEnum.ResourceType:
                    return new List<FieldInfoContract>
                        {
                            new FieldInfoContract(nameof(ResourceType.Type), ResourceKeyConstants.Entities.ResourceType_TypeLabel, isMandatory: true),
                            new FieldInfoContract(nameof(FormResourceTypeInputContract.SymbolName), ResourceKeyConstants.Entities.ResourceType_TypeSymbol, isMandatory: false),
                            new FieldInfoContract(nameof(ResourceType.Description), ResourceKeyConstants.Entities.ResourceType_DescriptionLabel, isMandatory: false),
                            new FieldInfoContract(nameof(ResourceType.RequiredResourceLeaderCount), ResourceKeyConstants.Entities.ResourceType_RequiredResourceLeaderCountLabel, fieldType: CsvFieldTypeEnum.Number, isMandatory: false),
                            new FieldInfoContract(nameof(ResourceType.RequiredGroupLeaderCount), ResourceKeyConstants.Entities.ResourceType_RequiredGroupLeaderCountLabel, fieldType: CsvFieldTypeEnum.Number, isMandatory: false),
                            new FieldInfoContract(nameof(ResourceType.RequiredStaffCount), ResourceKeyConstants.Entities.ResourceType_RequiredStaffCountLabel, fieldType: CsvFieldTypeEnum.Number, isMandatory: false),
                            new FieldInfoContract(nameof(ResourceType.ServiceType), ResourceKeyConstants.Entities.ResourceType_ServiceTypeLabel, fieldType: CsvFieldTypeEnum.Enum, isMandatory: true, availableValues: GetServiceTypes())
                        };

                // The landmark object settings are read on every call, so a change to
                // AreObjectIdsAutoGenerated affects the next request.
                case CsvImportObjectTypeEnum.LandmarkObject:
                    var settings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);

                    var objectFields = new List<FieldInfoContract>();
                    // ObjectId is offered, and is then mandatory, only when the setting compares
                    // equal to false. In every other case a null is added and removed by the
                    // filter at the end, so the import cannot supply its own ids then.
                    objectFields.Add(settings.AreObjectIdsAutoGenerated == false ? new FieldInfoContract(nameof(LandmarkObject.ObjectId), ResourceKeyConstants.Entities.LandmarkObject_ObjectId, isMandatory: true) : null);
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.OperatingFileNumber), ResourceKeyConstants.Entities.LandmarkObject_OperatingFileNumber, isMandatory: false));
                    // Type and Status are both mandatory picklists: types come from stored
                    // landmark object types by Id, and statuses come from the visible
                    // LandmarkObjectStatusEnum members.
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.LandmarkObjectTypeId), ResourceKeyConstants.Entities.LandmarkObject_Type, isMandatory: true, availableValues: await GetLandmarkObjectTypes()));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.Status), ResourceKeyConstants.Entities.LandmarkObject_Status, isMandatory: true, availableValues: GetLandmarkObjectStatuses()));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.Name), ResourceKeyConstants.Entities.LandmarkObject_Name, isMandatory: true));
                    // Abbreviation is mandatory here alongside Name, while every address and
                    // contact column that follows is optional.
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.Abbreviation), ResourceKeyConstants.Entities.LandmarkObject_Abbreviation, isMandatory: true));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.StreetAndNumberOrPoi), ResourceKeyConstants.Entities.LandmarkObject_StreetAndStreetNumberOrPoi, isMandatory: false));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.PostCode), ResourceKeyConstants.Entities.LandmarkObject_PostCode, isMandatory: false));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.City), ResourceKeyConstants.Entities.LandmarkObject_City, isMandatory: false));
                    // Longitude and latitude are typed as numbers and labeled with the map symbol
                    // widget keys.
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.MapLongitude), ResourceKeyConstants.Entities.MapSymbolWidget_MapLongitude, fieldType: CsvFieldTypeEnum.Number, isMandatory: false));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.MapLatitude), ResourceKeyConstants.Entities.MapSymbolWidget_MapLatitude, fieldType: CsvFieldTypeEnum.Number, isMandatory: false));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.Phone), ResourceKeyConstants.Entities.LandmarkObject_Phone, isMandatory: false));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.Fax), ResourceKeyConstants.Entities.LandmarkObject_Fax, isMandatory: false));
                    objectFields.Add(new FieldInfoContract(nameof(LandmarkObject.Email), ResourceKeyConstants.Entities.LandmarkObject_Email, isMandatory: false));
                    return objectFields.Where(x => x != null).ToList();

                // LastName is the only mandatory column. The four phone and email columns are
                // named after the CSV contact-person contract rather than the contact entity, and
                // Title is an enum picklist.
                case CsvImportObjectTypeEnum.LandmarkObject_Contact_Person:
                    return new List<FieldInfoContract>
                    {
                        new FieldInfoContract(nameof(LandmarkObjectContact.Title), ResourceKeyConstants.Entities.LandmarkObject_Contact_Title, fieldType: CsvFieldTypeEnum.Enum, isMandatory: false, availableValues: GetLandmarkObjectContactTitles()),
                        new FieldInfoContract(nameof(LandmarkObjectContact.FirstName), ResourceKeyConstants.Entities.LandmarkObject_Contact_FirstName, isMandatory: false),
                        new FieldInfoContract(nameof(LandmarkObjectContact.LastName), ResourceKeyConstants.Entities.LandmarkObject_Contact_LastName, isMandatory: true),
                        new FieldInfoContract(nameof(LandmarkObjectContact.Function), ResourceKeyConstants.Entities.LandmarkObject_Contact_Function, isMandatory: false),
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactPersonFormContract.PhoneBusiness), ResourceKeyConstants.Entities.LandmarkObject_Contact_EntryType_PhoneBusiness, isMandatory: false),
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactPersonFormContract.PhonePrivate), ResourceKeyConstants.Entities.LandmarkObject_Contact_EntryType_PhonePrivate, isMandatory: false),
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactPersonFormContract.EmailBusiness), ResourceKeyConstants.Entities.LandmarkObject_Contact_EntryType_EmailBusiness, isMandatory: false),
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactPersonFormContract.EmailPrivate), ResourceKeyConstants.Entities.LandmarkObject_Contact_EntryType_EmailPrivate, isMandatory: false),
                        new FieldInfoContract(nameof(LandmarkObjectContact.Notes), ResourceKeyConstants.Entities.LandmarkObject_Contact_Notes, isMandatory: false),
                    };

                // Department contacts have a single mandatory Name and reuse the business phone,
                // business email and notes labels from the person case.
                case CsvImportObjectTypeEnum.LandmarkObject_Contact_Department:
                    return new List<FieldInfoContract>
                    {
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactDepartmentFormContract.Name), ResourceKeyConstants.Entities.LandmarkObject_Contact_DepartmentName, isMandatory: true),
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactDepartmentFormContract.PhoneBusiness), ResourceKeyConstants.Entities.LandmarkObject_Contact_EntryType_PhoneBusiness, isMandatory: false),
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactDepartmentFormContract.EmailBusiness), ResourceKeyConstants.Entities.LandmarkObject_Contact_EntryType_EmailBusiness, isMandatory: false),
                        new FieldInfoContract(nameof(CsvImportLandmarkObjectContactDepartmentFormContract.Notes), ResourceKeyConstants.Entities.LandmarkObject_Contact_Notes, isMandatory: false)
                    };

                // Names come from the message abbreviation form contract; only Name is mandatory.
                case CsvImportObjectTypeEnum.MessageAbbreviation:
                    return new List<FieldInfoContract>
                        {
                            new FieldInfoContract(nameof(MessageAbbreviationFormInputContract.Name), ResourceKeyConstants.Entities.MessageAbbreviation_Name, isMandatory: true),
                            new FieldInfoContract(nameof(MessageAbbreviationFormInputContract.Abbreviation), ResourceKeyConstants.Entities.MessageAbbreviation_Abbreviation, isMandatory: false),
                            new FieldInfoContract(nameof(MessageAbbreviationFormInputContract.Description), ResourceKeyConstants.Entities.MessageAbbreviation_Description, isMandatory: false)
                        };

                // Hospitals are loaded first because an empty result removes the HospitalId column
                // below.
                case CsvImportObjectTypeEnum.Victim:
                    var hospitals = await GetHospitals();
                    // NumberPrefix and Number are literal names, and the prefix is the only
                    // mandatory victim column. The list is filtered inline, so with no hospitals
                    // it has 12 entries instead of 13.
                    return new List<FieldInfoContract>
                    {
                        new FieldInfoContract("NumberPrefix", ResourceKeyConstants.Entities.Victims_Prefix, isMandatory: true),
                        new FieldInfoContract("Number", ResourceKeyConstants.Entities.Victims_VictimNumber, fieldType: CsvFieldTypeEnum.Number, isMandatory: false),
                        new FieldInfoContract(nameof(Victim.FirstName), ResourceKeyConstants.Entities.Victims_Name, isMandatory: false),
                        new FieldInfoContract(nameof(Victim.LastName), ResourceKeyConstants.Entities.Victims_Surname, isMandatory: false),
                        new FieldInfoContract(nameof(Victim.DateOfBirth), ResourceKeyConstants.Administration.VictimPersonalData_BirthDateLabel, isMandatory: false),
                        new FieldInfoContract(nameof(AddEditVictimContract.Triage), ResourceKeyConstants.EnumStrings.VictimFieldEnum_TriageEnum, fieldType: CsvFieldTypeEnum.Enum, isMandatory: false, availableValues: GetTriageTypes()),
                        new FieldInfoContract(nameof(AddEditVictimContract.Gender), ResourceKeyConstants.EnumStrings.Victims_Gender, fieldType: CsvFieldTypeEnum.Enum, isMandatory: false, availableValues: GetGenderTypes()),
                        new FieldInfoContract(nameof(Victim.Destination), ResourceKeyConstants.Entities.Victims_Destination, isMandatory: false),
                        hospitals.Any() ? new FieldInfoContract(nameof(AddEditVictimContract.HospitalId), "Administration_Victims_Hospitals", isMandatory: false, availableValues: hospitals) : null,
                        new FieldInfoContract(nameof(Victim.ContactPerson), ResourceKeyConstants.Entities.Victims_ContactPerson, isMandatory: false),
                        new FieldInfoContract(nameof(Victim.Notes), ResourceKeyConstants.Entities.Victims_Notes, isMandatory: false),
                        new FieldInfoContract(nameof(Victim.MedicalCardNumber), ResourceKeyConstants.Entities.Victims_MedicalCardNumber, isMandatory: false),
                    }.Where(x => x != null).ToList();

                // Column names are lower camel case literals rather than nameof values, and only
                // name is mandatory; all columns are plain text with no value kind or picklist.
                case CsvImportObjectTypeEnum.ActiveUsers:
                    return new List<FieldInfoContract>
                        {
                            new FieldInfoContract("name", ResourceKeyConstants.Administration.UsersTable_NameLabel, isMandatory: true),
                            new FieldInfoContract("initials", ResourceKeyConstants.Administration.UsersTable_InitialsLabel, isMandatory: false),
                            new FieldInfoContract("openMissions", ResourceKeyConstants.Administration.ActiveUsersView_MissionsLabel, isMandatory: false),
                            new FieldInfoContract("mainDepartmentName", ResourceKeyConstants.Administration.ActiveUsersView_DepartmentStationLabel, isMandatory: false),
                            new FieldInfoContract("typeOfUser", ResourceKeyConstants.Administration.UsersTable_UserTypeLabel, isMandatory: false),
                            new FieldInfoContract("roles", ResourceKeyConstants.Administration.UsersTable_RolesLabel, isMandatory: false),
                            new FieldInfoContract("lastActivityDate", ResourceKeyConstants.Administration.ActiveUsersView_LastActivityDateLabel, isMandatory: false),
                            new FieldInfoContract("connectedServerName", ResourceKeyConstants.Administration.ActiveUsersView_IISServerLabel, isMandatory: false)
                        };

                // Name, Quantity, TargetQuantity and UnitOfMeasure are mandatory, and both
                // quantities are numbers; only DangerousGoods is optional.
                case CsvImportObjectTypeEnum.InventoryItems:
                    return new List<FieldInfoContract>
                        {
                            new FieldInfoContract(nameof(StockCsvContract.Name), ResourceKeyConstants.Administration.LogisticsTable_Material, isMandatory: true),
                            new FieldInfoContract(nameof(StockCsvContract.Quantity), ResourceKeyConstants.Administration.LogisticsInventory_Stock, fieldType: CsvFieldTypeEnum.Number, isMandatory: true),
                            new FieldInfoContract(nameof(StockCsvContract.TargetQuantity), ResourceKeyConstants.Administration.LogisticsInventory_TargetStock, fieldType: CsvFieldTypeEnum.Number, isMandatory: true),
                            new FieldInfoContract(nameof(StockCsvContract.UnitOfMeasure), ResourceKeyConstants.Administration.LogisticsTable_Measure, isMandatory: true),
                            new FieldInfoContract(nameof(StockCsvContract.DangerousGoods), ResourceKeyConstants.Administration.LogisticImport_DangerousGoods, fieldType: CsvFieldTypeEnum.Bool, isMandatory: false)
                        };

                // An unhandled object type yields an empty list instead of an exception, so
                // callers see no columns for it.
                default:
                    return new List<FieldInfoContract>();
            }
        }

        /// <summary>
        /// Triage choices: each visible VictimTriageEnum value becomes its string value, labeled by
        /// its translation key with translation switched on.
        /// </summary>
        private List<AvailableValueInfoContract> GetTriageTypes()
        {
            return EnumHelper.GetVisibleEnumContractList<VictimTriageEnum>().Select(x => new AvailableValueInfoContract(x.Value.ToString(), x.TranslationKey, shouldTranslateName: true)).ToList();
        }

        /// <summary>
        /// Gender choices, built the same way as the triage list.
        /// </summary>
        private List<AvailableValueInfoContract> GetGenderTypes()
        {
            return EnumHelper.GetVisibleEnumContractList<GenderEnum>().Select(x => new AvailableValueInfoContract(x.Value.ToString(), x.TranslationKey, shouldTranslateName: true)).ToList();
        }

        /// <summary>
        /// Each item from the marker subservice becomes an entry keyed by its Id, labeled with its
        /// untranslated Name.
        /// </summary>
        private async Task<List<AvailableValueInfoContract>> GetHospitals()
        {
            return (await this.landmarkObjectMarkerSubservice.GetAll()).Select(x => new AvailableValueInfoContract(x.Id.ToString(), x.Name, false)).ToList();
        }

        /// <summary>
        /// Builds the resource type picklist in two parts. Every resource type gets an Order 1
        /// entry keyed by its Id, named by Type, with Description as the alternate name and a
        /// display name of Type plus the localized service type in parentheses. Then types sharing
        /// the same Type and Description, when there is more than one, also get an Order 0 entry.
        /// Public, unlike the other lookups.
        /// </summary>
        public async Task<List<AvailableValueInfoContract>> GetResourceTypesForResource()
        {
            var resourceTypes = await this.resourceTypeService.GetAllAsync();
            
            // Example: Type "HLF" with a service type that localizes to "Fire" gives the display
            // name "HLF (Fire)". A null Type still concatenates, leaving just the parenthesized
            // part.
            var resourceTypesResult = resourceTypes.Select(x => new {Order = 1, ResourceType = new AvailableValueInfoContract(x.Id.ToString(), x.Type, shouldTranslateName: false, alternateName: x.Description, shouldTranslateAlternateName: false, displayName: x.Type + " (" + localizationProvider.GetLocalizedValue(x.ServiceTypeName) + ")")}).ToList();
            
            // Grouping by the anonymous key compares Type and Description by value, so two rows
            // with equal text fall into one group. Groups of size one are skipped because the
            // per-Id entries already cover them.
            var groupedResourceTypesResult = resourceTypes
                                                .GroupBy(x => new { x.Type, x.Description })
                                                .Where(x2 => x2.Count() > 1)
                                                .Select(x2 => new { Order = 0, ResourceType = new AvailableValueInfoContract(string.Concat(x2.OrderBy(x3 => x3.Id).Select(x => x.Id)), x2.Key.Type, shouldTranslateName: false, alternateName: x2.Key.Description, shouldTranslateAlternateName: false, displayName: x2.Key.Type ?? "") })
                                                .ToList();
            
            // Union cannot merge a group entry with a single entry because their Order values
            // differ. Sorting puts all Order 0 group entries first, then the single entries, each
            // part ordered by Name (the Type).
            return resourceTypesResult.Union(groupedResourceTypesResult).OrderBy(x => x.Order).ThenBy(x => x.ResourceType.Name).Select(x => x.ResourceType).ToList();
        }

        /// <summary>
        /// Same per-Id entries as the resource picklist, but with no grouping or sorting, so each
        /// value maps to exactly one resource type in the order the service returns them.
        /// </summary>
        private async Task<List<AvailableValueInfoContract>> GetResourceTypesForPersonnel()
        {
            var resourceTypes = await this.resourceTypeService.GetAllAsync();

            return resourceTypes.Select(x => new AvailableValueInfoContract(value: x.Id.ToString(), name: x.Type, shouldTranslateName: false, alternateName: x.Description, shouldTranslateAlternateName: false, displayName: x.Type + " (" + localizationProvider.GetLocalizedValue(x.ServiceTypeName) + ")")).ToList();
        }

        /// <summary>
        /// Synchronous lookup. Each radio channel becomes an entry keyed by its Id, with Name as
        /// the label and Description as the untranslated alternate name.
        /// </summary>
        private List<AvailableValueInfoContract> GetRadioChannels()
        {
            var radioChannels = this.radioChannelService.GetAll();

            return radioChannels.Select(x => new AvailableValueInfoContract(x.Id.ToString(), x.Name, false, x.Description, false)).ToList();
        }

        /// <summary>
        /// Each department station becomes an entry keyed by its Id, with Name as the label and
        /// Abbreviation as the untranslated alternate name; the resource case checks the result for
        /// emptiness.
        /// </summary>
        private async Task<List<AvailableValueInfoContract>> GetDepartmentStations()
        {
            var departments = await this.departmentStationService.GetList();

            return departments.Select(x => new AvailableValueInfoContract(x.Id.ToString(), x.Name, false, x.Abbreviation, false)).ToList();
        }

        /// <summary>
        /// Service type choices from the visible ResourceServicesEnum members, shared by the
        /// resource, personnel and resource type cases.
        /// </summary>
        private List<AvailableValueInfoContract> GetServiceTypes()
        {
            return EnumHelper.GetVisibleEnumContractList<ResourceServicesEnum>().Select(x => new AvailableValueInfoContract(x.Value.ToString(), x.TranslationKey, shouldTranslateName: true)).ToList();
        }

        /// <summary>
        /// Each district becomes an entry keyed by its Id and labeled with its untranslated Name.
        /// </summary>
        private async Task<List<AvailableValueInfoContract>> GetDistricts()
        {
            var districts = await this.districtService.GetAll();

            return districts.Select(x => new AvailableValueInfoContract(x.Id.ToString(), x.Name, false)).ToList();
        }

        /// <summary>
        /// Mission type choices for alarm keywords, taken from the visible MissionTypeEnum members
        /// with translated names.
        /// </summary>
        private List<AvailableValueInfoContract> GetMissionTypes()
        {
            return EnumHelper.GetVisibleEnumContractList<MissionTypeEnum>().Select(x => new AvailableValueInfoContract(x.Value.ToString(), x.TranslationKey, shouldTranslateName: true)).ToList();
        }

        /// <summary>
        /// Radio channel type choices from the visible RadioChannelTypeEnum members with translated
        /// names.
        /// </summary>
        private List<AvailableValueInfoContract> GetRadioChannelTypes()
        {
            return EnumHelper.GetVisibleEnumContractList<RadioChannelTypeEnum>().Select(x => new AvailableValueInfoContract(x.Value.ToString(), x.TranslationKey, shouldTranslateName: true)).ToList();
        }

        /// <summary>
        /// Reads the Symbols collection from the symbol service's result and keys each symbol by
        /// its Id, labeled with its SymbolName.
        /// </summary>
        private async Task<List<AvailableValueInfoContract>> GetSymbols()
        {
            var symbolsResult = await this.symbolService.GetSymbols();

            return symbolsResult.Symbols.Select(x => new AvailableValueInfoContract(x.Id.ToString(), x.SymbolName, false)).ToList();
        }

        /// <summary>
        /// Each stored landmark object type becomes an entry keyed by its Id and labeled with its
        /// untranslated Name.
        /// </summary>
        private async Task<List<AvailableValueInfoContract>> GetLandmarkObjectTypes()
        {
            var landmarkObjectTypes = await this.landmarkObjectDataService.GetLandmarkObjectTypes();
            return landmarkObjectTypes.Select(x => new AvailableValueInfoContract(value: x.Id.ToString(), name: x.Name, shouldTranslateName: false)).ToList();
        }

        /// <summary>
        /// Status choices for landmark objects from the visible LandmarkObjectStatusEnum members.
        /// </summary>
        private List<AvailableValueInfoContract> GetLandmarkObjectStatuses()
        {
            return EnumHelper.GetVisibleEnumContractList<LandmarkObjectStatusEnum>().Select(x => new AvailableValueInfoContract(x.Value.ToString(), x.TranslationKey, shouldTranslateName: true)).ToList();
        }

        /// <summary>
        /// Title choices for contact persons from the visible LandmarkObjectContactTitleEnum
        /// members, labeled by translation key.
        /// </summary>
        private List<AvailableValueInfoContract> GetLandmarkObjectContactTitles()
        {
            return EnumHelper.GetVisibleEnumContractList<LandmarkObjectContactTitleEnum>().Select(x => new AvailableValueInfoContract(x.Value.ToString(), x.TranslationKey, shouldTranslateName: true)).ToList();
        }
    }
}
