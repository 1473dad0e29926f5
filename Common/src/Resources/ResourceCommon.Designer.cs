namespace Common.Resources {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Nachschlagen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Resource {

        public static string LandmarkObject_Hazard_Electricity_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Electricity_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_EnergySupply ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_EnergySupply {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_EnergySupply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Gas ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Gas {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Gas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Gas_Notes ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Gas_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Gas_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Gas_SeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Gas_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Gas_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Heating ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Heating {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Heating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Heating_Notes ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Heating_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Heating_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Heating_SeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Heating_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Heating_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Notes ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Oil ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Oil {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Oil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Oil_Notes ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Oil_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Oil_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Oil_SeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Oil_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Oil_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_SeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_SpecialHazards ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_SpecialHazards {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_SpecialHazards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_SpecialHazards_GeneralHazardSymbol ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_SpecialHazards_GeneralHazardSymbol {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_SpecialHazards_GeneralHazardSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_SpecialHazards_NotPresent ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_SpecialHazards_NotPresent {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_SpecialHazards_NotPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Water ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Water {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Water", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Water_Notes ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Water_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Water_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazard_Water_SeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazard_Water_SeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazard_Water_SeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Hazards ähnelt.
        /// </summary>
        public static string LandmarkObject_Hazards {
            get {
                return ResourceManager.GetString("LandmarkObject_Hazards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Image ähnelt.
        /// </summary>
        public static string LandmarkObject_Image {
            get {
                return ResourceManager.GetString("LandmarkObject_Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Localization ähnelt.
        /// </summary>
        public static string LandmarkObject_Localization {
            get {
                return ResourceManager.GetString("LandmarkObject_Localization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die MainCategory ähnelt.
        /// </summary>
        public static string LandmarkObject_MainCategory {
            get {
                return ResourceManager.GetString("LandmarkObject_MainCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string LandmarkObject_Name {
            get {
                return ResourceManager.GetString("LandmarkObject_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die NewObject ähnelt.
        /// </summary>
        public static string LandmarkObject_NewObject {
            get {
                return ResourceManager.GetString("LandmarkObject_NewObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Notes ähnelt.
        /// </summary>
        public static string LandmarkObject_Notes {
            get {
                return ResourceManager.GetString("LandmarkObject_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Object ähnelt.
        /// </summary>
        public static string LandmarkObject_Object {
            get {
                return ResourceManager.GetString("LandmarkObject_Object", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ObjectId ähnelt.
        /// </summary>
        public static string LandmarkObject_ObjectId {
            get {
                return ResourceManager.GetString("LandmarkObject_ObjectId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die OperatingFileNumber ähnelt.
        /// </summary>
        public static string LandmarkObject_OperatingFileNumber {
            get {
                return ResourceManager.GetString("LandmarkObject_OperatingFileNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Phone ähnelt.
        /// </summary>
        public static string LandmarkObject_Phone {
            get {
                return ResourceManager.GetString("LandmarkObject_Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die PostCode ähnelt.
        /// </summary>
        public static string LandmarkObject_PostCode {
            get {
                return ResourceManager.GetString("LandmarkObject_PostCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die PredefinedTask_Add_Title ähnelt.
        /// </summary>
        public static string LandmarkObject_PredefinedTask_Add_Title {
            get {
                return ResourceManager.GetString("LandmarkObject_PredefinedTask_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die PredefinedTask_Edit_Title ähnelt.
        /// </summary>
        public static string LandmarkObject_PredefinedTask_Edit_Title {
            get {
                return ResourceManager.GetString("LandmarkObject_PredefinedTask_Edit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die PredefinedTask_Text ähnelt.
        /// </summary>
        public static string LandmarkObject_PredefinedTask_Text {
            get {
                return ResourceManager.GetString("LandmarkObject_PredefinedTask_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SortByPostCode ähnelt.
        /// </summary>
        public static string LandmarkObject_SortByPostCode {
            get {
                return ResourceManager.GetString("LandmarkObject_SortByPostCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SortByPostCodeDescending ähnelt.
        /// </summary>
        public static string LandmarkObject_SortByPostCodeDescending {
            get {
                return ResourceManager.GetString("LandmarkObject_SortByPostCodeDescending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die State ähnelt.
        /// </summary>
        public static string LandmarkObject_State {
            get {
                return ResourceManager.GetString("LandmarkObject_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string LandmarkObject_Status {
            get {
                return ResourceManager.GetString("LandmarkObject_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Street ähnelt.
        /// </summary>
        public static string LandmarkObject_Street {
            get {
                return ResourceManager.GetString("LandmarkObject_Street", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die StreetAndStreetNumberOrPoi ähnelt.
        /// </summary>
        public static string LandmarkObject_StreetAndStreetNumberOrPoi {
            get {
                return ResourceManager.GetString("LandmarkObject_StreetAndStreetNumberOrPoi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die StreetHouseNumber ähnelt.
        /// </summary>
        public static string LandmarkObject_StreetHouseNumber {
            get {
                return ResourceManager.GetString("LandmarkObject_StreetHouseNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die StreetNumber ähnelt.
        /// </summary>
        public static string LandmarkObject_StreetNumber {
            get {
                return ResourceManager.GetString("LandmarkObject_StreetNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SubCategory ähnelt.
        /// </summary>
        public static string LandmarkObject_SubCategory {
            get {
                return ResourceManager.GetString("LandmarkObject_SubCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Symbol ähnelt.
        /// </summary>
        public static string LandmarkObject_Symbol {
            get {
                return ResourceManager.GetString("LandmarkObject_Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SymbolId ähnelt.
        /// </summary>
        public static string LandmarkObject_SymbolId {
            get {
                return ResourceManager.GetString("LandmarkObject_SymbolId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SymbolsCategory ähnelt.
        /// </summary>
        public static string LandmarkObject_SymbolsCategory {
            get {
                return ResourceManager.GetString("LandmarkObject_SymbolsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die TopMenu_Done ähnelt.
        /// </summary>
        public static string LandmarkObject_TopMenu_Done {
            get {
                return ResourceManager.GetString("LandmarkObject_TopMenu_Done", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Type ähnelt.
        /// </summary>
        public static string LandmarkObject_Type {
            get {
                return ResourceManager.GetString("LandmarkObject_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die UpdateDate ähnelt.
        /// </summary>
        public static string LandmarkObject_UpdateDate {
            get {
                return ResourceManager.GetString("LandmarkObject_UpdateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Water_FreshWater ähnelt.
        /// </summary>
        public static string LandmarkObject_Water_FreshWater {
            get {
                return ResourceManager.GetString("LandmarkObject_Water_FreshWater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WrongAddressValidation ähnelt.
        /// </summary>
        public static string LandmarkObject_WrongAddressValidation {
            get {
                return ResourceManager.GetString("LandmarkObject_WrongAddressValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ZipCodeCity ähnelt.
        /// </summary>
        public static string LandmarkObject_ZipCodeCity {
            get {
                return ResourceManager.GetString("LandmarkObject_ZipCodeCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ContactEntryType ähnelt.
        /// </summary>
        public static string LandmarkObjectContactEntryFieldEnum_ContactEntryType {
            get {
                return ResourceManager.GetString("LandmarkObjectContactEntryFieldEnum_ContactEntryType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die EntryValue ähnelt.
        /// </summary>
        public static string LandmarkObjectContactEntryFieldEnum_EntryValue {
            get {
                return ResourceManager.GetString("LandmarkObjectContactEntryFieldEnum_EntryValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ContactType ähnelt.
        /// </summary>
        public static string LandmarkObjectContactFieldEnum_ContactType {
            get {
                return ResourceManager.GetString("LandmarkObjectContactFieldEnum_ContactType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FirstName ähnelt.
        /// </summary>
        public static string LandmarkObjectContactFieldEnum_FirstName {
            get {
                return ResourceManager.GetString("LandmarkObjectContactFieldEnum_FirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Function ähnelt.
        /// </summary>
        public static string LandmarkObjectContactFieldEnum_Function {
            get {
                return ResourceManager.GetString("LandmarkObjectContactFieldEnum_Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die LastName ähnelt.
        /// </summary>
        public static string LandmarkObjectContactFieldEnum_LastName {
            get {
                return ResourceManager.GetString("LandmarkObjectContactFieldEnum_LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string LandmarkObjectContactFieldEnum_Name {
            get {
                return ResourceManager.GetString("LandmarkObjectContactFieldEnum_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Notes ähnelt.
        /// </summary>
        public static string LandmarkObjectContactFieldEnum_Notes {
            get {
                return ResourceManager.GetString("LandmarkObjectContactFieldEnum_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Title ähnelt.
        /// </summary>
        public static string LandmarkObjectContactFieldEnum_Title {
            get {
                return ResourceManager.GetString("LandmarkObjectContactFieldEnum_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Contact ähnelt.
        /// </summary>
        public static string LandmarkObjectContactIncidentPersonFieldEnum_Contact {
            get {
                return ResourceManager.GetString("LandmarkObjectContactIncidentPersonFieldEnum_Contact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die PreventiveFP ähnelt.
        /// </summary>
        public static string LandmarkObjectContactIncidentPersonFieldEnum_PreventiveFP {
            get {
                return ResourceManager.GetString("LandmarkObjectContactIncidentPersonFieldEnum_PreventiveFP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Titel ähnelt.
        /// </summary>
        public static string LandmarkObjectDocument_AddFileDialogTitle {
            get {
                return ResourceManager.GetString("LandmarkObjectDocument_AddFileDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Titel ähnelt.
        /// </summary>
        public static string LandmarkObjectDocument_EditFileDialogTitle {
            get {
                return ResourceManager.GetString("LandmarkObjectDocument_EditFileDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die File ähnelt.
        /// </summary>
        public static string LandmarkObjectDocument_File {
            get {
                return ResourceManager.GetString("LandmarkObjectDocument_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die MapAccess ähnelt.
        /// </summary>
        public static string LandmarkObjectDocument_MapAccess {
            get {
                return ResourceManager.GetString("LandmarkObjectDocument_MapAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string LandmarkObjectDocument_Name {
            get {
                return ResourceManager.GetString("LandmarkObjectDocument_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Type ähnelt.
        /// </summary>
        public static string LandmarkObjectDocument_Type {
            get {
                return ResourceManager.GetString("LandmarkObjectDocument_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DocumentArchiveFileId ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentFieldEnum_DocumentArchiveFileId {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentFieldEnum_DocumentArchiveFileId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Extension ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentFieldEnum_Extension {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentFieldEnum_Extension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die HasMapAccess ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentFieldEnum_HasMapAccess {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentFieldEnum_HasMapAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die LandmarkObjectDocumentTypeId ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentFieldEnum_LandmarkObjectDocumentTypeId {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentFieldEnum_LandmarkObjectDocumentTypeId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentFieldEnum_Name {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentFieldEnum_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die NameAlreadyExistsInfo ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentType_NameAlreadyExistsInfo {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentType_NameAlreadyExistsInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die NameLabel ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentType_NameLabel {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentType_NameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Add_Title ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentTypeDialog_Add_Title {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentTypeDialog_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Edit_Title ähnelt.
        /// </summary>
        public static string LandmarkObjectDocumentTypeDialog_Edit_Title {
            get {
                return ResourceManager.GetString("LandmarkObjectDocumentTypeDialog_Edit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Details ähnelt.
        /// </summary>
        public static string LandmarkObjectEquipment_Details {
            get {
                return ResourceManager.GetString("LandmarkObjectEquipment_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die RemoveConfirmationText ähnelt.
        /// </summary>
        public static string LandmarkObjectEquipment_RemoveConfirmationText {
            get {
                return ResourceManager.GetString("LandmarkObjectEquipment_RemoveConfirmationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Supplied ähnelt.
        /// </summary>
        public static string LandmarkObjectEquipment_Supplied {
            get {
                return ResourceManager.GetString("LandmarkObjectEquipment_Supplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SuppliedAfter ähnelt.
        /// </summary>
        public static string LandmarkObjectEquipmentHistory_SuppliedAfter {
            get {
                return ResourceManager.GetString("LandmarkObjectEquipmentHistory_SuppliedAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SuppliedBefore ähnelt.
        /// </summary>
        public static string LandmarkObjectEquipmentHistory_SuppliedBefore {
            get {
                return ResourceManager.GetString("LandmarkObjectEquipmentHistory_SuppliedBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SuppliedNote ähnelt.
        /// </summary>
        public static string LandmarkObjectEquipmentHistory_SuppliedNote {
            get {
                return ResourceManager.GetString("LandmarkObjectEquipmentHistory_SuppliedNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SupplyChange ähnelt.
        /// </summary>
        public static string LandmarkObjectEquipmentHistory_SupplyChange {
            get {
                return ResourceManager.GetString("LandmarkObjectEquipmentHistory_SupplyChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Abbreviation ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Abbreviation {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die City ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_City {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DocumentArchiveFileCategory ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_DocumentArchiveFileCategory {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_DocumentArchiveFileCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DocumentArchiveFileId ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_DocumentArchiveFileId {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_DocumentArchiveFileId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Email ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Email {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ExternalId ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_ExternalId {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_ExternalId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Fax ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Fax {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Fax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die LandmarkObjectTypeId ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_LandmarkObjectTypeId {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_LandmarkObjectTypeId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die MapAddress ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_MapAddress {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_MapAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die MapLatitude ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_MapLatitude {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_MapLatitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die MapLongitude ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_MapLongitude {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_MapLongitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Name {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Notes ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Notes {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ObjectId ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_ObjectId {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_ObjectId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die OperatingFileNumber ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_OperatingFileNumber {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_OperatingFileNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Phone ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Phone {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die PostCode ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_PostCode {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_PostCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Status {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Street ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_Street {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_Street", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die StreetNumber ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_StreetNumber {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_StreetNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SymbolId ähnelt.
        /// </summary>
        public static string LandmarkObjectFieldEnum_SymbolId {
            get {
                return ResourceManager.GetString("LandmarkObjectFieldEnum_SymbolId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die AreaFloors ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_AreaFloors {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_AreaFloors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die AreaWatchArea ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_AreaWatchArea {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_AreaWatchArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ArrivalPlatoon1 ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ArrivalPlatoon1 {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ArrivalPlatoon1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ArrivalPlatoon2 ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ArrivalPlatoon2 {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ArrivalPlatoon2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ArrivalRescue ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ArrivalRescue {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ArrivalRescue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DryRiserFeed ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_DryRiserFeed {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_DryRiserFeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DryRiserNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_DryRiserNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_DryRiserNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DryRiserSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_DryRiserSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_DryRiserSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DryRiserWithdrawal ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_DryRiserWithdrawal {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_DryRiserWithdrawal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ExitProfessionalFireDepartment ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ExitProfessionalFireDepartment {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ExitProfessionalFireDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ExitVolunteerFireDepartment ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ExitVolunteerFireDepartment {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ExitVolunteerFireDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FacpFap ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FacpFap {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FacpFap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FacpFdios ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FacpFdios {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FacpFdios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FacpNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FacpNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FacpNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FacpNotes ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FacpNotes {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FacpNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FacpNumber ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FacpNumber {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FacpNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FacpSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FacpSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FacpSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FdkdNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FdkdNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FdkdNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FdkdNotes ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FdkdNotes {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FdkdNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FdkdSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_FdkdSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_FdkdSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die OtherNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_OtherNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_OtherNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ReleaseElementNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ReleaseElementNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ReleaseElementNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ReleaseElementNotes ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ReleaseElementNotes {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ReleaseElementNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ReleaseElementSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ReleaseElementSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ReleaseElementSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ShevsNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ShevsNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ShevsNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ShevsNotes ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ShevsNotes {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ShevsNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ShevsSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_ShevsSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_ShevsSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SprinklerNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_SprinklerNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_SprinklerNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SprinklerSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_SprinklerSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_SprinklerSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die SprinklerSpz ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_SprinklerSpz {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_SprinklerSpz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WaterWithdrawalExtinguishingWaterCistern ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalExtinguishingWaterCistern {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalExtinguishingWaterCistern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WaterWithdrawalNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WaterWithdrawalPublicFireWaterSupply ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalPublicFireWaterSupply {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalPublicFireWaterSupply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WaterWithdrawalSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WetRiserNotAvailable ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_WetRiserNotAvailable {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_WetRiserNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WetRiserSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_WetRiserSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_WetRiserSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die WetRiserWallHydrantTypeF ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentFieldEnum_WetRiserWallHydrantTypeF {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentFieldEnum_WetRiserWallHydrantTypeF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Header ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentOtherItemFieldEnum_Header {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentOtherItemFieldEnum_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Notes ähnelt.
        /// </summary>
        public static string LandmarkObjectFireDepartmentOtherItemFieldEnum_Notes {
            get {
                return ResourceManager.GetString("LandmarkObjectFireDepartmentOtherItemFieldEnum_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die NoViewPermissions ähnelt.
        /// </summary>
        public static string LandmarkObjectGrid_NoViewPermissions {
            get {
                return ResourceManager.GetString("LandmarkObjectGrid_NoViewPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Type ähnelt.
        /// </summary>
        public static string LandmarkObjectGrid_Type {
            get {
                return ResourceManager.GetString("LandmarkObjectGrid_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die AuxiliaryPowerNotes ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_AuxiliaryPowerNotes {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_AuxiliaryPowerNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die AuxiliaryPowerPvPlant ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_AuxiliaryPowerPvPlant {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_AuxiliaryPowerPvPlant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die AuxiliaryPowerSeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_AuxiliaryPowerSeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_AuxiliaryPowerSeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die DistrictHeating ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_DistrictHeating {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_DistrictHeating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Electricity ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_Electricity {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_Electricity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ElectricityNotes ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_ElectricityNotes {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_ElectricityNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die ElectricitySeeObjectPlan ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_ElectricitySeeObjectPlan {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_ElectricitySeeObjectPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die FreshWater ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_FreshWater {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_FreshWater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert eine übersetzte Zeichenfolge, die Gas ähnelt.
        /// </summary>
        public static string LandmarkObjectHazardFieldEnum_Gas {
            get {
                return ResourceManager.GetString("LandmarkObjectHazardFieldEnum_Gas", resourceCulture);
            }
        }
    }
}
