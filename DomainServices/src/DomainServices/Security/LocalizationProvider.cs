/*
 * Resolves display texts for resource keys in the session's UI language. Keyed lookups first ask
 * the translation overwrite service and fall back to the shared resource file.
 * GetLocalizedValueFromList bypasses both and answers from fixed per-language tables that cover
 * only symbol category enum keys. The UI language comes from the session settings provider and
 * defaults to en when empty.
 */
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.TranslationOverwrite;
using System.Globalization;

namespace DomainServices.Security
{
    public class LocalizationProvider : ILocalizationProvider
    {
        private readonly IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider;
        private readonly ITranslationOverwriteService translationOverwriteService;
        public LocalizationProvider(IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider, ITranslationOverwriteService translationOverwriteService)
        {
            this.getCurrentUserSessionSettingsProvider = getCurrentUserSessionSettingsProvider;
            this.translationOverwriteService = translationOverwriteService;
        }

        /// <summary>
        /// Uses the explicit culture if one is given, otherwise English, not the session language.
        /// A non-empty overwrite always wins over the resource file.
        /// </summary>
        public string GetLocalizedValue(string key, CultureInfo cultureInfo = null)
        {
            var overwritenValue = translationOverwriteService.GetTranslation(key);

            if (!string.IsNullOrEmpty(overwritenValue))
            {
                return overwritenValue;
            }

            // ResourceManager.GetString returns null when the key is absent from the resource and
            // its fallbacks, so callers can receive null despite the null-forgiving operator.
            return global::Common.Resources.Resource.ResourceManager.GetString(key, cultureInfo ?? new CultureInfo("en"))!;
        }

        /// <summary>
        /// Does not consult the overwrite service or the resource file. The result depends only on
        /// the hard-coded tables below.
        /// </summary>
        public string GetLocalizedValueFromList(string key)
        {
            var cultureUiCode = this.GetUiCulture();

            return GetCultureTranslatedString(key, cultureUiCode);
        }

        /// <summary>
        /// A call with just a key binds to this overload rather than the one with an optional
        /// culture, because C# prefers the candidate that needs no defaulted arguments.
        /// </summary>
        public string GetLocalizedValue(string key)
        {
            var overwritenValue = translationOverwriteService.GetTranslation(key);

            if (!string.IsNullOrEmpty(overwritenValue))
            {
                return overwritenValue;
            }

            var cultureUiCode = this.GetUiCulture();

            // The header text is used as a culture name exactly as sent, and an invalid culture
            // name makes the CultureInfo constructor throw.
            return global::Common.Resources.Resource.ResourceManager.GetString(key, new CultureInfo(cultureUiCode))!;
        }

        /// <summary>
        /// Returns the raw X-Current-Ui-Language header text, or en when the provider reports it as
        /// empty. No normalisation is applied, so en-US stays en-US.
        /// </summary>
        public string GetUiCulture()
        {
            var sessionLanguage = getCurrentUserSessionSettingsProvider.GetCurrentUiLanguage();

            if (string.IsNullOrEmpty(sessionLanguage))
            {
                sessionLanguage = "en";
            }

            return sessionLanguage;
        }

        public string GetCultureTranslatedString(string key, string cultureUiCode)
        {
            // we only need the translation of the enums, they all start with Enum_
            switch (cultureUiCode)
            {
                // Codes are compared exactly and case-sensitively. de, de-DE and de-de reach the
                // German table, but en-US, pl-PL or DE fall through to the default.
                case "de":
                case "de-DE":
                case "de-de":
                    return GetDETranslation(key);
                case "en":
                    return GetENTranslation(key);
                case "pl":
                    return GetPLTranslation(key);
                case "ar":
                    return GetARTranslation(key);
                // An unsupported culture yields a message containing the code, for example Key not
                // found - fr, instead of throwing.
                default:
                    return "Key not found - " + cultureUiCode;
            }
        }

