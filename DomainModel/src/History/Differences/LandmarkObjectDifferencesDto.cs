using Common.Enums;

namespace DomainModel.History.Differences
{
    /// <summary>
    /// One changed field of a landmark object, with its value before and after the change.
    /// </summary>
    public class LandmarkObjectDifferencesDto
    {
        /// <summary>
        /// Changed value (FK FriendlyName or primitive)
        /// </summary>
        public string ValueBefore { get; set; }
        public string ValueAfter { get; set; }
        /// <summary>
        /// field changed (PROPERTY name)
        /// </summary>
        public int LandmarkObjectField { get; set; }

        /// <summary>
        /// For a foreign key field, the ids of the referenced records before and after the change.
        /// </summary>
        public Guid? ValueIdBefore { get; internal set; }

        public Guid? ValueIdAfter { get; set; }
        public HistoryObjectRenderTypeEnum RenderType { get; set; }
    }

}
