/*
 * Addresses a message to a department; the constructor rejects blank text, and ToEntity turns the
 * receiver into any receiver entity type.
 */
using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages.Receivers
{
    public class DepartmentMessageReceiverDto : MessageReceiverDto
    {
        public Guid DepartmentId { get; }

        public string Text { get; }

        public Guid? MissionId { get; set; }

        /// <param name="departmentId">
        /// <see cref="IMessageReceiverEntity.DepartmentStationId"/>
        /// </param>
        /// <param name="text">
        /// <see cref="IMessageReceiverEntity.Text"/>
        /// </param>
        public DepartmentMessageReceiverDto(Guid departmentId, string text, bool isCC, Guid? missionId = default)
        {
            // Null, empty or whitespace-only text throws ArgumentException before any property is
            // set, and Text is get-only, so every instance keeps usable text.
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Message receiver text is required.", nameof(text));
            }

            this.DepartmentId = departmentId;
            this.Text = text;
            this.IsCC = isCC;
            this.MissionId = missionId;
        }
        
        /// <inheritdoc />
        public override TEntity ToEntity<TEntity>()
        {
            // Writes DepartmentId into DepartmentStationId and copies Text and IsCC; the entity's
            // other receiver fields keep their constructor defaults.
            var entity = new TEntity
            {
                DepartmentStationId = this.DepartmentId,
                Text = this.Text,
                IsCC = this.IsCC
            };

            return entity;
        }
    }
}
