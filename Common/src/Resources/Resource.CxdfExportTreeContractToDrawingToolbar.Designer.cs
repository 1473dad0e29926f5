namespace Common.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie anschließend ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Resource {

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tactical Map ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_TacticalMap {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_TacticalMap", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telematics ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_Telematics {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_Telematics", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nutzer ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_TypesOfResources {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_TypesOfResources", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nutzeradministration ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_UserAdministration {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_UserAdministration", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nutzungsverlauf ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_Users {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_Users", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Überwachung ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_UsersTypesActiveDirectoryGroup {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_UsersTypesActiveDirectoryGroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Patienten ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_Victims {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_Victims", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sammelstelle ähnelt.
        /// </summary>
        public static string CxdfExportTreeContract_VictimTriageLocation {
            get {
                return ResourceManager.GetString("CxdfExportTreeContract_VictimTriageLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmstichwort ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectAlarmKeyword {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectAlarmKeyword", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Organisationseinheiten ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectDepartments {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectDepartments", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachrichtensubtyp ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectMessageSubType {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectMessageSubType", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachrichtentypen ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectMessageType {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectMessageType", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectPredefinedMessage {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectPredefinedMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sender ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectReceiverGroup {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectReceiverGroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ressourcen ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectResource {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectResource", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typen von Ressourcen ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectResourceType {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectResourceType", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rollen ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectRole {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectRole", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppen ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectStations {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectStations", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nutzer ähnelt.
        /// </summary>
        public static string CxdfImportService_ConnectUser {
            get {
                return ResourceManager.GetString("CxdfImportService_ConnectUser", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzopjekte ähnelt.
        /// </summary>
        public static string CxdfImportService_ImportMissions {
            get {
                return ResourceManager.GetString("CxdfImportService_ImportMissions", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Von ähnelt.
        /// </summary>
        public static string DateFilter_FromDate {
            get {
                return ResourceManager.GetString("DateFilter_FromDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bis ähnelt.
        /// </summary>
        public static string DateFilter_ToDate {
            get {
                return ResourceManager.GetString("DateFilter_ToDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ihr eingegebenes Datum ist inkorrekt ähnelt.
        /// </summary>
        public static string DateTimeInput_DateInvalidError {
            get {
                return ResourceManager.GetString("DateTimeInput_DateInvalidError", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freitag ähnelt.
        /// </summary>
        public static string DayOfWeekEnum_Friday {
            get {
                return ResourceManager.GetString("DayOfWeekEnum_Friday", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Montag ähnelt.
        /// </summary>
        public static string DayOfWeekEnum_Monday {
            get {
                return ResourceManager.GetString("DayOfWeekEnum_Monday", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Samstag ähnelt.
        /// </summary>
        public static string DayOfWeekEnum_Saturday {
            get {
                return ResourceManager.GetString("DayOfWeekEnum_Saturday", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonntag ähnelt.
        /// </summary>
        public static string DayOfWeekEnum_Sunday {
            get {
                return ResourceManager.GetString("DayOfWeekEnum_Sunday", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Donnerstag ähnelt.
        /// </summary>
        public static string DayOfWeekEnum_Thursday {
            get {
                return ResourceManager.GetString("DayOfWeekEnum_Thursday", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dienstag ähnelt.
        /// </summary>
        public static string DayOfWeekEnum_Tuesday {
            get {
                return ResourceManager.GetString("DayOfWeekEnum_Tuesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittwoch ähnelt.
        /// </summary>
        public static string DayOfWeekEnum_Wednesday {
            get {
                return ResourceManager.GetString("DayOfWeekEnum_Wednesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dezimalgrad ähnelt.
        /// </summary>
        public static string DecimalDegrees {
            get {
                return ResourceManager.GetString("DecimalDegrees", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen für die Standard-Kartenansicht der Anwendung ähnelt.
        /// </summary>
        public static string Default_basemap_Settings {
            get {
                return ResourceManager.GetString("Default_basemap_Settings", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard-Basiskarte beim Start der Web-Anwendung ähnelt.
        /// </summary>
        public static string DefaultBasemap_Option_Title {
            get {
                return ResourceManager.GetString("DefaultBasemap_Option_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standardeinstellungen für Basiskarten ähnelt.
        /// </summary>
        public static string DefaultBasemaps_Settings {
            get {
                return ResourceManager.GetString("DefaultBasemaps_Settings", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nach Geräteposition ähnelt.
        /// </summary>
        public static string DefaultMapStartPointEnum_DeviceLocation {
            get {
                return ResourceManager.GetString("DefaultMapStartPointEnum_DeviceLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine ähnelt.
        /// </summary>
        public static string DefaultMapStartPointEnum_None {
            get {
                return ResourceManager.GetString("DefaultMapStartPointEnum_None", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellung in K-MAP ähnelt.
        /// </summary>
        public static string DefaultMapStartPointEnum_PredefinedSetting {
            get {
                return ResourceManager.GetString("DefaultMapStartPointEnum_PredefinedSetting", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grad, Dezimalminuten ähnelt.
        /// </summary>
        public static string DegreeDecimalMinute {
            get {
                return ResourceManager.GetString("DegreeDecimalMinute", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grad, Minuten, Sekunden ähnelt.
        /// </summary>
        public static string DegreeMinutesSeconds {
            get {
                return ResourceManager.GetString("DegreeMinutesSeconds", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Nachrichten sehen ähnelt.
        /// </summary>
        public static string DepartmentRights_SeeAllMessages {
            get {
                return ResourceManager.GetString("DepartmentRights_SeeAllMessages", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Besondere Einsätze ähnelt.
        /// </summary>
        public static string DepartmentRights_SpecialOperations {
            get {
                return ResourceManager.GetString("DepartmentRights_SpecialOperations", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abkürzung ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Abbreviation {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Abbreviation", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ort ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_City {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_City", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Descripton {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Descripton", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dauer ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Duration {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Duration", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Email {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Email", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Externe ID ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_ExternalId {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_ExternalId", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatz außerhalb der eigenen Organisation ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_ExternalMissionOwner {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_ExternalMissionOwner", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ist Leitstelle ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_IsLeading {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_IsLeading", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hauptwache ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_IsMain {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_IsMain", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stammdaten ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_MainData {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_MainData", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Name {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telefonnummer ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Phone {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Phone", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PLZ ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_PostCode {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_PostCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechte ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Rights {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Rights", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rollen ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Roles {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Roles", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zugriff auf Einsätze freigeben ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_SharedAccessToExternalMissions {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_SharedAccessToExternalMissions", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Straße ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_Street {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_Street", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nr. ähnelt.
        /// </summary>
        public static string DepartmentsStationsForm_StreetNo {
            get {
                return ResourceManager.GetString("DepartmentsStationsForm_StreetNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht gelöschte Organisationseinheiten / Tktische Einheiten ähnelt.
        /// </summary>
        public static string DepartmentsStationsList_DepartmentsNotDeleted {
            get {
                return ResourceManager.GetString("DepartmentsStationsList_DepartmentsNotDeleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Abkürzung muss eindeutig sein. Als Organisationseinheit oder Fachdienst ähnelt.
        /// </summary>
        public static string DepartmentStationForm_Abbreviation_ShouldBeUnique {
            get {
                return ResourceManager.GetString("DepartmentStationForm_Abbreviation_ShouldBeUnique", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die externe ID muss eindeutig sein. Als Organisationseinheit oder Fachdienst ähnelt.
        /// </summary>
        public static string DepartmentStationForm_ExternalId_ShouldBeUnique {
            get {
                return ResourceManager.GetString("DepartmentStationForm_ExternalId_ShouldBeUnique", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Name muss eindeutig sein. Als Organisationseinheit oder Fachdienst ähnelt.
        /// </summary>
        public static string DepartmentStationForm_Name_ShouldBeUnique {
            get {
                return ResourceManager.GetString("DepartmentStationForm_Name_ShouldBeUnique", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung ähnelt.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Objekt/Infrastruktur ähnelt.
        /// </summary>
        public static string DestinationDialog_Object {
            get {
                return ResourceManager.GetString("DestinationDialog_Object", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auswahl des Einsatzortes ähnelt.
        /// </summary>
        public static string DestinationDialog_Title {
            get {
                return ResourceManager.GetString("DestinationDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Geräte-ID ist ungültig. ähnelt.
        /// </summary>
        public static string DeviceId_Invalid {
            get {
                return ResourceManager.GetString("DeviceId_Invalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail ähnelt.
        /// </summary>
        public static string Diagram_Organogarm_Email {
            get {
                return ResourceManager.GetString("Diagram_Organogarm_Email", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fax ähnelt.
        /// </summary>
        public static string Diagram_Organogarm_Fax {
            get {
                return ResourceManager.GetString("Diagram_Organogarm_Fax", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telefon ähnelt.
        /// </summary>
        public static string Diagram_Organogarm_PhoneNumber {
            get {
                return ResourceManager.GetString("Diagram_Organogarm_PhoneNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rufname ähnelt.
        /// </summary>
        public static string Diagram_Organogarm_RadioCallName {
            get {
                return ResourceManager.GetString("Diagram_Organogarm_RadioCallName", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Funkkanal ähnelt.
        /// </summary>
        public static string Diagram_Organogarm_RadioChannel {
            get {
                return ResourceManager.GetString("Diagram_Organogarm_RadioChannel", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leiter: {0} ähnelt.
        /// </summary>
        public static string Diagram_Organogram_Leader {
            get {
                return ResourceManager.GetString("Diagram_Organogram_Leader", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufbaustruktur ähnelt.
        /// </summary>
        public static string Diagram_Organogram_Title {
            get {
                return ResourceManager.GetString("Diagram_Organogram_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adresse ähnelt.
        /// </summary>
        public static string DispatchNote_Address {
            get {
                return ResourceManager.GetString("DispatchNote_Address", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmiert für: ähnelt.
        /// </summary>
        public static string DispatchNote_AlarmFor {
            get {
                return ResourceManager.GetString("DispatchNote_AlarmFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Koordinaten ähnelt.
        /// </summary>
        public static string DispatchNote_Coordinates {
            get {
                return ResourceManager.GetString("DispatchNote_Coordinates", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatz ähnelt.
        /// </summary>
        public static string DispatchNote_Mission {
            get {
                return ResourceManager.GetString("DispatchNote_Mission", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzleitung ähnelt.
        /// </summary>
        public static string DispatchNote_MissionLeader {
            get {
                return ResourceManager.GetString("DispatchNote_MissionLeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verschieben in beendete Abschnitte ähnelt.
        /// </summary>
        public static string DispatchNote_MoveToFinishedSection {
            get {
                return ResourceManager.GetString("DispatchNote_MoveToFinishedSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verschiebt alle Ressourcen innerhalb der Bereitspunkte in die beendeten Abschnitte. ähnelt.
        /// </summary>
        public static string DispatchNote_MoveToSector {
            get {
                return ResourceManager.GetString("DispatchNote_MoveToSector", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verschieben in Bereitstellungsraum ähnelt.
        /// </summary>
        public static string DispatchNote_MoveToStagingArea {
            get {
                return ResourceManager.GetString("DispatchNote_MoveToStagingArea", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzmittel ähnelt.
        /// </summary>
        public static string DispatchNote_Resources {
            get {
                return ResourceManager.GetString("DispatchNote_Resources", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bereitstellungsraum ähnelt.
        /// </summary>
        public static string DispatchNote_Staging {
            get {
                return ResourceManager.GetString("DispatchNote_Staging", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Führung Bereitstellungsraum ähnelt.
        /// </summary>
        public static string DispatchNote_StagingLeader {
            get {
                return ResourceManager.GetString("DispatchNote_StagingLeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmiert an ähnelt.
        /// </summary>
        public static string DispatchNote_StandByAtStation {
            get {
                return ResourceManager.GetString("DispatchNote_StandByAtStation", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmierung ähnelt.
        /// </summary>
        public static string DispatchNote_Subreport_1 {
            get {
                return ResourceManager.GetString("DispatchNote_Subreport_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfahrt ähnelt.
        /// </summary>
        public static string DispatchNote_Subreport_2 {
            get {
                return ResourceManager.GetString("DispatchNote_Subreport_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende ähnelt.
        /// </summary>
        public static string DispatchNote_Subreport_3 {
            get {
                return ResourceManager.GetString("DispatchNote_Subreport_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Angaben ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_AdditionalInformation {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_AdditionalInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmierte Einsatzmittel ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_AlarmedResources {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_AlarmedResources", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_DateHeader {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_DateHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatz Nr ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_MissionNo {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_MissionNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Objekt-Kennung ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ObjectId {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ObjectId", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soll ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ResourceActualStaff {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ResourceActualStaff", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmiert ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ResourceAlarmed {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ResourceAlarmed", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingetroffen ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ResourceArrived {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ResourceArrived", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beendet ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ResourceFinished {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ResourceFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterwegs ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ResourceMarch {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ResourceMarch", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ResourceName {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ResourceName", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standort ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_ResourceStation {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_ResourceStation", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeit ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_TimeHeader {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_TimeHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzskizze ähnelt.
        /// </summary>
        public static string DispatchNoteReportSubservice_Title {
            get {
                return ResourceManager.GetString("DispatchNoteReportSubservice_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Automatische Anpassung mit der Windrichtung ähnelt.
        /// </summary>
        public static string DispersionMapDialog_AutoAdjustmentWithWindDirection {
            get {
                return ResourceManager.GetString("DispersionMapDialog_AutoAdjustmentWithWindDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Richtung ähnelt.
        /// </summary>
        public static string DispersionMapDialog_Direction {
            get {
                return ResourceManager.GetString("DispersionMapDialog_Direction", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausbreitungskeil ähnelt.
        /// </summary>
        public static string DispersionMapDialog_DispersionCone {
            get {
                return ResourceManager.GetString("DispersionMapDialog_DispersionCone", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kreis zeichnen ähnelt.
        /// </summary>
        public static string DispersionMapDialog_DrawCircle {
            get {
                return ResourceManager.GetString("DispersionMapDialog_DrawCircle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Explosion ähnelt.
        /// </summary>
        public static string DispersionMapDialog_Explosion {
            get {
                return ResourceManager.GetString("DispersionMapDialog_Explosion", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Äußerer Radius (b) ähnelt.
        /// </summary>
        public static string DispersionMapDialog_ExternalRadius {
            get {
                return ResourceManager.GetString("DispersionMapDialog_ExternalRadius", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Innerer Radius (c) ähnelt.
        /// </summary>
        public static string DispersionMapDialog_InnerRadius {
            get {
                return ResourceManager.GetString("DispersionMapDialog_InnerRadius", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gefahrenbereich vor Ort ähnelt.
        /// </summary>
        public static string DispersionMapDialog_LocalHazardRange {
            get {
                return ResourceManager.GetString("DispersionMapDialog_LocalHazardRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standort (lat lon) ähnelt.
        /// </summary>
        public static string DispersionMapDialog_LocationLabel {
            get {
                return ResourceManager.GetString("DispersionMapDialog_LocationLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Max. Gefahrenbereich ähnelt.
        /// </summary>
        public static string DispersionMapDialog_MaxHazardRange {
            get {
                return ResourceManager.GetString("DispersionMapDialog_MaxHazardRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittlerer Radius (f) ähnelt.
        /// </summary>
        public static string DispersionMapDialog_MediumRadius {
            get {
                return ResourceManager.GetString("DispersionMapDialog_MediumRadius", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittlerer Gefahrenbereich ähnelt.
        /// </summary>
        public static string DispersionMapDialog_MidHazardRange {
            get {
                return ResourceManager.GetString("DispersionMapDialog_MidHazardRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Min. Gefahrenbereich ähnelt.
        /// </summary>
        public static string DispersionMapDialog_MinHazardRange {
            get {
                return ResourceManager.GetString("DispersionMapDialog_MinHazardRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnungswinkel ähnelt.
        /// </summary>
        public static string DispersionMapDialog_OpeningAngle {
            get {
                return ResourceManager.GetString("DispersionMapDialog_OpeningAngle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gefahrenbereich (radius) ähnelt.
        /// </summary>
        public static string DispersionMapDialog_RadiusHazardArea {
            get {
                return ResourceManager.GetString("DispersionMapDialog_RadiusHazardArea", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausbreitungskeil ähnelt.
        /// </summary>
        public static string DispersionMapDialog_Title {
            get {
                return ResourceManager.GetString("DispersionMapDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wind ähnelt.
        /// </summary>
        public static string DispersionMapDialog_Wind {
            get {
                return ResourceManager.GetString("DispersionMapDialog_Wind", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Windrichtung ähnelt.
        /// </summary>
        public static string DispersionMapDialog_WindDirection {
            get {
                return ResourceManager.GetString("DispersionMapDialog_WindDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Windrichtung vom Wetter-Modul ähnelt.
        /// </summary>
        public static string DispersionMapDialog_WindFromWeatherModule {
            get {
                return ResourceManager.GetString("DispersionMapDialog_WindFromWeatherModule", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ack-Rate ähnelt.
        /// </summary>
        public static string DistributedSystemState_AckRate {
            get {
                return ResourceManager.GetString("DistributedSystemState_AckRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Client-Name ähnelt.
        /// </summary>
        public static string DistributedSystemState_ClientName {
            get {
                return ResourceManager.GetString("DistributedSystemState_ClientName", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Client-Nodes ähnelt.
        /// </summary>
        public static string DistributedSystemState_ClientNodes {
            get {
                return ResourceManager.GetString("DistributedSystemState_ClientNodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Client message rates ähnelt.
        /// </summary>
        public static string DistributedSystemState_ClientRates {
            get {
                return ResourceManager.GetString("DistributedSystemState_ClientRates", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Consume ähnelt.
        /// </summary>
        public static string DistributedSystemState_Consume {
            get {
                return ResourceManager.GetString("DistributedSystemState_Consume", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Primary ähnelt.
        /// </summary>
        public static string DistributedSystemState_IsPrimary {
            get {
                return ResourceManager.GetString("DistributedSystemState_IsPrimary", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Last database connection ähnelt.
        /// </summary>
        public static string DistributedSystemState_LastDatabaseConnection {
            get {
                return ResourceManager.GetString("DistributedSystemState_LastDatabaseConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Last RabbitMQ connection ähnelt.
        /// </summary>
        public static string DistributedSystemState_LastRabbitMQConnection {
            get {
                return ResourceManager.GetString("DistributedSystemState_LastRabbitMQConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load ähnelt.
        /// </summary>
        public static string DistributedSystemState_Loads {
            get {
                return ResourceManager.GetString("DistributedSystemState_Loads", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Master ähnelt.
        /// </summary>
        public static string DistributedSystemState_Master {
            get {
                return ResourceManager.GetString("DistributedSystemState_Master", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Master ack-Rate ähnelt.
        /// </summary>
        public static string DistributedSystemState_MasterAckRate {
            get {
                return ResourceManager.GetString("DistributedSystemState_MasterAckRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Master-Nodes ähnelt.
        /// </summary>
        public static string DistributedSystemState_MasterNodes {
            get {
                return ResourceManager.GetString("DistributedSystemState_MasterNodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Message-Rate ähnelt.
        /// </summary>
        public static string DistributedSystemState_MessageCount {
            get {
                return ResourceManager.GetString("DistributedSystemState_MessageCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string DistributedSystemState_Name {
            get {
                return ResourceManager.GetString("DistributedSystemState_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Historie: ähnelt.
        /// </summary>
        public static string DistributedSystemState_RatesSummary {
            get {
                return ResourceManager.GetString("DistributedSystemState_RatesSummary", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Responsible master ähnelt.
        /// </summary>
        public static string DistributedSystemState_ResponsibleMaster {
            get {
                return ResourceManager.GetString("DistributedSystemState_ResponsibleMaster", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die System assignments ähnelt.
        /// </summary>
        public static string DistributedSystemState_SystemAssignments {
            get {
                return ResourceManager.GetString("DistributedSystemState_SystemAssignments", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die System heartbeat rate ähnelt.
        /// </summary>
        public static string DistributedSystemState_SystemHeartbeatRate {
            get {
                return ResourceManager.GetString("DistributedSystemState_SystemHeartbeatRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string DistrictList_Name {
            get {
                return ResourceManager.GetString("DistrictList_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DJI SDK ähnelt.
        /// </summary>
        public static string Dji_Title {
            get {
                return ResourceManager.GetString("Dji_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzufügen ähnelt.
        /// </summary>
        public static string DocumentArchive_AddFiles {
            get {
                return ResourceManager.GetString("DocumentArchive_AddFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzufügen ähnelt.
        /// </summary>
        public static string DocumentArchive_AddFolder {
            get {
                return ResourceManager.GetString("DocumentArchive_AddFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Archiv ähnelt.
        /// </summary>
        public static string DocumentArchive_Archive {
            get {
                return ResourceManager.GetString("DocumentArchive_Archive", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Datei wirklich löschen? ähnelt.
        /// </summary>
        public static string DocumentArchive_ConfirmDelete {
            get {
                return ResourceManager.GetString("DocumentArchive_ConfirmDelete", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string DocumentArchive_Delete {
            get {
                return ResourceManager.GetString("DocumentArchive_Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string DocumentArchive_DeleteSelected {
            get {
                return ResourceManager.GetString("DocumentArchive_DeleteSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die ausgewählten Dateien und Ordner löschen? ähnelt.
        /// </summary>
        public static string DocumentArchive_DeleteSelectedConfirm {
            get {
                return ResourceManager.GetString("DocumentArchive_DeleteSelectedConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Organisationseinheiten / Taktische Einheiten, auf die diese Datei zugreifen kann ähnelt.
        /// </summary>
        public static string DocumentArchive_DepartmentStations {
            get {
                return ResourceManager.GetString("DocumentArchive_DepartmentStations", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string DocumentArchive_Directory_Name {
            get {
                return ResourceManager.GetString("DocumentArchive_Directory_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In der Karte verwenden ähnelt.
        /// </summary>
        public static string DocumentArchive_Directory_UseOnMap {
            get {
                return ResourceManager.GetString("DocumentArchive_Directory_UseOnMap", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie den Ordner löschen? ähnelt.
        /// </summary>
        public static string DocumentArchive_DirectoryDeleteConfirm {
            get {
                return ResourceManager.GetString("DocumentArchive_DirectoryDeleteConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dadurch werden auch alle im Ordner enthaltenen Dateien und Unterordner gelöscht. ähnelt.
        /// </summary>
        public static string DocumentArchive_DirectoryDeleteConfirm_AdditionalText {
            get {
                return ResourceManager.GetString("DocumentArchive_DirectoryDeleteConfirm_AdditionalText", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herunterladen ähnelt.
        /// </summary>
        public static string DocumentArchive_DownloadFile {
            get {
                return ResourceManager.GetString("DocumentArchive_DownloadFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herunterladen ähnelt.
        /// </summary>
        public static string DocumentArchive_DownloadFolder {
            get {
                return ResourceManager.GetString("DocumentArchive_DownloadFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herunterladen ähnelt.
        /// </summary>
        public static string DocumentArchive_DownloadSelected {
            get {
                return ResourceManager.GetString("DocumentArchive_DownloadSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Datei {0} wirklich löschen? ähnelt.
        /// </summary>
        public static string DocumentArchive_FileDeleteConfirm {
            get {
                return ResourceManager.GetString("DocumentArchive_FileDeleteConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateiname ähnelt.
        /// </summary>
        public static string DocumentArchive_Filename {
            get {
                return ResourceManager.GetString("DocumentArchive_Filename", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie müssen mindestens eine Organisationseinheit auswählen. ähnelt.
        /// </summary>
        public static string DocumentArchive_MultiShareNote {
            get {
                return ResourceManager.GetString("DocumentArchive_MultiShareNote", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umbenennen ähnelt.
        /// </summary>
        public static string DocumentArchive_Rename {
            get {
                return ResourceManager.GetString("DocumentArchive_Rename", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Datei wirklich umbenennen? ähnelt.
        /// </summary>
        public static string DocumentArchive_RenameConfirm {
            get {
                return ResourceManager.GetString("DocumentArchive_RenameConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumentenarchiv ähnelt.
        /// </summary>
        public static string DocumentArchive_Title {
            get {
                return ResourceManager.GetString("DocumentArchive_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzufügen ähnelt.
        /// </summary>
        public static string DocumentArchiveAddDirectoryDialog_Confirm {
            get {
                return ResourceManager.GetString("DocumentArchiveAddDirectoryDialog_Confirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuen Ordner hinzufügen ähnelt.
        /// </summary>
        public static string DocumentArchiveAddDirectoryDialog_Title {
            get {
                return ResourceManager.GetString("DocumentArchiveAddDirectoryDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzufügen ähnelt.
        /// </summary>
        public static string DocumentArchiveAddFilesDialog_Confirm {
            get {
                return ResourceManager.GetString("DocumentArchiveAddFilesDialog_Confirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die ausgewählten Dateien werden im Peltenia-Sharepoint in einem Ordner gemäß Organisationseinheiten/Taktische Einheiten abgelegt, für die der Upload erfolgt. Das Bearbeiten und Löschen der Dateien steht nur den Nutzern der ausgewählten Organisationseineinheiten zur Verfügung. Auf die Dateien können alle Nutzer einer Organisationseinheit zugreifen, von der nur eine Organisationseinheit in der Sitzung aktiv ist. ähnelt.
        /// </summary>
        public static string DocumentArchiveAddFilesDialog_Content {
            get {
                return ResourceManager.GetString("DocumentArchiveAddFilesDialog_Content", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateien ähnelt.
        /// </summary>
        public static string DocumentArchiveAddFilesDialog_Files {
            get {
                return ResourceManager.GetString("DocumentArchiveAddFilesDialog_Files", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinzufügen von Dateien ähnelt.
        /// </summary>
        public static string DocumentArchiveAddFilesDialog_Title {
            get {
                return ResourceManager.GetString("DocumentArchiveAddFilesDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ordner bearbeiten ähnelt.
        /// </summary>
        public static string DocumentArchiveDirectoryDialog_EditTitle {
            get {
                return ResourceManager.GetString("DocumentArchiveDirectoryDialog_EditTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Download ähnelt.
        /// </summary>
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pfeil ähnelt.
        /// </summary>
        public static string DrawingToolbar_Arrow {
            get {
                return ResourceManager.GetString("DrawingToolbar_Arrow", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Farbe ähnelt.
        /// </summary>
        public static string DrawingToolbar_Color {
            get {
                return ResourceManager.GetString("DrawingToolbar_Color", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schwarz ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorBlack {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorBlack", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Blackout ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorBlackout {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorBlackout", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lebensgefahr ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorCondemned {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorCondemned", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dürre ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorDrought {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorDrought", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feuer ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorFire {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorFire", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Linien ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorLines {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorLines", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erste Hilfe ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorMedical {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorMedical", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonstige ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorOther {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorOther", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hochwasser ähnelt.
        /// </summary>
        public static string DrawingToolbar_ColorWater {
            get {
                return ResourceManager.GetString("DrawingToolbar_ColorWater", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausbreitungskeil ähnelt.
        /// </summary>
        public static string DrawingToolbar_Dispersion {
            get {
                return ResourceManager.GetString("DrawingToolbar_Dispersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ellipse ähnelt.
        /// </summary>
        public static string DrawingToolbar_Ellipse {
            get {
                return ResourceManager.GetString("DrawingToolbar_Ellipse", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Füllung ähnelt.
        /// </summary>
        public static string DrawingToolbar_Fill {
            get {
                return ResourceManager.GetString("DrawingToolbar_Fill", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Direkter Einsatz ähnelt.
        /// </summary>
        public static string DrawingToolbar_FillAcute {
            get {
                return ResourceManager.GetString("DrawingToolbar_FillAcute", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 100%ige Füllung ist nicht transparent ähnelt.
        /// </summary>
        public static string DrawingToolbar_FillColor100 {
            get {
                return ResourceManager.GetString("DrawingToolbar_FillColor100", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schutz ähnelt.
        /// </summary>
        public static string DrawingToolbar_FillDisaster {
            get {
                return ResourceManager.GetString("DrawingToolbar_FillDisaster", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betroffene ähnelt.
        /// </summary>
        public static string DrawingToolbar_FillEffected {
            get {
                return ResourceManager.GetString("DrawingToolbar_FillEffected", resourceCulture);
            }
        }
    }
}
