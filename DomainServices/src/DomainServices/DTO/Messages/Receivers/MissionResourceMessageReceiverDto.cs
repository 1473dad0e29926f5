/*
 * Addresses a message to a mission resource, validating its text at construction and mapping to a
 * receiver entity on demand.
 */
using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages.Receivers
{
    public class MissionResourceMessageReceiverDto : MessageReceiverDto
    {
        public Guid MissionResourceId { get; }

        public string Text { get; }

        /// <param name="missionResourceId">
        /// <see cref="IMessageReceiverEntity.MissionResourceId"/>
        /// </param>
        /// <param name="text">
        /// <see cref="IMessageReceiverEntity.Text"/>
        /// </param>
        public MissionResourceMessageReceiverDto(Guid missionResourceId, string text, bool isCC)
        {
            // Null, empty or whitespace text throws ArgumentException; since the properties are
            // get-only, the text stays valid for the object's lifetime.
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Message receiver text is required.", nameof(text));
            }

            this.MissionResourceId = missionResourceId;
            this.Text = text;
            this.IsCC = isCC;
        }

        /// <inheritdoc />
        public override TEntity ToEntity<TEntity>()
        {
            // Sets MissionResourceId, Text and IsCC on a new entity; other receiver fields keep
            // their defaults.
            var entity = new TEntity
            {
                MissionResourceId = this.MissionResourceId,
                Text = this.Text,
                IsCC = this.IsCC
            };

            return entity;
        }
    }
}
