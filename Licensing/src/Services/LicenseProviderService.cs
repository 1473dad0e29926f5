/*
 * Turns a license XML document into a License object and derives the values that later
 * verification needs. Get reads each field from elements found at any depth, applies fallback
 * element names and version-dependent remapping, builds LicenseFeatures from the filled license,
 * and finally stores a Base64 SHA-1 hash of the bytes the injected provider returns for it.
 * CopyWithOverridedProperties clones a license, replaces selected levels and the organization, and
 * rebuilds its features for a given synchronization role. Most private helpers turn a missing node
 * or unparseable text into null or a fixed default instead of throwing. GetImportExportEnum is the
 * exception to that.
 */
using Licensing.Enums;
using System;
using System.Xml;
using Common;
using Common.Enums;
using System.Globalization;
using System.Security.Cryptography;
using Licensing.Interfaces;
using Common.Enums.EntityEnums;

namespace Licensing.Services
{
    /// <summary>
    /// Holds no state except the injected byte provider, which is assigned once in the constructor,
    /// so one instance can parse any number of documents.
    /// </summary>
    public class LicenseProviderService : ILicenseProviderService
    {
        public LicenseProviderService(ISignableObjectAsByteArrayProviderService signableObjectAsByteArrayProviderService)
        {
            this.signableObjectAsByteArrayProviderService = signableObjectAsByteArrayProviderService;
        }

        /// <summary>
        /// Supplies the bytes that GetHash digests. Signature verification uses the same provider
        /// interface, so with one implementation the hash and the signature cover the same content.
        /// </summary>
        private ISignableObjectAsByteArrayProviderService signableObjectAsByteArrayProviderService;

