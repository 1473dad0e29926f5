/*
 * Adapts the inherited message REST logic for lookups that the caller does not scope to a mission.
 * Filtered lists ask the base helper with no mission id. Single lookups by id or external id first
 * read that message's MissionId from the repository and pass it along with the key. Adding
 * delegates to the base Add with a null second argument, updates are always refused, and the
 * external-id check is re-exposed from the base class.
 */
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services
{
    public class NoMissionMessageRestApiService : MessageRestApiService, INoMissionMessageRestApiService
    {
        /// <summary>
        /// Every dependency is handed to the base class; messageForwardingSubservice arrives first
        /// here but is passed after securityContextProvider, matching the base constructor's
        /// parameter order.
        /// </summary>
        public NoMissionMessageRestApiService(IMessageForwardingService messageForwardingSubservice,
            IMessageCreationSubservice messageCreationSubservice,
            IRepository<Message> messageRepository, 
            IRepository<Role> roleRepository,
            ISiteSettingsProvider siteSettingsProvider,
            IRepository<DepartmentStation> departmentStationRepository,
            IMessagePropertyService messagePropertyService, 
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<MessageType> messageTypeRepository, 
            IMessageProcessingService messageProcessingService, 
            IMessageService messageService,
            ISecurityContextProvider securityContextProvider,
            IRepository<OrganogramArea> organogramAreaRepository,
            IRepository<MissionResource> missionResourceRepository,
            IMessageTypeRestApiService messageTypeRestApiService) : base(messageCreationSubservice, 
                messageRepository, 
                roleRepository, 
                siteSettingsProvider,
                departmentStationRepository, 
                messagePropertyService, 
                dataContextProvider, 
                messageTypeRepository, 
                messageProcessingService, 
                messageService,
                securityContextProvider, 
                messageForwardingSubservice, 
                organogramAreaRepository, 
                missionResourceRepository,
                messageTypeRestApiService)
        {
        }

        public async Task<List<MessageRestApiContract>> Get(MessageFilterModel filterModel)
        {
            return await GetMessagesForRestApi(missionId: null, messageFilterModel: filterModel);
        }

        public async Task<MessageRestApiContract> Get(Guid id)
        {
            // If no message has this id, FirstOrDefaultAsync gives the default value of MissionId
            // and the helper is still called with the id.
            var messageMissionId = await messageRepository.GetAll()
                .Where(o => o.Id == id)
                .Select(o => o.MissionId)
                .FirstOrDefaultAsync();

            var messages = await GetMessagesForRestApi(missionId: messageMissionId, id: id);

            // The null-conditional guards a null list, and an empty list also yields null.
            return messages?.FirstOrDefault();
        }

        public async Task<MessageRestApiContract> GetByExternalId(string externalId)
        {
            var messageMissionId = await messageRepository.GetAll()
                .Where(o => o.ExternalId == externalId)
                .Select(o => o.MissionId)
                .FirstOrDefaultAsync();

            // id is null here, so only the external id, together with the mission found above,
            // narrows the result.
            var messages = await GetMessagesForRestApi(missionId: messageMissionId, id: null, externalId: externalId);

            return messages?.FirstOrDefault();
        }

        public async Task<AddOperationResultContract> Add(MessageRestApiContract contract)
        {
            // The null second argument is forwarded unchanged to the base overload.
            return await Add(contract, null);
        }

        public async Task<OperationResultContract> Update(Guid id, MessageRestApiContract contract)
        {
            // Always fails without reading or changing any data; both id and contract are ignored.
            return new OperationResultContract(false, "Update endpoint is not being supported in Rest API");
        }

        /// <summary>
        /// new hides the inherited member of the same name; this version only forwards to it.
        /// </summary>
        public new async Task<bool> IsExternalIdUnique(string externalId)
        {
            return await base.IsExternalIdUnique(externalId);
        }
    }
}
