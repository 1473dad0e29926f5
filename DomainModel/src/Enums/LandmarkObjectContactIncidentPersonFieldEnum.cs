/*
 * Single field with value 1, whose translation key ends in Contact rather than in its member name.
 */
using Common.Attributes;

namespace DomainModel.Enums
{
    public enum LandmarkObjectContactIncidentPersonFieldEnum
    {
        [TranslationKeyAttribute("LandmarkObjectContactIncidentPersonFieldEnum_Contact")]
        LandmarkObjectContactId = 1,
    }
}
