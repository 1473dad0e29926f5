/*
 * Produces a landmark object type's display name: predefined types get a localized string looked
 * up from their system type's translation key, while all other types return their stored name
 * unchanged.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Localization;

namespace DomainServices.Services.ObjectManagement;

public static class LandmarkObjectTypeEntityExtensions
{
    public static string GetName(this LandmarkObjectType type, ILocalizationProvider localizationProvider)
    {
        // SkipInitialSynchronization serves as the predefined flag, so only types with it set are
        // localized.
        return GetName(type.SystemType, type.Name, type.SkipInitialSynchronization, localizationProvider);
    }

    public static string GetName(SystemLandmarkObjectTypeEnum? systemType, string name, bool isPredefined, ILocalizationProvider localizationProvider)
    {
        if (isPredefined)
            return localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(systemType));

        return name;
    }
}
