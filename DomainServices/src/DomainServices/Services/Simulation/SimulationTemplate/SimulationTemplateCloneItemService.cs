/*
 * Copies a mission's simulation content into its clone. Events, informations, messages and weather
 * are read by the source mission id and written again under the clone mission id, and each copy
 * keeps its source record's id. CloneSimulationItems clones events first because the map from
 * source event ids to new event ids is passed on to message cloning, so that cloned messages point
 * at cloned events. Dates of non-joker events and messages, and of every information, are moved by
 * the configured offset, which is zero when none is set.
 */
using Common;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Simulation.SimulationTemplate;

public class SimulationTemplateCloneItemService : ISimulationTemplateCloneItemService
{
    private readonly IRepository<SimulationMessage> simulationMessageRepository;
    private readonly IRepository<SimulationEvent> simulationEventRepository;
    private readonly IRepository<SimulationInformation> simulationInformationRepository;
    private readonly IRepository<SimulationWeather> simulationWeatherRepository;

    public SimulationTemplateCloneItemService(IRepository<SimulationMessage> simulationMessageRepository,
        IRepository<SimulationEvent> simulationEventRepository,
        IRepository<SimulationInformation> simulationInformationRepository,
        IRepository<SimulationWeather> simulationWeatherRepository)
    {
        this.simulationMessageRepository = simulationMessageRepository;
        this.simulationEventRepository = simulationEventRepository;
        this.simulationInformationRepository = simulationInformationRepository;
        this.simulationWeatherRepository = simulationWeatherRepository;
    }

    public async Task CloneSimulationItems(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        // Events have to be cloned before messages: the map's keys are source event ids and its
        // values are the ids that AddAsync returns for the new events.
        Dictionary<Guid, Guid> eventsMapping = await CloneEvents(clonedEntityDto, cloneConfiguration);
        await CloneInformations(clonedEntityDto, cloneConfiguration);
        await CloneMessages(clonedEntityDto, cloneConfiguration, eventsMapping);
        await CloneSimulationWeather(clonedEntityDto);
    }

    /// <summary>
    /// Looks up both the source weather and any weather already stored for the clone mission. If
    /// the clone has one, that row is overwritten with the source settings instead of a second row
    /// being added.
    /// </summary>
    private async Task CloneSimulationWeather(ClonedEntityDto clonedEntityDto)
    {
        SimulationWeather? weatherToClone = await simulationWeatherRepository.GetFirstOrDefaultAsync(x =>
            x.MissionId == clonedEntityDto.ClonedMission.SourceId);
        SimulationWeather? newWeather = await simulationWeatherRepository.GetFirstOrDefaultAsync(x =>
            x.MissionId == clonedEntityDto.ClonedMission.CloneId);
        SimulationWeather clonedWeather = newWeather ?? new SimulationWeather();
        // A reused row has its DeleteDate cleared too, so it ends up in the same state as a newly
        // created one.
        clonedWeather.DeleteDate = null;
        clonedWeather.MissionId = clonedEntityDto.ClonedMission.CloneId;
        clonedWeather.SourceSimulationWeatherIdValue = weatherToClone.Id;
        clonedWeather.WeatherSettingsJson = weatherToClone.WeatherSettingsJson;

        if (newWeather == null)
            await simulationWeatherRepository.AddAsync(clonedWeather);
        else
            await simulationWeatherRepository.UpdateAsync(clonedWeather);
    }

    /// <summary>
    /// Only events of the source mission are read, and each one adds exactly one entry.
    /// Dictionary.Add throws if the same source id appears twice.
    /// </summary>
    private async Task<Dictionary<Guid, Guid>> CloneEvents(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        Dictionary<Guid, Guid> result = new Dictionary<Guid, Guid>();
        foreach (SimulationEvent eventToClone in await simulationEventRepository.GetMany(x => x.MissionId ==
                                                                                              clonedEntityDto.ClonedMission.SourceId).ToListAsync())
            result.Add(eventToClone.Id, await CloneEvent(eventToClone, clonedEntityDto, cloneConfiguration));

        return result;
    }

