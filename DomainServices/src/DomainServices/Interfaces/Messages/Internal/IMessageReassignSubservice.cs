using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    /// <summary>
    /// Server-Dienst, der es ermöglicht, Nachrichten, in denen der bestimmte Organigrammbereich invaldiert ist,<para/>
    /// zu verschiebbar für andere Organigrammbereiche anzusenden.
    /// </summary>
    internal interface IMessageReassignSubservice
    {
        /// <summary>
        /// Der Nachrichtensender/Nachrichtenempfänger ändert sich für den bestimmten Organigrammbereich (Quelle), sodass<para/>
        /// die Nachricht für entsprechende Rolle (Ziel) in der Ansicht 'Arbeitsmappe' verschiebbar sein soll.
        /// </summary>
        Task ReassignMessageBetweenOrganogramAreas(Guid organogramAreaSourceId, Guid organogramAreaDestinationId);
    }
}
