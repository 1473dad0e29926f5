namespace Common.Resources {
    
    
    /// <summary>
    ///   Třída prostředku silného typu, pro hledání lokalizovaných řetězců atd.
    /// </summary>
    // Tato třída byla automaticky vygenerována nástrojem StronglyTypedResourceBuilder
    // pomocí nástroje, jako je ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a potom znovu spusťte nástroj ResGen
    // se zadaným argumentem /str nebo obnovte projekt sady Visual Studio.
    public partial class Resource {

        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se smazat Hub připojení.
        /// </summary>
        public static string MissionHub_DeleteConnectionFailed {
            get {
                return ResourceManager.GetString("MissionHub_DeleteConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Připojení hubu bylo úspěšně smazáno..
        /// </summary>
        public static string MissionHub_DeleteConnectionSuccess {
            get {
                return ResourceManager.GetString("MissionHub_DeleteConnectionSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se smazat hubového partner.
        /// </summary>
        public static string MissionHub_DeletePartnerFailed {
            get {
                return ResourceManager.GetString("MissionHub_DeletePartnerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Partner byl úspěšně smazán..
        /// </summary>
        public static string MissionHub_DeletePartnerSuccess {
            get {
                return ResourceManager.GetString("MissionHub_DeletePartnerSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se odpojit hubového partnera.
        /// </summary>
        public static string MissionHub_DisconnectPartnerFailed {
            get {
                return ResourceManager.GetString("MissionHub_DisconnectPartnerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Partner byl úspěšně odpojen..
        /// </summary>
        public static string MissionHub_DisconnectPartnerSuccess {
            get {
                return ResourceManager.GetString("MissionHub_DisconnectPartnerSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se upravit oprávnění hubového partnera.
        /// </summary>
        public static string MissionHub_EditPermissionsFailed {
            get {
                return ResourceManager.GetString("MissionHub_EditPermissionsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Oprávnění byla úspěšně upravena..
        /// </summary>
        public static string MissionHub_EditPermissionsSuccess {
            get {
                return ResourceManager.GetString("MissionHub_EditPermissionsSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se vyexportovat soubor..
        /// </summary>
        public static string MissionHub_ExportFailed {
            get {
                return ResourceManager.GetString("MissionHub_ExportFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Soubor byl úspěšně vyexportován..
        /// </summary>
        public static string MissionHub_ExportSuccess {
            get {
                return ResourceManager.GetString("MissionHub_ExportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se importovat soubor..
        /// </summary>
        public static string MissionHub_ImportFailed {
            get {
                return ResourceManager.GetString("MissionHub_ImportFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Soubor byl úspěšně importován..
        /// </summary>
        public static string MissionHub_ImportSuccess {
            get {
                return ResourceManager.GetString("MissionHub_ImportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se načíst připojení..
        /// </summary>
        public static string MissionHub_LoadConnectionsFailed {
            get {
                return ResourceManager.GetString("MissionHub_LoadConnectionsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se odmítnout připojení..
        /// </summary>
        public static string MissionHub_RejectConnectionFailed {
            get {
                return ResourceManager.GetString("MissionHub_RejectConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Připojení bylo úspěšně odmítnuto..
        /// </summary>
        public static string MissionHub_RejectConnectionSuccess {
            get {
                return ResourceManager.GetString("MissionHub_RejectConnectionSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nahrajte, prosím, soubor ve formátu JSON v textové podobě..
        /// </summary>
        public static string MissionHubImport_Description {
            get {
                return ResourceManager.GetString("MissionHubImport_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Sdílení.
        /// </summary>
        public static string MissionHubShare_Title {
            get {
                return ResourceManager.GetString("MissionHubShare_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Doplňující informace.
        /// </summary>
        public static string MissionInfo_AdditionalInformation {
            get {
                return ResourceManager.GetString("MissionInfo_AdditionalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Informace o alarmu.
        /// </summary>
        public static string MissionInfo_AlarmDetail {
            get {
                return ResourceManager.GetString("MissionInfo_AlarmDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Město.
        /// </summary>
        public static string MissionInfo_City {
            get {
                return ResourceManager.GetString("MissionInfo_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Vyhotovení závěrečné zprávy.
        /// </summary>
        public static string MissionInfo_ClosingReport {
            get {
                return ResourceManager.GetString("MissionInfo_ClosingReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Datum konce.
        /// </summary>
        public static string MissionInfo_DateEnd {
            get {
                return ResourceManager.GetString("MissionInfo_DateEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Datum vzniku.
        /// </summary>
        public static string MissionInfo_DateStarted {
            get {
                return ResourceManager.GetString("MissionInfo_DateStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Popis.
        /// </summary>
        public static string MissionInfo_Definition {
            get {
                return ResourceManager.GetString("MissionInfo_Definition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Vyřadit z nadřazené události.
        /// </summary>
        public static string MissionInfo_DetachParentMission {
            get {
                return ResourceManager.GetString("MissionInfo_DetachParentMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Číslo zásahu.
        /// </summary>
        public static string MissionInfo_DispatchNumber {
            get {
                return ResourceManager.GetString("MissionInfo_DispatchNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Okres.
        /// </summary>
        public static string MissionInfo_District {
            get {
                return ResourceManager.GetString("MissionInfo_District", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čas ukončení.
        /// </summary>
        public static string MissionInfo_EndTime {
            get {
                return ResourceManager.GetString("MissionInfo_EndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Předpokládaný čas příjezdu.
        /// </summary>
        public static string MissionInfo_Expected {
            get {
                return ResourceManager.GetString("MissionInfo_Expected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Klíčové heslo.
        /// </summary>
        public static string MissionInfo_Keyword {
            get {
                return ResourceManager.GetString("MissionInfo_Keyword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zamknout událost.
        /// </summary>
        public static string MissionInfo_LockMission {
            get {
                return ResourceManager.GetString("MissionInfo_LockMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Hlavní data.
        /// </summary>
        public static string MissionInfo_MainData {
            get {
                return ResourceManager.GetString("MissionInfo_MainData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Používané materiály.
        /// </summary>
        public static string MissionInfo_Material {
            get {
                return ResourceManager.GetString("MissionInfo_Material", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Maximální čas nasazení.
        /// </summary>
        public static string MissionInfo_MaximalMissionTime {
            get {
                return ResourceManager.GetString("MissionInfo_MaximalMissionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Armáda.
        /// </summary>
        public static string MissionInfo_MaxTimeArmy {
            get {
                return ResourceManager.GetString("MissionInfo_MaxTimeArmy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný EMS.
        /// </summary>
        public static string MissionInfo_MaxTimeEMS {
            get {
                return ResourceManager.GetString("MissionInfo_MaxTimeEMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný HZS.
        /// </summary>
        public static string MissionInfo_MaxTimeFire {
            get {
                return ResourceManager.GetString("MissionInfo_MaxTimeFire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Jiné.
        /// </summary>
        public static string MissionInfo_MaxTimeOther {
            get {
                return ResourceManager.GetString("MissionInfo_MaxTimeOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Policie.
        /// </summary>
        public static string MissionInfo_MaxTimePolice {
            get {
                return ResourceManager.GetString("MissionInfo_MaxTimePolice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný USAR.
        /// </summary>
        public static string MissionInfo_MaxTimeUsar {
            get {
                return ResourceManager.GetString("MissionInfo_MaxTimeUsar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zasahující jednotka.
        /// </summary>
        public static string MissionInfo_MissionControl {
            get {
                return ResourceManager.GetString("MissionInfo_MissionControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Datum konce nemůže být dřívější než datum vzniku.
        /// </summary>
        public static string MissionInfo_MissionEndDateIsEarlierThanStartDate {
            get {
                return ResourceManager.GetString("MissionInfo_MissionEndDateIsEarlierThanStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Stav události.
        /// </summary>
        public static string MissionInfo_MissionState {
            get {
                return ResourceManager.GetString("MissionInfo_MissionState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Typ události.
        /// </summary>
        public static string MissionInfo_MissionType {
            get {
                return ResourceManager.GetString("MissionInfo_MissionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný ID objektu.
        /// </summary>
        public static string MissionInfo_ObjectId {
            get {
                return ResourceManager.GetString("MissionInfo_ObjectId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Název objektu.
        /// </summary>
        public static string MissionInfo_ObjectName {
            get {
                return ResourceManager.GetString("MissionInfo_ObjectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zpoplatnitelná akce.
        /// </summary>
        public static string MissionInfo_OperactionIsChargeable {
            get {
                return ResourceManager.GetString("MissionInfo_OperactionIsChargeable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nadřazená událost.
        /// </summary>
        public static string MissionInfo_ParentMission {
            get {
                return ResourceManager.GetString("MissionInfo_ParentMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Priorita.
        /// </summary>
        public static string MissionInfo_Priority {
            get {
                return ResourceManager.GetString("MissionInfo_Priority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Složka k úhradě.
        /// </summary>
        public static string MissionInfo_RecordPayer {
            get {
                return ResourceManager.GetString("MissionInfo_RecordPayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Oznamovatel.
        /// </summary>
        public static string MissionInfo_Reporter {
            get {
                return ResourceManager.GetString("MissionInfo_Reporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Situace na místě.
        /// </summary>
        public static string MissionInfo_SituationObserved {
            get {
                return ResourceManager.GetString("MissionInfo_SituationObserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Situace hlášená na dispečink.
        /// </summary>
        public static string MissionInfo_SituationReported {
            get {
                return ResourceManager.GetString("MissionInfo_SituationReported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čas vzniku.
        /// </summary>
        public static string MissionInfo_StartTime {
            get {
                return ResourceManager.GetString("MissionInfo_StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Ulice.
        /// </summary>
        public static string MissionInfo_Street {
            get {
                return ResourceManager.GetString("MissionInfo_Street", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Číslo popisné.
        /// </summary>
        public static string MissionInfo_StreetNo {
            get {
                return ResourceManager.GetString("MissionInfo_StreetNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný PSČ.
        /// </summary>
        public static string MissionInfo_ZipCode {
            get {
                return ResourceManager.GetString("MissionInfo_ZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Adresa.
        /// </summary>
        public static string MissionInformationView_Address {
            get {
                return ResourceManager.GetString("MissionInformationView_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Předpokládaný čas nástupu.
        /// </summary>
        public static string MissionInformationView_ExpectedDuration {
            get {
                return ResourceManager.GetString("MissionInformationView_ExpectedDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Časy zasahující skupiny.
        /// </summary>
        public static string MissionInformationView_GroupMissionTime {
            get {
                return ResourceManager.GetString("MissionInformationView_GroupMissionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Doplňující informace:.
        /// </summary>
        public static string MissionInformationView_LabelAdditionalInformation {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelAdditionalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Informace o alarmu:.
        /// </summary>
        public static string MissionInformationView_LabelAlarmDetail {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelAlarmDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Město:.
        /// </summary>
        public static string MissionInformationView_LabelCity {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Vyhotovení závěrečné zprávy:.
        /// </summary>
        public static string MissionInformationView_LabelClosingReport {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelClosingReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Kraj:.
        /// </summary>
        public static string MissionInformationView_LabelCounty {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelCounty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Popis:.
        /// </summary>
        public static string MissionInformationView_LabelDefinition {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Popis:.
        /// </summary>
        public static string MissionInformationView_LabelDescription {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Číslo zásahu:.
        /// </summary>
        public static string MissionInformationView_LabelDispatchNumber {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelDispatchNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Okres:.
        /// </summary>
        public static string MissionInformationView_LabelDistrict {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelDistrict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Typ události LKOV:.
        /// </summary>
        public static string MissionInformationView_LabelElsMissionType {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelElsMissionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Datum konce:.
        /// </summary>
        public static string MissionInformationView_LabelEndDate {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čas ukončení:.
        /// </summary>
        public static string MissionInformationView_LabelEndTime {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelEndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Předpokládaný čas nástupu:.
        /// </summary>
        public static string MissionInformationView_LabelExpected {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelExpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný ID z externího systému:.
        /// </summary>
        public static string MissionInformationView_LabelExternalId {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelExternalId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Klíčové heslo:.
        /// </summary>
        public static string MissionInformationView_LabelKeyword {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelKeyword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Datum uzamčení:.
        /// </summary>
        public static string MissionInformationView_LabelLockDate {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelLockDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zamknout událost:.
        /// </summary>
        public static string MissionInformationView_LabelLockMission {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelLockMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čas uzamčení:.
        /// </summary>
        public static string MissionInformationView_LabelLockTime {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelLockTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Hlavní data:.
        /// </summary>
        public static string MissionInformationView_LabelMainData {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMainData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný MapAddress:.
        /// </summary>
        public static string MissionInformationView_LabelMapAdress {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMapAdress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Používané materiály:.
        /// </summary>
        public static string MissionInformationView_LabelMaterial {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMaterial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Maximální čas - Armáda ČR:.
        /// </summary>
        public static string MissionInformationView_LabelMaxTimeArmy {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMaxTimeArmy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Maximální čas - záchranná služba:.
        /// </summary>
        public static string MissionInformationView_LabelMaxTimeEms {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMaxTimeEms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Maximální čas - HZS:.
        /// </summary>
        public static string MissionInformationView_LabelMaxTimeFire {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMaxTimeFire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Maximální čas - ostatní složky:.
        /// </summary>
        public static string MissionInformationView_LabelMaxTimeOther {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMaxTimeOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Maximální čas - Policie ČR:.
        /// </summary>
        public static string MissionInformationView_LabelMaxTimePolice {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMaxTimePolice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Maximální čas - USAR:.
        /// </summary>
        public static string MissionInformationView_LabelMaxTimeUsar {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMaxTimeUsar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zasahující jednotka:.
        /// </summary>
        public static string MissionInformationView_LabelMissionControl {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMissionControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Stav události:.
        /// </summary>
        public static string MissionInformationView_LabelMissionState {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMissionState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Typ události:.
        /// </summary>
        public static string MissionInformationView_LabelMissionType {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelMissionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný ID objektu:.
        /// </summary>
        public static string MissionInformationView_LabelObjectId {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelObjectId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Název objektu:.
        /// </summary>
        public static string MissionInformationView_LabelObjectName {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelObjectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zpoplatnitelná akce:.
        /// </summary>
        public static string MissionInformationView_LabelOperationChargeable {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelOperationChargeable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Priorita:.
        /// </summary>
        public static string MissionInformationView_LabelPriority {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelPriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Složka k úhradě:.
        /// </summary>
        public static string MissionInformationView_LabelRecordPayer {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelRecordPayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Oznamovatel:.
        /// </summary>
        public static string MissionInformationView_LabelReporter {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelReporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Situace na místě:.
        /// </summary>
        public static string MissionInformationView_LabelSituationObserved {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelSituationObserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Situace hlášená na dispečink:.
        /// </summary>
        public static string MissionInformationView_LabelSituationReported {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelSituationReported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Datum vzniku:.
        /// </summary>
        public static string MissionInformationView_LabelStartDate {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čas vzniku:.
        /// </summary>
        public static string MissionInformationView_LabelStartTime {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čas vzniku:.
        /// </summary>
        public static string MissionInformationView_LabelStartTime1 {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelStartTime1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Ulice:.
        /// </summary>
        public static string MissionInformationView_LabelStreet {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelStreet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Číslo popisné:.
        /// </summary>
        public static string MissionInformationView_LabelStreetNo {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelStreetNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný PSČ:.
        /// </summary>
        public static string MissionInformationView_LabelZipCode {
            get {
                return ResourceManager.GetString("MissionInformationView_LabelZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zeměp. šířka.
        /// </summary>
        public static string MissionInformationView_Latitude {
            get {
                return ResourceManager.GetString("MissionInformationView_Latitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zeměp. délka.
        /// </summary>
        public static string MissionInformationView_Longitude {
            get {
                return ResourceManager.GetString("MissionInformationView_Longitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Umístění události.
        /// </summary>
        public static string MissionInformationView_MissionLocalization {
            get {
                return ResourceManager.GetString("MissionInformationView_MissionLocalization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Časy.
        /// </summary>
        public static string MissionInformationView_MissionTime {
            get {
                return ResourceManager.GetString("MissionInformationView_MissionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Objekt.
        /// </summary>
        public static string MissionInformationView_Object {
            get {
                return ResourceManager.GetString("MissionInformationView_Object", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Jiné.
        /// </summary>
        public static string MissionInformationView_Other {
            get {
                return ResourceManager.GetString("MissionInformationView_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nadřazená událost.
        /// </summary>
        public static string MissionInformationView_ParentMission {
            get {
                return ResourceManager.GetString("MissionInformationView_ParentMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepodařilo se přidat šablonu z události.
        /// </summary>
        public static string MissionList_MissionTemplate_Add_Fail {
            get {
                return ResourceManager.GetString("MissionList_MissionTemplate_Add_Fail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Šablona z události byla úspěšně vytvořena..
        /// </summary>
        public static string MissionList_MissionTemplate_Add_Success {
            get {
                return ResourceManager.GetString("MissionList_MissionTemplate_Add_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný T.ID [0 - 9].
        /// </summary>
        public static string MissionList_YearIdSortAscendingText {
            get {
                return ResourceManager.GetString("MissionList_YearIdSortAscendingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný T.ID [9 - 0].
        /// </summary>
        public static string MissionList_YearIdSortDescendingText {
            get {
                return ResourceManager.GetString("MissionList_YearIdSortDescendingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Objekt.
        /// </summary>
        public static string MissionListBottomPanelDetails_ObjectHeader {
            get {
                return ResourceManager.GetString("MissionListBottomPanelDetails_ObjectHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Ostatní.
        /// </summary>
        public static string MissionListBottomPanelDetails_OtherHeader {
            get {
                return ResourceManager.GetString("MissionListBottomPanelDetails_OtherHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Neuložené změny.
        /// </summary>
        public static string MissionListBottomPanelDetailsButtons_CancelConfirmationPopoverHeader {
            get {
                return ResourceManager.GetString("MissionListBottomPanelDetailsButtons_CancelConfirmationPopoverHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Jste si jistý(á), že chcete zahodit neuložené změny?.
        /// </summary>
        public static string MissionListBottomPanelDetailsButtons_CancelConfirmationPopoverText {
            get {
                return ResourceManager.GetString("MissionListBottomPanelDetailsButtons_CancelConfirmationPopoverText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zahodit změny.
        /// </summary>
        public static string MissionListBottomPanelDetailsButtons_CancelEditButtonText {
            get {
                return ResourceManager.GetString("MissionListBottomPanelDetailsButtons_CancelEditButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Uložit.
        /// </summary>
        public static string MissionListBottomPanelDetailsButtons_ConfirmEditButtonText {
            get {
                return ResourceManager.GetString("MissionListBottomPanelDetailsButtons_ConfirmEditButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Historie.
        /// </summary>
        public static string MissionListDetails_FmsHistory {
            get {
                return ResourceManager.GetString("MissionListDetails_FmsHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Souvisící technika.
        /// </summary>
        public static string MissionListDetails_RelatedEquipment {
            get {
                return ResourceManager.GetString("MissionListDetails_RelatedEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Související ETB.
        /// </summary>
        public static string MissionListDetails_RelatedETBOverview {
            get {
                return ResourceManager.GetString("MissionListDetails_RelatedETBOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Souvisící zprávy.
        /// </summary>
        public static string MissionListDetails_RelatedMessages {
            get {
                return ResourceManager.GetString("MissionListDetails_RelatedMessages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Asignované jednotky.
        /// </summary>
        public static string MissionListDetails_RelatedResources {
            get {
                return ResourceManager.GetString("MissionListDetails_RelatedResources", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Souvisící osoby.
        /// </summary>
        public static string MissionListDetails_RelatedVictims {
            get {
                return ResourceManager.GetString("MissionListDetails_RelatedVictims", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Aktivní filtr.
        /// </summary>
        public static string MissionListFiltersDialog_Default {
            get {
                return ResourceManager.GetString("MissionListFiltersDialog_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Filtr.
        /// </summary>
        public static string MissionListFiltersDialog_Filter {
            get {
                return ResourceManager.GetString("MissionListFiltersDialog_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Události bez jednotek.
        /// </summary>
        public static string MissionListFiltersDialog_OnlyMissionWithoutResources {
            get {
                return ResourceManager.GetString("MissionListFiltersDialog_OnlyMissionWithoutResources", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Události s jednotkami.
        /// </summary>
        public static string MissionListFiltersDialog_OnlyMissionWithResources {
            get {
                return ResourceManager.GetString("MissionListFiltersDialog_OnlyMissionWithResources", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Akze TC.
        /// </summary>
        public static string MissionListFiltersDialog_Title {
            get {
                return ResourceManager.GetString("MissionListFiltersDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný ETB.
        /// </summary>
        public static string MissionListQuickAccess_ETBOverviewFilterTitle {
            get {
                return ResourceManager.GetString("MissionListQuickAccess_ETBOverviewFilterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zprávy.
        /// </summary>
        public static string MissionListQuickAccess_MessagesFilterTitle {
            get {
                return ResourceManager.GetString("MissionListQuickAccess_MessagesFilterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Aktualizace jednotky.
        /// </summary>
        public static string MissionListQuickAccessResources_EditSelectedResourceDialogTitle {
            get {
                return ResourceManager.GetString("MissionListQuickAccessResources_EditSelectedResourceDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Aktualizace stavů.
        /// </summary>
        public static string MissionListQuickAccessVictims_EditDialogTimelineTitle {
            get {
                return ResourceManager.GetString("MissionListQuickAccessVictims_EditDialogTimelineTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Aktualizace osoby.
        /// </summary>
        public static string MissionListQuickAccessVictims_EditDialogTitle {
            get {
                return ResourceManager.GetString("MissionListQuickAccessVictims_EditDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Třídění pacientů.
        /// </summary>
        public static string MissionListQuickAccessVictims_EditDialogTriageTitle {
            get {
                return ResourceManager.GetString("MissionListQuickAccessVictims_EditDialogTriageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Detaily.
        /// </summary>
        public static string MissionListViewTypes_Details {
            get {
                return ResourceManager.GetString("MissionListViewTypes_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Mapa.
        /// </summary>
        public static string MissionListViewTypes_HeatMap {
            get {
                return ResourceManager.GetString("MissionListViewTypes_HeatMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Seznam.
        /// </summary>
        public static string MissionListViewTypes_ListView {
            get {
                return ResourceManager.GetString("MissionListViewTypes_ListView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Rozdělená obrazovka.
        /// </summary>
        public static string MissionListViewTypes_SplitScreen {
            get {
                return ResourceManager.GetString("MissionListViewTypes_SplitScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Priorita.
        /// </summary>
        public static string MissionMapDotCategory_Priority {
            get {
                return ResourceManager.GetString("MissionMapDotCategory_Priority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Stav.
        /// </summary>
        public static string MissionMapDotCategory_State {
            get {
                return ResourceManager.GetString("MissionMapDotCategory_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Typ.
        /// </summary>
        public static string MissionMapDotCategory_Type {
            get {
                return ResourceManager.GetString("MissionMapDotCategory_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nemáte oprávnění k otevření žádné komunikace.
        /// </summary>
        public static string MissionOpen_NoPermissionToMissionModules {
            get {
                return ResourceManager.GetString("MissionOpen_NoPermissionToMissionModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Některé role se nepodařilo načíst ( Zavolat na:, Příjem volání:, Odvolat na:.
        /// </summary>
        public static string MissionOpenDialog_SkippedRoles {
            get {
                return ResourceManager.GetString("MissionOpenDialog_SkippedRoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nelze směřovat událost sama na sebe.
        /// </summary>
        public static string MissionPointTowardsItself_Error {
            get {
                return ResourceManager.GetString("MissionPointTowardsItself_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Přidat prioritu.
        /// </summary>
        public static string MissionPriority_Add_Title {
            get {
                return ResourceManager.GetString("MissionPriority_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Ikona.
        /// </summary>
        public static string MissionPriority_CssClass {
            get {
                return ResourceManager.GetString("MissionPriority_CssClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Upravit prioritu.
        /// </summary>
        public static string MissionPriority_Edit_Title {
            get {
                return ResourceManager.GetString("MissionPriority_Edit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Název.
        /// </summary>
        public static string MissionPriority_Name {
            get {
                return ResourceManager.GetString("MissionPriority_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Neurčeno.
        /// </summary>
        public static string MissionPriority_None {
            get {
                return ResourceManager.GetString("MissionPriority_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný V aktuálně otevřeném Skupinovém velitelství nelze jednotky smazat, protože existují v některých jeho prostoru/ech k zásahu..
        /// </summary>
        public static string MissionResource_CannotDelete_DueToExistInOrganogramArea {
            get {
                return ResourceManager.GetString("MissionResource_CannotDelete_DueToExistInOrganogramArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Název.
        /// </summary>
        public static string MissionSelectRolesTable_Name {
            get {
                return ResourceManager.GetString("MissionSelectRolesTable_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Primární kontaktní osoba.
        /// </summary>
        public static string MissionSelectRolesTable_PrimaryPersonTooltip {
            get {
                return ResourceManager.GetString("MissionSelectRolesTable_PrimaryPersonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Uživatelská jména.
        /// </summary>
        public static string MissionSelectRolesTable_UserNames {
            get {
                return ResourceManager.GetString("MissionSelectRolesTable_UserNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Opravdu přepojit nasazovou JOPku k vybrané JOPce?.
        /// </summary>
        public static string MissionShare_ChangeMainDepartment_ConfirmText {
            get {
                return ResourceManager.GetString("MissionShare_ChangeMainDepartment_ConfirmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Přepojení nasazové JOPky.
        /// </summary>
        public static string MissionShare_ChangeMainDepartment_ConfirmTitle {
            get {
                return ResourceManager.GetString("MissionShare_ChangeMainDepartment_ConfirmTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nasaďte vybranou JOPku jako primární..
        /// </summary>
        public static string MissionShare_ChangeMainDepartment_Tooltip {
            get {
                return ResourceManager.GetString("MissionShare_ChangeMainDepartment_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Stanice.
        /// </summary>
        public static string MissionShare_DepartmentStations {
            get {
                return ResourceManager.GetString("MissionShare_DepartmentStations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Upravit nastavení pro připojení.
        /// </summary>
        public static string MissionShare_EditHubPartner {
            get {
                return ResourceManager.GetString("MissionShare_EditHubPartner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Připojená.
        /// </summary>
        public static string MissionShare_HubConnected {
            get {
                return ResourceManager.GetString("MissionShare_HubConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Odpojit.
        /// </summary>
        public static string MissionShare_HubDisconnect {
            get {
                return ResourceManager.GetString("MissionShare_HubDisconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Příchozí žádost.
        /// </summary>
        public static string MissionShare_HubIncoming {
            get {
                return ResourceManager.GetString("MissionShare_HubIncoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nepřipojená.
        /// </summary>
        public static string MissionShare_HubNotConnected {
            get {
                return ResourceManager.GetString("MissionShare_HubNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čeká na schválení.
        /// </summary>
        public static string MissionShare_HubPending {
            get {
                return ResourceManager.GetString("MissionShare_HubPending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Odmítnout.
        /// </summary>
        public static string MissionShare_HubReject {
            get {
                return ResourceManager.GetString("MissionShare_HubReject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Připojeno.
        /// </summary>
        public static string MissionShare_HubStateConnected {
            get {
                return ResourceManager.GetString("MissionShare_HubStateConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Navazování spojení.
        /// </summary>
        public static string MissionShare_HubStateConnecting {
            get {
                return ResourceManager.GetString("MissionShare_HubStateConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Odpojeno.
        /// </summary>
        public static string MissionShare_HubStateDisconnected {
            get {
                return ResourceManager.GetString("MissionShare_HubStateDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Chyba.
        /// </summary>
        public static string MissionShare_HubStateError {
            get {
                return ResourceManager.GetString("MissionShare_HubStateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Čeká na schválení.
        /// </summary>
        public static string MissionShare_HubStatePending {
            get {
                return ResourceManager.GetString("MissionShare_HubStatePending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Odmítnuto.
        /// </summary>
        public static string MissionShare_HubStateRejected {
            get {
                return ResourceManager.GetString("MissionShare_HubStateRejected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Musíte navázat nejprve spojení s partnerem.
        /// </summary>
        public static string MissionShare_NoHubConnections {
            get {
                return ResourceManager.GetString("MissionShare_NoHubConnections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Pro sdílení událostí musíte nejprve navázat spojení s partnerem systémů GISHub.
        /// </summary>
        public static string MissionShare_NoHubPartners {
            get {
                return ResourceManager.GetString("MissionShare_NoHubPartners", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Partner hub.
        /// </summary>
        public static string MissionShare_PartnerHub {
            get {
                return ResourceManager.GetString("MissionShare_PartnerHub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Sdílení události.
        /// </summary>
        public static string MissionShare_Title {
            get {
                return ResourceManager.GetString("MissionShare_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Uživatelé.
        /// </summary>
        public static string MissionShare_Users {
            get {
                return ResourceManager.GetString("MissionShare_Users", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Chcete znovu načíst aplikaci kvůli změnám v nastavení událostí?.
        /// </summary>
        public static string MissionShareChangedDialogMessage {
            get {
                return ResourceManager.GetString("MissionShareChangedDialogMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Načtení a aktualizace aplikace.
        /// </summary>
        public static string MissionShareChangedDialogTitle {
            get {
                return ResourceManager.GetString("MissionShareChangedDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zpracování události.
        /// </summary>
        public static string MissionShareDialog_FullAccess {
            get {
                return ResourceManager.GetString("MissionShareDialog_FullAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Zprac.
        /// </summary>
        public static string MissionShareDialog_FullAccess_Abbr {
            get {
                return ResourceManager.GetString("MissionShareDialog_FullAccess_Abbr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Iniciály.
        /// </summary>
        public static string MissionShareDialog_Initials {
            get {
                return ResourceManager.GetString("MissionShareDialog_Initials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Název.
        /// </summary>
        public static string MissionShareDialog_Name {
            get {
                return ResourceManager.GetString("MissionShareDialog_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Jen náhled události.
        /// </summary>
        public static string MissionShareDialog_ViewMode {
            get {
                return ResourceManager.GetString("MissionShareDialog_ViewMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Náh.
        /// </summary>
        public static string MissionShareDialog_ViewMode_Abbr {
            get {
                return ResourceManager.GetString("MissionShareDialog_ViewMode_Abbr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Sdílená.
        /// </summary>
        public static string MissionShareStatusEnum_FullyShared {
            get {
                return ResourceManager.GetString("MissionShareStatusEnum_FullyShared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Nesdíleň.
        /// </summary>
        public static string MissionShareStatusEnum_NotShared {
            get {
                return ResourceManager.GetString("MissionShareStatusEnum_NotShared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Částečně sdílená.
        /// </summary>
        public static string MissionShareStatusEnum_PartlyShared {
            get {
                return ResourceManager.GetString("MissionShareStatusEnum_PartlyShared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Partner je připojen.
        /// </summary>
        public static string MissionShareStatusEnum_Shared {
            get {
                return ResourceManager.GetString("MissionShareStatusEnum_Shared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá přizpůsobený řetězec podobný Jen náhled.
        /// </summary>
        public static string MissionShareStatusEnum_ViewMode {
            get {
                return ResourceManager.GetString("MissionShareStatusEnum_ViewMode", resourceCulture);
            }
        }
    }
}