    private async Task<Guid> CloneEvent(SimulationEvent eventToClone, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        // The deep copy takes over every field of the source event, so the mission link and source
        // id are overwritten afterwards.
        SimulationEvent clonedEvent = EntityCloningHelper.Clone(CloneTypeEnum.Deep, eventToClone);
        clonedEvent.MissionId = clonedEntityDto.ClonedMission.CloneId;
        clonedEvent.SourceSimulationEventIdValue = eventToClone.Id;
        
        // Joker events keep their dates. Other events have both dates shifted by the same amount:
        // a start of 10:00 and end of 11:00 with a 2-hour offset become 12:00 and 13:00, and a
        // null offset leaves them unchanged.
        if(clonedEvent.IsJoker is false)
        {
            clonedEvent.StartDate = clonedEvent.StartDate.Value.Add(cloneConfiguration.Offset.GetValueOrDefault());
            clonedEvent.EndDate = clonedEvent.EndDate.Value.Add(cloneConfiguration.Offset.GetValueOrDefault());
        }
        // The returned id is the value stored in the event map for this source event.
        return await simulationEventRepository.AddAsync(clonedEvent);
    }

    private async Task CloneMessages(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration,
        Dictionary<Guid, Guid> eventsMapping)
    {
        // The sender, receiver, event and attachments are loaded with each message so that the
        // deep copy and the helper methods below can see them.
        foreach (SimulationMessage messageToClone in await simulationMessageRepository.GetMany(x => x.MissionId ==
                                                                                                    clonedEntityDto.ClonedMission
                                                                                                        .SourceId,
                                                                                        nameof(SimulationMessage.Receiver),
                                                                                        nameof(SimulationMessage.Sender),
                                                                                        nameof(SimulationMessage.SimulationEvent),
                                                                                        nameof(SimulationMessage.Attachments))
                                                                                    .ToListAsync())
        {
            await CloneMessage(messageToClone, clonedEntityDto, cloneConfiguration, eventsMapping);
        }
    }

    private async Task CloneMessage(SimulationMessage messageToClone, ClonedEntityDto clonedEntityDto,
        CloneConfigurationDto cloneConfiguration,
        Dictionary<Guid, Guid> eventsMapping)
    {
        SimulationMessage clonedMessage = EntityCloningHelper.Clone(CloneTypeEnum.Deep, messageToClone);
        clonedMessage.MissionId = clonedEntityDto.ClonedMission.CloneId;
        clonedMessage.SourceSimulationMessageIdValue = messageToClone.Id;
        // Sender, receiver and attachments are replaced with fresh copies whose back-reference to
        // the message has been cleared. The attachments are copied from the already cloned list,
        // so each one is copied a second time here.
        clonedMessage.Sender = CloneSender(messageToClone);
        clonedMessage.Receiver = CloneReceiver(messageToClone);
        clonedMessage.Attachments = CloneAttachments(clonedMessage);
        ClearChangeRequest(clonedMessage);
        // This runs after the deep copy so the event link can be re-pointed. Messages whose event
        // was not cloned keep whatever the deep copy gave them.
        SetEvent(messageToClone, clonedMessage, eventsMapping);
        
        // Applies the same joker rule as events. A non-joker planned date of 09:00 with a
        // 30-minute offset becomes 09:30.
        if(clonedMessage.IsJoker is false)
            clonedMessage.PlannedDate = clonedMessage.PlannedDate.Value.Add(cloneConfiguration.Offset.GetValueOrDefault()); 
        await simulationMessageRepository.AddAsync(clonedMessage);
    }