        #region ILicenseProviderService Members
        /// <summary>
        /// A null document gives null instead of an exception. The synchronizationRole only reaches
        /// LicenseFeatures and changes none of the parsed fields.
        /// </summary>
        public License Get(XmlDocument licenseXml, SynchronizationRoleEnum? synchronizationRole = null)
        {
            if (licenseXml == null)
            {
                return null;
            }

            // The .// paths match an element of that name at any depth, so only element names
            // matter, not nesting. Several properties read differently named elements (EventLink
            // from Loxone, ReichertTetra from Reichert, Logistic from Logistics, HexagonOnCall
            // from HxGnOnCall), so renaming a property must keep its element name. Every flag
            // defaults to false when absent except HelpdeskTools, which defaults to true.
            var license = new License()
            {
                /* Basic  */
                ExpirationDate = GetNodeValueAsDateTime(licenseXml, ".//ExpirationDate"),
                Type = licenseXml.GetEnum<LicenseTypeEnum>(".//Type"),
                IsInternal = licenseXml.GetNodeValue(".//IsInternal", false),
                EvbitsContract = GetEvbitsContract(licenseXml, ".//EVBITScontract", ".//UpdateExpirationDate"),
                Version = GetAttributeTextValue(licenseXml, ".//License", "Version"),
                ScenarioCul = licenseXml.GetNodeValue<int?>(".//ScenarioCul"),
                GeomapCul = licenseXml.GetNodeValue<int?>(".//GeomapCul"),
                TrainerCul = licenseXml.GetNodeValue<int?>(".//TrainerCul"),
                ObjectManagementCul = licenseXml.GetNodeValue<int?>(".//ObjectManagementCul"),

                /* Advanced */
                GeomapsLevel = GetVersionGeomapsLevelEnum(licenseXml, ".//GeomapsLevel"),
                ScenarioLevel = GetVersionScenarioLevelEnum(licenseXml, ".//ScenarioLevel"),
                TrainerLevel = GetVersionTrainerLevelEnum(licenseXml, ".//TrainerLevel"),
                MobileLevel = GetVersionMobileLevelEnum(licenseXml, ".//MobileLevel"),
                ObjectManagementLevel = GetObjectManagementLevelEnum(licenseXml, ".//ObjectManagementLevel"),

                ClientName = licenseXml.GetNodeValue<string>(".//Client"),
                ArcGisLicense = licenseXml.GetNodeValue<string>(".//ArcGisLicense"),
                Description = licenseXml.GetNodeValue<string>(".//Description"),
                Organization = licenseXml.GetEnum<OrganizationEnum>(".//Organization"),
                Id = licenseXml.GetNodeValue<int?>(".//Id"),

                HelpdeskTools = licenseXml.GetNodeValue(".//HelpdeskTools", true),
                TrainingSimulation = licenseXml.GetNodeValue(".//TrainingSimulation", false),
                SevereWeatherMode = licenseXml.GetNodeValue(".//SevereWeatherMode", false),
                CriticalIncidentSituation = licenseXml.GetNodeValue(".//CriticalIncidentSituation", false),
                CommSvcAgent = licenseXml.GetNodeValue(".//CommSvcAgent", false),
                TelematicsAgent = licenseXml.GetNodeValue(".//TelematicsAgent", false),
                MailSvcAgent = licenseXml.GetNodeValue(".//MailSvcAgent", false),
                IprSvcAgent = licenseXml.GetNodeValue(".//IprSvcAgent", false),
                SebAgent = licenseXml.GetNodeValue(".//SebAgent", false),
                TetraPei = licenseXml.GetNodeValue(".//TetraPei", false),
                Cobra = licenseXml.GetNodeValue(".//Cobra", false),
                IxraDexLvS = licenseXml.GetNodeValue(".//IxraDex", false),
                ApiRead = licenseXml.GetNodeValue(".//ApiRead", false),
                ApiAdd = licenseXml.GetNodeValue(".//ApiAdd", false),
                ApiLogic = licenseXml.GetNodeValue(".//ApiLogic", false),
                ImportExportMode = GetImportExportEnum(licenseXml, ".//ImportExportMode"),
                AdditionalData = licenseXml.GetNodeValue<string>(".//AdditionalData"),

                Timestamp = licenseXml.GetNodeValue<string>(".//Timestamp"),
                Signature = licenseXml.GetNodeValue<string>(".//Signature"),
                Information = licenseXml.GetNodeOuterXml(".//Information"),

                // Client settings
                Ignis = licenseXml.GetNodeValue(".//Ignis", false),
                Divera = licenseXml.GetNodeValue(".//Divera", false),
                HELS = licenseXml.GetNodeValue(".//HELS", false),
                NIDA = licenseXml.GetNodeValue(".//NIDA", false),
                EMID = licenseXml.GetNodeValue(".//EMID", false),
                KEZ = licenseXml.GetNodeValue(".//KEZ", false),
                Eldis3 = licenseXml.GetNodeValue(".//Eldis3", false),
                Katsys = licenseXml.GetNodeValue(".//Katsys", false),
                MAUXML = licenseXml.GetNodeValue(".//MAUXML", false),
                IMBOS = licenseXml.GetNodeValue(".//IMBOS", false),
                RTMLardis = licenseXml.GetNodeValue(".//RTMLardis", false),
                SepuraPEI = licenseXml.GetNodeValue(".//SepuraPEI", false),
                IxraDexCiS = licenseXml.GetNodeValue(".//IxraDexCiS", false),
                SegItApi = licenseXml.GetNodeValue(".//SegItApi", false),
                CksCelios = licenseXml.GetNodeValue(".//CksCelios", false),
                MecomMoWaS = licenseXml.GetNodeValue(".//MecomMoWaS", false),
                Ivena = licenseXml.GetNodeValue(".//Ivena", false),
                Divi = licenseXml.GetNodeValue(".//Divi", false),
                BranemexLiveLicenseLevel = GetBranemexLiveLicenseLevel(licenseXml, ".//VersionBraneMexLiveLevel"),
                StreamLimit = GetBranemexLiveStreamLimit(licenseXml, ".//BraneMexLiveStreamLimit"),
                LiveAgentVideoProxy = licenseXml.GetNodeValue(".//LiveAgentVideoProxy", false),
                LiveAgentSSR = licenseXml.GetNodeValue(".//LiveAgentSSR", false),
                LiveAgentNETCO = licenseXml.GetNodeValue(".//LiveAgentNETCO", false),
                LiveAgentMACS = licenseXml.GetNodeValue(".//LiveAgentMACS", false),
                LiveAgentHHLASky = licenseXml.GetNodeValue(".//LiveAgentHHLASky", false),
                Status3IT = licenseXml.GetNodeValue(".//Status3IT", false),
                MotorolaPEI = licenseXml.GetNodeValue(".//MotorolaPEI", false),
                FiveG = licenseXml.GetNodeValue(".//FiveG", false),
                AlarmMail = licenseXml.GetNodeValue(".//AlarmMail", false),
                RescueTrack = licenseXml.GetNodeValue(".//RescueTrack", false),
                ComBOX = licenseXml.GetNodeValue(".//ComBOX", false),
                DMEAlarm = licenseXml.GetNodeValue(".//DMEAlarm", false),
                ElsApi = licenseXml.GetNodeValue(".//ElsApi", false),
                FrequentisLiveX = licenseXml.GetNodeValue(".//FrequentisLiveX", false),

                FireApp = licenseXml.GetNodeValue(".//FireApp", false),
                AlamoFe2 = licenseXml.GetNodeValue(".//AlamoFe2", false),
                ReichertTetra = licenseXml.GetNodeValue(".//Reichert", false),

                Dji = licenseXml.GetNodeValue(".//LiveAgentDJI", false),
                Daltarix = licenseXml.GetNodeValue(".//Daltarix", false),
                HexagonOnCall = licenseXml.GetNodeValue(".//HxGnOnCall", false),
                MPBOS = licenseXml.GetNodeValue(".//MPBOS", false),
                Bosch = licenseXml.GetNodeValue(".//Bosch", false),
                Magirus = licenseXml.GetNodeValue(".//Magirus", false),
                CxAware = licenseXml.GetNodeValue(".//CxAware", false),
                EventLink = licenseXml.GetNodeValue(".//Loxone", false),
                Weber = licenseXml.GetNodeValue(".//Weber", false),
                UCRI = licenseXml.GetNodeValue(".//UCRI", false),
                VIDaL = licenseXml.GetNodeValue(".//VIDaL", false),
                OTHGold = licenseXml.GetNodeValue(".//OTHGold", false),
                ZFCloud = licenseXml.GetNodeValue(".//ZFCloud", false),
                DRZ = licenseXml.GetNodeValue(".//LiveAgentDRZ", false),
                MultiMission = licenseXml.GetNodeValue(".//MultiMission", false),
                CrmTimeline = licenseXml.GetNodeValue(".//CrmTimeline", false),
                Cockpit = licenseXml.GetNodeValue(".//Cockpit", false),
                StationCockpit = licenseXml.GetNodeValue(".//StationCockpit", false),
                Departments = licenseXml.GetNodeValue(".//Departments", false),
                OAuth = licenseXml.GetNodeValue(".//OAuth", false),
                Logistic = licenseXml.GetNodeValue(".//Logistics", false),
            };

            // The TetraControl element is consulted only when Status3IT came out false, so a true
            // TetraControl can switch the flag on but a false one never switches a true Status3IT
            // off.
            if (!license.Status3IT)
            {
                license.Status3IT = licenseXml.GetNodeValue(".//TetraControl", false);
            }

            // Same one-way fallback: LardisAgent is read only when the RTMLardis element gave
            // false.
            if (!license.RTMLardis)
            {
                license.RTMLardis = licenseXml.GetNodeValue(".//LardisAgent", false);
            }

            // Version is the Version attribute of the License element. A missing attribute yields
            // an empty string, which the Version constructor rejects with an exception, so Get
            // needs that attribute. Below 2.0.0, the nine flags below are overwritten from the
            // named elements, replacing what their own elements gave. "2.0" also counts as below
            // "2.0.0", because its undefined build part compares lower than 0.
            if (new Version(license.Version) < new Version("2.0.0"))
            {
                license.CxAware = licenseXml.GetNodeValue(".//IMBOS", false);
                license.DRZ = licenseXml.GetNodeValue(".//IsInternal", false);
                license.Dji = licenseXml.GetNodeValue(".//MecomMoWaS", false);
                license.Daltarix = licenseXml.GetNodeValue(".//Divi", false);
                license.FireApp = licenseXml.GetNodeValue(".//Ignis", false);
                license.HexagonOnCall = licenseXml.GetNodeValue(".//HELS", false);
                license.Magirus = licenseXml.GetNodeValue(".//IMBOS", false);
                license.MPBOS = licenseXml.GetNodeValue(".//IMBOS", false);
                license.ZFCloud = licenseXml.GetNodeValue(".//IMBOS", false);
            }

            // Features are built only after the fallbacks and the version remapping, so the
            // license passed in already holds their results.
            license.Features = new LicenseFeatures(license, synchronizationRole);

            // The hash is taken last, over the bytes the provider returns for the finished
            // license.
            license.Hash = this.GetHash(license);

            return license;
        }

