/*
 * A history section option: its int and string values, name, translation key and text, and the
 * entity type it belongs to.
 */
using Common.Enums;

namespace DomainServices.Services.ObjectManagement.History
{
    public class LandmarkObjectHistorySectionContract
    {
        public int IntValue { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
        public string TranslationKey { get; set; }
        public string TranslationValue { get; set; }
        public LoggableHistoryEntityEnum LoggableHistoryEntity { get; set; }
    }
}
