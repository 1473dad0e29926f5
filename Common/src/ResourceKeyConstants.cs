using Common.Resources;

namespace Common
{
    /// <summary>
    /// Translation keys of the label resources, grouped by the screen area they belong to. Each value
    /// is the key itself, to be looked up through the localization provider.
    /// </summary>
    public static class ResourceKeyConstants
    {
        public static class Administration
        {
            public const string ActiveUsersView_DepartmentStationLabel = nameof(Resource.ActiveUsersView_DepartmentStationLabel);
            public const string ActiveUsersView_IISServerLabel = "ActiveUsersView_IISServerLabel";
            public const string ActiveUsersView_LastActivityDateLabel = nameof(Resource.ActiveUsersView_LastActivityDateLabel);
            public const string ActiveUsersView_MissionsLabel = nameof(Resource.ActiveUsersView_MissionsLabel);
            public const string AlarmKeywordFormView_ImportAsRegularMissionLabel = nameof(Resource.AlarmKeywordFormView_ImportAsRegularMissionLabel);
            public const string AlarmKeywordFormView_IsLifeInDangerLabel = nameof(Resource.AlarmKeywordFormView_IsLifeInDangerLabel);
            public const string AlarmKeywordFormView_KeywordLabel = nameof(Resource.AlarmKeywordFormView_KeywordLabel);
            public const string AlarmKeywordFormView_MissionTypeLabel = nameof(Resource.AlarmKeywordFormView_MissionTypeLabel);
            public const string AlarmKeywordFormView_NameLabel = nameof(Resource.AlarmKeywordFormView_NameLabel);
            public const string AlarmKeywordFormView_ShowInELSLabel = nameof(Resource.AlarmKeywordFormView_ShowInELSLabel);
            public const string LogisticImport_DangerousGoods = "LogisticImport_DangerousGoods";
            public const string LogisticsInventory_Stock = "LogisticsInventory_Stock";
            public const string LogisticsInventory_TargetStock = "LogisticsInventory_TargetStock";
            public const string LogisticsTable_Material = "LogisticsTable_Material";
            public const string LogisticsTable_Measure = "LogisticsTable_Measure";
            public const string Resource_Add_Channel = nameof(Resource.Resource_Add_Channel);
            public const string UsersTable_InitialsLabel = nameof(Resource.UsersTable_InitialsLabel);
            public const string UsersTable_NameLabel = nameof(Resource.UsersTable_NameLabel);
            public const string UsersTable_RolesLabel = nameof(Resource.UsersTable_RolesLabel);
            public const string UsersTable_UserTypeLabel = nameof(Resource.UsersTable_UserTypeLabel);
            public const string VictimPersonalData_BirthDateLabel = nameof(Resource.VictimPersonalData_BirthDateLabel);
        }