        /// <summary>
        /// Reassigns properties only on the clone, never on the argument. A null license fails at
        /// the Clone call.
        /// </summary>
        public License CopyWithOverridedProperties(License license, OrganizationEnum? organization, ScenarioLevelEnum? scenarioLevel, GeomapsLevelEnum? geomapsLevel, SynchronizationRoleEnum synchronizationRole)
        {
            License result = license.Clone();

            // With the lifted comparison, null compares false, and so does a value whose
            // underlying number is 0. Both leave the cloned level unchanged, so only a value above
            // 0 replaces it. The same rule applies to the scenario level and the organization
            // below.
            if (geomapsLevel > 0)
            {
                result.GeomapsLevel = geomapsLevel;
            }

            if (scenarioLevel > 0)
            {
                result.ScenarioLevel = scenarioLevel;
            }
           
            if (organization > 0)
            {
                result.Organization = organization;
            }

            // Features are rebuilt because the levels, the organization or the role may now differ
            // from those the clone's features were built from.
            result.Features = new LicenseFeatures(result, synchronizationRole);

            return result;
        }
        #endregion

        /// <summary>
        /// Tries the universal sortable format "u" (yyyy-MM-dd HH:mm:ssZ) first. Other text falls
        /// back to a parse with the current culture, so its accepted formats depend on the
        /// machine's culture settings. A missing node and unparseable text both give null.
        /// </summary>
        private DateTime? GetNodeValueAsDateTime(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);

