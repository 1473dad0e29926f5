/*
 * Builds the receiver list for a message addressed to a single mission resource. DoesMatch copies
 * the request's fields into a matching description, asks the shared matching subservice for the
 * receiver kind, and accepts only the mission-resource kind. CreateMessageReceivers repeats that
 * check, loads the mission resource by ID to read its name, and returns one receiver carrying the
 * ID, the name and the CC flag.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageReceivers
{
    internal class MissionResourceReceiversCreationStrategy : IMessageReceiverCreationStrategy
    {
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice;

        public MissionResourceReceiversCreationStrategy(
            IRepository<MissionResource> missionResourceRepository,
            IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice
        )
        {
            this.missionResourceRepository = missionResourceRepository;
            this.messageReceiverTypeMatchingSubservice = messageReceiverTypeMatchingSubservice;
        }

        public bool DoesMatch(CreateMessageReceiversDto createReceiverDto)
        {
            if (createReceiverDto == null)
            {
                throw new ArgumentNullException(nameof(createReceiverDto));
            }

            // Only these fields are copied, so MissionId and SenderDepartmentId stay null on the
            // description. The mission and all-departments matchers therefore cannot accept it
            // through those fields.
            var matchingDto = new MessageReceiverTypeMatchingDto
            {
                DepartmentId = createReceiverDto.DepartmentId,
                MissionResourceId = createReceiverDto.MissionResourceId,
                OrganogramAreaId = createReceiverDto.OrganogramAreaId,
                ReceiverGroupId = createReceiverDto.ReceiverGroupId,
                RoleId = createReceiverDto.RoleId,
                Text = createReceiverDto.Text,
                IsExternalRole = createReceiverDto.IsExternalRole,
            };
            // The subservice throws NotSupportedException when no matcher accepts the description,
            // so for unrecognised input this method throws rather than returning false.
            var receiverType = this.messageReceiverTypeMatchingSubservice.GetMatchingReceiverType(matchingDto);
            return receiverType == MessageReceiverKindEnum.MissionResource;
        }

        public async Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto)
        {
            if (createReceiversDto == null)
            {
                throw new ArgumentNullException(nameof(createReceiversDto));
            }

            // Rechecked here so that a caller who skips DoesMatch still cannot build a receiver
            // from input of another kind. The shown mission-resource matcher accepts only a
            // non-null MissionResourceId, and the .Value reads below rely on that.
            if (!DoesMatch(createReceiversDto))
            {
                throw new ArgumentException(
                    paramName: nameof(createReceiversDto),
                    message: $"Provided input information is not valid for message receviers creation strategy of type '{this.GetType().Name}'.)"
                );
            }

            // SingleOrDefaultAsync returns null for a missing ID and throws if more than one row
            // matches.
            var missionResource = await this.missionResourceRepository
                .GetAll()
                .SingleOrDefaultAsync(r => r.Id == createReceiversDto.MissionResourceId);
            if (missionResource == null)
            {
                throw new InvalidOperationException($"No receiver mission resource found. ID: {createReceiversDto.MissionResourceId.Value}");
            }

            // The result is always a one-element list, and IsCC is passed through unchanged.
            var receivers = new List<MessageReceiverDto>
            {
                new MissionResourceMessageReceiverDto(
                    createReceiversDto.MissionResourceId.Value,
                    missionResource.Name,
                    createReceiversDto.IsCC
                )
            };
            return receivers;
        }
    }
}