        /// <summary>
        /// Each of the four tables maps the same twelve SymbolCategoryEnum keys, and any other key
        /// returns the fixed text Key not found.
        /// </summary>
        public string GetDETranslation(string key)
        {
            switch (key)
            {
                case "Enum_SymbolCategoryEnum_All": return "Alle";
                case "Enum_SymbolCategoryEnum_Fire": return "Feuerwehr/KatS";
                case "Enum_SymbolCategoryEnum_USAR": return "Technisches Hilfswerk";
                case "Enum_SymbolCategoryEnum_EMS": return "Rettungs-/Sanitätsdienst";
                case "Enum_SymbolCategoryEnum_Police": return "Polizei";
                case "Enum_SymbolCategoryEnum_Army": return "Bundeswehr";
                case "Enum_SymbolCategoryEnum_Other": return "Sonstige";
                case "Enum_SymbolCategoryEnum_Action": return "Aktion / Gefahr";
                case "Enum_SymbolCategoryEnum_Organogram": return "Aufbauorganisation";
                case "Enum_SymbolCategoryEnum_People": return "Personen";
                case "Enum_SymbolCategoryEnum_Active": return "Interaktive";
                case "Enum_SymbolCategoryEnum_ObjectManagement": return "Objekt Symbole";
                default:
                    return "Key not found";
            }
        }

        /// <summary>
        /// English table. Keeping the key set identical across all four tables is what lets every
        /// supported language answer the same keys.
        /// </summary>
        public string GetENTranslation(string key)
        {
            switch (key)
            {
                case "Enum_SymbolCategoryEnum_All": return "All";
                case "Enum_SymbolCategoryEnum_Fire": return "Fire";
                case "Enum_SymbolCategoryEnum_USAR": return "USAR";
                case "Enum_SymbolCategoryEnum_EMS": return "EMS";
                case "Enum_SymbolCategoryEnum_Police": return "Police";
                case "Enum_SymbolCategoryEnum_Army": return "Army";
                case "Enum_SymbolCategoryEnum_Other": return "Other";
                case "Enum_SymbolCategoryEnum_Action": return "Action / Danger";
                case "Enum_SymbolCategoryEnum_Organogram": return "Organogram";
                case "Enum_SymbolCategoryEnum_People": return "People";
                case "Enum_SymbolCategoryEnum_Active": return "Active";
                case "Enum_SymbolCategoryEnum_ObjectManagement": return "Object type symbols";
                default:
                    return "Key not found";
            }
        }

        /// <summary>
        /// Polish table, selected only by the exact code pl.
        /// </summary>
        public string GetPLTranslation(string key)
        {
            switch (key)
            {
                case "Enum_SymbolCategoryEnum_All": return "Wszystko";
                case "Enum_SymbolCategoryEnum_Fire": return "Ogień";
                case "Enum_SymbolCategoryEnum_USAR": return "Federalna agencja ds. pomocy technicznej";
                case "Enum_SymbolCategoryEnum_EMS": return "Służba ratownicza/paramedyczna";
                case "Enum_SymbolCategoryEnum_Police": return "Policja";
                case "Enum_SymbolCategoryEnum_Army": return "Armia";
                case "Enum_SymbolCategoryEnum_Other": return "Inne";
                case "Enum_SymbolCategoryEnum_Action": return "Akcja / Niebezpieczeństwo";
                case "Enum_SymbolCategoryEnum_Organogram": return "Organogram";
                case "Enum_SymbolCategoryEnum_People": return "Ludzie";
                case "Enum_SymbolCategoryEnum_Active": return "Aktywny";
                case "Enum_SymbolCategoryEnum_ObjectManagement": return "Symbole typów obiektów";
                default:
                    return "Key not found";
            }
        }

        /// <summary>
        /// Arabic table, selected only by the exact code ar.
        /// </summary>
        public string GetARTranslation(string key)
        {
            switch (key)
            {
                case "Enum_SymbolCategoryEnum_All": return "الكل . الجميع";
                case "Enum_SymbolCategoryEnum_Fire": return "قوات مكافحة الحرائق";
                case "Enum_SymbolCategoryEnum_USAR": return "فريق المساعدة التقنية";
                case "Enum_SymbolCategoryEnum_EMS": return "خدمة طبية / الإنقاذ";
                case "Enum_SymbolCategoryEnum_Police": return "الشرطة";
                case "Enum_SymbolCategoryEnum_Army": return "الجيش";
                case "Enum_SymbolCategoryEnum_Other": return "خيارات أخرى";
                case "Enum_SymbolCategoryEnum_Action": return "الإجراء / خطر";
                case "Enum_SymbolCategoryEnum_Organogram": return "المخطط التنظيمي";
                case "Enum_SymbolCategoryEnum_People": return "الناس";
                case "Enum_SymbolCategoryEnum_Active": return "نشظ";
                case "Enum_SymbolCategoryEnum_ObjectManagement": return "to translate: Object types symbols";
                default:
                    return "Key not found";
            }
        }
    }
}