            if (node == null)
            {
                return null;
            }

            // AssumeUniversal reads the text as UTC and AdjustToUniversal keeps it UTC, so the
            // result has Kind Utc and is not shifted to local time.
            if (DateTime.TryParseExact(node.InnerText, "u", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime result))
            {
                return result;
            }
            else if (DateTime.TryParse(node.InnerText, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns the attribute of the first matching element, or string.Empty when the element,
        /// its attribute collection or the attribute is missing. It never returns null, so callers
        /// need not check for null.
        /// </summary>
        private string GetAttributeTextValue(XmlDocument licenseXml, string xpathLicense, string attributeName)
        {
            XmlNode license = licenseXml.SelectSingleNode(xpathLicense);

            return license != null && license.Attributes != null && license.Attributes[attributeName] != null
                ? license.Attributes[attributeName].Value
                : string.Empty;
        }

        /// <summary>
        /// A missing node, empty text, or text naming no MobileLevelEnum member gives null. This
        /// Enum.TryParse overload is case-sensitive and also accepts numeric text, so "2" parses
        /// even when 2 is not a defined member.
        /// </summary>
        private MobileLevelEnum? GetVersionMobileLevelEnum(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }

            string value = node.InnerText;

            if (!string.IsNullOrEmpty(value))
            {
                // Correcting the spelling first makes Platinium and Platinum parse to the same
                // member.
                value = FixPlatinumTypo(value);

                if (Enum.TryParse<MobileLevelEnum>(value, out MobileLevelEnum levelEnum))
                {
                    return levelEnum;
                }
            }

            return null;
        }

        /// <summary>
        /// Follows the same rules as the mobile level, with TrainerLevelEnum as the target type.
        /// </summary>
        private TrainerLevelEnum? GetVersionTrainerLevelEnum(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }

            string value = node.InnerText;

            if (!string.IsNullOrEmpty(value))
            {
                value = FixPlatinumTypo(value);

                if (Enum.TryParse<TrainerLevelEnum>(value, out TrainerLevelEnum levelEnum))
                {
                    return levelEnum;
                }
            }

            return null;
        }

        /// <summary>
        /// Follows the same rules as the mobile level, with GeomapsLevelEnum as the target type.
        /// </summary>
        private GeomapsLevelEnum? GetVersionGeomapsLevelEnum(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }

            string value = node.InnerText;

            if (!string.IsNullOrEmpty(value))
            {
                value = FixPlatinumTypo(value);

                if (Enum.TryParse<GeomapsLevelEnum>(value, out GeomapsLevelEnum levelEnum))
                {
                    return levelEnum;
                }
            }

            return null;
        }

