namespace Common.Resources {
    using System;
    
    
    public partial class Resource {

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestückung ähnelt.
        /// </summary>
        public static string DrawingToolbar_FillMenace {
            get {
                return ResourceManager.GetString("DrawingToolbar_FillMenace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hervorheben ähnelt.
        /// </summary>
        public static string DrawingToolbar_Highlight {
            get {
                return ResourceManager.GetString("DrawingToolbar_Highlight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Link ähnelt.
        /// </summary>
        public static string DrawingToolbar_Link {
            get {
                return ResourceManager.GetString("DrawingToolbar_Link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bild ähnelt.
        /// </summary>
        public static string DrawingToolbar_Picture {
            get {
                return ResourceManager.GetString("DrawingToolbar_Picture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Polygon ähnelt.
        /// </summary>
        public static string DrawingToolbar_Polygon {
            get {
                return ResourceManager.GetString("DrawingToolbar_Polygon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Polygone &amp; Polylinien ähnelt.
        /// </summary>
        public static string DrawingToolbar_PolygonsAndPolylines {
            get {
                return ResourceManager.GetString("DrawingToolbar_PolygonsAndPolylines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Polylinie ähnelt.
        /// </summary>
        public static string DrawingToolbar_Polyline {
            get {
                return ResourceManager.GetString("DrawingToolbar_Polyline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechteck ähnelt.
        /// </summary>
        public static string DrawingToolbar_Rectangle {
            get {
                return ResourceManager.GetString("DrawingToolbar_Rectangle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auswählen ähnelt.
        /// </summary>
        public static string DrawingToolbar_Select {
            get {
                return ResourceManager.GetString("DrawingToolbar_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Linie ähnelt.
        /// </summary>
        public static string DrawingToolbar_Stroke {
            get {
                return ResourceManager.GetString("DrawingToolbar_Stroke", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die breite Linie ähnelt.
        /// </summary>
        public static string DrawingToolbar_StrokeBold {
            get {
                return ResourceManager.GetString("DrawingToolbar_StrokeBold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die breitere Linie ähnelt.
        /// </summary>
        public static string DrawingToolbar_StrokeBolder {
            get {
                return ResourceManager.GetString("DrawingToolbar_StrokeBolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die gestrichelte Linie ähnelt.
        /// </summary>
        public static string DrawingToolbar_StrokeDashed {
            get {
                return ResourceManager.GetString("DrawingToolbar_StrokeDashed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die normale Linie ähnelt.
        /// </summary>
        public static string DrawingToolbar_StrokeRegular {
            get {
                return ResourceManager.GetString("DrawingToolbar_StrokeRegular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Symbol ähnelt.
        /// </summary>
        public static string DrawingToolbar_Symbol {
            get {
                return ResourceManager.GetString("DrawingToolbar_Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Text ähnelt.
        /// </summary>
        public static string DrawingToolbar_Text {
            get {
                return ResourceManager.GetString("DrawingToolbar_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Video ähnelt.
        /// </summary>
        public static string DrawingToolbar_Video {
            get {
                return ResourceManager.GetString("DrawingToolbar_Video", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lizenzzahl {0} verfügbar ähnelt.
        /// </summary>
        public static string Daltarix_LicenseCount {
            get {
                return ResourceManager.GetString("Daltarix_LicenseCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radius auf Karte anzeigen? ähnelt.
        /// </summary>
        public static string Daltarix_ShowRadiusOnMap {
            get {
                return ResourceManager.GetString("Daltarix_ShowRadiusOnMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DALTARIX ähnelt.
        /// </summary>
        public static string Daltarix_Title {
            get {
                return ResourceManager.GetString("Daltarix_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zuletzt Angeschaut ähnelt.
        /// </summary>
        public static string EBTOverviewFilter_TitleLastLookedAt {
            get {
                return ResourceManager.GetString("EBTOverviewFilter_TitleLastLookedAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeichen bearbeiten ähnelt.
        /// </summary>
        public static string Edit_Symbol {
            get {
                return ResourceManager.GetString("Edit_Symbol", resourceCulture);
            }
        }
        
        public static string EditMaterialRequest_Dialog_Title {
            get {
                return ResourceManager.GetString("EditMaterialRequest_Dialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ExchangeOAuth ähnelt.
        /// </summary>
        public static string EEmailConfigurationType_ExchangeOAuth {
            get {
                return ResourceManager.GetString("EEmailConfigurationType_ExchangeOAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MailServer ähnelt.
        /// </summary>
        public static string EEmailConfigurationType_MailServer {
            get {
                return ResourceManager.GetString("EEmailConfigurationType_MailServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der ausgewählte ELS-Einsatz ist bereits übernommen worden. Der Vorgang kann nicht mehr ausgeführt werden. ähnelt.
        /// </summary>
        public static string ElsMissionIsAlreadyTakeOver {
            get {
                return ResourceManager.GetString("ElsMissionIsAlreadyTakeOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standeinsatz ähnelt.
        /// </summary>
        public static string ElsMissionTypeEnum_Default {
            get {
                return ResourceManager.GetString("ElsMissionTypeEnum_Default", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delegation ähnelt.
        /// </summary>
        public static string ElsMissionTypeEnum_Delegation {
            get {
                return ResourceManager.GetString("ElsMissionTypeEnum_Delegation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Disposition ähnelt.
        /// </summary>
        public static string ElsMissionTypeEnum_Distribution {
            get {
                return ResourceManager.GetString("ElsMissionTypeEnum_Distribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Polbao ähnelt.
        /// </summary>
        public static string ElsMissionTypeEnum_POL_BAO {
            get {
                return ResourceManager.GetString("ElsMissionTypeEnum_POL_BAO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auswahl mit Enter bestätigen ähnelt.
        /// </summary>
        public static string ElsTakeOverDialog_Confirm {
            get {
                return ResourceManager.GetString("ElsTakeOverDialog_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hauptorganisation auswählen ähnelt.
        /// </summary>
        public static string ElsTakeOverDialog_SelectMainMission {
            get {
                return ResourceManager.GetString("ElsTakeOverDialog_SelectMainMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ELS-Einsatz übernehmen ähnelt.
        /// </summary>
        public static string ElsTakeOverDialog_Title {
            get {
                return ResourceManager.GetString("ElsTakeOverDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die E-Mail-Adresse {0} ist nicht gültig. ähnelt.
        /// </summary>
        public static string Email_Invalid {
            get {
                return ResourceManager.GetString("Email_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adresse ähnelt.
        /// </summary>
        public static string EmailForm_AddressDetailsGroupTitle {
            get {
                return ResourceManager.GetString("EmailForm_AddressDetailsGroupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anwendungs-ID (Client). ähnelt.
        /// </summary>
        public static string EmailForm_AppId {
            get {
                return ResourceManager.GetString("EmailForm_AppId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geheimer Clientschlüssel // Klienten Secret ähnelt.
        /// </summary>
        public static string EmailForm_ClientSecret {
            get {
                return ResourceManager.GetString("EmailForm_ClientSecret", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die E-Mail-Konfiguration wird nicht gefunden. ähnelt.
        /// </summary>
        public static string EmailForm_ConfigNotFound {
            get {
                return ResourceManager.GetString("EmailForm_ConfigNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfigurationstyp ähnelt.
        /// </summary>
        public static string EmailForm_ConfigurationType {
            get {
                return ResourceManager.GetString("EmailForm_ConfigurationType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cloud: Gerätecodeablauf ähnelt.
        /// </summary>
        public static string EmailForm_DeviceCodeFlow {
            get {
                return ResourceManager.GetString("EmailForm_DeviceCodeFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zur Autorisierung der Anwendung wird kein eigener Serverport verwendet. Stattdessen wird Microsoft Device Login verwendet. Dabei wird nach Eingabe der Benutzeranmeldeinformationen ein &quot;Device Code&quot; ausgegeben, der im Browser eingegeben werden muss. ähnelt.
        /// </summary>
        public static string EmailForm_DeviceCodeFlow_Description {
            get {
                return ResourceManager.GetString("EmailForm_DeviceCodeFlow_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail-Adresse ähnelt.
        /// </summary>
        public static string EmailForm_EmailAddress {
            get {
                return ResourceManager.GetString("EmailForm_EmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Nicht gespeichert. Die E-Mail-Adresse wird bereits von einem anderen Datenkonto verwendet.&quot; ähnelt.
        /// </summary>
        public static string EmailForm_EmailAddressAlreadyUsed {
            get {
                return ResourceManager.GetString("EmailForm_EmailAddressAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Nicht gespeichert. Die E-Mail-Adresse wird bereits von einem anderen Datenkonto verwendet.&quot; ähnelt.
        /// </summary>
        public static string EmailForm_EmailAddressAlreadyUsedGlobally {
            get {
                return ResourceManager.GetString("EmailForm_EmailAddressAlreadyUsedGlobally", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail-Posteingang ähnelt.
        /// </summary>
        public static string EmailForm_EmailInboxTitle {
            get {
                return ResourceManager.GetString("EmailForm_EmailInboxTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail-Postausgang ähnelt.
        /// </summary>
        public static string EmailForm_EmailOutboxTitle {
            get {
                return ResourceManager.GetString("EmailForm_EmailOutboxTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Signatur ähnelt.
        /// </summary>
        public static string EmailForm_Footer {
            get {
                return ResourceManager.GetString("EmailForm_Footer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Organisation ähnelt.
        /// </summary>
        public static string EmailForm_FooterOrganization {
            get {
                return ResourceManager.GetString("EmailForm_FooterOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Signaturtext ähnelt.
        /// </summary>
        public static string EmailForm_FooterText {
            get {
                return ResourceManager.GetString("EmailForm_FooterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hilfe ähnelt.
        /// </summary>
        public static string EmailForm_HelpButton {
            get {
                return ResourceManager.GetString("EmailForm_HelpButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IMAP ähnelt.
        /// </summary>
        public static string EmailForm_Imap {
            get {
                return ResourceManager.GetString("EmailForm_Imap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IMAP-Kennwort ähnelt.
        /// </summary>
        public static string EmailForm_IMAPPassword {
            get {
                return ResourceManager.GetString("EmailForm_IMAPPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IMAP-Port ähnelt.
        /// </summary>
        public static string EmailForm_IMAPPort {
            get {
                return ResourceManager.GetString("EmailForm_IMAPPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IMAP-Server ähnelt.
        /// </summary>
        public static string EmailForm_ImapServer {
            get {
                return ResourceManager.GetString("EmailForm_ImapServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IMAP-Benutzer ähnelt.
        /// </summary>
        public static string EmailForm_IMAPUser {
            get {
                return ResourceManager.GetString("EmailForm_IMAPUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cloud: MS Outlook OAuth-Ablauf ähnelt.
        /// </summary>
        public static string EmailForm_MsOAuthFlow {
            get {
                return ResourceManager.GetString("EmailForm_MsOAuthFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die POP3 ähnelt.
        /// </summary>
        public static string EmailForm_Pop3 {
            get {
                return ResourceManager.GetString("EmailForm_Pop3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die POP3-Kennwort ähnelt.
        /// </summary>
        public static string EmailForm_Pop3Password {
            get {
                return ResourceManager.GetString("EmailForm_Pop3Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die POP3-Port ähnelt.
        /// </summary>
        public static string EmailForm_Pop3Port {
            get {
                return ResourceManager.GetString("EmailForm_Pop3Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die POP3-Server ähnelt.
        /// </summary>
        public static string EmailForm_Pop3Server {
            get {
                return ResourceManager.GetString("EmailForm_Pop3Server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die POP3-Benutzer ähnelt.
        /// </summary>
        public static string EmailForm_Pop3User {
            get {
                return ResourceManager.GetString("EmailForm_Pop3User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die http://127.0.0.1:5151/ ähnelt.
        /// </summary>
        public static string EMailForm_RedirectUri {
            get {
                return ResourceManager.GetString("EMailForm_RedirectUri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SSL benötigt ähnelt.
        /// </summary>
        public static string EmailForm_RequireSSL {
            get {
                return ResourceManager.GetString("EmailForm_RequireSSL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verschlüsselungsmethode ähnelt.
        /// </summary>
        public static string EmailForm_SecureSocketOption {
            get {
                return ResourceManager.GetString("EmailForm_SecureSocketOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kennung des Absenders ähnelt.
        /// </summary>
        public static string EmailForm_SenderIdentification {
            get {
                return ResourceManager.GetString("EmailForm_SenderIdentification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SMTP-Kennwort ähnelt.
        /// </summary>
        public static string EmailForm_SmtpPassword {
            get {
                return ResourceManager.GetString("EmailForm_SmtpPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SMTP-Port ähnelt.
        /// </summary>
        public static string EmailForm_SmtpPort {
            get {
                return ResourceManager.GetString("EmailForm_SmtpPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SMTP-Server ähnelt.
        /// </summary>
        public static string EmailForm_SmtpServer {
            get {
                return ResourceManager.GetString("EmailForm_SmtpServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SMTP-Benutzer ähnelt.
        /// </summary>
        public static string EmailForm_SmtpUser {
            get {
                return ResourceManager.GetString("EmailForm_SmtpUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen erfolgreich? ähnelt.
        /// </summary>
        public static string EmailForm_SuccessfullyDeleted {
            get {
                return ResourceManager.GetString("EmailForm_SuccessfullyDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verzeichnis-ID (Mandant-ID) ähnelt.
        /// </summary>
        public static string EmailForm_TenantId {
            get {
                return ResourceManager.GetString("EmailForm_TenantId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung testen ähnelt.
        /// </summary>
        public static string EmailForm_TestConnection {
            get {
                return ResourceManager.GetString("EmailForm_TestConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Upload fehlgeschlagen? ähnelt.
        /// </summary>
        public static string EmailForm_UploadFail {
            get {
                return ResourceManager.GetString("EmailForm_UploadFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hochladen wurde erfolgreich? ähnelt.
        /// </summary>
        public static string EmailForm_UploadSuccess {
            get {
                return ResourceManager.GetString("EmailForm_UploadSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Automatic ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_Auto {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Client entscheidet anhand des Ports, welche Option verwendet werden soll. ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_Auto_Description {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_Auto_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die None ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_None {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es wird keine SSL-Verbindung hergestellt. Übertragung ist unverschlüsselt. ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_None_Description {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_None_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StartTls ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_SslOnConnect {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_SslOnConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StartTLS wird genutzt. Die Übertragung ist verschlüsselt. ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_SslOnConnect_Description {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_SslOnConnect_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StartTlsWhenAvailable ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_StartTls {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_StartTls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StartTLS wird immer erzwungen und nicht als Fallback genutzt. Zwischen Server und Client wird Banner ausgetauscht und den Anfang der verschlüsselten Übertragung markiert. ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_StartTls_Description {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_StartTls_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn verfügbar, StartTLS verwenden ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_StartTlsWhenAvailable {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_StartTlsWhenAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StartTLS wird, falls vom Server angeboten, genutzt. Fehlt dieses Angebot, so wird die Verbindung unverschlüsselt aufgebaut. ähnelt.
        /// </summary>
        public static string EmailSecureSocketOptionEnum_StartTlsWhenAvailable_Description {
            get {
                return ResourceManager.GetString("EmailSecureSocketOptionEnum_StartTlsWhenAvailable_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die kein Empfänger ähnelt.
        /// </summary>
        public static string empty_receiver {
            get {
                return ResourceManager.GetString("empty_receiver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierter String, der kein Absender ähnelt.
        /// </summary>
        public static string empty_sender {
            get {
                return ResourceManager.GetString("empty_sender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rettung ähnelt.
        /// </summary>
        public static string EMS {
            get {
                return ResourceManager.GetString("EMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maßnahmen ähnelt.
        /// </summary>
        public static string Enforcement_Subreport_1 {
            get {
                return ResourceManager.GetString("Enforcement_Subreport_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Art des Anschlags ähnelt.
        /// </summary>
        public static string Enforcement_Subreport_2 {
            get {
                return ResourceManager.GetString("Enforcement_Subreport_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gelesene Aktionen ähnelt.
        /// </summary>
        public static string Enforcement_Subreport_3 {
            get {
                return ResourceManager.GetString("Enforcement_Subreport_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geführtes Abarbeitungsprotokoll ähnelt.
        /// </summary>
        public static string Enforcement_Subreport_4 {
            get {
                return ResourceManager.GetString("Enforcement_Subreport_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Täter ähnelt.
        /// </summary>
        public static string Enforcement_Subreport_5 {
            get {
                return ResourceManager.GetString("Enforcement_Subreport_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Führungskraft ähnelt.
        /// </summary>
        public static string EnforcementReportSubservice_Leader {
            get {
                return ResourceManager.GetString("EnforcementReportSubservice_Leader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzleiter ähnelt.
        /// </summary>
        public static string EnforcementReportSubservice_PoliceChief {
            get {
                return ResourceManager.GetString("EnforcementReportSubservice_PoliceChief", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt ähnelt.
        /// </summary>
        public static string Entity_CreatedAt {
            get {
                return ResourceManager.GetString("Entity_CreatedAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt aus ähnelt.
        /// </summary>
        public static string Entity_CreatedFrom {
            get {
                return ResourceManager.GetString("Entity_CreatedFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersteller ähnelt.
        /// </summary>
        public static string Entity_Creator {
            get {
                return ResourceManager.GetString("Entity_Creator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Genehmigt ähnelt.
        /// </summary>
        public static string Enum_LandmarkObjectManagerTaskStatus_Authorized {
            get {
                return ResourceManager.GetString("Enum_LandmarkObjectManagerTaskStatus_Authorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Korrektur ähnelt.
        /// </summary>
        public static string Enum_LandmarkObjectManagerTaskStatus_Correction {
            get {
                return ResourceManager.GetString("Enum_LandmarkObjectManagerTaskStatus_Correction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Historisiert ähnelt.
        /// </summary>
        public static string Enum_LandmarkObjectManagerTaskStatus_Deployed {
            get {
                return ResourceManager.GetString("Enum_LandmarkObjectManagerTaskStatus_Deployed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freigegeben ähnelt.
        /// </summary>
        public static string Enum_LandmarkObjectManagerTaskStatus_Open {
            get {
                return ResourceManager.GetString("Enum_LandmarkObjectManagerTaskStatus_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorbereitung ähnelt.
        /// </summary>
        public static string Enum_LandmarkObjectManagerTaskStatus_Running {
            get {
                return ResourceManager.GetString("Enum_LandmarkObjectManagerTaskStatus_Running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inhaltsübereinstimmung ähnelt.
        /// </summary>
        public static string Enum_MessageAccuracy_Content {
            get {
                return ResourceManager.GetString("Enum_MessageAccuracy_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übereinstimmung; Uhrzeit- und Datumsangabe sind identisch ähnelt.
        /// </summary>
        public static string Enum_MessageAccuracy_Exact {
            get {
                return ResourceManager.GetString("Enum_MessageAccuracy_Exact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kategorie ähnelt.
        /// </summary>
        public static string Enum_MessageCategory {
            get {
                return ResourceManager.GetString("Enum_MessageCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auftragsinformation ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_CompletionInformation {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_CompletionInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auftragsnotiz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_CompletionNote {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_CompletionNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CRM-Nachricht ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_CrmMessage {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_CrmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entsendungsbeschluss ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_DispatchNote {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_DispatchNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ELS-Nachricht ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_ElsMessage {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_ElsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fremdmeldung ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_ExternalMessage {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_ExternalMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Informationsnotiz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_InformationNote {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_InformationNote", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logistiknotiz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_Logistic {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_Logistic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logistik-Anforderung ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_LogisticRequirement {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_LogisticRequirement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kartennotiz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_MapNote {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_MapNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Message ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_Message {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatztagebuch ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_MissionDiary {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_MissionDiary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatznotiz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_MissionNote {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_MissionNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notiz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_Note {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitungsnotiz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_ProcessingNote {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_ProcessingNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Änderungsinformation ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_StructureChange {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_StructureChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Teileinsatz ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_SubMission {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_SubMission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Systemnachricht ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_System {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_System", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telemetrienachricht ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_TelemetryMessage {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_TelemetryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opferbericht ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_VictimsReport {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_VictimsReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Liste der verletzten Personen ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_VictimsTransportReport {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_VictimsTransportReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Video ähnelt.
        /// </summary>
        public static string Enum_MessageCategory_VideoDokumentationMessage {
            get {
                return ResourceManager.GetString("Enum_MessageCategory_VideoDokumentationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eingehend ähnelt.
        /// </summary>
        public static string Enum_MessageDirection_Incoming {
            get {
                return ResourceManager.GetString("Enum_MessageDirection_Incoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgehend ähnelt.
        /// </summary>
        public static string Enum_MessageDirection_Outgoing {
            get {
                return ResourceManager.GetString("Enum_MessageDirection_Outgoing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schnell ähnelt.
        /// </summary>
        public static string Enum_MessagePriority_Fast {
            get {
                return ResourceManager.GetString("Enum_MessagePriority_Fast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umgehend ähnelt.
        /// </summary>
        public static string Enum_MessagePriority_Immediately {
            get {
                return ResourceManager.GetString("Enum_MessagePriority_Immediately", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Joker ähnelt.
        /// </summary>
        public static string Enum_MessagePriority_Joker {
            get {
                return ResourceManager.GetString("Enum_MessagePriority_Joker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normal ähnelt.
        /// </summary>
        public static string Enum_MessagePriority_Normal {
            get {
                return ResourceManager.GetString("Enum_MessagePriority_Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht belegt ähnelt.
        /// </summary>
        public static string Enum_MessagePriority_NotUsed {
            get {
                return ResourceManager.GetString("Enum_MessagePriority_NotUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Els-Einsatz ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_Els {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_Els", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatzvorlage ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_MissionTemplate {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_MissionTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Organogrammvorlage ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_OragnogramTemplate {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_OragnogramTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Organogrammvorlage ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_OrganogramTemplate {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_OrganogramTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Simulation ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_Simulation {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_Simulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Simulationsvorlage ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_SimulationTemplate {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_SimulationTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatz ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_Standard {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausbildung ähnelt.
        /// </summary>
        public static string Enum_MissionCategory_Training {
            get {
                return ResourceManager.GetString("Enum_MissionCategory_Training", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsatz ähnelt.
        /// </summary>
        public static string Enum_MissionState {
            get {
                return ResourceManager.GetString("Enum_MissionState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Angenommen ähnelt.
        /// </summary>
        public static string Enum_MissionState_Accepted {
            get {
                return ResourceManager.GetString("Enum_MissionState_Accepted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktiv ähnelt.
        /// </summary>
        public static string Enum_MissionState_Active {
            get {
                return ResourceManager.GetString("Enum_MissionState_Active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmiert ähnelt.
        /// </summary>
        public static string Enum_MissionState_Alarmed {
            get {
                return ResourceManager.GetString("Enum_MissionState_Alarmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abgebrochen ähnelt.
        /// </summary>
        public static string Enum_MissionState_Cancelled {
            get {
                return ResourceManager.GetString("Enum_MissionState_Cancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abgelehnt ähnelt.
        /// </summary>
        public static string Enum_MissionState_Declined {
            get {
                return ResourceManager.GetString("Enum_MissionState_Declined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entsandt ähnelt.
        /// </summary>
        public static string Enum_MissionState_Dispatched {
            get {
                return ResourceManager.GetString("Enum_MissionState_Dispatched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beendet ähnelt.
        /// </summary>
        public static string Enum_MissionState_Finished {
            get {
                return ResourceManager.GetString("Enum_MissionState_Finished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die InBearbeitung ähnelt.
        /// </summary>
        public static string Enum_MissionState_InProgress {
            get {
                return ResourceManager.GetString("Enum_MissionState_InProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Besichtigt ähnelt.
        /// </summary>
        public static string Enum_MissionState_Inspected {
            get {
                return ResourceManager.GetString("Enum_MissionState_Inspected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geplant ähnelt.
        /// </summary>
        public static string Enum_MissionState_Planned {
            get {
                return ResourceManager.GetString("Enum_MissionState_Planned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FertigGemeldet ähnelt.
        /// </summary>
        public static string Enum_MissionState_ReadyToClose {
            get {
                return ResourceManager.GetString("Enum_MissionState_ReadyToClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geteilt ähnelt.
        /// </summary>
        public static string Enum_MissionState_Shared {
            get {
                return ResourceManager.GetString("Enum_MissionState_Shared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktiv ähnelt.
        /// </summary>
        public static string Enum_MissionStateLabel_Active {
            get {
                return ResourceManager.GetString("Enum_MissionStateLabel_Active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GelöschteAktive ähnelt.
        /// </summary>
        public static string Enum_MissionStateLabel_Deleted {
            get {
                return ResourceManager.GetString("Enum_MissionStateLabel_Deleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übernommen ähnelt.
        /// </summary>
        public static string Enum_MissionStateLabel_ElsTakenOver {
            get {
                return ResourceManager.GetString("Enum_MissionStateLabel_ElsTakenOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inaktiv ähnelt.
        /// </summary>
        public static string Enum_MissionStateLabel_Inactive {
            get {
                return ResourceManager.GetString("Enum_MissionStateLabel_Inactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesperrt ähnelt.
        /// </summary>
        public static string Enum_MissionStateLabel_Locked {
            get {
                return ResourceManager.GetString("Enum_MissionStateLabel_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle ähnelt.
        /// </summary>
        public static string Enum_MissionType_All {
            get {
                return ResourceManager.GetString("Enum_MissionType_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rettung ähnelt.
        /// </summary>
        public static string Enum_MissionType_EMS {
            get {
                return ResourceManager.GetString("Enum_MissionType_EMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brand ähnelt.
        /// </summary>
        public static string Enum_MissionType_Fire {
            get {
                return ResourceManager.GetString("Enum_MissionType_Fire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unfall mit Gefahrgut ähnelt.
        /// </summary>
        public static string Enum_MissionType_Hazmat {
            get {
                return ResourceManager.GetString("Enum_MissionType_Hazmat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import ähnelt.
        /// </summary>
        public static string Enum_MissionType_Import {
            get {
                return ResourceManager.GetString("Enum_MissionType_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonstiges ähnelt.
        /// </summary>
        public static string Enum_MissionType_Other {
            get {
                return ResourceManager.GetString("Enum_MissionType_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Art des Einsatzes ähnelt.
        /// </summary>
        public static string Enum_MissionType_SpecialOperation {
            get {
                return ResourceManager.GetString("Enum_MissionType_SpecialOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard ähnelt.
        /// </summary>
        public static string Enum_MissionType_Standard {
            get {
                return ResourceManager.GetString("Enum_MissionType_Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Technische Hilfeleistung ähnelt.
        /// </summary>
        public static string Enum_MissionType_Technical {
            get {
                return ResourceManager.GetString("Enum_MissionType_Technical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Training ähnelt.
        /// </summary>
        public static string Enum_MissionType_Training {
            get {
                return ResourceManager.GetString("Enum_MissionType_Training", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mission ähnelt.
        /// </summary>
        public static string Enum_MissionTypeRadio_Mission {
            get {
                return ResourceManager.GetString("Enum_MissionTypeRadio_Mission", resourceCulture);
            }
        }
        
        public static string Enum_ReasonToManuallyRefreshMessagesEnum_ActiveRoleInMissionChanged {
            get {
                return ResourceManager.GetString("Enum_ReasonToManuallyRefreshMessagesEnum_ActiveRoleInMissionChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachricht mit einer höheren Relevanz vorhanden ähnelt.
        /// </summary>
        public static string Enum_ReasonToManuallyRefreshMessagesEnum_MessageAdded {
            get {
                return ResourceManager.GetString("Enum_ReasonToManuallyRefreshMessagesEnum_MessageAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachricht mit einer höheren Relevanz gelöscht ähnelt.
        /// </summary>
        public static string Enum_ReasonToManuallyRefreshMessagesEnum_MessageDeleted {
            get {
                return ResourceManager.GetString("Enum_ReasonToManuallyRefreshMessagesEnum_MessageDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BraneMex ähnelt.
        /// </summary>
        public static string Enum_ResourceStreamType_BraneMexLive {
            get {
                return ResourceManager.GetString("Enum_ResourceStreamType_BraneMexLive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorderkamera ähnelt.
        /// </summary>
        public static string Enum_ResourceStreamType_Fpv {
            get {
                return ResourceManager.GetString("Enum_ResourceStreamType_Fpv", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Infrarot ähnelt.
        /// </summary>
        public static string Enum_ResourceStreamType_Ir {
            get {
                return ResourceManager.GetString("Enum_ResourceStreamType_Ir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tageslicht ähnelt.
        /// </summary>
        public static string Enum_ResourceStreamType_Rgb {
            get {
                return ResourceManager.GetString("Enum_ResourceStreamType_Rgb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Assistent ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_Assistant {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_Assistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Automatische Kopie ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_AutomaticCopy {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_AutomaticCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Automatische Kopie von einer Ressourcennachricht ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_AutomaticCopyFromResourcesMsg {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_AutomaticCopyFromResourcesMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Max Qualitätsmanagement erforderlich ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_ByPassQualityManager {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_ByPassQualityManager", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenannahme ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_DefaultVictimsReportReceiver {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_DefaultVictimsReportReceiver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Integrierte ELS-Kommunikation ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_DorbevexRole {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_DorbevexRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fremder Disponent ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_ExternalRole {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_ExternalRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fremder Benutzer via E-Mail ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_ExternalUserViaEmailRole {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_ExternalUserViaEmailRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einsätze der eigenen Organisationen filtern ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_FilterOwnDepartmentsActiveInResources {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_FilterOwnDepartmentsActiveInResources", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Monitoring incoming und outgoing Einsatzmessages und Tasks ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_IncomingMailMonitoring {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_IncomingMailMonitoring", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Interne Rolle ähnelt.
        /// </summary>
        public static string Enum_RoleFunctionEnum_InternalRole {
            get {
                return ResourceManager.GetString("Enum_RoleFunctionEnum_InternalRole", resourceCulture);
            }
        }
    }
}
