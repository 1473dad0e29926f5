/*
 * Handles a MediatR notification that a message's processing status changed, and acts only on CRM
 * task messages. Inside a shared data context and a transaction it loads the owning CRM task
 * together with all of its messages. It then has the task status subservice apply the new status,
 * saves the task and commits. Only after the commit does it publish a task-changed event for the
 * task and its mission.
 */
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Notifications.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Common.Enums.EntityEnums;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Common.Extensions;

namespace DomainServices.Services.MissionServices
{
    public class CrmMessageProcessingStatusChangedHandler : INotificationHandler<MessageProcessingStatusChanged>
    {
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<CrmTask> crmTaskRepository;
        private readonly ICrmTaskStatusSubservice crmTaskStatusSubservice;
        private readonly ICrmChangedNotifier crmChangedNotifier;

        public CrmMessageProcessingStatusChangedHandler(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<Message> messageRepository,
            IRepository<CrmTask> crmTaskRepository,
            ICrmTaskStatusSubservice crmTaskStatusSubservice,
            ICrmChangedNotifier crmChangedNotifier)
        {
            this.dataContextProvider = dataContextProvider;
            this.messageRepository = messageRepository;
            this.crmTaskRepository = crmTaskRepository;
            this.crmTaskStatusSubservice = crmTaskStatusSubservice;
            this.crmChangedNotifier = crmChangedNotifier;
        }

        public async Task Handle(MessageProcessingStatusChanged notification, CancellationToken cancellationToken)
            {
                // Notifications for any other message category stop here, before any context or
                // transaction is opened.
                if (notification.MessageCategory != MessageCategoryEnum.CrmTask)
                {
                    return;
                }

                // The shared data context scope is opened before the transaction scope, so the
                // transaction runs on that context. If anything throws before CommitAsync, both
                // scopes are disposed without a commit.
                using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
                using var scope = dataContextProvider.CreateTransactionScope();

                // SingleAsync throws when no CrmTask-category message has this id. Including the
                // task's Messages loads the whole collection, so the task reaches the subservice
                // with all its messages and the next line can find this one in memory.
                CrmTask crmTask =
                    await messageRepository
                        .GetAll()
                        .Include(m => m.CrmTask)
                        .ThenInclude(t => t.Messages)
                        .Where(m => m.Id == notification.MessageId)
                        .Where(m => m.Category == MessageCategoryEnum.CrmTask)
                        .Select(m => m.CrmTask)
                        .SingleAsync();

                // Takes the message instance from the task's loaded collection, so the status
                // change is made on the same object graph that is saved below.
                Message message = crmTask.Messages.Single(m => m.Id == notification.MessageId);

                await crmTaskStatusSubservice
                    .ChangeTaskMessageProcessingStatus(crmTask, message, notification.NewStatus);

                // The task, with its changed message, is written before the transaction is
                // committed.
                await crmTaskRepository.UpdateAsync(crmTask);
                await scope.CommitAsync();

                // Sent only after a successful commit, so listeners see stored data; a failed
                // commit throws and no event goes out.
                await crmChangedNotifier.TaskChanged(new CrmTaskChangedEvent
                {
                    Status = notification.NewStatus,
                    CrmTaskId = crmTask.Id,
                    ActionType = ActionTypeEnum.Update,
                    MissionId = crmTask.MissionId
                });
            }
    }
}
