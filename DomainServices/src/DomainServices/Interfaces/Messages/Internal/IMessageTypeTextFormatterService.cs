/*
 * Obsolete contract producing message type text from a category together with a type and a
 * subtype, given as names, as entities, or by ids.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    [Obsolete("Für die Erzeugung des Nachrichtentyps ist die Funktion 'Format' des 'MappingSymbolsServices' zu verwenden.")]
    public interface IMessageTypeTextFormatterService
    {
        string GetText(MessageCategoryEnum messageCategory, string messageTypeName, string messageSubTypeName);

        string GetText(MessageCategoryEnum messageCategory, MessageType messageType, MessageSubType messageSubType);

        /// <summary>
        /// Only this overload is asynchronous; it takes a message id plus nullable type and subtype
        /// ids.
        /// </summary>
        Task<string> GetText(Guid messageId, Guid? messageTypeId, Guid? messageSubTypeId);
    }
}
