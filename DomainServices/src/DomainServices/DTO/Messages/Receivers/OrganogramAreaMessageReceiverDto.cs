/*
 * Addresses a message to an organogram area; the area id and text are fixed at construction.
 */
using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages.Receivers
{
    public class OrganogramAreaMessageReceiverDto : MessageReceiverDto
    {
        public Guid OrganogramAreaId { get; }

        public string Text { get; }

        /// <param name="organogramAreaId">
        /// <see cref="IMessageReceiverEntity.OrganogramAreaId"/>
        /// </param>
        /// <param name="text">
        /// <see cref="IMessageReceiverEntity.Text"/>
        /// </param>
        public OrganogramAreaMessageReceiverDto(Guid organogramAreaId, string text, bool isCC)
        {
            // Null, empty or whitespace text throws ArgumentException naming the parameter text,
            // before any property is assigned.
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Message receiver text is required.", nameof(text));
            }

            this.OrganogramAreaId = organogramAreaId;
            this.Text = text;
            this.IsCC = isCC;
        }

        /// <inheritdoc />
        public override TEntity ToEntity<TEntity>()
        {
            // Copies the area id, text and CC flag into a new entity of the requested type,
            // leaving its other receiver ids unset.
            var entity = new TEntity
            {
                OrganogramAreaId = this.OrganogramAreaId,
                Text = this.Text,
                IsCC = this.IsCC
            };

            return entity;
        }
    }
}
