namespace Common.Resources {
    
    
    public partial class Resource {
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to retrieve stream.
        /// </summary>
        public static string GetBranemexLiveStreamToken_Error {
            get {
                return ResourceManager.GetString("GetBranemexLiveStreamToken_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string GISServers_Connection_Status {
            get {
                return ResourceManager.GetString("GISServers_Connection_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string Grid_Filter_All {
            get {
                return ResourceManager.GetString("Grid_Filter_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort alphabetically ascending.
        /// </summary>
        public static string Grid_SortAlphabetically {
            get {
                return ResourceManager.GetString("Grid_SortAlphabetically", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort alphabetically descending.
        /// </summary>
        public static string Grid_SortAlphabeticallyDescending {
            get {
                return ResourceManager.GetString("Grid_SortAlphabeticallyDescending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort by modified Date.
        /// </summary>
        public static string Grid_SortByDate {
            get {
                return ResourceManager.GetString("Grid_SortByDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort by modified Date ascending.
        /// </summary>
        public static string Grid_SortByDateAscending {
            get {
                return ResourceManager.GetString("Grid_SortByDateAscending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort by modified Date descending.
        /// </summary>
        public static string Grid_SortByDateDescending {
            get {
                return ResourceManager.GetString("Grid_SortByDateDescending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The person {0} could not be added because he/she has already been added as a vehicle or resource for this mission or incident..
        /// </summary>
        public static string GroupMember_ExistsAlready {
            get {
                return ResourceManager.GetString("GroupMember_ExistsAlready", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Already exists.
        /// </summary>
        public static string GroupMember_ExistsAlready_DialogTitle {
            get {
                return ResourceManager.GetString("GroupMember_ExistsAlready_DialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The person {0} could not be added because has already been added as a member of another group..
        /// </summary>
        public static string GroupMember_ExistsAlreadyAsGroupMember {
            get {
                return ResourceManager.GetString("GroupMember_ExistsAlreadyAsGroupMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abb.
        /// </summary>
        public static string Hospitals_Abbreviation {
            get {
                return ResourceManager.GetString("Hospitals_Abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        public static string Hospitals_Address {
            get {
                return ResourceManager.GetString("Hospitals_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The hospital is already used by an existing mission and therefore cannot be deleted.
        ///Please get in touch with your system administrator, to deactivate the hospital..
        /// </summary>
        public static string Hospitals_CannotRemove_DueToUseInMission {
            get {
                return ResourceManager.GetString("Hospitals_CannotRemove_DueToUseInMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free Capacities.
        /// </summary>
        public static string Hospitals_Capacity {
            get {
                return ResourceManager.GetString("Hospitals_Capacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 1.
        /// </summary>
        public static string Hospitals_CapacityFirstLevel {
            get {
                return ResourceManager.GetString("Hospitals_CapacityFirstLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Involved.
        /// </summary>
        public static string Hospitals_CapacityInvolvedLevel {
            get {
                return ResourceManager.GetString("Hospitals_CapacityInvolvedLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 2.
        /// </summary>
        public static string Hospitals_CapacitySecondLevel {
            get {
                return ResourceManager.GetString("Hospitals_CapacitySecondLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 3.
        /// </summary>
        public static string Hospitals_CapacityThirdLevel {
            get {
                return ResourceManager.GetString("Hospitals_CapacityThirdLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City.
        /// </summary>
        public static string Hospitals_City {
            get {
                return ResourceManager.GetString("Hospitals_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string Hospitals_Email {
            get {
                return ResourceManager.GetString("Hospitals_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Hospitals_Name {
            get {
                return ResourceManager.GetString("Hospitals_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone.
        /// </summary>
        public static string Hospitals_Phone {
            get {
                return ResourceManager.GetString("Hospitals_Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post Code.
        /// </summary>
        public static string Hospitals_PostCode {
            get {
                return ResourceManager.GetString("Hospitals_PostCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Street.
        /// </summary>
        public static string Hospitals_Street {
            get {
                return ResourceManager.GetString("Hospitals_Street", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Street No.
        /// </summary>
        public static string Hospitals_StreetNo {
            get {
                return ResourceManager.GetString("Hospitals_StreetNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Std.
        /// </summary>
        public static string Hours_Abbreviation {
            get {
                return ResourceManager.GetString("Hours_Abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ArcGIS.
        /// </summary>
        public static string HydrantsLayerTypeEnum_ArcGIS {
            get {
                return ResourceManager.GetString("HydrantsLayerTypeEnum_ArcGIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string HydrantsLayerTypeEnum_File {
            get {
                return ResourceManager.GetString("HydrantsLayerTypeEnum_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Available.
        /// </summary>
        public static string HydrantsLayerTypeEnum_None {
            get {
                return ResourceManager.GetString("HydrantsLayerTypeEnum_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OpenFireMap.
        /// </summary>
        public static string HydrantsLayerTypeEnum_OpenFireMap {
            get {
                return ResourceManager.GetString("HydrantsLayerTypeEnum_OpenFireMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Url.
        /// </summary>
        public static string HydrantsLayerTypeEnum_Url {
            get {
                return ResourceManager.GetString("HydrantsLayerTypeEnum_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No unique resource id could be found using the name, service name and service type: '{0}', with '{1}' and '{2}'.
        /// </summary>
        public static string Import_CouldNotFindResourceTypeByNameAndServiceType {
            get {
                return ResourceManager.GetString("Import_CouldNotFindResourceTypeByNameAndServiceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite unmapped required fields.
        /// </summary>
        public static string Import_Overwrite_Unmapped_Required_Fields {
            get {
                return ResourceManager.GetString("Import_Overwrite_Unmapped_Required_Fields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find a group leader definition..
        /// </summary>
        public static string Import_ResourceGroup_GroupLeaderNotDefined {
            get {
                return ResourceManager.GetString("Import_ResourceGroup_GroupLeaderNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find any members definition..
        /// </summary>
        public static string Import_ResourceGroup_InputMembersNotDefined {
            get {
                return ResourceManager.GetString("Import_ResourceGroup_InputMembersNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find a matching group leader.
        /// </summary>
        public static string Import_ResourceGroup_MatchingLeaderNotFound {
            get {
                return ResourceManager.GetString("Import_ResourceGroup_MatchingLeaderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find any matching resource members.
        /// </summary>
        public static string Import_ResourceGroup_MatchingResourceMembersNotFound {
            get {
                return ResourceManager.GetString("Import_ResourceGroup_MatchingResourceMembersNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No resource type defined..
        /// </summary>
        public static string Import_ResourceNoResourceTypeDefined {
            get {
                return ResourceManager.GetString("Import_ResourceNoResourceTypeDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Added.
        /// </summary>
        public static string ImportForm_Added {
            get {
                return ResourceManager.GetString("ImportForm_Added", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string ImportForm_Error {
            get {
                return ResourceManager.GetString("ImportForm_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string ImportForm_Failed {
            get {
                return ResourceManager.GetString("ImportForm_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import process started....
        /// </summary>
        public static string ImportForm_ImportStarted {
            get {
                return ResourceManager.GetString("ImportForm_ImportStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items.
        /// </summary>
        public static string ImportForm_Items {
            get {
                return ResourceManager.GetString("ImportForm_Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite existing.
        /// </summary>
        public static string ImportForm_OverwriteExistingLabel {
            get {
                return ResourceManager.GetString("ImportForm_OverwriteExistingLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped.
        /// </summary>
        public static string ImportForm_Skipped {
            get {
                return ResourceManager.GetString("ImportForm_Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success.
        /// </summary>
        public static string ImportForm_Success {
            get {
                return ResourceManager.GetString("ImportForm_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updated.
        /// </summary>
        public static string ImportForm_Updated {
            get {
                return ResourceManager.GetString("ImportForm_Updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Cxdf.
        /// </summary>
        public static string ImportFormTopMenu_ImportCxdf {
            get {
                return ResourceManager.GetString("ImportFormTopMenu_ImportCxdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Symbols.
        /// </summary>
        public static string ImportFormTopMenu_ImportSymbols {
            get {
                return ResourceManager.GetString("ImportFormTopMenu_ImportSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string InfoDialog_Close {
            get {
                return ResourceManager.GetString("InfoDialog_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinates: {0} : {1}.
        /// </summary>
        public static string InfoMapDialog_CoordsLabel {
            get {
                return ResourceManager.GetString("InfoMapDialog_CoordsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last updated: {0}.
        /// </summary>
        public static string InfoMapDialog_LastUpdated {
            get {
                return ResourceManager.GetString("InfoMapDialog_LastUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Map details.
        /// </summary>
        public static string InfoMapDialog_Title {
            get {
                return ResourceManager.GetString("InfoMapDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initial Data.
        /// </summary>
        public static string InitialData_Title {
            get {
                return ResourceManager.GetString("InitialData_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command x File.
        /// </summary>
        public static string InitialDataType_CommandXFile {
            get {
                return ResourceManager.GetString("InitialDataType_CommandXFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default data level A/B.
        /// </summary>
        public static string InitialDataType_DefaultDataLevelAB {
            get {
                return ResourceManager.GetString("InitialDataType_DefaultDataLevelAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default data level C/D.
        /// </summary>
        public static string InitialDataType_DefaultDataLevelCD {
            get {
                return ResourceManager.GetString("InitialDataType_DefaultDataLevelCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data.
        /// </summary>
        public static string InitialDataType_NoData {
            get {
                return ResourceManager.GetString("InitialDataType_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple data.
        /// </summary>
        public static string InitialDataType_SimpleData {
            get {
                return ResourceManager.GetString("InitialDataType_SimpleData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the initial data type .
        /// </summary>
        public static string InitialDataTypeWindow_Label {
            get {
                return ResourceManager.GetString("InitialDataTypeWindow_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resources.
        /// </summary>
        public static string InventoryFilter_Header {
            get {
                return ResourceManager.GetString("InventoryFilter_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Background color.
        /// </summary>
        public static string LabelingStyleOptions_Background {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_Background", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string LabelingStyleOptions_Default {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font type.
        /// </summary>
        public static string LabelingStyleOptions_Font {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_Font", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Black {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Black", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blue.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Blue {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Blue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatically.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Default {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Green.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Green {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Green", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orange.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Orange {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Orange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pink.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Pink {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Pink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Red {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Red", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to White.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_White {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_White", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yellow.
        /// </summary>
        public static string LabelingStyleOptions_FontColor_Yellow {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontColor_Yellow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Small.
        /// </summary>
        public static string LabelingStyleOptions_FontSize_Default {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_FontSize_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font color.
        /// </summary>
        public static string LabelingStyleOptions_Foreground {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_Foreground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Map label.
        /// </summary>
        public static string LabelingStyleOptions_LabelFontItem {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_LabelFontItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text size.
        /// </summary>
        public static string LabelingStyleOptions_Size {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transparency.
        /// </summary>
        public static string LabelingStyleOptions_Transparency {
            get {
                return ResourceManager.GetString("LabelingStyleOptions_Transparency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abbreviation.
        /// </summary>
        public static string LandmarkObject_Abbreviation {
            get {
                return ResourceManager.GetString("LandmarkObject_Abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string LandmarkObject_AddButton {
            get {
                return ResourceManager.GetString("LandmarkObject_AddButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        public static string LandmarkObject_Address {
            get {
                return ResourceManager.GetString("LandmarkObject_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City.
        /// </summary>
        public static string LandmarkObject_City {
            get {
                return ResourceManager.GetString("LandmarkObject_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add first contact.
        /// </summary>
        public static string LandmarkObject_Contact_AddFirstContact {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_AddFirstContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contacts.
        /// </summary>
        public static string LandmarkObject_Contact_Contacts {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Contacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact Type.
        /// </summary>
        public static string LandmarkObject_Contact_ContactType {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_ContactType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure to delete\n'{0}' ?.
        /// </summary>
        public static string LandmarkObject_Contact_DeleteConfirm {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_DeleteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation of deletion.
        /// </summary>
        public static string LandmarkObject_Contact_DeleteConfirmTitle {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_DeleteConfirmTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Department Name.
        /// </summary>
        public static string LandmarkObject_Contact_DepartmentName {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_DepartmentName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Business Email.
        /// </summary>
        public static string LandmarkObject_Contact_EntryType_EmailBusiness {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_EntryType_EmailBusiness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Private Email.
        /// </summary>
        public static string LandmarkObject_Contact_EntryType_EmailPrivate {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_EntryType_EmailPrivate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Business Phone.
        /// </summary>
        public static string LandmarkObject_Contact_EntryType_PhoneBusiness {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_EntryType_PhoneBusiness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Private Phone.
        /// </summary>
        public static string LandmarkObject_Contact_EntryType_PhonePrivate {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_EntryType_PhonePrivate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Name.
        /// </summary>
        public static string LandmarkObject_Contact_FirstName {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_FirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Function.
        /// </summary>
        public static string LandmarkObject_Contact_Function {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Function.
        /// </summary>
        public static string LandmarkObject_Contact_Grid_Function {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Grid_Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string LandmarkObject_Contact_Image {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string LandmarkObject_Contact_LastName {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No contacts.
        /// </summary>
        public static string LandmarkObject_Contact_NoContacts {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_NoContacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_Contact_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal Data.
        /// </summary>
        public static string LandmarkObject_Contact_PersonalData {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_PersonalData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string LandmarkObject_Contact_Title {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Miscellaneous.
        /// </summary>
        public static string LandmarkObject_Contact_Title_Miscellaneous {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Title_Miscellaneous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mr.
        /// </summary>
        public static string LandmarkObject_Contact_Title_Mr {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Title_Mr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mrs.
        /// </summary>
        public static string LandmarkObject_Contact_Title_Mrs {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Title_Mrs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Department.
        /// </summary>
        public static string LandmarkObject_Contact_Type_Department {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Type_Department", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Person.
        /// </summary>
        public static string LandmarkObject_Contact_Type_Person {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_Type_Person", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bus..
        /// </summary>
        public static string LandmarkObject_Contact_TypeShortForm_Business {
            get {
                return ResourceManager.GetString("LandmarkObject_Contact_TypeShortForm_Business", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contacts.
        /// </summary>
        public static string LandmarkObject_Contacts {
            get {
                return ResourceManager.GetString("LandmarkObject_Contacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure to delete\n'{0}' ?.
        /// </summary>
        public static string LandmarkObject_DeleteConfirm {
            get {
                return ResourceManager.GetString("LandmarkObject_DeleteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation of deletion.
        /// </summary>
        public static string LandmarkObject_DeleteConfirmTitle {
            get {
                return ResourceManager.GetString("LandmarkObject_DeleteConfirmTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure to delete\n'{0}' ?.
        /// </summary>
        public static string LandmarkObject_Document_DeleteConfirm {
            get {
                return ResourceManager.GetString("LandmarkObject_Document_DeleteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation of deletion .
        /// </summary>
        public static string LandmarkObject_Document_DeleteConfirmTitle_ {
            get {
                return ResourceManager.GetString("LandmarkObject_Document_DeleteConfirmTitle ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string LandmarkObject_Email {
            get {
                return ResourceManager.GetString("LandmarkObject_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax.
        /// </summary>
        public static string LandmarkObject_Fax {
            get {
                return ResourceManager.GetString("LandmarkObject_Fax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Area.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Area {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Area", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floors.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Area_Floors {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Area_Floors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch Area.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Area_WatchArea {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Area_WatchArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrival.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Arrival {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Arrival", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1. Platoon.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Arrival_Platoon1 {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Arrival_Platoon1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2. Platoon.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Arrival_Platoon2 {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Arrival_Platoon2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N. F..
        /// </summary>
        public static string LandmarkObject_FireDepartment_Arrival_Rescue {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Arrival_Rescue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dry Riser.
        /// </summary>
        public static string LandmarkObject_FireDepartment_DryRiser {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_DryRiser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feed.
        /// </summary>
        public static string LandmarkObject_FireDepartment_DryRiser_Feed {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_DryRiser_Feed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_DryRiser_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_DryRiser_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_DryRiser_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_DryRiser_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Withdrawal.
        /// </summary>
        public static string LandmarkObject_FireDepartment_DryRiser_Withdrawal {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_DryRiser_Withdrawal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Exit {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Exit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Professional Fire Department.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Exit_ProfessionalFireDepartment {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Exit_ProfessionalFireDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volunteer Fire Department.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Exit_VolunteerFireDepartment {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Exit_VolunteerFireDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FACP.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Facp {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Facp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAP.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Facp_Fap {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Facp_Fap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FDIOS.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Facp_Fdios {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Facp_Fdios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Facp_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Facp_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Facp_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Facp_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Facp_Number {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Facp_Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Facp_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Facp_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FDKD.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Fdkd {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Fdkd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Fdkd_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Fdkd_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Fdkd_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Fdkd_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Fdkd_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Fdkd_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to other.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Other {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Other_Header {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Other_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Other_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Other_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Other_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Other_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Release Element.
        /// </summary>
        public static string LandmarkObject_FireDepartment_ReleaseElement {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_ReleaseElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_ReleaseElement_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_ReleaseElement_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_FireDepartment_ReleaseElement_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_ReleaseElement_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_ReleaseElement_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_ReleaseElement_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SHEV.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Shevs {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Shevs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Shevs_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Shevs_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Shevs_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Shevs_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Shevs_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Shevs_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sprinkler.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Sprinkler {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Sprinkler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Sprinkler_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Sprinkler_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Sprinkler_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Sprinkler_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPZ.
        /// </summary>
        public static string LandmarkObject_FireDepartment_Sprinkler_Spz {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_Sprinkler_Spz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Withdrawal.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WaterWithdrawal {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WaterWithdrawal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extinguishing Water Cistern.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WaterWithdrawal_ExtinguishingWaterCistern {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WaterWithdrawal_ExtinguishingWaterCistern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WaterWithdrawal_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WaterWithdrawal_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Public Fire Water Supply.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WaterWithdrawal_PublicFireWaterSupply {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WaterWithdrawal_PublicFireWaterSupply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WaterWithdrawal_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WaterWithdrawal_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wet Riser.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WetRiser {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WetRiser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WetRiser_NotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WetRiser_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WetRiser_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WetRiser_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wall hydrant with pipe connection.
        /// </summary>
        public static string LandmarkObject_FireDepartment_WetRiser_WallHydrantTypeF {
            get {
                return ResourceManager.GetString("LandmarkObject_FireDepartment_WetRiser_WallHydrantTypeF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hazard.
        /// </summary>
        public static string LandmarkObject_Hazard {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Power Supply.
        /// </summary>
        public static string LandmarkObject_Hazard_AuxiliaryPower {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_AuxiliaryPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_Hazard_AuxiliaryPower_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_AuxiliaryPower_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PV Plant.
        /// </summary>
        public static string LandmarkObject_Hazard_AuxiliaryPower_PvPlant {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_AuxiliaryPower_PvPlant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See object plan.
        /// </summary>
        public static string LandmarkObject_Hazard_AuxiliaryPower_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_AuxiliaryPower_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to District Heating.
        /// </summary>
        public static string LandmarkObject_Hazard_DistrictHeating {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_DistrictHeating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electricity.
        /// </summary>
        public static string LandmarkObject_Hazard_Electricity {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Electricity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string LandmarkObject_Hazard_Electricity_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Electricity_Notes", resourceCulture);
            }
        }
    }
}
