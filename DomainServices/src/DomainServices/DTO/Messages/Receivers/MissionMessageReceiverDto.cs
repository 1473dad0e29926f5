/*
 * Addresses a message to a mission; it is filled through an object initializer and, unlike the
 * constructor-based receivers, checks no text.
 */
using System;
using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages.Receivers
{
    public class MissionMessageReceiverDto : MessageReceiverDto
    {
        public Guid MissionId { get; init; }

        public string Text { get; init; }

        /// <summary>
        /// Hides the base IsCC with an init accessor so initializers can set the base flag, whose
        /// setter is otherwise protected.
        /// </summary>
        public new bool IsCC { get => base.IsCC; init => base.IsCC = value; }

        /// <inheritdoc />
        public override TEntity ToEntity<TEntity>()
        {
            var entity = new TEntity
            {
                MissionId = this.MissionId,
                Text = this.Text,
                IsCC = base.IsCC
            };

            return entity;
        }
    }
}
