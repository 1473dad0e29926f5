using DomainModel.Entitites.Messages;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace DomainServices.Interfaces.Messages.Internal.MessageCreators
{
    /// <summary>
    /// IMessageCreator
    /// Base funktionalities for message creation
    /// </summary>
    public interface IBaseMessageCreator
    {
        /// <summary>
        /// Returns two seperate collections where there was an add event for the mission, since the last 
        /// event the senders and the receivers collection where empty explecitly for the mission
        /// </summary>
        Task<(List<string> Senders, List<string> Receivers)> AddNewSendersAndReceiversIfAnyExist(Message message);
    }
}
