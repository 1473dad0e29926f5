/*
 * Request to change the mission and working status of several mission resources in one mission,
 * optionally sending a message or dispatch note to them. Attributes cover the required ids and
 * statuses, and Validate adds the rule that at least one receiver is given.
 */
using Common;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class ChangeResourcesMissionStatusContract : IValidatableObject
    {
        [TranslatedRequired]
        public Guid? MissionId { get; set; }
        [TranslatedRequired]
        public ResourceMissionStatusEnum MissionStatus { get; set; }
        [TranslatedRequired]
        public ResourceWorkingStatusEnum WorkingStatus { get; set; }
        public int? MaxMissionTimeInMinutes { get; set; }
        public Guid? OrganogramAreaId { get; set; }
        public DateTime? ArrivalTime { get; set; }
        public bool IsLeader { get; set; }
        public bool SendMessage { get; set; }
        public string DispatchNote { get; set; }
        public string Message { get; set; }
        [TranslatedRequired]
        public Guid? SenderRoleId { get; set; }
        [TranslatedRequired]
        public IEnumerable<Guid> ReceiverMissionResourceIds { get; set; } = Enumerable.Empty<Guid>();

        /// <summary>
        /// Yields a single error built from the translation key below when the receiver list is
        /// null or empty, and nothing otherwise; as an iterator it runs only when its results are
        /// enumerated.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (ReceiverMissionResourceIds == null || !ReceiverMissionResourceIds.Any())
            {
                var translation = new ValidationErrorTranslation
                {
                    TranslationKey = "MessageForm_AtLeastOneReceiverRequired"
                };

                yield return new ValidationResult(translation.ToString());
            }
        }
    }
}
