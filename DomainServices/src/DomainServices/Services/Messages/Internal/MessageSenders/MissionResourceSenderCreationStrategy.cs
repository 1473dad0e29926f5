/*
 * Builds the sender description for a message sent on behalf of a mission resource. DoesMatch
 * accepts any input that carries a MissionResourceId. CreateMessageSender checks that again, loads
 * the resource through the injected repository and returns a MessageSenderDto holding the ID, with
 * the resource name as display text.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Messages.Internal.MessageSenders;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageSenders
{
    internal class MissionResourceSenderCreationStrategy : IMessageSenderCreationStrategy
    {
        private readonly IRepository<MissionResource> missionResourceRepository;

        public MissionResourceSenderCreationStrategy(IRepository<MissionResource> missionResourceRepository)
        {
            this.missionResourceRepository = missionResourceRepository;
        }

        public bool DoesMatch(CreateMessageSenderDto createSenderDto)
        {
            if (createSenderDto == null)
            {
                throw new ArgumentNullException(nameof(createSenderDto));
            }

            return createSenderDto.MissionResourceId.HasValue;
        }

        public async Task<MessageSenderDto> CreateMessageSender(CreateMessageSenderDto createSenderDto)
        {
            if (createSenderDto == null)
            {
                throw new ArgumentNullException(nameof(createSenderDto));
            }

            // Repeating the match check means a direct call with a dto that has no
            // MissionResourceId fails with ArgumentException instead of reaching the query below.
            if (!DoesMatch(createSenderDto))
            {
                throw new ArgumentException("Provided input information is not valid for message sender creation strategy of " +
                    "type '" + GetType().Name + "'.", nameof(createSenderDto));
            }

            // SingleOrDefaultAsync yields null when no row has the ID and throws if several do;
            // the null case becomes an InvalidOperationException below, so an unknown ID never
            // produces a sender.
            var missionResource = await missionResourceRepository.GetAll()
                .SingleOrDefaultAsync(r => r.Id == createSenderDto.MissionResourceId);

            if (missionResource == null)
            {
                throw new InvalidOperationException($"No sender mission resource found. ID: {createSenderDto.MissionResourceId.Value}");
            }

            // The resource name is copied as it is, with no fallback to any text supplied in the
            // input.
            return new MessageSenderDto
            {
                MissionResourceId = createSenderDto.MissionResourceId.Value,
                Text = missionResource.Name
            };
        }
    }
}
