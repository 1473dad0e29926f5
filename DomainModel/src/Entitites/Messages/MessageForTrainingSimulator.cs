/*
 * Describes one scripted message for a training simulator: a headline, three text variants by
 * difficulty, the expected reaction, a grade, timing, a colour and a display order. Through the
 * optional MessageId and EventId it can point at a real Message and at another row of the same
 * type as its Event.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageForTrainingSimulator")]
    public class MessageForTrainingSimulator : SitedEntity
    {
        public bool ShowInTimeLine { get; set; }
        public MessageForTrainingSimulatorTypeEnum? Type { get; set; }
        public MessageForTrainingSimulatorKindEnum? Kind { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Headline { get; set; }
        public string TextDifficulty1 { get; set; }
        public string TextDifficulty2 { get; set; }
        public string TextDifficulty3 { get; set; }
        public string ExpectedReaction { get; set; }
        public string Notes { get; set; }
        public bool Change { get; set; }
        public string ChangeText { get; set; }
        public int? Grade { get; set; }
        /// <summary>
        /// Order is a plain int, so rows whose order was never set all share zero.
        /// </summary>
        public int Order { get; set; }
        public TrainingSimulatorMessageColorEnum Color { get; set; }

        [JsonIgnore]
        public Guid? MessageId { get; set; }
        [JsonIgnore]
        public Message Message { get; set; }
        [JsonIgnore]
        public Guid? EventId { get; set; }
        /// <summary>
        /// Self-reference: Event is another MessageForTrainingSimulator, and a null EventId leaves
        /// this row standalone.
        /// </summary>
        [JsonIgnore]
        public MessageForTrainingSimulator Event { get; set; }
    }
}
