using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IRadioChannelSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<RadioChannel, RadioChannelFormInputContract>
{
}
