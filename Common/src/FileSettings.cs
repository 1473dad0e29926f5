/*
 * Stores connection settings, a trial-attempt count and a last-used layout name together in one
 * XML settings file, whose folder is computed by the nested ApplicationDocuments class. The
 * connection settings are kept as a JSON string inside a nested setting element, while the count
 * and the layout are attributes on the root configuration element. SaveConnectionSettings and
 * SaveConnectionSettingsToFile rebuild the whole document, so they first read both attributes back
 * from the current file to keep them. SaveLastUsedLayout and SaveTrialAttemptsCount instead load
 * the existing document, change one root attribute and save it back. The readers fall back to an
 * empty string, 0 or "All" when the file or the attribute is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Common
{
    public class FileSettings
    {
        /// <summary>
        /// The name of the Trial Attempts attribute inside the Connection Settings file.
        /// </summary>
        private static string TrialAttemptsAttributeName = "TrialAttempts";

        /// <summary>
        /// The name of the last used layout attribute inside the Connection Settings.
        /// </summary>
        private static string LastUsedLayoutName = "LastUsedLayout";

        /// <summary>
        /// Attempts to read the active connection settings within the application's configuration.
        /// </summary>
        /// <returns>The serialized connection settings.</returns>
        public static string GetConnectionSettings()
        {
            string connectionSettingFileData;
            XElement setting;
            string settings;
            // Every method here that touches the application's own file rebuilds this same
            // folder-plus-file path; SaveConnectionSettingsToFile still reads this file for its
            // attributes but writes to a caller-given path.
            string connectionSettingFilePath = Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile);
            if (!File.Exists(connectionSettingFilePath))
            {
                // A missing file yields an empty string rather than null, and the same empty
                // string is returned when no matching setting element exists.
                settings = string.Empty;
            }
            else
            {
                connectionSettingFileData = File.ReadAllText(connectionSettingFilePath);
                setting = null;
                try
                {
                    // Here Unprotect runs before parsing, whereas the other readers parse first
                    // and unprotect only on failure; since Unprotect returns its input unchanged,
                    // both orders parse the same text.
                    connectionSettingFileData = Unprotect(connectionSettingFileData);
                    setting = XDocument.Parse(connectionSettingFileData).Root;
                }
                catch (Exception)
                {
                    setting = XDocument.Parse(connectionSettingFileData).Root;
                }
                // Searches all descendants rather than only the root's children, taking the first
                // setting element whose name attribute is ConnectionSettings, so it finds the
                // element under the configuration, userSettings and settings-class nesting written
                // below without naming each level.
                setting = setting.Descendants("setting").FirstOrDefault(x => x.Attribute("name") != null && x.Attribute("name").Value == "ConnectionSettings");


                if (setting != null)
                {
                    // XElement.Value concatenates the text of all descendants, which here is the
                    // JSON string held in the nested value element.
                    settings = setting.Value;
                }
                else
                    settings = string.Empty;
            }


            return settings;
        }

        /// <summary>
        /// Saves the active connections to the application's connection settings config file.
        /// </summary>
        /// <param name="connections">The enumerable list of connection setting to save.</param>
        public static void SaveConnectionSettings(List<ConnectionSettingDataModel> connections)
        {
            // Newtonsoft turns the whole list into one JSON string stored as element text;
            // GetConnectionSettings later returns this same string without deserializing it.
            var connectionSetting = Newtonsoft.Json.JsonConvert.SerializeObject(connections);

            // Both values are read from the existing file before it is overwritten, because the
            // document below is built from scratch and would otherwise drop them; with no file yet
            // they come back as 0 and "All".
            int trialAttempt = GetTrialAttemptsCount();
            string lastUsedLayout = GetLastUsedLayout();

            XAttribute attr = new XAttribute(TrialAttemptsAttributeName, trialAttempt.ToString());
            XAttribute lastUsedLayoutAttr = new XAttribute(LastUsedLayoutName, lastUsedLayout);
            XElement document = new XElement("configuration",
                new XElement("userSettings",
                    new XElement("BrineRio.Properties.Settings",
                        new XElement("setting",
                            new XAttribute("name", "ConnectionSettings"),
                            new XElement("value", connectionSetting))
                        )
                    )
                );

            // The attributes go on the root configuration element, which is where
            // GetTrialAttemptsCount and GetLastUsedLayout look for them.
            document.Add(attr);
            document.Add(lastUsedLayoutAttr);

            // File.WriteAllText does not create folders, so the settings directory is created
            // first when it does not exist yet.
            if (!Directory.Exists(ApplicationDocuments.SettingsDirectoryPath))
            {
                Directory.CreateDirectory(ApplicationDocuments.SettingsDirectoryPath);
            }

            // Protect returns its input unchanged, so the file receives the plain XML text
            // produced by ToString.
            var clearText = Protect(document.ToString());

            File.WriteAllText(Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile), clearText);
        }


        /// <summary>
        /// Saves the active connections to the given connection settings file.
        /// </summary>
        /// <param name="connections">The enumerable list of connection setting to save.</param>
        /// <param name="path">The path of the file to write.</param>
        public static void SaveConnectionSettingsToFile(List<ConnectionSettingDataModel> connections, string path)
        {
            var connectionSetting = Newtonsoft.Json.JsonConvert.SerializeObject(connections);

            // Builds the same document as SaveConnectionSettings, but the two root attributes
            // still come from the application's own settings file, not from the file at path.
            int trialAttempt = GetTrialAttemptsCount();
            string lastUsedLayout = GetLastUsedLayout();

            XAttribute attr = new XAttribute(TrialAttemptsAttributeName, trialAttempt.ToString());
            XAttribute lastUsedLayoutAttr = new XAttribute(LastUsedLayoutName, lastUsedLayout);
            XElement document = new XElement("configuration",
                new XElement("userSettings",
                    new XElement("BrineRio.Properties.Settings",
                        new XElement("setting",
                            new XAttribute("name", "ConnectionSettings"),
                            new XElement("value", connectionSetting))
                        )
                    )
                );

            document.Add(attr);
            document.Add(lastUsedLayoutAttr);

            var clearText = Protect(document.ToString());

            // No directory is created here, so the folder of path must already exist or
            // File.WriteAllText throws; Path.Combine with a single argument returns that argument.
            File.WriteAllText(Path.Combine(path), clearText);
        }

        /// <summary>
        /// Attempts to get the trial attempts count from the application's connection settings config file.
        /// </summary>
        /// <returns>the trial attempts count.</returns>
        public static int GetTrialAttemptsCount()
        {
            string connectionSettingFilePath = Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile);
            if (!File.Exists(connectionSettingFilePath))
            {
                // A missing file counts as 0 attempts.
                return 0;
            }
            else
            {
                var configData = File.ReadAllText(connectionSettingFilePath);
                XElement document = null;
                try
                {
                    // Parses the text as it is and falls back to Unprotect only if parsing throws;
                    // if the second parse also fails, its exception leaves this method.
                    document = XDocument.Parse(configData).Root;
                }
                catch (Exception)
                {
                    configData = Unprotect(configData);
                    document = XDocument.Parse(configData).Root;
                }
                // A missing attribute becomes the string "0", so the parse below handles both
                // cases the same way.
                var attribute = document.Attribute(TrialAttemptsAttributeName) != null ? document.Attribute(TrialAttemptsAttributeName).Value : 0.ToString();

                int trialAttempts = 0;
                // TryParse leaves trialAttempts at 0 when the text is not a valid integer, so
                // TrialAttempts="3" gives 3 while "abc" or "" gives 0.
                int.TryParse(attribute, out trialAttempts);

                return trialAttempts;
            }
        }

        /// <summary>
        /// Attempts to get the last used layout from the application's connection settings config file.
        /// </summary>
        /// <returns>the last used layout.</returns>
        public static string GetLastUsedLayout()
        {
            string connectionSettingFilePath = Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile);
            if (!File.Exists(connectionSettingFilePath))
            {
                // A missing file and a missing attribute both yield "All".
                return "All";
            }
            else
            {
                var configData = File.ReadAllText(connectionSettingFilePath);
                XElement document = null;
                try
                {
                    document = XDocument.Parse(configData).Root;
                }
                catch (Exception)
                {
                    configData = Unprotect(configData);
                    document = XDocument.Parse(configData).Root;
                }
                return document.Attribute(LastUsedLayoutName) != null ? document.Attribute(LastUsedLayoutName).Value : "All";
            }
        }

        /// <summary>
        /// Saves the last layout to the application's connection settings config file.
        /// </summary>
        /// <param name="last">The last used layout.</param>
        public static void SaveLastUsedLayout(String last)
        {
            // Unlike SaveConnectionSettings, this loads the whole existing document and changes
            // only one root attribute, so the stored connection settings and trial count are kept.
            if (!Directory.Exists(ApplicationDocuments.SettingsDirectoryPath))
            {
                Directory.CreateDirectory(ApplicationDocuments.SettingsDirectoryPath);
            }
            // With no file yet, parsing starts from an empty configuration element, so the first
            // save writes a file holding only this attribute.
            var configData = File.Exists(Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile)) ? File.ReadAllText(Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile)) : new XElement("configuration").ToString();
            XElement document = null;
            try
            {
                document = XDocument.Parse(configData).Root;
            }
            catch (Exception)
            {
                configData = Unprotect(configData);
                document = XDocument.Parse(configData).Root;
            }
            // Adds the attribute on first use and otherwise overwrites it, so the root never holds
            // it twice; XElement.Add throws for a duplicate attribute name.
            if (document.Attribute(LastUsedLayoutName) == null)
            {
                XAttribute attr = new XAttribute(LastUsedLayoutName, last);
                document.Add(attr);
            }
            else
            {
                document.Attribute(LastUsedLayoutName).SetValue(last);
            }
            // Writes through XElement.Save rather than Protect and File.WriteAllText; the result
            // is still plain XML that every reader here parses.
            document.Save(Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile));
        }


        /// <summary>
        /// Saves the trial attempts count to the application's connection settings config file.
        /// </summary>
        /// <param name="trialAttempts">The trial attempts count to save.</param>
        public static void SaveTrialAttemptsCount(int trialAttempts)
        {
            if (!Directory.Exists(ApplicationDocuments.SettingsDirectoryPath))
            {
                Directory.CreateDirectory(ApplicationDocuments.SettingsDirectoryPath);
            }
            // The settings file must already exist here: there is no fallback to an empty
            // configuration as in SaveLastUsedLayout, and File.ReadAllText throws
            // FileNotFoundException when the file is missing.
            var configData = File.ReadAllText(Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile));
            XElement document = null;
            try
            {
                document = XDocument.Parse(configData).Root;
            }
            catch (Exception)
            {
                configData = Unprotect(configData);
                document = XDocument.Parse(configData).Root;
            }
            // Same add-or-update step as SaveLastUsedLayout; the count is stored as its decimal
            // string, which GetTrialAttemptsCount parses back.
            if (document.Attribute(TrialAttemptsAttributeName) == null)
            {
                XAttribute attr = new XAttribute(TrialAttemptsAttributeName, trialAttempts.ToString());
                document.Add(attr);
            }
            else
            {
                document.Attribute(TrialAttemptsAttributeName).SetValue(trialAttempts.ToString());
            }
            document.Save(Path.Combine(ApplicationDocuments.SettingsDirectoryPath, ApplicationDocuments.ConnectionSettingsFile));


        }

        /// <summary>
        /// Returns the text unchanged. SaveConnectionSettings and SaveConnectionSettingsToFile pass
        /// their output through it, and the readers call Unprotect either before parsing or after a
        /// failed parse.
        /// </summary>
        public static string Protect(string clearText)
        {
            return clearText;
        }

        /// <summary>
        /// Returns the text unchanged, mirroring Protect.
        /// </summary>
        public static string Unprotect(string clearText)
        {
            return clearText;
        }

        /// <summary>
        /// Computes all application folder paths once, in the static constructor, before its static
        /// fields are first used; every path is built under MainDirectoryPath except
        /// UserMainDirectoryPath and PublicDirectoryPath.
        /// </summary>
        public class ApplicationDocuments
        {
            /// <summary>
            /// GetFolderPath returns an empty string when the folder is unavailable, which the
            /// static constructor handles by falling back to APP_DOCUMENTS_PATH.
            /// </summary>
            private static readonly string _documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

            private static readonly string _userDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments); // user documents

            private static DirectoryInfo _documentsDirectory;

            private static DirectoryInfo _userDocumentsDirectory;
            public static readonly string MainDirectory = "BrineRio";

            public static readonly string SettingsDirectory = "Settings";

            public static readonly string LicenseDirectory = "License";

            public static readonly string ConnectionSettingsFile = "ConnectionSettings.config";

            public static readonly string DatabasesDirectory = "Databases";

            public static readonly string BackupDirectory = "Backup";

            public static readonly string ViewsDirectory = "Views";

            public static readonly string MainDirectoryPath;

            public static readonly string SettingsDirectoryPath;

            public static readonly string LicenseDirectoryPath;

            public static readonly string DatabasesDirectoryPath;

            public static readonly string BackupDirectoryPath;

            public static readonly string ViewsDirectoryPath;

            public static readonly string OfflineLocatorDirectoryPath;

            public static readonly string UserMainDirectoryPath;

            public static readonly string PublicDirectoryPath;

            public static readonly string HydrantsDirectoryPath;

            public static readonly string ImagesDirectoryPath;

            public static readonly string StaticMapsDirectoryPath;

            public static readonly string ShapeFilesDirectoryPath;

            public static readonly string StaticArcGISLayersPath;

            public static readonly string StaticOSM;

            public static readonly string ArcGISMapsDirectoryPath;
            /// <summary>
            /// These are const, unlike the string fields above, so reading them does not run the
            /// static constructor.
            /// </summary>
            public const string ImagesDirectory = "Images";
            public const string StaticMapsDirectory = "StaticMaps";
            public const string ShapeFilesDirectory = "ShapeFiles";
            public const string ArcGISLayersDirectory = "ArcGISLayers";
            public const string ArcGISMapsDirectory = "ArcGISMaps";
            public const string OpenStreetMapDirectory = "OpenStreetMap";
            public const string HydrantsDirectory = "Hydrants";
            public const string OfflineLocatorDirectory = "OfflineLocator";

            static ApplicationDocuments()
            {
                // Resolution order: CommonDocuments, then the APP_DOCUMENTS_PATH variable, else
                // throw; an exception here reaches callers as TypeInitializationException, and
                // every later use of the class fails the same way.
                string baseDocPath = _documentsPath;
                if (string.IsNullOrEmpty(baseDocPath))
                {
                    baseDocPath = Environment.GetEnvironmentVariable("APP_DOCUMENTS_PATH");
                }

                if (string.IsNullOrEmpty(baseDocPath))
                {
                    throw new ArgumentException("No valid documents path found. Set APP_DOCUMENTS_PATH environment variable or ensure CommonDocuments is available.");

                }

                _documentsDirectory = new DirectoryInfo(baseDocPath);
                _userDocumentsDirectory = string.IsNullOrEmpty(_userDocumentsPath) ? null : new DirectoryInfo(_userDocumentsPath);

                // Prevent invalid directory configuration
                if (_documentsDirectory.Parent == null || string.IsNullOrEmpty(_documentsDirectory.Parent.FullName))
                {
                    // A root such as C:\ has no parent, and every path below is built from that
                    // parent rather than from the documents folder itself.
                    throw new ArgumentException($"Documents directory '{_documentsDirectory.FullName}' has no parent or parent path is null/empty. Please check APP_DOCUMENTS_PATH or CommonDocuments path. It must not be a root directory.");
                }

                // Application folders are siblings of the documents folder: if it is
                // C:\Users\Public\Documents, MainDirectoryPath is C:\Users\Public combined with
                // MainDirectory, and SettingsDirectoryPath adds Settings beneath that.
                MainDirectoryPath = Path.Combine(_documentsDirectory.Parent.FullName, MainDirectory);
                SettingsDirectoryPath = Path.Combine(MainDirectoryPath, SettingsDirectory);
                LicenseDirectoryPath = Path.Combine(MainDirectoryPath, LicenseDirectory);
                DatabasesDirectoryPath = Path.Combine(MainDirectoryPath, DatabasesDirectory);
                BackupDirectoryPath = Path.Combine(MainDirectoryPath, BackupDirectory);
                ViewsDirectoryPath = Path.Combine(MainDirectoryPath, ViewsDirectory);
                // This is the only path two levels below MainDirectoryPath; its parent is the maps
                // folder assigned last in this constructor.
                OfflineLocatorDirectoryPath = Path.Combine(MainDirectoryPath, ArcGISMapsDirectory, OfflineLocatorDirectory);
                // Empty string, not null, when the user documents folder or its parent is
                // unavailable.
                UserMainDirectoryPath = _userDocumentsDirectory?.Parent != null ? _userDocumentsDirectory.Parent.FullName : string.Empty;
                PublicDirectoryPath = _documentsDirectory.Parent.FullName;
                HydrantsDirectoryPath = Path.Combine(MainDirectoryPath, HydrantsDirectory);
                ImagesDirectoryPath = Path.Combine(MainDirectoryPath, ImagesDirectory);
                StaticMapsDirectoryPath = Path.Combine(MainDirectoryPath, StaticMapsDirectory);
                ShapeFilesDirectoryPath = Path.Combine(MainDirectoryPath, ShapeFilesDirectory);
                StaticArcGISLayersPath = Path.Combine(MainDirectoryPath, ArcGISLayersDirectory);
                StaticOSM = Path.Combine(MainDirectoryPath, OpenStreetMapDirectory);
                ArcGISMapsDirectoryPath = Path.Combine(MainDirectoryPath, ArcGISMapsDirectory);
            }
        }
    }
}
