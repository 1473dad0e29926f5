/*
 * Builds the option lists and chosen values for a simulation-template form: priority choices for
 * messages and events, message types, the calendar days a mission simulation spans, sender and
 * receiver choices, and responsible roles. The selection methods search lists shaped like those
 * the builder methods return, matching on flags the builders append (IsJoker, IsEmpty, NotUsed) or
 * on stored values, so both sides must agree on those flags. Sender and receiver lists come from
 * the message sender and receiver subservices and are sorted into buckets by their runtime
 * contract type, while GetSender and GetReceiver rebuild one contract from stored ids in a fixed
 * order of precedence. Repository reads leave out soft-deleted rows, and the role query is limited
 * to the current session's department station.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.Senders;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Simulation.SimulationTemplate
{
    /// <summary>
    /// Keeps no state beyond the injected dependencies, so each method can be called on its own and
    /// in any order.
    /// </summary>
    internal class SimulationTemplateSubservice : ISimulationTemplateSubservice
    {
        private readonly IRepository<MessageType> messageTypeRepository;
        private readonly IRepository<Role> roleRepository;
        private readonly IMessageReceiverSubservice messageReceiverSubservice;
        private readonly IMessageSenderSubservice messageSenderSubservice;
        private readonly IUserSessionManager userSessionManager;

        public SimulationTemplateSubservice(IRepository<MessageType> messageTypeRepository, IRepository<Role> roleRepository, IMessageReceiverSubservice messageReceiverSubservice, IMessageSenderSubservice messageSenderSubservice, IUserSessionManager userSessionManager)
        {
            this.messageTypeRepository = messageTypeRepository;
            this.roleRepository = roleRepository;
            this.messageReceiverSubservice = messageReceiverSubservice;
            this.messageSenderSubservice = messageSenderSubservice;
            this.userSessionManager = userSessionManager;
        }

        public SimulationMessagePriorityContract GetSelectedPriority(GetSimulationTemplateContract contract,
            SimulationItemTypeEnum simulationItemType,
            MessagePriorityEnum? priority,
            bool isJoker,
            string number)
        {
            // Only Message goes to the message path; any other item type, Event included, takes
            // the event path, which uses number and ignores priority.
            return simulationItemType == SimulationItemTypeEnum.Message ? GetSelectedPriorityForMessage(contract, priority, isJoker) : GetSelectedPriorityForEvent(contract, isJoker, number);
        }

        /// <summary>
        /// Checks run in order: joker first, then a given number, then the empty entry. Returns
        /// null when the needed flagged entry is not in EventPriorities.
        /// </summary>
        public SimulationMessagePriorityContract GetSelectedPriorityForEvent(GetSimulationTemplateContract contract, bool isJoker, string number)
        {
            if (isJoker)
            {
                return contract.EventPriorities.FirstOrDefault(s => s.IsJoker);
            }
            else if (!string.IsNullOrEmpty(number))
            {
                // Builds a new contract holding only the number instead of searching
                // EventPriorities, so a number is returned even when the list has no entry for it.
                return new SimulationMessagePriorityContract { Number = number };
            }
            else
            {
                return contract.EventPriorities.FirstOrDefault(s => s.IsEmpty);
            }
        }

        /// <summary>
        /// Joker wins over a given priority, and a null priority falls back to the NotUsed entry. A
        /// priority with no matching Value in MessagePriorities gives null.
        /// </summary>
        public SimulationMessagePriorityContract GetSelectedPriorityForMessage(GetSimulationTemplateContract contract, MessagePriorityEnum? priority, bool isJoker)
        {
            if (isJoker)
            {
                return contract.MessagePriorities.FirstOrDefault(s => s.IsJoker);
            }
            else if (priority != null)
            {
                // Value holds the enum cast to int, as set by GetSimulationMessagePriorities, so
                // the lookup compares the same integer form.
                return contract.MessagePriorities.FirstOrDefault(s => s.Value == (int)priority);
            }
            else
            {
                return contract.MessagePriorities.FirstOrDefault(s => s.NotUsed);
            }
        }

        /// <summary>
        /// The messageTypeId only matters for item types other than Message and Event. If
        /// MessageTypes came from GetSimulationMessageTypes, every stored type is also tagged
        /// Message. In that case the Message branch returns the first stored type when any exist,
        /// and the generic Message entry only when there are none.
        /// </summary>
        public SimulationMessageTypeContract GetSelectedMessageType(GetSimulationTemplateContract contract, SimulationItemTypeEnum simulationItemType, Guid? messageTypeId)
        {
            if (simulationItemType == SimulationItemTypeEnum.Message)
            {
                return contract.MessageTypes.FirstOrDefault(s => s.SimulationItemType == SimulationItemTypeEnum.Message);
            }

            if (simulationItemType == SimulationItemTypeEnum.Event)
            {
                return contract.MessageTypes.FirstOrDefault(s => s.SimulationItemType == SimulationItemTypeEnum.Event);
            }

            // Reached only for item types that are neither Message nor Event. A null id then gives
            // null.
            if (messageTypeId != null)
            {
                return contract.MessageTypes.FirstOrDefault(s => s.Id == messageTypeId);
            }
            return null;
        }

        /// <summary>
        /// Always returns exactly two entries: the joker first, then either a numbered entry or an
        /// empty one. These are the same flags that GetSelectedPriorityForEvent searches for.
        /// </summary>
        public List<SimulationMessagePriorityContract> GetSimulationEventPriorities(string number = "")
        {
            List<SimulationMessagePriorityContract> priorities = new List<SimulationMessagePriorityContract>();

            priorities.Add(new SimulationMessagePriorityContract()
            {
                IsJoker = true
            });

            if (!string.IsNullOrEmpty(number))
            {
                priorities.Add(new SimulationMessagePriorityContract()
                {
                    Number = number
                });
            }
            else
            {
                priorities.Add(new SimulationMessagePriorityContract()
                {
                    IsEmpty = true
                });
            }

            return priorities;
        }
        /// <summary>
        /// Maps each priority from the helper, in the helper's order, to a contract with its
        /// translation key, CSS class and integer value. It then appends a joker entry and a
        /// NotUsed entry, so the list has two more items than there are priorities.
        /// </summary>
        public List<SimulationMessagePriorityContract> GetSimulationMessagePriorities()
        {
            List<SimulationMessagePriorityContract> priorities = MessagePriorityEnumHelper
                   .GetMessagePriorities()
                   .Select(p => new EnumImageContract<MessagePriorityEnum>(p))
                   .Select(s => new SimulationMessagePriorityContract()
                   {
                       TranslationKey = s.TranslationKey,
                       Value = (int)s.Value,
                       CssClassName = s.CssClassName
                   }).ToList();

            priorities.Add(new SimulationMessagePriorityContract()
            {
                IsJoker = true
            });

            priorities.Add(new SimulationMessagePriorityContract()
            {
                NotUsed = true
            });

            return priorities;
        }

        public async Task<List<SimulationMessageTypeContract>> GetSimulationMessageTypes()
        {
            // Runs the filtered projection as a query, then tags every stored, non-deleted message
            // type as Message with its Id and Name.
            List<SimulationMessageTypeContract> items = await messageTypeRepository.GetMany(x => !x.DeleteDate.HasValue)
                .Select(s => new SimulationMessageTypeContract()
                {
                    Id = s.Id,
                    Name = s.Name,
                    SimulationItemType = SimulationItemTypeEnum.Message
                }).ToListAsync();

            // Appends two generic entries with no Id, one for Message and one for Event. They
            // carry a translation key and an image class in place of a name, and the two fixed
            // Message/Event lookups in GetSelectedMessageType can match them.
            items.Add(new SimulationMessageTypeContract()
            {
                SimulationItemType = SimulationItemTypeEnum.Message,
                TranslationKey = EnumHelper.GetTranslationKey(SimulationItemTypeEnum.Message),
                CssClassName = EnumHelper.GetClassImage(SimulationItemTypeEnum.Message),
            });

            items.Add(new SimulationMessageTypeContract()
            {
                SimulationItemType = SimulationItemTypeEnum.Event,
                TranslationKey = EnumHelper.GetTranslationKey(SimulationItemTypeEnum.Event),
                CssClassName = EnumHelper.GetClassImage(SimulationItemTypeEnum.Event),
            });

            return items;
        }

        /// <summary>
        /// Yields one entry per calendar day touched by the simulation, with a 1-based Index. For
        /// example, a start at 22:00 with a 4-hour duration ends at 02:00 the next day, which gives
        /// two entries. A null duration counts as 0 hours and gives one day. A null start date
        /// becomes DateTime.MinValue.
        /// </summary>
        public List<GetSimulationTemplateDayContract> CalculateSimulationTemplateDays(GetSimulationTemplateSearchContract searchContract, Mission missionSimulation)
        {
            List<GetSimulationTemplateDayContract> days = new List<GetSimulationTemplateDayContract>();

            int hours = missionSimulation.SimulationDurationInHours.GetValueOrDefault();

            DateTime endDate = missionSimulation.SimulationStartDate.GetValueOrDefault().AddHours(hours);

            // Compares only the date parts, so a partly covered last day is still included. The
            // loop variable keeps its time of day and advances in whole days.
            for (DateTime date = missionSimulation.SimulationStartDate.GetValueOrDefault(); date.Date <= endDate.Date; date = date.AddDays(1))
            {
                days.Add(new GetSimulationTemplateDayContract()
                {
                    Date = date.Date,
                    Index = days.Count + 1,
                    IsSelected = date.Date == searchContract.SelectedDate?.Date
                });
            }

            return days;
        }

        /// <summary>
        /// Precedence is resource, then organogram area, then role, then free text. The typed
        /// senders take their id from their own parameter, and only the text sender uses the
        /// general id. Returns null when all ids are null and the text is null or empty.
        /// </summary>
        public MessageSenderContract GetSender(Guid id, Guid? missionResourceId, Guid? organogramAreaId, Guid? roleId, string text)
        {
            if (missionResourceId != null)
            {
                return new MessageResourceSenderContract()
                {
                    Id = missionResourceId.Value,
                    Name = text
                };
            }
            else if (organogramAreaId != null)
            {
                return new MessageOrganogramAreaSenderContract()
                {
                    Id = organogramAreaId.Value,
                    Name = text
                };
            }
            else if (roleId != null)
            {
                return new MessageRoleSenderContract()
                {
                    Id = roleId.Value,
                    Name = text,
                };
            }
            else if (!string.IsNullOrEmpty(text))
            {
                return new MessageTextSenderContract()
                {
                    Id = id,
                    Name = text,
                };
            }

            return null;
        }

        public async Task<GetMessageFormSendersContract> GetSenders(Guid missionId, UserSessionContract userSession)
        {
            // Gets the possible senders for the mission and the session's department station, then
            // splits them by concrete contract type. A sender whose type matches none of the five
            // buckets appears in no list.
            IEnumerable<IMessageSender> possibleSenders = await messageSenderSubservice.GetSimulatorPossibleSenders(missionId, userSession.DepartmentStationId);

            return new GetMessageFormSendersContract()
            {
                RoleSenders = possibleSenders.Where(r => r is MessageRoleSenderContract).Cast<MessageRoleSenderContract>().ToList(),
                OrganogramAreaSenders = possibleSenders.Where(r => r is MessageOrganogramAreaSenderContract).Cast<MessageOrganogramAreaSenderContract>().ToList(),
                ResourceSenders = possibleSenders.Where(r => r is MessageResourceSenderContract).Cast<MessageResourceSenderContract>().ToList(),
                MissionStatusSenders = possibleSenders.Where(r => r is MessageMissionStatusSenderContract).Cast<MessageMissionStatusSenderContract>().ToList(),
                MessageTextSenders = possibleSenders.Where(r => r is MessageTextSenderContract).Cast<MessageTextSenderContract>().ToList(),
            };
        }

        /// <summary>
        /// Same precedence and null result as GetSender, but builds receiver contracts.
        /// </summary>
        public MessageReceiverContract GetReceiver(Guid id, Guid? missionResourceId, Guid? organogramAreaId, Guid? roleId, string text)
        {
            if (missionResourceId != null)
            {
                return new MessageResourceReceiverContract()
                {
                    Id = missionResourceId.Value,
                    Name = text
                };
            }
            else if (organogramAreaId != null)
            {
                return new MessageOrganogramAreaReceiverContract()
                {
                    Id = organogramAreaId.Value,
                    Name = text
                };
            }
            else if (roleId != null)
            {
                return new MessageRoleReceiverContract()
                {
                    Id = roleId.Value,
                    Name = text,
                };
            }
            else if (!string.IsNullOrEmpty(text))
            {
                return new MessageTextReceiverContract()
                {
                    Id = id,
                    Name = text,
                };
            }

            return null;
        }

        public async Task<GetMessageFormReceiversContract> GetReceivers(Guid id, UserSessionContract userSession)
        {
            // Gets the possible receivers for the given id and the session's department station
            // and sorts them into buckets by concrete type.
            IEnumerable<IMessageReceiver> possibleReceivers = await messageReceiverSubservice.GetSimulatorPossibleReceivers(id, userSession.DepartmentStationId);

            return new GetMessageFormReceiversContract()
            {
                DepartmentReceivers = possibleReceivers.Where(r => r is MessageDepartmentReceiverContract).Cast<MessageDepartmentReceiverContract>().ToList(),
                ExternalRoleReceivers = possibleReceivers.Where(r => r is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>().Where(s => s.IsExternal).ToList(),
                DorbevexRoleReceivers = possibleReceivers.Where(r => r is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>().Where(s => s.IsDorbevex).ToList(),
                RoleReceivers = possibleReceivers.Where(r => r is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>().Where(s => !s.IsExternal && !s.IsDorbevex).ToList(),
                OrganogramAreaReceivers = possibleReceivers.Where(r => r is MessageOrganogramAreaReceiverContract).Cast<MessageOrganogramAreaReceiverContract>().ToList(),
                ReceiverGroups = possibleReceivers.Where(r => r is MessageGroupReceiverContract).Cast<MessageGroupReceiverContract>().ToList(),
                ResourceReceivers = possibleReceivers.Where(r => r is MessageResourceReceiverContract).Cast<MessageResourceReceiverContract>().ToList(),
                MissionStatusReceivers = possibleReceivers.Where(r => r is MessageMissionStatusReceiverContract).Cast<MessageMissionStatusReceiverContract>().ToList(),
                MessageTextReceivers = possibleReceivers.Where(r => r is MessageTextReceiverContract).Cast<MessageTextReceiverContract>().ToList(),
            };
        }

        public async Task<List<SimulationMessageResponsibleRoleContrat>> GetResponsibleRoles(Guid simulationTemplateId)
        {
            // The session must be read first because the role filter below needs its
            // DepartmentStationId.
            UserSessionContract userSession = await userSessionManager.GetCurrentUserSession();

            // Keeps roles that are active, not deleted and linked to the session's department
            // station. It orders them by name and builds the dropdown label as "Name:
            // ShortDescription".
            List<SimulationMessageResponsibleRoleContrat> roles = await roleRepository
                .GetMany(x => !x.Deactivated && !x.DeleteDate.HasValue && x.RoleDepartmentStations.Any(f => f.DepartmentStationId == userSession.DepartmentStationId))
                .Select(s => new SimulationMessageResponsibleRoleContrat()
                {
                    Name = s.Name,
                    Id = s.Id,
                    DropdownName = $"{s.Name}: {s.ShortDescription}",
                })
                .OrderBy(s => s.Name).ToListAsync();

            return roles;
        }
    }
}