    /// <summary>
    /// Drops any change request from the copy, so the new message carries none over from its
    /// source.
    /// </summary>
    private static void ClearChangeRequest(SimulationMessage clonedMessage)
    {
        clonedMessage.ChangeRequest = null;
    }

    /// <summary>
    /// The link changes only when the source message has an event id that appears in the map,
    /// meaning the event belonged to the source mission. The navigation is cleared so that only the
    /// new id ties the message to its cloned event.
    /// </summary>
    private void SetEvent(SimulationMessage messageToClone, SimulationMessage clonedMessage, Dictionary<Guid, Guid> eventsMapping)
    {
        if (messageToClone.SimulationEventId.HasValue && eventsMapping.ContainsKey(messageToClone.SimulationEventId.Value))
        {
            clonedMessage.SimulationEvent = null;
            clonedMessage.SimulationEventId = eventsMapping[messageToClone.SimulationEventId.Value];
        }
    }

    private List<SimulationMessageAttachment> CloneAttachments(SimulationMessage clonedMessage)
    {
        List<SimulationMessageAttachment> result = new List<SimulationMessageAttachment>();
        // Walks the copied message's attachments and copies each one again, building a new list
        // for the new message.
        foreach (SimulationMessageAttachment clonedMessageAttachment in clonedMessage.Attachments)
        {
            SimulationMessageAttachment newAttachment = EntityCloningHelper.Clone(CloneTypeEnum.Deep, clonedMessageAttachment);
            // The back-reference is cleared so the attachment is tied to the new message only
            // through its attachment list.
            newAttachment.SimulationMessage = null;
            result.Add(newAttachment);
        }

        return result;
    }

    /// <summary>
    /// Returns null when the source message has no receiver, so the new message also has none.
    /// </summary>
    private SimulationMessageReceiver? CloneReceiver(SimulationMessage messageToClone)
    {
        SimulationMessageReceiver? result = null;
        if (messageToClone.Receiver is not null)
        {
            result = EntityCloningHelper.Clone(CloneTypeEnum.Deep, messageToClone.Receiver);
            // Clearing the copied receiver's message reference leaves the new message's Receiver
            // property as its only link.
            result.SimulationMessage = null;
        }

        return result;
    }

    /// <summary>
    /// Works like CloneReceiver: no sender in the source gives a null sender in the copy.
    /// </summary>
    private SimulationMessageSender? CloneSender(SimulationMessage messageToClone)
    {
        SimulationMessageSender? result = null;

        if (messageToClone.Sender is not null)
        {
            result = EntityCloningHelper.Clone(CloneTypeEnum.Deep, messageToClone.Sender);
            // Clearing the copied sender's message reference leaves the new message's Sender
            // property as its only link.
            result.SimulationMessage = null;
        }

        return result;
    }

    /// <summary>
    /// Informations are cloned one at a time in the order they are read. Nothing else depends on
    /// them, so their place in the sequence only matters for timing.
    /// </summary>
    private async Task CloneInformations(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        foreach (SimulationInformation informationToClone in await simulationInformationRepository.GetMany(x =>
                                                                                                    x.MissionId ==
                                                                                                    clonedEntityDto.ClonedMission.SourceId)
                                                                                                .ToListAsync())
            await CloneInformation(informationToClone, clonedEntityDto, cloneConfiguration);
    }

    private async Task CloneInformation(SimulationInformation informationToClone, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        SimulationInformation clonedInformation = EntityCloningHelper.Clone(CloneTypeEnum.Deep, informationToClone);
        clonedInformation.MissionId = clonedEntityDto.ClonedMission.CloneId;
        clonedInformation.SourceSimulationInformationIdValue = informationToClone.Id;
        // Informations have no joker check. Every planned date is shifted, and a null offset
        // shifts it by zero.
        clonedInformation.PlannedDate = clonedInformation.PlannedDate.Add(cloneConfiguration.Offset.GetValueOrDefault());
        await simulationInformationRepository.AddAsync(clonedInformation);
    }
}
