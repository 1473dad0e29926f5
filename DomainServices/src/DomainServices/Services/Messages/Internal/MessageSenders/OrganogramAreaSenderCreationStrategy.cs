/*
 * Builds the sender description for a message sent on behalf of an organogram area. DoesMatch
 * checks only that OrganogramAreaId is set. CreateMessageSender validates the input the same way,
 * loads the area and returns its ID with a display text. Unlike the mission resource variant, that
 * text can fall back to the caller's own text.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Messages.Internal.MessageSenders;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageSenders
{
    internal class OrganogramAreaSenderCreationStrategy : IMessageSenderCreationStrategy
    {
        private readonly IRepository<OrganogramArea> organogramAreaRepository;

        public OrganogramAreaSenderCreationStrategy(IRepository<OrganogramArea> organogramAreaRepository)
        {
            this.organogramAreaRepository = organogramAreaRepository;
        }

        public bool DoesMatch(CreateMessageSenderDto createSenderDto)
        {
            if (createSenderDto == null)
            {
                throw new ArgumentNullException(nameof(createSenderDto));
            }

            return createSenderDto.OrganogramAreaId.HasValue;
        }

        public async Task<MessageSenderDto> CreateMessageSender(CreateMessageSenderDto createSenderDto)
        {
            if (createSenderDto == null)
            {
                throw new ArgumentNullException(nameof(createSenderDto));
            }

            // A direct call with a dto that has no OrganogramAreaId is rejected here rather than
            // querying with a null ID.
            if (!DoesMatch(createSenderDto))
            {
                throw new ArgumentException("Provided input information is not valid for message sender creation strategy of " +
                    "type '" + GetType().Name + "'.", nameof(createSenderDto));
            }

            var organogramArea = await organogramAreaRepository.GetAll()
                .SingleOrDefaultAsync(r => r.Id == createSenderDto.OrganogramAreaId);

            if (organogramArea == null)
            {
                throw new InvalidOperationException($"No sender organogram area found. ID: {createSenderDto.OrganogramAreaId.Value}");
            }

            // An area with a null or empty name takes the caller's Text instead, e.g. Name "" and
            // Text "Ops desk" gives "Ops desk"; a non-empty area name always wins over the input.
            var text = string.IsNullOrEmpty(organogramArea.Name) ? createSenderDto.Text : organogramArea.Name;

            return new MessageSenderDto
            {
                OrganogramAreaId = createSenderDto.OrganogramAreaId.Value,
                Text = text
            };
        }
    }
}
