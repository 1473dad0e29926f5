/*
 * Builds the single receiver for a message addressed to one department station. After the
 * DoesMatch check, it loads the station by the request's DepartmentId. It returns the station as a
 * department receiver whose text is the abbreviation alone, without the prefix the all-departments
 * strategy adds, and with no mission ID.
 */
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics.CodeAnalysis;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation
{
    internal class DepartmentReceiversCreationStrategy : BaseMessageReceiverCreationStrategy
    {
        public override async Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto)
        {
            ArgumentNullException.ThrowIfNull(createReceiversDto, nameof(createReceiversDto));
            if (!DoesMatch(createReceiversDto))
            {
                throw new ArgumentException(
                    $"Provided input information is not valid for message receviers creation strategy of type '{this.GetType().Name}'.)",
                    nameof(createReceiversDto));
            }

            // SingleOrDefaultAsync yields null when no station has this ID and throws if more than
            // one does.
            DepartmentStation departmentReceiver = 
                await this.departmentStationRepository.GetAll().SingleOrDefaultAsync(d => d.Id == createReceiversDto.DepartmentId);

            // A missing station is reported as an InvalidOperationException naming the ID, rather
            // than as an empty list.
            if (departmentReceiver is null)
            {
                throw new InvalidOperationException($"No receiver department station found. ID: {createReceiversDto.DepartmentId.Value}");
            }

            return new List<MessageReceiverDto>
            {
                new DepartmentMessageReceiverDto(createReceiversDto.DepartmentId!.Value, departmentReceiver.Abbreviation, createReceiversDto.IsCC, null)
            };
        }

        public DepartmentReceiversCreationStrategy(IRepository<DepartmentStation> departmentStationRepository, IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice) :
            base(messageReceiverTypeMatchingSubservice)
        {
            this.departmentStationRepository = departmentStationRepository;
            // ReceiverType is assigned in the constructor instead of by an initializer. The base
            // constructor does not read it, so it is set before DoesMatch can use it.
            ReceiverType = MessageReceiverKindEnum.Department;
        }

        public override MessageReceiverKindEnum ReceiverType { get; }
        private readonly IRepository<DepartmentStation> departmentStationRepository;
    }
}