        public static class Entities
        {
            public const string CommunicationDevice_Description = nameof(Resource.CommunicationDevice_Description);
            public const string CommunicationDevice_MonitoringId = nameof(Resource.CommunicationDevice_MonitoringId);
            public const string CommunicationDevice_OPTA = nameof(Resource.CommunicationDevice_OPTA);
            public const string LandmarkObject_Abbreviation = nameof(Resource.LandmarkObject_Abbreviation);
            public const string LandmarkObject_City = nameof(Resource.LandmarkObject_City);
            public const string LandmarkObject_Contact_DepartmentName = nameof(Resource.LandmarkObject_Contact_DepartmentName);
            public const string LandmarkObject_Contact_EntryType_EmailBusiness = nameof(Resource.LandmarkObject_Contact_EntryType_EmailBusiness);
            public const string LandmarkObject_Contact_EntryType_EmailPrivate = nameof(Resource.LandmarkObject_Contact_EntryType_EmailPrivate);
            public const string LandmarkObject_Contact_EntryType_PhoneBusiness = nameof(Resource.LandmarkObject_Contact_EntryType_PhoneBusiness);
            public const string LandmarkObject_Contact_EntryType_PhonePrivate = nameof(Resource.LandmarkObject_Contact_EntryType_PhonePrivate);
            public const string LandmarkObject_Contact_FirstName = nameof(Resource.LandmarkObject_Contact_FirstName);
            public const string LandmarkObject_Contact_Function = nameof(Resource.LandmarkObject_Contact_Function);
            public const string LandmarkObject_Contact_LastName = nameof(Resource.LandmarkObject_Contact_LastName);
            public const string LandmarkObject_Contact_Notes = nameof(Resource.LandmarkObject_Contact_Notes);
            public const string LandmarkObject_Contact_Title = nameof(Resource.LandmarkObject_Contact_Title);
            public const string LandmarkObject_Email = nameof(Resource.LandmarkObject_Email);
            public const string LandmarkObject_Fax = nameof(Resource.LandmarkObject_Fax);
            public const string LandmarkObject_Name = nameof(Resource.LandmarkObject_Name);
            public const string LandmarkObject_ObjectId = nameof(Resource.LandmarkObject_ObjectId);
            public const string LandmarkObject_OperatingFileNumber = nameof(Resource.LandmarkObject_OperatingFileNumber);
            public const string LandmarkObject_Phone = nameof(Resource.LandmarkObject_Phone);
            public const string LandmarkObject_PostCode = nameof(Resource.LandmarkObject_PostCode);
            public const string LandmarkObject_Status = nameof(Resource.LandmarkObject_Status);
            public const string LandmarkObject_StreetAndStreetNumberOrPoi = nameof(Resource.LandmarkObject_StreetAndStreetNumberOrPoi);
            public const string LandmarkObject_Type = nameof(Resource.LandmarkObject_Type);
            public const string MapSymbolWidget_MapLatitude = nameof(Resource.MapSymbolWidget_MapLatitude);
            public const string MapSymbolWidget_MapLongitude = nameof(Resource.MapSymbolWidget_MapLongitude);
            public const string MessageAbbreviation_Abbreviation = "MessageAbbreviation_Abbreviation";
            public const string MessageAbbreviation_Description = "MessageAbbreviation_Description";
            public const string MessageAbbreviation_Name = "MessageAbbreviation_Name";
            public const string Personnel_FirstNameLabel = nameof(Resource.Personnel_FirstNameLabel);
            public const string Personnel_LastNameLabel = nameof(Resource.Personnel_LastNameLabel);
            public const string Personnel_ResourceTypeLabel = nameof(Resource.Personnel_ResourceTypeLabel);
            public const string Personnel_ScbaLabel = nameof(Resource.Personnel_ScbaLabel);
            public const string Personnel_ServiceTypeLabel = nameof(Resource.Personnel_ServiceTypeLabel);
            public const string RadioChannel_Description = nameof(Resource.RadioChannel_Description);
            public const string RadioChannel_Explanation = nameof(Resource.RadioChannel_Explanation);
            public const string RadioChannel_GroupName = nameof(Resource.RadioChannel_GroupName);
            public const string RadioChannel_Name = nameof(Resource.RadioChannel_Name);
            public const string RadioChannel_Type = nameof(Resource.RadioChannel_Type);
            public const string Report_IsDefault = nameof(Resource.Report_IsDefault);
            public const string Report_LayoutData = nameof(Resource.Report_LayoutData);
            public const string Report_MainReport = nameof(Resource.Report_MainReport);
            public const string Report_Name = nameof(Resource.Report_Name);
            public const string ResourceDevice_MonitoringId = nameof(Resource.ResourceDevice_MonitoringId);
            public const string ResourceDevice_OPTA = nameof(Resource.ResourceDevice_OPTA);
            public const string ResourceType_DescriptionLabel = nameof(Resource.ResourceType_DescriptionLabel);
            public const string ResourceType_RequiredGroupLeaderCountLabel = nameof(Resource.ResourceType_RequiredGroupLeaderCountLabel);
            public const string ResourceType_RequiredResourceLeaderCountLabel = nameof(Resource.ResourceType_RequiredResourceLeaderCountLabel);
            public const string ResourceType_RequiredStaffCountLabel = nameof(Resource.ResourceType_RequiredStaffCountLabel);
            public const string ResourceType_ServiceTypeLabel = nameof(Resource.ResourceType_ServiceTypeLabel);
            public const string ResourceType_TypeLabel = nameof(Resource.ResourceType_TypeLabel);
            public const string ResourceType_TypeSymbol = nameof(Resource.ResourceType_TypeSymbol);
            public const string Resource_Abbreviation = nameof(Resource.Resource_Abbreviation);
            public const string Resource_DepartmentStation = nameof(Resource.Resource_DepartmentStation);
            public const string Resource_Doctor = nameof(Resource.Resource_Doctor);
            public const string Resource_Email = nameof(Resource.Resource_Email);
            public const string Resource_ExternalId = nameof(Resource.Resource_ExternalId);
            public const string Resource_Information = nameof(Resource.Resource_Information);
            public const string Resource_IsActive = nameof(Resource.Resource_IsActive);
            public const string Resource_IsExternal = nameof(Resource.Resource_IsExternal);
            public const string Resource_IsOwnResource = nameof(Resource.Resource_IsOwnResource);
            public const string Resource_LicensePlate = nameof(Resource.Resource_LicensePlate);
            public const string Resource_MedicalTransport = nameof(Resource.Resource_MedicalTransport);
            public const string Resource_Mobile = nameof(Resource.Resource_Mobile);
            public const string Resource_Name = nameof(Resource.Resource_Name);
            public const string Resource_Phone = nameof(Resource.Resource_Phone);
            public const string Resource_RadioCall = nameof(Resource.Resource_RadioCall);
            public const string Resource_RequiredGroupLeaderCount = nameof(Resource.Resource_RequiredGroupLeaderCount);
            public const string Resource_RequiredResourceLeaderCount = nameof(Resource.Resource_RequiredResourceLeaderCount);
            public const string Resource_RequiredStaffCount = nameof(Resource.Resource_RequiredStaffCount);
            public const string Resource_ResourceType = nameof(Resource.Resource_ResourceType);
            public const string Resource_ServiceType = nameof(Resource.Resource_ServiceType);
            public const string Resource_Station = nameof(Resource.Resource_Station);
            public const string Resource_TelemetryId = nameof(Resource.Resource_TelemetryId);
            public const string Resources_SCBA = nameof(Resource.Resources_SCBA);
            public const string Victims_ContactPerson = nameof(Resource.Victims_ContactPerson);
            public const string Victims_Destination = nameof(Resource.Victims_Destination);
            public const string Victims_MedicalCardNumber = nameof(Resource.Victims_MedicalCardNumber);
            public const string Victims_Name = nameof(Resource.Victims_Name);
            public const string Victims_Notes = nameof(Resource.Victims_Notes);
            public const string Victims_Prefix = nameof(Resource.Victims_Prefix);
            public const string Victims_Surname = nameof(Resource.Victims_Surname);
            public const string Victims_VictimNumber = nameof(Resource.Victims_VictimNumber);
        }

        public static class EnumStrings
        {
            public const string VictimFieldEnum_TriageEnum = nameof(Resource.VictimFieldEnum_TriageEnum);
            public const string Victims_Gender = nameof(Resource.Victims_Gender);
        }
    }
}
