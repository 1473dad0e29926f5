/*
 * Holds application-wide fixed values: limits and inactivity time spans, account names, a password
 * rule, setting keys, fixed Guid identifiers, file extensions, and string names used for headers
 * and REST parameters. The values are grouped by subject into nested classes and are read
 * directly, with no state and no call order.
 */
using System;

namespace Common;

/// <summary>
/// Defines all constant values used by the application.
/// </summary>
public class Consts
{
    #region Public Static Properties

    /// <summary>
    /// Held as static readonly rather than const, so assemblies that reference it read the current
    /// value at run time.
    /// </summary>
    public static readonly int MaxErrorsInDatabase = 1000;
    public static readonly string SuperUserName = "Superuser";
    /// <summary>
    /// A const is copied into each referencing assembly at compile time, unlike the static readonly
    /// SuperUserName above, which holds the same text; changing one does not change the other.
    /// </summary>
    public const string SuperUserLoginName = "Superuser";
    public static readonly string DefaultName = "Import/Default";
    public const string DefaultLogoPath = "Images\\Logo.png";
    public const string StationCockpitShareSynchronizationClientName = "StationCockpitShare";
    /// <summary>
    /// TimeSpan arguments are hours, minutes and seconds: this one is 15 minutes, and the following
    /// ones are 2, 10, 20 and 10 minutes.
    /// </summary>
    public static readonly TimeSpan MaxInactivityTimeForDelete = new TimeSpan(00, 15, 00);
    public static readonly TimeSpan MaxInactivityTime = new TimeSpan(00, 02, 00);
    public static readonly TimeSpan MaxInactivityTimeScenarioCul = new TimeSpan(00, 10, 00);
    public static readonly TimeSpan DatabaseMigrationCheckUserActivity = new TimeSpan(00, 20, 00);
    public static readonly TimeSpan MaxInactivityTimeGeoCul = new TimeSpan(00, 10, 00);

    /// <summary>
    /// Command-line argument text, including its leading double dash.
    /// </summary>
    public static readonly string RunAsServiceParam = "--windows-service";

    #endregion

    #region Password

    /// <summary>
    /// Each lookahead requires at least one lowercase letter, one uppercase letter, one digit and
    /// one character that is none of these, and the whole input must be 8 to 60 characters long.
    /// For example, "Abcdef1!" matches with 8 characters, while "abcdef1!" fails because it has no
    /// uppercase letter.
    /// </summary>
    public const string PasswordRegex = "^(?=.*[a-z])(?=.*[A-Z])(?=.*\\d)(?=.*[^\\da-zA-Z]).{8,60}$";

    #endregion

    #region Settings

    /// <summary>
    /// String keys for named settings; EXTENDED_LOG contains a space, unlike the other keys.
    /// </summary>
    public class Settings
    {
        public const string FOLDERS_SETTINGS = "FoldersSettings";
        public const string PROXY = "Proxy";
        public const string ARCGISACCOUNT = "ArcGISAccount";
        public const string HYDRANT = "Hydrant";
        public const string EXTENDED_LOG = "Extended log";
        public const string SYNCHRONIZE_MAP_SETTINGS = "SynchronizeMapSettings";
        public const string DATABASE_INIT_CONTEXT_EXECUTED = "DatabaseInitContextExecuted";
    }

    #endregion

    #region Symbols

    /// <summary>
    /// Fixed Guid literals, so each identifier is the same on every run and installation; changing
    /// one makes it refer to a different id.
    /// </summary>
    public static class SymbolsIds
    {
        public static readonly Guid DiamondSymbolTemplateId = new Guid("7F056840-DAAA-46CB-8D42-BA8E413E78B6");
        public static readonly Guid HazardSymbolTemplateId = new Guid("73315A23-AFA6-405D-8B05-13E502738438");
        public static readonly Guid PersonSymbolTemplateId = new Guid("42E0FE91-98B3-4614-BEA5-341D6C012F9C");
        public static readonly Guid PersonWithFreeTextSymbolTemplateId = new Guid("E1DB2FBB-2891-412F-8CF3-0FC17F11467A");
        public static readonly Guid PersonWithoutFreeTextSymbolTemplateId = new Guid("0F49AC8C-F7A5-4A7F-8408-FE01124A1316");
        public static readonly Guid PoliceSymbolTemplateId = new Guid("1563EDE0-0762-4ADD-AC72-5C379677CCB7");
        public static readonly Guid RadioactiveSymbolTemplateId = new Guid("5ED7C02C-1E7C-46C7-930E-49E1F002D365");
        public static readonly Guid RadioactiveCategory1SymbolTemplateId = new Guid("04874B93-D1CE-4BD9-9F35-0E7D0FC690A8");
        public static readonly Guid RadioactiveCategory2SymbolTemplateId = new Guid("19C9042D-61CD-454D-B5AE-659ACB6620CD");
        public static readonly Guid RadioactiveCategory3SymbolTemplateId = new Guid("A17FE99E-F114-480E-8339-516864FE5A58");
        public static readonly Guid SectorSymbolTemplateId = new Guid("B69A0DA2-CA55-46C8-84AE-6E8C1D401C92");
        public static readonly Guid ObjectManagementHospitalSymbolId = new Guid("E007A97E-BACD-432A-9DEB-52AD0CDD89E0");
        public static readonly Guid ObjectManagementStationSymbolId = new Guid("7032699D-0028-43CB-BC73-7437F155D7CA");
        public static readonly Guid ObjectManagementSymbolGreyId = new Guid("4F27A433-CEA6-4ECA-8A57-F24239991525");
        public static readonly Guid ObjectManagementSymbolBlueId = new Guid("B01BED9A-BBAA-4508-935F-54DE217A0A73");
        public static readonly Guid ObjectManagementSymbolWhiteId = new Guid("8C076209-DDDE-4060-A2E9-DB482BFE8EBD");
        public static readonly Guid ObjectManagementSymbolYellowId = new Guid("26FB96FE-ED99-4A8E-9DC5-969C71E8EC57");
        public static readonly Guid ObjectManagementSymbolGreenId = new Guid("632F29D4-E96E-41E2-9E73-23FA5AAC02F9");
        public static readonly Guid ObjectManagementSymbolOrangeId = new Guid("8FA914BB-0602-4110-86B6-C020DDF393BA");
        public static readonly Guid PersonSpottedSymbolId = new Guid("78AE60AF-13B3-4663-A17A-FB9608B19F8D");
    }
    #endregion

