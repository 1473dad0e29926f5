/*
 * Turns enum values, nullable enums or raw integers into localized text by looking up each value's
 * translation key. An empty string is returned when the value is missing.
 */
using System;
using Common;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Reports.Internal.Subservices.Formatting;

namespace DomainServices.Services.Reports.Internal.Subservices.Formatting
{
    public class MessageReportFormatterService : IMessageReportFormatterService
    {
        private readonly ILocalizationProvider localizationProvider;

        public MessageReportFormatterService(ILocalizationProvider localizationProvider)
        {
            this.localizationProvider = localizationProvider;
        }

        public string GetEnumAsString<T>(T value) where T : struct, IConvertible
        {
            // The generic constraint cannot limit T to enums, so this check runs at run time and
            // throws for other structs.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            // Boxing to Enum allows the extension call GetTranslationKey, and its result is then
            // localized.
            return localizationProvider.GetLocalizedValue(((Enum)(object)value).GetTranslationKey());
        }

        public string GetEnumAsString<T>(T? nullableValue) where T : struct, IConvertible
        {
            return nullableValue.HasValue ? GetEnumAsString(nullableValue.Value) : string.Empty;
        }
        
        public string GetEnumAsString<T>(int? nullableValue) where T : struct, IConvertible
        {
            // Enum.ToObject also accepts integers that match no defined member, and such values
            // are still passed on to the lookup.
            return nullableValue.HasValue ? GetEnumAsString((T) Enum.ToObject(typeof(T), nullableValue.Value)) : string.Empty;
        }
    }
}
