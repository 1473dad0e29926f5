/*
 * Connects the REST API's message type contracts to the domain layer. For writes, the REST
 * contract is mapped to the domain input form contract and passed to the message type service.
 * Reads skip that service. They query the repository directly and project each entity, with its
 * receivers, into a REST contract. All three read methods share one query builder, which applies
 * whichever of the id, external id and name filters is supplied.
 */
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MessageTypes;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel.Entitites.Messages;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Services
{
    public class MessageTypeRestApiService : IMessageTypeRestApiService
    {
        #region File Data Field
        private readonly IMessageTypeService messageTypeService;
        private readonly IRepository<MessageType> messageTypeRepository;
        #endregion File Data Field

        #region Constructor
        public MessageTypeRestApiService(
            IMessageTypeService messageTypeService,
            IRepository<MessageType> messageTypeRepository)
        {
            this.messageTypeService = messageTypeService;
            this.messageTypeRepository = messageTypeRepository;
        }
        #endregion Constructor

        public async Task<AddOperationResultContract> Add(MessageTypeRestApiContract contract)
        {
            // Passes no id, so the mapped input contract has a null Id, which is what the service
            // receives for a new record.
            return await messageTypeService.Add(GetAddEditContract(contract));
        }

        public async Task<OperationResultContract> Update(Guid id, MessageTypeRestApiContract contract)
        {
            // The id of the record to change comes only from the argument. GetAddEditContract
            // never copies an Id from the REST contract.
            return await messageTypeService.Edit(GetAddEditContract(contract, id));
        }

        /// <summary>
        /// Copies fields one to one, except that IsDefaultForDiary becomes DefaultForDiary and a
        /// missing Priority becomes Low. For example, a request with no priority is saved as
        /// MessagePriorityEnum.Low.
        /// </summary>
        private MessageTypeInputFormContract GetAddEditContract(MessageTypeRestApiContract contract, Guid? id = null)
        {
            var addEditContract = new MessageTypeInputFormContract()
            {
                Id = id,
                ExternalId = contract.ExternalId,
                Name = contract.Name,
                Accuracy = contract.Accuracy,
                Color = contract.Color,
                DefaultForDiary = contract.IsDefaultForDiary,
                Direction = contract.Direction,
                Priority = contract.Priority ?? MessagePriorityEnum.Low,
                TransportWay = contract.TransportWay,
                Status = contract.Status,
                IsNote = contract.IsNote
            };

            return addEditContract;
        }

        public async Task<List<MessageTypeRestApiContract>> Get(MessageTypeFilterModel filterModel)
        {
            return await GetMessageTypesForRestApi(filterModel: filterModel);
        }

        public async Task<MessageTypeRestApiContract?> Get(Guid id)
        {
            // The query is narrowed to this id, so it returns at most one match, or null when none
            // exists.
            return (await GetMessageTypesForRestApi(id)).FirstOrDefault();
        }

        public async Task<MessageTypeRestApiContract?> GetByExternalId(string externalId)
        {
            // A null or empty externalId adds no filter, so the first of all message types is
            // returned.
            return (await GetMessageTypesForRestApi(externalId: externalId)).FirstOrDefault();
        }

        /// <summary>
        /// Filters combine with AND. A null id, a null or empty external id, or a blank name adds
        /// no condition, so with no arguments every message type is returned.
        /// </summary>
        private async Task<List<MessageTypeRestApiContract>> GetMessageTypesForRestApi(Guid? id = null, string externalId = null, MessageTypeFilterModel filterModel = null)
        {
            var query = messageTypeRepository.GetAll()
                .Include(n => n.Receivers)
                .AsQueryable();

            if (id.HasValue)
            {
                query = query.Where(r => r.Id == id);
            }

            if (!string.IsNullOrEmpty(externalId))
            {
                query = query.Where(r => r.ExternalId == externalId);
            }

            // Whitespace-only names are ignored. Otherwise the name must match exactly.
            if (!string.IsNullOrWhiteSpace(filterModel?.Name))
            {
                query = query.Where(r => r.Name == filterModel.Name);
            }
            // The projection is part of the query, so only the mapped columns and receivers are
            // read. Each receiver keeps only its role id and CC flag.
            var messagesAsQueryable = query.Select(
                m => new MessageTypeRestApiContract
                {
                    Id = m.Id,
                    Name = m.Name,
                    Accuracy = m.Accuracy,
                    Color = m.Color,
                    IsDefaultForDiary = m.IsDefaultForDiary,
                    Direction = m.Direction,
                    Priority = m.Priority,
                    TransportWay = m.TransportWay,
                    Status = m.Status,
                    ExternalId = m.ExternalId,
                    IsNote = m.IsNote,
                    Receivers = m.Receivers.Select(n => new MiviZo.RestApi.Contracts.Message.MessageTypeReceiverContract()
                    {
                        IsCc = n.IsCc,
                        RoleId = n.RoleId
                    }).ToList()
                });

            return await messagesAsQueryable.ToListAsync();
        }

        public async Task<bool> IsExternalIdUnique(string externalId)
        {
            // Returns true when no stored message type already has this external id.
            return !await messageTypeRepository.AnyAsync(o => o.ExternalId == externalId);
        }
    }
}