    #region Users

    /// <summary>
    /// The Guid parser ignores letter case, so the lower-case literals here and the upper-case ones
    /// elsewhere parse alike; each value is created once, when the class is first used.
    /// </summary>
    public static class UsersIds
    {
        public static readonly Guid AdministratorId = new Guid("347a617b-ab86-40c3-8c71-62e2b67a4fb2");
        public static readonly Guid SiteAdministratorId = new Guid("784266d7-7894-4a75-8bb5-3943cbf797e3");
        public static readonly Guid HostedServiceExecutorId = new Guid("784266d3-7894-4a75-8bb5-3943cbf797e8");
        public static readonly Guid SynchronizationUserId = new Guid("145a617b-ab86-40c3-8c71-62e2b67a4fa3");
        public static readonly Guid LastLoginDateServiceExecutorId = new Guid("443a617b-ab86-40c3-8c21-62e2b67a4fa2");
        public static readonly Guid SynchronizationAdministratorId = new Guid("6F0051E7-CFC5-49A9-88AF-A2094ED9BF24");
    }
    #endregion

    #region LandmarkObjectType

    public static class LandmarkObjectTypesIds
    {
        public static readonly Guid HospitalId = new Guid("EC52D3FC-DE72-4A2F-82CA-48070C06C34A");
        public static readonly Guid StationId = new Guid("9A762CC5-346E-4CE4-BFDC-DF10EDAD83EE");
    }
    #endregion

    #region Sites

    public static class SitesIds
    {
        public static readonly Guid CommandxSiteId = new Guid("39C03AE7-ADCB-4E3E-890C-8F9E958F57A3");
        public static readonly Guid AdminSiteId = new Guid("495CDEBA-6DD9-48FB-9D42-E7FC91D32C8D");
    }
    #endregion

    #region Imports

    /// <summary>
    /// Extensions include the leading dot and are upper case, so a case-sensitive comparison
    /// against a lower-case extension would not match.
    /// </summary>
    public static class Import
    {
        public static readonly string CMDXExtension = ".CMDX";
        public static readonly string CXDFExtension = ".CXDF";
        public static readonly string CXDFMExtension = ".CXDFM";

    }
    #endregion

    #region Security
    public static class Security
    {
        /// <summary>
        /// A relative directory name and a file name, kept apart with no path separator, so callers
        /// join them.
        /// </summary>
        public static readonly string SecurityDirectoryPath = ".well-known";
        public static readonly string SecurityFileName = "security.txt";
    }
    #endregion

    #region Message Filter Consts
    public static class MessageFilterConsts
    {
        /// <summary>
        /// Literal tokens for an empty sender and an empty receiver, in lower case with
        /// underscores.
        /// </summary>
        public const string EmptySender = "empty_sender";
        public const string EmptyReceiver = "empty_receiver";
    }
    #endregion

    #region Special Headers Names Consts
    public static class SpecialHeadersNamesConsts
    {
        /// <summary>
        /// HTTP header name; HTTP matches header names without regard to case, so the casing here
        /// does not affect lookup.
        /// </summary>
        public const string SynchronizationClientName = "X-Synchronization-Client";
    }
    #endregion

    /// <summary>
    /// Parameter names in camel case, each pairing an internal id with its external id counterpart,
    /// except the map id.
    /// </summary>
    public class RestApiConsts
    {
        public const string MISSION_ID = "missionId";
        public const string MISSION_EXTERNAL_ID = "missionExternalId";
        public const string ORGANOGRAM_AREA_ID = "organogramAreaId";
        public const string ORGANOGRAM_AREA_EXTERNAL_ID = "organogramAreaExternalId";
        public const string MESSAGE_ID = "messageId";
        public const string MESSAGE_EXTERNAL_ID = "messageExternalId";
        public const string MAP_ID = "mapId";
        public const string LANDMARK_OBJECT_ID = "landmarkObjectId";
        public const string LANDMARK_OBJECT_EXTERNAL_ID = "landmarkObjectExternalId";

    }
}
