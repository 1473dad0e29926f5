/*
 * String lookup by key, optionally per culture, or from lists, plus the current UI culture.
 */
using System.Globalization;

namespace DomainServices.Interfaces.Localization;

public interface ILocalizationProvider
{
    string GetLocalizedValue(string key, CultureInfo? cultureInfo = null);
    string GetLocalizedValue(string key);
    string GetLocalizedValueFromList(string key);
    string GetUiCulture();
}