        /// <summary>
        /// Follows the same rules as the mobile level, with ScenarioLevelEnum as the target type.
        /// </summary>
        private ScenarioLevelEnum? GetVersionScenarioLevelEnum(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }

            string value = node.InnerText;

            if (!string.IsNullOrEmpty(value))
            {
                value = FixPlatinumTypo(value);

                if (Enum.TryParse<ScenarioLevelEnum>(value, out ScenarioLevelEnum levelEnum))
                {
                    return levelEnum;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the four nullable level helpers, this one always returns a value. Missing, empty
        /// or unparseable text all give Free, and no spelling correction is applied before parsing.
        /// </summary>
        private ObjectManagementLevelEnum GetObjectManagementLevelEnum(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);

            if (node == null)
            {
                return ObjectManagementLevelEnum.Free;
            }

            if (!string.IsNullOrEmpty(node.InnerText) && Enum.TryParse<ObjectManagementLevelEnum>(node.InnerText, out var level))
            {
                return level;
            }

            return ObjectManagementLevelEnum.Free;
        }

        /// <summary>
        /// Replace changes every occurrence inside the text, not only an exact whole value, so
        /// "PlatiniumPlus" becomes "PlatinumPlus".
        /// </summary>
        private string FixPlatinumTypo(string value)
        {
            return value.Replace("Platinium", "Platinum");
        }

        /// <summary>
        /// An explicit EVBITScontract value wins, false included. Only when that element yields no
        /// value does a parseable UpdateExpirationDate make the result true. For example, contract
        /// absent with a date present gives true, contract false with a date present gives false,
        /// and neither present gives false.
        /// </summary>
        private bool GetEvbitsContract(XmlDocument licenseXml, string xpathEVBITScontract, string xpathUpdateExpirationDate)
        {
            bool? contract = licenseXml.GetNodeValue<bool?>(xpathEVBITScontract);
            DateTime? updateExpirationDate = GetNodeValueAsDateTime(licenseXml, xpathUpdateExpirationDate);

            if (contract.HasValue)
            {
                return contract.Value;
            }
            else if (updateExpirationDate.HasValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the other helpers, non-empty text that names no ImportExportEnum member makes
        /// Enum.Parse throw an ArgumentException, which leaves Get uncaught. An empty result gives
        /// null.
        /// </summary>
        private ImportExportEnum? GetImportExportEnum(XmlDocument licenseXml, string xpath)
        {
            string importExportMode = licenseXml.GetNodeValue<string>(xpath, string.Empty);
            return !string.IsNullOrEmpty(importExportMode) ? (ImportExportEnum)Enum.Parse(typeof(ImportExportEnum), importExportMode) : null;
        }

        /// <summary>
        /// Missing, empty or unparseable text all fall back to Lite, so this level is never left
        /// unset.
        /// </summary>
        private BranemexLiveLicenseLevelEnum GetBranemexLiveLicenseLevel(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);

            if (node != null)
            {
                string value = node.InnerText;

                if (!string.IsNullOrEmpty(value) && Enum.TryParse<BranemexLiveLicenseLevelEnum>(value, out var level))
                {
                    return level;
                }
            }

            return BranemexLiveLicenseLevelEnum.Lite;
        }

        /// <summary>
        /// Returns null for a missing node, empty text or non-integer text. Text outside the int
        /// range also gives null, because int.TryParse fails on overflow instead of wrapping.
        /// </summary>
        private int? GetBranemexLiveStreamLimit(XmlDocument licenseXml, string xpath)
        {
            XmlNode node = licenseXml.SelectSingleNode(xpath);

            if (node != null)
            {
                string value = node.InnerText;

                if (!string.IsNullOrEmpty(value) && int.TryParse(value, out var level))
                {
                    return level;
                }
            }

            return null;
        }

        /// <summary>
        /// SHA-1 yields 20 bytes, which Base64 encodes as 28 characters. With
        /// SignableObjectAsByteArrayProviderService the input is the UTF-8 encoding of the
        /// Information outer XML, so the hash follows that text alone.
        /// </summary>
        private string GetHash(License license)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] bytes = this.signableObjectAsByteArrayProviderService.Get(license);

                byte[] hash = sha.ComputeHash(bytes);
                return Convert.ToBase64String(hash);
            }
        }
    }
}
