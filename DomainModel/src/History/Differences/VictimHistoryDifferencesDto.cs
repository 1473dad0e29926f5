/*
 * Holds one changed victim field: new and old text values with optional Guids, the modification
 * time and information.
 */
using Common.Enums.EntityEnums;

namespace DomainModel.History.Differences
{
    public class VictimHistoryDifferencesDto
    {
        public string Value { get; set; }
        public Guid? ValueId { get; set; }
        public string OldValue { get; set; }
        public Guid? OldValueValueId { get; set; }
        public DateTime DateModified { get; set; }
        public string Information { get; set; }

        /// <summary>
        /// Names the victim field that changed.
        /// </summary>
        public VictimFieldEnum VictimField { get; set; }
    }
}
