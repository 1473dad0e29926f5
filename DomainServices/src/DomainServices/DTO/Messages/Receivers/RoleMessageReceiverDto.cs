/*
 * Addresses a message to a role, optionally narrowed to a department; both constructors reject
 * blank text, and ToEntity maps the department to the entity's department station.
 */
using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages.Receivers
{
    public class RoleMessageReceiverDto : MessageReceiverDto
    {
        public Guid RoleId { get; }

        public Guid? DepartmentId { get; }

        /// <summary>
        /// Text and MissionId have public setters and can change after construction; RoleId and
        /// DepartmentId cannot.
        /// </summary>
        public string Text { get; set; }

        public Guid? MissionId { get; set; }

        /// <param name="roleId">
        /// <see cref="IMessageReceiverEntity.RoleId"/>
        /// </param>
        /// <param name="text">
        /// <see cref="IMessageReceiverEntity.Text"/>
        /// </param>
        public RoleMessageReceiverDto(Guid roleId, string text, bool isCC)
        {
            // Rejects null, empty or whitespace text; this constructor leaves DepartmentId null,
            // so ToEntity writes a null DepartmentStationId.
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Message receiver text is required.", nameof(text));
            }

            this.RoleId = roleId;
            this.Text = text;
            this.IsCC = isCC;
        }

        /// <summary>
        /// Same text check, but also records the department; for example, role R with department D
        /// yields an entity with RoleId R and DepartmentStationId D.
        /// </summary>
        public RoleMessageReceiverDto(Guid roleId, Guid departmentId,  string text, bool isCC)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Message receiver text is required.", nameof(text));
            }

            this.RoleId = roleId;
            this.DepartmentId = departmentId;
            this.Text = text;
            this.IsCC = isCC;
        }

        /// <inheritdoc />
        public override TEntity ToEntity<TEntity>()
        {
            var entity = new TEntity
            {
                RoleId = this.RoleId,
                DepartmentStationId = this.DepartmentId,
                Text = this.Text,
                IsCC = this.IsCC
            };

            return entity;
        }
    }
}
